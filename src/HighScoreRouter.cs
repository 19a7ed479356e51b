/*
 * Acts only in web builds: it hides an optional object, and when a GameJolt user is signed in with
 * a score above zero it submits that score through the MakeHighScore component on the object
 * tagged SceneToScene.
 */
using UnityEngine;
using GameJolt.API;

public class HighScoreRouter : MonoBehaviour {
    public GameObject HideThisIfNeeded;

    private MakeHighScore MakeHighScore_script;

    private void Start () {
        if (SceneToScene.WhatDeviceIsThis == SceneToScene.WhatDevice.Web) {
            if (HideThisIfNeeded != null) {
                HideThisIfNeeded.SetActive(false);
            }

            if (Manager.Instance.CurrentUser != null && GameScore.PlayerScore > 0) {
                MakeHighScore_script = GameObject.FindGameObjectWithTag("SceneToScene").GetComponent<MakeHighScore>();

                MakeHighScore_script.MakeWebplayerHighScore(GameScore.PlayerScore);
            }
        }
	}
	
	private void Update () {
	
	}
}
