using UnityEngine;

/// <summary>
/// Keeps each finger's screen position by finger id, for the touch controls to read.
/// </summary>
public class Camera_TouchControl : MonoBehaviour {
    public static Vector3[] DragPos = new Vector3[10];

    private void Update () {
        foreach (Touch FingerTouch in Input.touches) {
            DragPos[FingerTouch.fingerId] = FingerTouch.position;
        }
    }
}
