/*
 * Loads the scene at build index 1 as soon as this object wakes.
 */
using UnityEngine;

public class LoadNextScene : MonoBehaviour {
    private void Awake () {
        Application.LoadLevel(1);
    }

    private void Start () {

    }

    private void Update () {

    }
}
