using UnityEngine;
using GameJolt.API;

/// <summary>
/// Sends scores to the device's Game Jolt table and opens its leaderboard. Lives on the object
/// tagged SceneToScene.
/// </summary>
public class MakeHighScore : MonoBehaviour {

    /// <summary>
    /// A guest's score under the name typed at the end of the round.
    /// </summary>
    public void MakeAssemblyHighScore (string PlayerName, int Score) {
        Scores.Add(Score, PlayerName, DeviceTableID());
    }

    /// <summary>
    /// The signed-in Game Jolt user's score.
    /// </summary>
    public void MakeHighScoreNow (int Score) {
        Scores.Add(Score, DeviceTableID());
    }

    public void MakeWebplayerHighScore (int Score) {
        MakeHighScoreNow(Score);
    }

    public void ShowLeaderboard () {
        GameJolt.UI.Manager.Instance.ShowLeaderboards(DeviceTableID());
    }

    // The same tables CustomGamejoltHighscore reads.
    private static int DeviceTableID () {
        switch (SceneToScene.WhatDeviceIsThis) {
            case 1: return 83609;
            case SceneToScene.WhatDevice.Oculus: case 3: return 85159;
            default: return 0;
        }
    }
}
