/*
 * Draws one centered button that loads the StartMenu scene when clicked.
 */
using UnityEngine;

public class RestartToStartScript : MonoBehaviour
{
		
		public GUISkin customSkin;
		
		public void OnGUI ()
		{
				
				int buttonWidth = 100;
				int buttonHeight = 100;
				int buttonWidthHalve = buttonWidth / 2;
				
				int x = Screen.width / 2;
				
				// Subtracting half the width centers the 100-pixel button horizontally; its top
				// stays fixed at 390 pixels.
				if (GUI.Button (new Rect (x - buttonWidthHalve, 390, buttonWidth, buttonHeight), "Restart")) {
						//load menu level next
						Application.LoadLevel ("StartMenu");
				}
		}
}
