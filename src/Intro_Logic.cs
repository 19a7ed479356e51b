/*
 * Leaves the intro for scene 1. On Oculus it waits for the OVRManager.HSWDismissed event; on other
 * devices it moves on after one second.
 */
using UnityEngine;

public class Intro_Logic : MonoBehaviour {
    private bool WaitForWarningToBeGone;

	private void Start () {
	    if (SceneToScene.WhatDeviceIsThis == SceneToScene.WhatDevice.Oculus) {
            WaitForWarningToBeGone = true;
        } else {
            Invoke("WarningIsGone", 1f);
        }
	}

    /// <summary>
    /// The handler stays attached only while this component is enabled, because it subscribes here
    /// and unsubscribes in OnDisable.
    /// </summary>
    private void OnEnable () {
        OVRManager.HSWDismissed += WarningIsGone;
    }

    private void OnDisable () {
        OVRManager.HSWDismissed -= WarningIsGone;
    }
	
	private void Update () {
	    
	}

    private void WarningIsGone () {
        SceneToScene SceneToScene_script = GameObject.FindGameObjectWithTag("SceneToScene").GetComponent<SceneToScene>();

        SceneToScene_script.GotoNewScene(1);
    }

}
