/*
 * Gives a UI letter feedback: hover on and off swap its background color, and activation plays a
 * short punch scale tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaycastLetter : MonoBehaviour {

	public string MyLetter;
	public Text Letter_text;
	public Image MyBackground_image;

	public Color Color_blink;
	public Color Color_hover;
	public Color Color_Off;


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Raycast_HoverON(){
		MyBackground_image.color = Color_hover;
	}

	public void Raycast_HoverOFF(){
		MyBackground_image.color = Color_Off;
	}
	public void Raycast_Activate(){
		// Activation is ignored while a tween runs on this object, so repeated calls do not stack
		// punches.
		if(!LeanTween.isTweening(this.gameObject)){
			LeanTween.scale(this.gameObject, (Vector3.one * 0.3f),0.1f).setEase(LeanTweenType.punch);
		}

	}



}
