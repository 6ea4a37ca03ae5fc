using UnityEngine;

/// <summary>
/// Draws the bottom bar for the pause, win and lose states read from PlayerInputState. Only pause
/// darkens the screen and shows the controls overlay.
/// </summary>
public class PauseMenuScript : MonoBehaviour {

	//buttons to display on the menu we will have a pause and restart
	public Texture buttonA;
	public Texture buttonB;
	public Texture buttonEnter;
	public Texture buttonM;
	public Texture controlsTexture;
	//font of the text displayed
	public Font font;
	
	//gray background
	public TransformableSprite background;
	
	//size of the button image to be displayed
	int imageSize;
	
	//the correct location to place it on the menu:
	int bottomOffset;
	int bottomOffsetText;
	int buttonAPos;
	int buttonBPos;
	int buttonEnterPos;
	int buttonMPos;
	
	//total width of the options menu on the bottom
	int optionsBackgroundWidth;
	
	GUIStyle style;
	
	//indicate some strings to show in the menu
	string textA;
	
	//to darken the screen or not
	bool screenDarkened;
	
	//save the sprite we are darkening the screen with
	TransformableSprite sprite;

	TransformableSprite controls;
	
	//Script that controls music of the level
	MusicController music;
		
	/// <summary>
	/// Sizes are computed once, so a later resolution change is not followed. At 1280x720:
	/// imageSize 72, bottomOffset 630, buttonAPos 213, buttonBPos 728, font 36, text top 630 + 36 -
	/// 18 = 648.
	/// </summary>
	void Start () {
		//size of the options to be displayed
		imageSize = Screen.height / 10;
		
		//location offsets
		bottomOffset = Screen.height - (Screen.height / 8);
		
		//position of the options (will be 1/6 from left margin and 5/8 of the way)
		buttonAPos = Screen.width * 1 / 6;
		buttonBPos = Screen.width * 5 / 8 - imageSize;
		
		//the next options will be placed after the images
		buttonEnterPos = buttonAPos + imageSize + 200;
		buttonMPos = buttonBPos + imageSize + 200;
		
		//set the style for the text (bigger font, white color)
		style = new GUIStyle();
		style.font = font;
		style.fontSize = Screen.height / 20;
		style.normal.textColor = Color.white;
		
		//default text for restart
		textA = "- Restart";
		
		//bottom of the text will be at least bottomOffset + imageSize
		//so it will be bottomOffset + imageSize / 2 - size of the text / 2
		//satisfies the text will be at least in the right place
		bottomOffsetText = bottomOffset + (imageSize / 2) - (style.fontSize / 2);
		
		//total width of the bottom options
		optionsBackgroundWidth = Screen.width * 3 / 4;
		
		//indicates if the menu is being displayed or not
		screenDarkened = false;

		//get the music controller on the level
		music = GameObject.Find("MusicController").GetComponent<MusicController>();
	}
	
	/// <summary>
	/// OnGUI can run several times per frame. DarkenScreen's flag keeps it to one sprite per pause,
	/// while PauseMusic is called on every pass.
	/// </summary>
	void OnGUI () {
		//check if the game is in pause (and show the paused screen) or not
		switch (PlayerInputState.GetInputState ())
		{
		case InputState.Playing :
			//stop showing the menu
			UnDarkenScreen ();
			break;
		case InputState.Paused :
			//update the text for the menu
			textA = "- Restart";
			
			//and show paused interface
			DarkenScreen ();
			ShowOptionsMenu();
			ShowControls ();
			music.PauseMusic ();
			break;
		case InputState.Win :
			//update the text for the menu
			textA = "- Continue";
			
			//and show won interface elements
			ShowOptionsMenu();
			break;
		case InputState.Lose :
			//update the text for the menu
			textA = "- Restart";
			
			//and show lose interface elements
			ShowOptionsMenu();
			music.PauseMusic ();
			break;
		}
	}

	void ShowOptionsMenu() {
		//menu will show a gray bar on the bottom
		GUI.Box(new Rect(Screen.width * 1 / 8, bottomOffset, optionsBackgroundWidth, imageSize), string.Empty);
		
		//the buttons to press to go back or to exit
		GUI.Label(new Rect(buttonAPos,bottomOffset,imageSize,imageSize),buttonA);
		GUI.Label(new Rect(buttonBPos,bottomOffset,imageSize,imageSize),buttonB);
		GUI.Label(new Rect(buttonAPos + imageSize + 10,bottomOffset,imageSize,imageSize),buttonEnter);
		GUI.Label(new Rect(buttonBPos + imageSize + 10,bottomOffset,imageSize,imageSize),buttonM);
		
		//the text for each button
		GUI.Label(new Rect(buttonAPos + imageSize * 2 + 10,bottomOffsetText,0,style.fontSize),textA,style);
		GUI.Label(new Rect(buttonBPos + imageSize * 2 + 10,bottomOffsetText,100,style.fontSize),"- Level Select",style);
	}
	
	
	void ShowControls()
	{
		GUI.Box(new Rect((Screen.width / 2) - ((Screen.width * 3 / 4) / 2), Screen.height / 16, Screen.width * 3 / 4, Screen.height * 3 / 4), string.Empty);
		GUI.Label(new Rect((Screen.width / 2) - ((Screen.width * 3 / 4) / 2), Screen.height / 16, Screen.width * 3 / 4, Screen.height * 3 / 4), controlsTexture);
	}

	void DarkenOptions()
	{
		sprite = (TransformableSprite) Instantiate(background, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y,0), Quaternion.identity);
		sprite.SetColor(0.0f, 0.0f, 0.0f, 0.25f);
	}
	void DarkenScreen()
	{
		if (!screenDarkened)
		{
			// The sprite is placed at the camera's x and y with z 0. It is kept in sprite so
			// UnDarkenScreen can destroy that same object.
			sprite = (TransformableSprite) Instantiate(background, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y,0), Quaternion.identity);
			sprite.SetColor(0.0f, 0.0f, 0.0f, 0.25f);
			screenDarkened = true;
		}
	}
	
	void UnDarkenScreen()
	{
		// Music resumes only when a pause overlay existed. Going from Lose back to Playing does
		// not pass through here.
		if (screenDarkened)
		{
			Destroy (sprite.gameObject);
			screenDarkened = false;
			music.UnpauseMusic();
		}
	}
}
