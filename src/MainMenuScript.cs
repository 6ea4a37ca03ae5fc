using UnityEngine;

/// <summary>
/// Has two modes: the blinking start prompt while displayingOptions is false, and the option list
/// while it is true. The controls overlay is drawn in OnGUI on top of the option list.
/// </summary>
public class MainMenuScript : MonoBehaviour {
	
	//all the objects inside the main menu
	public SpriteRenderer grayBox;
	public TextMesh pressA;
	public TextMesh play;
	public TextMesh controls;
	public TextMesh credits;
	public TextMesh quit;
	public Texture controlsTexture;
	public SpriteRenderer AButton;
	public SpriteRenderer EnterButton;
	
	//controls the screen when displaying controls
	bool displayingOptions;
	bool displayingControls;
	
	//controls the amount of time the PressA text is displayed or not displayed
	public float blinkingTime;
	/// <summary>
	/// One blink cycle lasts three times this value. The prompt shows while more than timeToBlink
	/// is left and hides for the last timeToBlink. With 0.5 it shows for 1.0s and hides for 0.5s.
	/// </summary>
	public float timeToBlink = 0.5f;
	
	//used to differentiate if the menu selection changed
	float previousVertical;
	
	//indicates which menu option has been selected
	enum MenuSelection
	{
		Play, Controls, Credits, Quit, None
	} MenuSelection selection;
	
	//Used to access the background music controller
	MusicController music;
	
	/// <summary>
	/// Needs an active object named MusicController in the scene, or the GetComponent call throws.
	/// The timer starts at a full cycle, 1.5s with the default.
	/// </summary>
	void Start(){
		//when starting, time we have to wait until the menu starts is the triple of what has to be used to display/hide PressA
		blinkingTime = timeToBlink + timeToBlink + timeToBlink;
		
		//initialize the menu so PressA appears and menu does not appears
		//set the initial menu selection (play game is selected)
		ChangeToStart();
		
		//initialize the previousVertical to be zero (no joystick movement)
		previousVertical = 0.0f;
		
		//find the controller responsible for background music on menu
		music = GameObject.Find("MusicController").GetComponent<MusicController>();
		
		//start playing background music
		music.PlayMusic();

		displayingControls = false;
	}
	
	void Update () {
		// Key and button releases are used, so holding a button triggers once and not every frame.
		if(Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.A) || Input.GetButtonUp("A Button Boy Menu") || Input.GetButtonUp("A Button Girl Menu"))
		{
			if(displayingOptions)
			{
				//load the selected option
				switch (selection)
				{
					case MenuSelection.Play:
						// Scenes are loaded by build index, so the order in the build settings
						// decides what Play and Credits open.
						Application.LoadLevel(1);
						break;
					case MenuSelection.Controls:
						// The overlay flag is flipped first and its negation is passed on. The
						// option texts and box are hidden while the overlay shows and come back
						// when it closes.
						displayingControls = !displayingControls;
						ChangeToControls(!displayingControls);
						break;
					case MenuSelection.Credits:
						Application.LoadLevel(2);
						break;
					case MenuSelection.Quit:
						//exits the program
						Application.Quit();
						break;
					default:
						break;
				}
			}
			else{
				//change from the beginning simple to the bigger menu
				ChangeToMenu();
			}
		}
		else if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("B Button Boy") || Input.GetButtonUp("B Button Girl"))
		{
			// Back closes only the overlay when it is open. Otherwise it returns to the start
			// prompt.
			if (displayingControls)
			{
				displayingControls = false;
				ChangeToControls(!displayingControls);
			}
			else
			{
				ChangeToStart();
			}
		}
		
		if(!displayingOptions)
		{
			
			// The countdown runs only on the start prompt.
			blinkingTime -= Time.deltaTime;
			if (blinkingTime > timeToBlink)
			{
				pressA.gameObject.renderer.enabled = true;
				AButton.enabled = true;
				EnterButton.enabled = true;
			}
			else if(blinkingTime <= timeToBlink && blinkingTime > 0.0f)
			{
				pressA.gameObject.renderer.enabled = false;
				AButton.enabled = false;
				EnterButton.enabled = false;
			}
			else
			{
				// Past zero the timer refills. The prompt stays hidden this frame and reappears on
				// the next.
				blinkingTime = timeToBlink + timeToBlink + timeToBlink;
			}
		}
		else
		{
			// The selection moves once per push, and not while the controls overlay shows. The axis
			// must return to exactly zero before the next step. Positive is up, and the list wraps
			// from Play to Quit and back.
			float vertical = Input.GetAxis("Vertical");
			//if the joystick has not been changed before and has some input
			if(previousVertical == 0.0f && vertical != 0.0f && !displayingControls)
			{
				//if play game was selected
				if(selection == MenuSelection.Play)
				{
					//change the color so it looks like it's not selected anymore
					play.color = new Color (0xFF, 0xFF, 0xFF);
					
					//check which direction the input is moving
					if(vertical > 0)
					{
						//change the selection color to indicate it's been selected
						quit.color = new Color (0xFF, 0xFF, 0x00);
						//update the selection object
						selection = MenuSelection.Quit;
					}
					else
					{
						//change the selection color to indicate it's been selected
						controls.color = new Color (0xFF, 0xFF, 0x00);
						//update the selection object
						selection = MenuSelection.Controls;
					}
				}
				//if controls was selected
				else if (selection == MenuSelection.Controls)
				{
					//change the color so it looks like it's not selected anymore
					controls.color = new Color (0xFF, 0xFF, 0xFF);
					
					//check which direction the input is moving
					if(vertical > 0)
					{
						//change the selection color to indicate it's been selected
						play.color = new Color (0xFF, 0xFF, 0x00);
						//update the selection object
						selection = MenuSelection.Play;
					}
					else
					{
						//change the selection color to indicate it's been selected
						credits.color = new Color (0xFF, 0xFF, 0x00);
						//update the selection object
						selection = MenuSelection.Credits;
					}
				}
				//if credits was selected
				else if (selection == MenuSelection.Credits)
				{
					//change the color so it looks like it's not selected anymore
					credits.color = new Color (0xFF, 0xFF, 0xFF);
					
					//check which direction the input is moving
					if(vertical > 0)
					{
						//change the selection color to indicate it's been selected
						controls.color = new Color (0xFF, 0xFF, 0x00);
						//update the selection object
						selection = MenuSelection.Controls;
					}
					else
					{
						//change the selection color to indicate it's been selected
						quit.color = new Color (0xFF, 0xFF, 0x00);
						//update the selection object
						selection = MenuSelection.Quit;
					}
				}
				//if quit was selected
				else if (selection == MenuSelection.Quit)
				{
					//change the color so it looks like it's not selected anymore
					quit.color = new Color (0xFF, 0xFF, 0xFF);
					
					//check which direction the input is moving
					if(vertical > 0)
					{
						//change the selection color to indicate it's been selected
						credits.color = new Color (0xFF, 0xFF, 0x00);
						//update the selection object
						selection = MenuSelection.Credits;
					}
					else
					{
						//change the selection color to indicate it's been selected
						play.color = new Color (0xFF, 0xFF, 0x00);
						//update the selection object
						selection = MenuSelection.Play;
					}
				}
			}
			// Stored even when nothing changed, so the next frame can detect a fresh push.
			previousVertical = vertical;
		}
	}

	void OnGUI() {
		if (displayingControls) {
			ShowControls();
		}
	}

	
	void ShowControls() {
		// The box is centred at three quarters of the screen size. At 1280x720: x = 640 - 960/2 =
		// 160, y = 720/16 = 45, size 960x540.
		GUI.Box(new Rect((Screen.width / 2) - ((Screen.width * 3 / 4) / 2), Screen.height / 16, Screen.width * 3 / 4, Screen.height * 3 / 4), string.Empty);
		GUI.Label(new Rect((Screen.width / 2) - ((Screen.width * 3 / 4) / 2), Screen.height / 16, Screen.width * 3 / 4, Screen.height * 3 / 4), controlsTexture);
	}

	/// <summary>
	/// Selection becomes None here, and the switch in Update is skipped anyway while
	/// displayingOptions is false.
	/// </summary>
	void ChangeToStart()
	{
		//indicate to the script that the main menu is not being displayed
		displayingOptions = false;
		
		//setting up gray box elements
		grayBox.enabled = false;
		play.gameObject.renderer.enabled = false;
		controls.gameObject.renderer.enabled = false;
		credits.gameObject.renderer.enabled = false;
		quit.gameObject.renderer.enabled = false;
		
		//setting up main menu elements
		selection = MenuSelection.None;
		pressA.gameObject.renderer.enabled = true;
		AButton.enabled = true;
		EnterButton.enabled = true;
	}
	
	/// <summary>
	/// Every time the menu opens, the highlight resets to Play.
	/// </summary>
	void ChangeToMenu()
	{
		//indicate to the script that the main menu is being displayed
		displayingOptions = true;
		
		//setting up gray box elements
		grayBox.enabled = true;
		play.gameObject.renderer.enabled = true;
		controls.gameObject.renderer.enabled = true;
		credits.gameObject.renderer.enabled = true;
		quit.gameObject.renderer.enabled = true;
		
		//set the initial selection to be play, and change the color to indicate it's being selected
		selection = MenuSelection.Play;
		// Color channels are floats with 1 as full, so 0xFF (255) lies above the range. (0xFF,
		// 0xFF, 0x00) shows as yellow and all 0xFF as white. Alpha defaults to 1.
		play.color = new Color (0xFF, 0xFF, 0x00);
		
		//also putting the color of other text to be like not selected
		controls.color = new Color (0xFF, 0xFF, 0xFF);
		credits.color = new Color (0xFF, 0xFF, 0xFF);
		quit.color = new Color (0xFF, 0xFF, 0xFF);
		
		//setting up main menu elements
		pressA.gameObject.renderer.enabled = false;
		AButton.enabled = false;
		EnterButton.enabled = false;
	}

	/// <summary>
	/// Only the box and option texts change here; the prompt and button icons are left as they are.
	/// </summary>
	void ChangeToControls(bool isEnabled)
	{
		//setting up gray box elements

		grayBox.enabled = isEnabled;
		play.gameObject.renderer.enabled = isEnabled;
		controls.gameObject.renderer.enabled = isEnabled;
		credits.gameObject.renderer.enabled = isEnabled;
		quit.gameObject.renderer.enabled = isEnabled;
	}
}
