/*
 * Makes a white text float up at 1 unit per second and fade linearly to transparent over fadeTime
 * seconds, then destroys it. With fadeTime 1, alpha is 0.5 after half a second.
 */
using UnityEngine;

public class ScoreTextScript : MonoBehaviour {
    private float startTime;

    public float fadeTime = 1;

    void Start() {
        startTime = Time.time;
    }

    void Update() {
        transform.Translate(0, Time.deltaTime * 1f, 0);

        float opacity = 1 - (Time.time - startTime) / fadeTime;
        GetComponent<TextMesh>().color = new Color(1, 1, 1, opacity);
        if (opacity <= 0) {
            Destroy(gameObject);
        }
    }
}
