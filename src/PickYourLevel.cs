/*
 * Stretches a background texture over the screen and, on every GUI pass, draws five buttons that
 * each load a named scene when clicked.
 */
using UnityEngine;

public class PickYourLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Negative half-screen offsets center the inset on the texture, e.g. an 800x600 screen
		// gives (-400, -300, 800, 600).
		gameObject.GetComponent<GUITexture> ().pixelInset = new Rect (-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
	}
	
	public void OnGUI() {
		
		int buttonWidth = 100;
		int buttonHeight = 100;
		
		// Tutorial spans two widths centered on x at quarter height; the four level buttons run
		// side by side from x-200 to x+200 at half height.
		int x = Screen.width / 2;		
		
		//Tutorial Level
		if(GUI.Button(new Rect(x - buttonWidth, Screen.height/4,buttonWidth *2, buttonHeight),
		              "Tutorial")) {
			// Loads the tutorial level.
			Application.LoadLevel("Tutorial_Level");		
		}
		
		// Level 1
		if(GUI.Button(new Rect(x - buttonWidth * 2, Screen.height / 2, buttonWidth, buttonHeight), "Level 1")) {
			// The first level
			Application.LoadLevel("Level1_Remake");
		}
		
		//Level 2
		if(GUI.Button(new Rect(x - buttonWidth, Screen.height / 2, buttonWidth, buttonHeight), "Level 2")) {
			// Level 2
			Application.LoadLevel("Level2_Remake");
		}
		
		// Level 3
		if(GUI.Button(new Rect(x, Screen.height / 2, buttonWidth, buttonHeight), "Level 3")) {
			// Level 3
			Application.LoadLevel("Level_4");
		}
		
		// Level 4
		if(GUI.Button(new Rect (x + buttonWidth, Screen.height/2, buttonWidth, buttonHeight), "Level 4"))
		{
			//Load Level 5
			Application.LoadLevel("Level_5");
		}
	}
}
