/*
 * At start, spins the object randomly about its local Z axis and scales it by 1 to 2.
 */
using UnityEngine;

public class RandomSizer_flower : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float Yrot = Random.Range (0f, 360f);
		transform.Rotate (new Vector3 (0,0, Yrot));

		float Scaler = Random.Range (1f, 2f);
		transform.localScale = transform.localScale * Scaler;
	}
	

}
