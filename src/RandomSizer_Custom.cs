/*
 * At start, optionally spins the object to a random angle about its local Z axis, multiplies its
 * scale by a random factor within the set range, and sleeps any Rigidbody.
 */
using UnityEngine;

public class RandomSizer_Custom : MonoBehaviour {

	public bool RandomRotate;
	public float MinScale;
	public float MaxScale;
	// Use this for initialization
	void Start () {
		if (RandomRotate == true) {
			float Yrot = Random.Range (0f, 360f);
			transform.Rotate (new Vector3 (0, 0, Yrot));
		}

		float Scaler = Random.Range (MinScale, MaxScale);
		transform.localScale = transform.localScale * Scaler;
		Rigidbody mRigidbody = gameObject.GetComponent<Rigidbody>();
		if (mRigidbody != null) {
			mRigidbody.Sleep();
		}

	}
	
}
