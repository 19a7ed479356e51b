/*
 * When a Weapon-tagged object from another root hierarchy hits this ragdoll part while the
 * player's hit flag is set, the ragdoll is told to stiffen and a score is logged.
 */
using UnityEngine;

public class RagdollPartScript : MonoBehaviour {

	public RagdollScript mainScript;

	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision collision) {
		if(transform.root!=collision.transform.root){
			if (collision.gameObject.CompareTag ("Weapon") && PlayerSmashNAnimations.PlayerIsHitting_bool == true) {
				mainScript.MakeMeRiggid ();

				// A relative speed of 4.6 rounds to 5, giving 500.
				int scorecalc = Mathf.RoundToInt (collision.relativeVelocity.magnitude) * 100;

				print (this.gameObject.name + " collided with " + collision.gameObject.name + ", giving score " + scorecalc);
			
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
