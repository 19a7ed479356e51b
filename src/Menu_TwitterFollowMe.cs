/*
 * Opens a fixed external page in a new browser tab through page JavaScript, so it only does
 * anything when the game runs inside a web page.
 */
using UnityEngine;

public class Menu_TwitterFollowMe : MonoBehaviour {
    
    private void Start () {
	
	}
	
	private void Update () {
	
	}

    public void GoToMyTwitter () {
        Application.ExternalEval("window.open('https://twitter.com/example_dev/','_blank')");
    }

}
