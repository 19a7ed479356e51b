/*
 * Fills a high-score list from Game Jolt on Start. A table id is picked from
 * SceneToScene.WhatDeviceIsThis and Scores.Get is asked for that table. Its callback writes each
 * returned score into a CustomScoreElement, using the scene's ScorePreobject as the first row and
 * as the template for the others.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using GameJolt.API;
using GameJolt.API.Objects;

public class CustomGamejoltHighscore : MonoBehaviour {
    [SerializeField]
    GameObject ScorePreobject;
    public CustomScoreElement[] AllScoreElements;
    GameObject PreviousInstantiation;

    void Start () {
        GetScores();
    }

    void Update () {
        
    }

    void GetScores() {
        // Stays 0 when no branch below matches.
        int TableID = 0;
        if (SceneToScene.WhatDeviceIsThis == SceneToScene.WhatDevice.Web) {
            TableID = 0;
        } else if (SceneToScene.WhatDeviceIsThis == 1) {
            TableID = 83609;
        } else if (SceneToScene.WhatDeviceIsThis == SceneToScene.WhatDevice.Oculus) {
            TableID = 85159;
        }  else if (SceneToScene.WhatDeviceIsThis == 3) {
            TableID = 85159;
        }

        Debug.Log("Start To Score");
        Scores.Get((Score[] scores) => {
            // The first row reuses the template itself, so only scores.Length minus one copies are
            // made; each label is rank plus name, e.g. i = 1 gives "2. " followed by the player's
            // name.
            if (scores != null && scores.Length > 0) {
                AllScoreElements = new CustomScoreElement[scores.Length];
                AllScoreElements[0] = ScorePreobject.GetComponent<CustomScoreElement>();
                AllScoreElements[0].MyValues("1. " + scores[0].PlayerName, scores[0].Value);

                //Return the Score
                for (int i = 1; i < AllScoreElements.Length; i++) {
                    PreviousInstantiation = Instantiate(ScorePreobject, ScorePreobject.transform.position, Quaternion.identity);
                    PreviousInstantiation.transform.parent = ScorePreobject.transform.parent;
                    // Reset because setting transform.parent keeps the world scale rather than the
                    // local one.
                    PreviousInstantiation.transform.localScale = Vector3.one;

                    AllScoreElements[i] = PreviousInstantiation.GetComponent<CustomScoreElement>();
                    AllScoreElements[i].MyValues((i + 1) + ". " + scores[i].PlayerName, scores[i].Value);
                }
            } else {
                Debug.Log("Not Found");
                // With no scores, the template alone shows a placeholder line with a score of 0.
                AllScoreElements = new CustomScoreElement[1];
                AllScoreElements[0] = ScorePreobject.GetComponent<CustomScoreElement>();
                AllScoreElements[0].MyValues("NO SCORES FOUND", 0);
            }
        }, TableID, 11, false);
    }
}
