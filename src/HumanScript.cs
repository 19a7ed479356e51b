/*
 * Shows one randomly chosen model from HumanModels and hides all the others.
 */
using UnityEngine;

public class HumanScript : MonoBehaviour {
    [SerializeField]
    private GameObject[] HumanModels;

	private void Start () {
        // The integer form of Random.Range excludes the upper bound, so the index always fits a
        // non-empty array.
        int WhatHuman = Random.Range(0, HumanModels.Length);

        for (int i = 0; i < HumanModels.Length; i++) {
            if (i == WhatHuman) {
                HumanModels[i].SetActive(true);
            } else {
                HumanModels[i].SetActive(false);
            }
        }
	}
}
