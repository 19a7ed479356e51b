using UnityEngine;

/// <summary>
/// The round's score. Each hit or kill adds to it and pops a score bubble where it happened.
/// </summary>
public class GameScore : MonoBehaviour {
    public static int PlayerScore;
    private static GameScore Instance;

    [SerializeField]
    private ScoreBubble ScoreBubble_Prefab;

    private void Awake () {
        // Every game starts from zero.
        PlayerScore = 0;
        Instance = this;
    }

    public static void IGotScore (int Score, Vector3 Position) {
        PlayerScore += Score;
        ScoreBubble Bubble = Instantiate(Instance.ScoreBubble_Prefab, Position, Quaternion.identity);
        Bubble.Scored(Score, Position, "");
    }
}
