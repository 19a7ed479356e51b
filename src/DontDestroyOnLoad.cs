/*
 * Keeps the attached object alive across scene loads from the moment Awake runs.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
    
    void Awake() {
        DontDestroyOnLoad(this.transform.gameObject);
    }
}
