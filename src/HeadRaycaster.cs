using UnityEngine;

public class HeadRaycaster : MonoBehaviour {

	public LayerMask IncludeThisLayer;
	
	public GameObject IAmWatching_ThisOBJ;

	public RaycastHit info;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		RaycastNow ();
	}

	void RaycastNow(){

		// Looks up to 200 units ahead on the chosen layers only.
		if (Physics.Raycast(transform.position, transform.forward, out info, 200, IncludeThisLayer)){
			IAmWatching_ThisOBJ = info.collider.gameObject;

		} else {
			// Cleared when nothing is hit, so it never keeps a stale target.
			IAmWatching_ThisOBJ = null;
		}
	}
}
