using UnityEngine;

/// <summary>
/// The timed round, on the object tagged GameLogic: controls go on when it starts and off after
/// RoundTime seconds, when the end-of-round menu shows.
/// </summary>
public class GameRules : MonoBehaviour {
    public float RoundTime;
    public GameObject EndOfRoundMenu_OBJ;

    private float TimeLeft;
    private bool RoundRunning;

    private void Start () {
        TimeLeft = RoundTime;
        RoundRunning = true;
        PlayerMovement.ControlsAvailable_bool = true;
    }

    private void Update () {
        if (RoundRunning) {
            TimeLeft -= Time.deltaTime;
            if (TimeLeft <= 0f) {
                RoundRunning = false;
                PlayerMovement.ControlsAvailable_bool = false;
                EndOfRoundMenu_OBJ.SetActive(true);
            }
        }
    }

    public void Last_PlayAgain () {
        GotoScene(2);
    }

    public void Last_Menu () {
        GotoScene(1);
    }

    private void GotoScene (int Scene) {
        GameObject.FindGameObjectWithTag("SceneToScene").GetComponent<SceneToScene>().GotoNewScene(Scene);
    }
}
