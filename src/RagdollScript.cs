/*
 * Switches a character between animation and ragdoll physics. Start makes every rigidbody in the
 * hierarchy kinematic so the Animator drives the pose. MakeMeRiggid, triggered by Space or called
 * from elsewhere, hands the bodies to physics and switches the Animator off.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class RagdollScript : MonoBehaviour {
    private void SetKinematic(bool newValue) {
        // GetComponentsInChildren also returns this object's own rigidbody.
        Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody rigidbody in bodies) {
            rigidbody.isKinematic = newValue;
        }
    }

    private void Start() {
        SetKinematic(true);
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            MakeMeRiggid();
        }
    }

    public void MakeMeRiggid() {
        SetKinematic(false);
        GetComponent<Animator>().enabled = false;
    }
}
