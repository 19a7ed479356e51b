/*
 * Carries the camera rig and a fade overlay across scene loads. The first instance keeps itself
 * alive, starts the music, chooses between the headset rig and the single camera, then runs the
 * per-level setup; an instance that wakes after the first second destroys itself. On each level
 * load it places itself, under the PlayerFollower object in level 2, and fades the overlay to
 * ColorOff. GotoNewScene fades back to ColorOn and loads the chosen scene 1.5 seconds later.
 */
using UnityEngine;

public class SceneToScene : MonoBehaviour {

	//######################################################################################
	//######################################################################################
	//######################################################################################
	// A script to run on awake that will not destroy anything, and stay through the scenes.



	[SerializeField]
	private GameObject OneViewCamera_OBJ;
	[SerializeField]
	private GameObject OculusRig_OBJ;

	[SerializeField]
	private GameObject FaderOBJ;
	[SerializeField]
	private Material FaderMaterial;
	[SerializeField]
	private Color ColorOn;
	[SerializeField]
	private Color ColorOff;

	/// <summary>
	/// Static, so it is shared by every instance and kept across scenes; it is compared with the
	/// WhatDevice constants.
	/// </summary>
	public static int WhatDeviceIsThis;

	// The values WhatDeviceIsThis is compared with.
	public static class WhatDevice {
		public const int Web = 0;
		public const int Oculus = 2;
	}

	private int NextSceneWillBe;


	void Awake() {
			FaderOBJ.SetActive (true);
			// Takes the material's current color as ColorOn, the color GotoNewScene fades back to.
			ColorOn = FaderMaterial.color;
			// Sets LeanTween's capacity to 3000 tweens.
			LeanTween.init (3000);

			Debug.Log ("SceneToScene Awake Here");
			DontDestroyOnLoad (this.gameObject);
			// Time.time counts from startup, so only an instance woken in the first second
			// continues; copies woken later in other scenes destroy themselves even after
			// DontDestroyOnLoad.
			if (Time.time >= 1f) {
				Destroy (this.gameObject);
			} else {
				AudioController.PlayMusic ("MainMusic");
				// With the value set to Web here, the single-view camera branch below is taken.
				WhatDeviceIsThis = WhatDevice.Web; //let the oculus check this out



				//check if headset or not and adjust camera stuff accordingly
				if (WhatDeviceIsThis == WhatDevice.Oculus) { //if 1, PC, if 2, Oculus
					OculusRig_OBJ.SetActive (true);
					OneViewCamera_OBJ.SetActive (false);
				} else {
					OculusRig_OBJ.SetActive (false);
					OneViewCamera_OBJ.SetActive (true);
				}

				//start into the OnLevelWasLoaded
				OnLevelWasLoaded (Application.loadedLevel);
			}
		}

	void Start() {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnLevelWasLoaded (int level) {



		if (level == 0) {
			Debug.Log ("Player is now in Intro");
			transform.localPosition = Vector3.zero;
			transform.eulerAngles = Vector3.zero;

		} else if (level == 1) {
			Debug.Log ("Player is now in Menu");
			transform.localPosition = Vector3.zero;
			transform.eulerAngles = Vector3.zero;


		} else if (level == 2) {
			Debug.Log ("Player is now in Game");
			GameObject StandardCam = GameObject.FindGameObjectWithTag ("PlayerFollower");
			// Parenting to the PlayerFollower object makes this rig move with it, and the zeroed
			// position puts it on that object.
			transform.parent = StandardCam.transform;
			transform.localPosition = Vector3.zero;
			transform.eulerAngles = Vector3.zero;

		} else {		
			transform.localPosition = Vector3.zero;
			transform.eulerAngles = Vector3.zero;
		}

		Debug.Log ("Start Fader Tweenout");
		FaderOBJ.SetActive (true);
		ColorOn = FaderMaterial.color;
		// Fades the overlay from its current color to ColorOff over one second.
		LeanTween.color (FaderOBJ, ColorOff, 1f);
		



		}



	/// <summary>
	/// WhichScene is the build index passed to Application.LoadLevel.
	/// </summary>
	public void GotoNewScene(int WhichScene){
		NextSceneWillBe = WhichScene;
		LeanTween.color (FaderOBJ, ColorOn, 1f);
		// The 1.5 second delay outlasts the 1 second fade, so the overlay reaches ColorOn before
		// the load.
		Invoke ("NextSceneLoad", 1.5f);
	}

	void NextSceneLoad(){
		// Unparenting first keeps this object from being destroyed along with its parent from the
		// old scene.
		transform.parent = null;
		Application.LoadLevel (NextSceneWillBe);

	}




}
