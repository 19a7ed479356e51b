/*
 * Shows one leaderboard row: MyValues writes a label and an integer score into two UI Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomScoreElement : MonoBehaviour {
    [SerializeField]
    Text PlayerName;
    [SerializeField]
    Text PlayerScore;

    void Start () {
    }

    void Update () {
        
    }

    public void MyValues(string WhatName, int Score) {
        PlayerName.text = WhatName;
        PlayerScore.text = Score.ToString();
    }
}
