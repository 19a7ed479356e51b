/*
 * Switches an object on and off by trigger contact. Awake detaches this trigger from its parent
 * and deactivates that parent. The parent is reactivated when a collider tagged tzInlarge enters
 * the trigger and deactivated again when that collider leaves.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour {
    public GameObject MyOptiTarget;
    public Rigidbody MyOptiRigidBody;

    private bool IAmAwake;
    private bool HideOBJorRIGID;

    private void Awake () {
        IAmAwake = false;
        HideOBJorRIGID = true;

        // The flag is set true just above, so this branch runs. Detaching first keeps this trigger
        // active after its former parent is switched off.
        if (HideOBJorRIGID) {
            MyOptiTarget = transform.parent.gameObject;
            transform.parent = null;
            MyOptiTarget.SetActive(false);
        } else {
            MyOptiRigidBody = transform.parent.gameObject.GetComponent<Rigidbody>();
            transform.parent = null;
            if (MyOptiRigidBody != null) {
                MyOptiRigidBody.detectCollisions = false;
            }
        }
    }

    private void OnTriggerEnter (Collider other) {
        // IAmAwake keeps repeated enters from reactivating a target that is already on, and it
        // lets exits act only on an active target.
        if (IAmAwake == false && other.CompareTag("tzInlarge")) {
            if (HideOBJorRIGID) {
                if (MyOptiTarget != null) {
                    IAmAwake = true;
                    MyOptiTarget.SetActive(true);
                }
            } else if (MyOptiRigidBody != null) {
                MyOptiRigidBody.detectCollisions = true;
            }
        }
    }

    private void OnTriggerExit (Collider other) {
        if (IAmAwake == true && other.CompareTag("tzInlarge")) {
            if (MyOptiTarget != null) {
                IAmAwake = false;
                MyOptiTarget.SetActive(false);
            }
        }
    }

}
