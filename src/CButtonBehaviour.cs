/*
 * Drives one menu button. The manager moves focus with Focused_On and Focused_Off, which swap
 * colors and scale. Clicks and hovers first pass the button's order to the manager's
 * Catalog_FocusThis, and a click then runs Selected. Selected carries out the action chosen by
 * MyButtonAction, such as opening the name view, submitting a score, restarting, changing scene,
 * or swapping the highscore and credits panels. When DDD_bool is set, the button also owns a
 * particle system and a 3D root, which emit, show and spin only while focused. Action 1 is
 * resolved once in Start and may be rewritten to action 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class CButtonBehaviour : MonoBehaviour
{
    public bool DDD_bool; 
    [SerializeField] private ParticleSystem DDD_ParticleSystem;
    /// <summary>
    /// Holds the inspector emission rate captured in Awake, so Focused_On can restore it after
    /// Focused_Off sets it to zero.
    /// </summary>
    private float DDD_ParticleEmissionRate;
    [SerializeField] private GameObject DDDRoot_obj; 

    // colors
    public Color ColorOn;
    public Color ColorOff;
    [SerializeField] private CButtonManager Manager_script; // contains behaviour for all the bt_s
    [SerializeField] private Image ButtonBG_image;
    [SerializeField] private Text ButtonText;
    

    // action settings
    public int MyButtonOrder; // set in inspector
    /// <summary>
    /// Selected acts on 2 through 7, 10 and 11. Action 1 matters only in Start, and any other value
    /// just plays the click sound and tween.
    /// </summary>
    public int MyButtonAction; // set in inspector

    /// <summary>
    /// Update reads this, so the 3D root spins only while the button is focused.
    /// </summary>
    public bool Focused_bool = false;
    GameRules GameRulesScript;
    SceneToScene SceneToScene_script;
    MakeHighScore MakeHighScore_script;                           

    public GameObject MainMenu_HighScoreOBJ;
    public GameObject MainMenu_CreditsOBJ;

    public GameObject OpenThisView_OBJ;
    public GameObject HideThisObject_OBJ;


    void Awake()
    {
        if(DDD_bool)
        {
            // The rate must be read before it is zeroed, or the inspector value would be lost; the
            // button starts silent until it gains focus.
            DDD_ParticleEmissionRate = DDD_ParticleSystem.emissionRate;
            DDD_ParticleSystem.emissionRate = 0;
        }
    }

    void Start()
    {
        if(MyButtonAction == 1)
        {
            CheckIfPlayerHasLoggedIn();
        }
    }

    void Update()
    {
        if(DDD_bool && Focused_bool == true)
            DDDRoot_obj.transform.Rotate(new Vector3(0,40f,0) * Time.deltaTime);
    }

    public void Focused_On()
    {
        Focused_bool = true;
        // Focused buttons sit at full scale and unfocused ones at 0.9, so gaining focus makes the
        // background about 11% larger.
        ButtonBG_image.transform.localScale = Vector3.one;


        // In 3D mode the text color changes, not the background color.
        if(DDD_bool)
        {
            DDD_ParticleSystem.gameObject.SetActive(true);
            DDD_ParticleSystem.emissionRate = DDD_ParticleEmissionRate;
            DDDRoot_obj.transform.localScale = Vector3.one;
            ButtonText.color = ColorOn;
        }
        else    // default
            ButtonBG_image.color = ColorOn;
    }

    public void Focused_Off()
    {
        Focused_bool = false;
        ButtonBG_image.transform.localScale = new Vector3(0.9f, 0.9f,0.9f);

        if (DDD_bool)
        {
            DDD_ParticleSystem.gameObject.SetActive(false);
            DDD_ParticleSystem.emissionRate = 0;
            // A zero scale hides the 3D model without deactivating it.
            DDDRoot_obj.transform.localScale = Vector3.zero;
            ButtonText.color = ColorOff;
        }
        else 
            ButtonBG_image.color = ColorOff;
    }

    public void Selected()
    {
        // A locked manager or an inactive button ignores the press entirely, with no sound or
        // tween.
        if (!Manager_script.ButtonLock && this.gameObject.activeSelf)
        {
            AudioController.Play("UI_ButtonClicked");
            // The punch ease with a 0.1 vector gives the background a short bounce lasting half a
            // second.
            LeanTween.scale(ButtonBG_image.gameObject, Vector3.one * 0.1f, 0.5f).setEase(LeanTweenType.punch);

            if (MyButtonAction == 10)
            {
                // GO to name giving view
                Debug.Log("Open name view");

                Manager_script.Game_GiveYourNameROOT.SetActive(true);
                Manager_script.gameObject.SetActive(false);
            }
            else if(MyButtonAction == 11)
            {
                // Sub Highscore - now for real
                Debug.Log("Submit forealz");
                AudioController.Play("MatchEndJingle");

                // A score of zero or less skips submission, but the views below still switch.
                if (GameScore.PlayerScore > 0)
                {
                    MakeHighScore_script = GameObject.FindGameObjectWithTag("SceneToScene").GetComponent<MakeHighScore>();
                    string PlayerName = Manager_script.PlayerNameInputField.text;
                    // An empty typed name falls back to the text currently shown by the field's
                    // text component.
                    if (PlayerName == string.Empty)
                    {
                        PlayerName = Manager_script.PlayerNameInputField.textComponent.text;
                    }

                    MakeHighScore_script.MakeAssemblyHighScore(PlayerName, GameScore.PlayerScore);
                }


                // Both target objects are optional, and null ones are left alone.
                if (OpenThisView_OBJ != null)
                    OpenThisView_OBJ.SetActive(true);

                if (HideThisObject_OBJ != null)
                    HideThisObject_OBJ.SetActive(false);

               
                Manager_script.gameObject.SetActive(false);
            }

            else if (MyButtonAction == 2)
            {
                //play again
                Debug.Log("Play Again");
                // The object tagged GameLogic is looked up on each press, not kept from Start.
                GameRulesScript = GameObject.FindGameObjectWithTag("GameLogic").GetComponent<GameRules>();
                GameRulesScript.Last_PlayAgain();
            }
            else if (MyButtonAction == 3)
            {
                //go to mainmenu
                Debug.Log("Go to MainMenu");
                GameRulesScript = GameObject.FindGameObjectWithTag("GameLogic").GetComponent<GameRules>();
                GameRulesScript.Last_Menu();
            }
            else if (MyButtonAction == 4)
            {
                //play again - from the cover
                Debug.Log("MENU Play Again");
                SceneToScene_script = GameObject.FindGameObjectWithTag("SceneToScene").GetComponent<SceneToScene>();
                // Passes 2 to GotoNewScene on the object tagged SceneToScene.
                SceneToScene_script.GotoNewScene(2);
            }
            else if (MyButtonAction == 5)
            {
                //show leaderboard
                Debug.Log("ShowLeadeBoard");
                MakeHighScore_script = GameObject.FindGameObjectWithTag("SceneToScene").GetComponent<MakeHighScore>();
                MakeHighScore_script.ShowLeaderboard();
            }
            else if (MyButtonAction == 6)
            {
                Debug.Log("MainMenu Show Highscore");
                Show_Highscore();
            }
            else if (MyButtonAction == 7)
            {
                Debug.Log("MainMenu Show Credits");
                Show_Credits();
            }

        } // end if lock
    }

    public void OnScreenClick()
    {
        Debug.Log("Someone ClickedMe");
     
        // Focus moves before Selected runs, so the clicked button is the focused one when its
        // action fires.
        Manager_script.Catalog_FocusThis(MyButtonOrder);
        Selected();
    }

    public void FocusOnMe_hover()
    {
        // A hover only moves focus; no action fires.
        Manager_script.Catalog_FocusThis(MyButtonOrder);
    }


    private void CheckIfPlayerHasLoggedIn()
    {
        if (MyButtonAction == 1) // user online highscore
        {
            // Only web player and WebGL builds check the login. Elsewhere the button keeps action
            // 1, which Selected treats as click feedback only.
            if (Application.platform == RuntimePlatform.OSXWebPlayer ||
                Application.platform == RuntimePlatform.WindowsWebPlayer ||
                Application.platform == RuntimePlatform.WebGLPlayer)
            {
                // A non-null current user from the GameJolt API manager counts as logged in.
                bool Gb_IsLoggedIn = GameJolt.API.Manager.Instance.CurrentUser != null;
                if (Gb_IsLoggedIn)
                {
                    MakeHighScore_script = GameObject.FindGameObjectWithTag("SceneToScene").GetComponent<MakeHighScore>();
                    // Submits the current score as soon as the scene starts, before any press.
                    MakeHighScore_script.MakeHighScoreNow(GameScore.PlayerScore);
                    if (ButtonText != null)
                    {
                        ButtonText.text = "Highscore";
                        // The button switches to action 5, so a later press shows the leaderboard.
                        // This happens only when ButtonText is assigned.
                        MyButtonAction = 5; // overwrite so it gets up the leaderboard
                    }
                }
            } // end if platform
        } // end if action
    }

    private void Show_Highscore()
    {
        // Panels left unassigned in the inspector are found by tag on first use and stored in the
        // fields shared with Show_Credits.
        if( MainMenu_HighScoreOBJ == null)
            MainMenu_HighScoreOBJ = GameObject.FindGameObjectWithTag("Human");

        if(MainMenu_CreditsOBJ == null)
            MainMenu_CreditsOBJ = GameObject.FindGameObjectWithTag("Weapon");


        // Showing one panel always hides the other.
        MainMenu_HighScoreOBJ.SetActive(true);
        MainMenu_CreditsOBJ.SetActive(false);
    }

    private void Show_Credits()
    {
        if (MainMenu_HighScoreOBJ == null)
            MainMenu_HighScoreOBJ = GameObject.FindGameObjectWithTag("Human");

        if (MainMenu_CreditsOBJ == null)
            MainMenu_CreditsOBJ = GameObject.FindGameObjectWithTag("Weapon");


        MainMenu_HighScoreOBJ.SetActive(false);
        MainMenu_CreditsOBJ.SetActive(true);
    }

}
