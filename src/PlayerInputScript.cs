/*
 * Handles controller input for both characters each frame. Start caches each character's movement,
 * physical action, power and interaction components, then resets the shared PlayerInputState to
 * all-enabled Playing, and Update dispatches on that state. While playing, each button is gated by
 * the matching PlayerInputState flag. The pause, win and lose screens stop both characters and
 * wait for a button release to reload, advance or leave.
 */
using UnityEngine;

public class PlayerInputScript : MonoBehaviour
{
	private GameObject boy;
	private GameObject girl;
	private MovementScript moveBoy;
	private MovementScript moveGirl;
	
	private CharacterPowerScript boyPower;
	private CharacterPowerScript girlPower;
	
	private PhysicalActionScript physicalBoy;
	private PhysicalActionScript physicalGirl;
	
	private InteractableScript interactableBoy;
	private InteractableScript interactableGirl;
		
	// Use this for initialization
	void Start ()
	{	
		boy = GameObject.Find("BoyObject");
		girl = GameObject.Find("GirlObject");
		
		moveBoy = boy.GetComponent<MovementScript>();
		moveGirl = girl.GetComponent<MovementScript>();
		
		physicalBoy = boy.GetComponent<PhysicalActionScript>();
		physicalGirl = girl.GetComponent<PhysicalActionScript>();
		
		boyPower = boy.GetComponent<CharacterPowerScript>();
		girlPower = girl.GetComponent<CharacterPowerScript>();
		
		interactableBoy = boy.GetComponent<InteractableScript>();
		interactableGirl = girl.GetComponent<InteractableScript>();
		
		// EnableAllInput also clears the lock. The state is forced back to Playing because the
		// static class keeps its values across scene loads, such as a pause restart or a lose
		// reload.
		PlayerInputState.EnableAllInput();
		PlayerInputState.SetInputState(InputState.Playing);
		FlushInput();
	}//end start
	
	// Update is called once per frame
	void Update ()
	{
		// Check the input state to see how to process controller input
		switch ( PlayerInputState.GetInputState() )
		{
		default:
			break;
		case InputState.Playing:
			ProcessControllerInputPlaying();
			break;
		case InputState.Paused:
			ProcessControllerInputPause();
			break;
		case InputState.Win:
			ProcessControllerInputWin();
			break;
		case InputState.Lose:
			ProcessControllerInputLose();
			break;
		}//end switch
	}//end update
	
	/// <summary>
	/// Polls each A, B and X button once and discards the results; the Y buttons and keyboard keys
	/// are not touched.
	/// </summary>
	public static void FlushInput()
	{
		Input.GetButton("A Button Boy");
		Input.GetButton("A Button Girl");
		Input.GetButton("B Button Boy");
		Input.GetButton("B Button Girl");
		Input.GetButton("X Button Boy");
		Input.GetButton("X Button Girl");
	}//end flush input
	
	private void ProcessControllerInputPlaying()
	{
		float boyMoveInput = 0.0f;
		// Boy A Button
		if ( Input.GetButtonDown("A Button Boy") && PlayerInputState.CanBoyPhysical )
		{
			physicalBoy.PerformAction();
		}
		
		// Boy X Button
		if ( Input.GetButtonDown("X Button Boy") && PlayerInputState.CanBoyInteract && moveBoy.isGrounded)
		{
			// Interaction also requires the character to be grounded.
			interactableBoy.Interact();
		}
		
		// Boy Y Button
		if ( Input.GetButtonDown("Y Button Boy") && PlayerInputState.CanBoyPower )
		{
			boyPower.TogglePowerAndState();
		}
		
		
		// Boy Move Input
		if ( PlayerInputState.CanBoyMove )
		{
			boyMoveInput = Input.GetAxis("Horizontal Boy");
			moveBoy.MoveCharacter(new Vector2(boyMoveInput, 0));
		}
		else
		{
			// When the boy cannot move he is still sent a zero vector, so MovementScript is driven
			// every frame.
			moveBoy.MoveCharacter(new Vector2(0, 0));
		}
		
		float girlMoveInput = 0.0f;
		// Girl A Button
		if ( Input.GetButtonDown("A Button Girl") && PlayerInputState.CanGirlPhysical )
		{
			physicalGirl.PerformAction();
		}
		
		// Girl X Button
		if ( Input.GetButtonDown("X Button Girl") && PlayerInputState.CanGirlInteract && moveGirl.isGrounded)
		{
			interactableGirl.Interact();
		}
		
		// Girl Y Button
		if ( Input.GetButtonDown("Y Button Girl") && PlayerInputState.CanGirlPower)
		{
			girlPower.TogglePowerAndState();
		}
		
		
		// Girl Move Input
		if ( PlayerInputState.CanGirlMove )
		{
			girlMoveInput = Input.GetAxis("Horizontal Girl");
		}
		// girlMoveInput stays 0 when CanGirlMove is false, so this same call stops her.
		moveGirl.MoveCharacter(new Vector2(girlMoveInput, 0));
		
		if ( Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Start Button") )
		{
			// Setting timeScale to 0 freezes Time.deltaTime-based timers such as the power
			// cooldowns. Every branch of the pause handler that leaves it resets timeScale to 1
			// first.
			Time.timeScale = 0.0f;
			PlayerInputState.SetInputState(InputState.Paused);
		}//end if esc down
		
	}//end ProcessControllerInputPlaying
	
	private void ProcessControllerInputPause()
	{
		moveBoy.MoveCharacter(new Vector2(0,0));
		moveGirl.MoveCharacter(new Vector2(0,0));
		
		// While paused, A or Return restarts the current scene, B or M loads scene 1, and Escape
		// or Start resumes play.
		if ( Input.GetButtonUp("A Button Boy") || Input.GetButtonUp("A Button Girl")|| Input.GetKeyUp(KeyCode.Return) )	
		{
			Time.timeScale = 1.0f;
			Application.LoadLevel(Application.loadedLevel);
		} 
		else if ( Input.GetButtonUp("B Button Boy") || Input.GetButtonUp("B Button Girl")|| Input.GetKeyUp(KeyCode.M) )
		{
			Time.timeScale = 1.0f;
			Application.LoadLevel(1);
		} 
		else if ( Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Start Button") )
		{
			Time.timeScale = 1.0f;
			PlayerInputState.SetInputState(InputState.Playing);	
		}//end if esc down
	}
	
	private void ProcessControllerInputWin()
	{
		moveBoy.MoveCharacter(new Vector2(0,0));
		moveGirl.MoveCharacter(new Vector2(0,0));
		
		if ( Input.GetButtonUp("A Button Boy") || Input.GetButtonUp("A Button Girl") || Input.GetKeyUp(KeyCode.Return) )	
		{
			// Example: with 10 scenes GetTotalLevels returns 9, so winning in scene 9 gives 10 and
			// scene 2 is loaded instead.
			int nextLevel = Application.loadedLevel + 1;
			if ( nextLevel > SaveGameManager.GetTotalLevels() )
			{
				Application.LoadLevel(2);
			} else {
				Application.LoadLevel(nextLevel);
			}
		} 
		else if ( Input.GetButtonUp("B Button Boy") || Input.GetButtonUp("B Button Girl")|| Input.GetKeyUp(KeyCode.M) )
		{
			Application.LoadLevel(1);
		} 
	}
	
	private void ProcessControllerInputLose()
	{
		moveBoy.MoveCharacter(new Vector2(0,0));
		moveGirl.MoveCharacter(new Vector2(0,0));
		
		if ( Input.GetButtonUp("A Button Boy") || Input.GetButtonUp("A Button Girl") || Input.GetKeyUp(KeyCode.Return) )	
		{
			// Losing reloads the same scene, whose Start then resets input to Playing.
			Application.LoadLevel(Application.loadedLevel);
		} 
		else if ( Input.GetButtonUp("B Button Boy") || Input.GetButtonUp("B Button Girl")|| Input.GetKeyUp(KeyCode.M) )
		{
			Application.LoadLevel(1);
		} 
	}
}//end class
