/*
 * Level picker that shows the sprite and name for the selected level and steps from offsetLevels
 * up to the highest unbeaten level with either player's horizontal axis, wrapping at both ends. A
 * or Return loads the chosen scene. C resets progress and E unlocks every level.
 */
using UnityEngine;

public class LevelSelectScript : MonoBehaviour {

	public TextMesh levelText;
	public int offsetLevels;
	public SpriteRenderer displayedLevel;
	public Sprite[] levelSprites;
	public string[] levelNames;
	private int selectedLevel;
	private int maxSelectableLevel;
	
	private float boyPrevious = 0.0f;
	private float girlPrevious = 0.0f;
	
	MusicController music;
	
	// Use this for initialization
	void Start ()
	{
		SaveGameManager.Init();
		
		maxSelectableLevel = SaveGameManager.GetHighestUnbeatenLevel();
		selectedLevel = maxSelectableLevel;
		
		// levelSprites and levelNames are indexed by level minus offsetLevels, so both arrays need
		// an entry for each level from offsetLevels up to maxSelectableLevel.
		ChangeDisplayedImageAndText(selectedLevel);
		
		boyPrevious = 0.0f;
		girlPrevious = 0.0f;
		
		music = GameObject.Find("MusicController").GetComponent<MusicController>();
	}//end start
	
	// Update is called once per frame
	void Update ()
	{
		
		if(Input.GetKeyDown(KeyCode.C))
		{
			SaveGameManager.ClearSavedGame();
			// After clearing, levels below offsetLevels are marked completed again, so the
			// unbeaten count starts at offsetLevels.
			for ( int i=0; i<offsetLevels; i++ ){
				SaveGameManager.SaveCompletedLevel(i);
			}
			selectedLevel = offsetLevels;
			maxSelectableLevel = SaveGameManager.GetHighestUnbeatenLevel();
			ChangeDisplayedImageAndText(selectedLevel);
		} else if ( Input.GetKeyDown(KeyCode.E) )
		{
			SaveGameManager.EnableAllLevels();
			maxSelectableLevel = SaveGameManager.GetHighestUnbeatenLevel();
			selectedLevel = maxSelectableLevel;
			ChangeDisplayedImageAndText(selectedLevel);
		}
		
		float modBoy = Input.GetAxis("Horizontal Boy");
		float modGirl = Input.GetAxis("Horizontal Girl");
		
		float boyMove = 0;
		float girlMove = 0;
		
		// A step is taken only when the axis was exactly zero last frame, so holding the stick
		// moves one level per push rather than one per frame.
		if ( boyPrevious == 0 )
		{
			if ( modBoy != 0 )
			{
				boyMove = modBoy;
			}
		}
		
		if ( girlPrevious == 0 )
		{
			if ( modGirl != 0 )
			{
				girlMove = modGirl;
			}
		}
		
		boyPrevious = modBoy;
		girlPrevious = modGirl;
		
		if ( boyMove > 0 || girlMove > 0 )
		{
			ChangeDisplayedLevel(1);
		} else if ( boyMove < 0 || girlMove < 0 ){
			ChangeDisplayedLevel(-1);
		}
		
		if ( Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("A Button Boy") || Input.GetButtonUp("A Button Girl") )	
		{
			music.StopMusic();
			Application.LoadLevel(selectedLevel);
		} 
		
		if ( Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("B Button Boy") || Input.GetButtonUp("B Button Girl") ) 
		{
			Application.LoadLevel(0);//main menu
		}
	}//end update
	
	private void ChangeDisplayedLevel(int direction)
	{
		if ( direction > 0 ) // Up / Right
		{
			// Wraps at both ends: with offsetLevels 3 and maxSelectableLevel 5, right from 5 goes
			// to 3 and left from 3 goes to 5.
			if ( (selectedLevel + direction) <= maxSelectableLevel )
			{
				selectedLevel ++;
			}
			else{
				selectedLevel = offsetLevels;
			}
		}
		else //Down / Left
		{
			if ( (selectedLevel + direction) >= offsetLevels )
			{
				selectedLevel --;
			}
			else{
				selectedLevel = maxSelectableLevel;
			}
		}
		ChangeDisplayedImageAndText(selectedLevel);
	}//end changedisplayedlevel
	
	private void ChangeDisplayedImageAndText(int levelNumber)
	{
		displayedLevel.sprite = levelSprites[levelNumber - offsetLevels];
		levelText.text = levelNames[levelNumber - offsetLevels];
	}//end load
}
