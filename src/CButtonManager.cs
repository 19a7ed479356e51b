/*
 * Drives a row of CButtonBehaviour buttons from a Rewired player. Each frame, Update reads the
 * stick and the Smash button. A fresh left or right push moves focus one step along
 * ButtonScriptsArray, wrapping at both ends, and Smash calls Selected on the focused button.
 * CurrentActiveButton is the shared index that the step methods and Catalog_FocusThis move; every
 * focus change calls Focused_Off on the old button and Focused_On on the new one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Rewired;

public class CButtonManager : MonoBehaviour
{
	public Color ColorOn, ColorOff;

	#region PlayerInput Parameters
	private int playerId = 0; // The Rewired player id of this character
	private Player player; // The Rewired Player
	public Vector3 moveVector; // The vector that we'll set to tell our character to move
	private bool Smash;
	/// <summary>
	/// Latches that make a held stick step only once; they clear when the stick returns inside
	/// ±0.01 or flips to the other side.
	/// </summary>
	bool PlayerStepR_bool, PlayerStepL_bool;
	#endregion

	int CurrentActiveButton = 0;
	[SerializeField]
	CButtonBehaviour[] ButtonScriptsArray;
    public bool ButtonLock = false;

    public GameObject Game_GiveYourNameROOT;
    public InputField PlayerNameInputField;

    /// <summary>
    /// Needs at least one button, because every button is given its order and colors and unfocused,
    /// and then index 0 gets the first focus.
    /// </summary>
    void Start() {
		for (int i = 0; i < ButtonScriptsArray.Length; i++)	{
			ButtonScriptsArray [i].MyButtonOrder = i;
			ButtonScriptsArray [i].ColorOn = ColorOn;
			ButtonScriptsArray [i].ColorOff = ColorOff;
			ButtonScriptsArray [i].Focused_Off ();
		}
		ButtonScriptsArray [0].Focused_On ();

        if (PlayerNameInputField != null) {
            PlayerNameInputField.ActivateInputField();
        }
	}
	
	void Update () {
		GetInput ();
		ProcessInput ();
	}

	void GetInput() {
		if(player != null) {

			moveVector.x = player.GetAxis("MoveHorz");
			moveVector.y = player.GetAxis("MoveVert");
			Smash = player.GetButtonDown("Smash");
			
		}

		else  {
			// The player is fetched on the first pass, so input is only read from the next frame
			// on.
			player = ReInput.players.GetPlayer(playerId);
		}
	}
    	
	void ProcessInput() {
		//Input Move
		if (moveVector.x > 0.01f) {
			if (!PlayerStepR_bool)	{
				PlayerStepR_bool = true;
				PlayerStepL_bool = false;
				Catalog_MoveRight();
			}
		} else if (moveVector.x < -0.01f) {
			if (!PlayerStepL_bool) {
				PlayerStepL_bool = true;
				PlayerStepR_bool = false;
				Catalog_MoveLeft();
			}
		} else {
			PlayerStepR_bool = false;
			PlayerStepL_bool = false;
		}

		if (Smash) {
				ButtonScriptsArray[CurrentActiveButton].Selected ();
		}
	}

	void Catalog_MoveRight(){
        AudioController.Play("UI_NextButton");

		ButtonScriptsArray [CurrentActiveButton].Focused_Off ();
		CurrentActiveButton++;
		if ( CurrentActiveButton >= ButtonScriptsArray.Length ) {
			CurrentActiveButton = 0;
		}
		// Only one inactive button is stepped over: with four buttons at index 3, moving right
		// wraps to 0 and, if button 0 is inactive, lands on 1.
		if (!ButtonScriptsArray [CurrentActiveButton].gameObject.activeSelf) {
			CurrentActiveButton++;
			if ( CurrentActiveButton >= ButtonScriptsArray.Length ) {
				CurrentActiveButton = 0;
			}
		}

		ButtonScriptsArray [CurrentActiveButton].Focused_On ();

	}

	void Catalog_MoveLeft(){
        AudioController.Play("UI_NextButton");

		ButtonScriptsArray [CurrentActiveButton].Focused_Off ();
		CurrentActiveButton--;
		if ( CurrentActiveButton < 0 ) {
			CurrentActiveButton = ButtonScriptsArray.Length-1;
		}
		if (!ButtonScriptsArray [CurrentActiveButton].gameObject.activeSelf) {
			CurrentActiveButton--;
			if ( CurrentActiveButton < 0 ) {
				CurrentActiveButton = ButtonScriptsArray.Length-1;
			}
		}

		ButtonScriptsArray [CurrentActiveButton].Focused_On ();

	}

	/// <summary>
	/// FocusThis must be a valid index into ButtonScriptsArray; all buttons are unfocused before
	/// that one is focused.
	/// </summary>
	public void Catalog_FocusThis(int FocusThis){
		CurrentActiveButton = FocusThis;
		for (int i = 0; i < ButtonScriptsArray.Length; i++)	{
			ButtonScriptsArray [i].Focused_Off ();
		}
		ButtonScriptsArray [FocusThis].Focused_On ();
	}
}
