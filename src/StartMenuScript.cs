using UnityEngine;

public class StartMenuScript : MonoBehaviour
{
	public GUISkin customSkin;
	
	/// <summary>
	/// The custom skin replaces GUI.skin only when assigned. The button is placed like the restart
	/// one, at a fixed 390 pixels.
	/// </summary>
	public void OnGUI ()
	{
		
		// Set the custom skin if we have one.
		if (customSkin != null)
				GUI.skin = customSkin;
		
		int buttonWidth = 100;
		int buttonHeight = 100;
		int buttonWidthHalve = buttonWidth / 2;
		
		int x = Screen.width / 2;
		
		// Play button
		if (GUI.Button (new Rect (x - buttonWidthHalve, 390, buttonWidth, buttonHeight), "Play")) {
			// Loads the level selection.
			Application.LoadLevel ("LevelSelection");		
		}
	}
}
