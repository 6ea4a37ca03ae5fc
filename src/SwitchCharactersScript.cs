using UnityEngine;

/// <summary>
/// Chooses which character the main camera follows, allowing at most one switch per cooldownTime
/// seconds.
/// </summary>
public class SwitchCharactersScript : MonoBehaviour {
	
	public float cooldownTime = 1.0f;
	float cooldown = 0.0f;
	CurrentCharacter current;
	
	// Use this for initialization
	void Start ()
	{
		current = CurrentCharacter.BOY;
		ChangeCameraParent();
	}//end start
	
	// Update is called once per frame
	void Update ()
	{
		if (cooldown > 0)
		{
			cooldown -= Time.deltaTime;
		}
	}//end update
	
	void ChangeCameraParent()
	{
		// Looks the target up by name every time, so objects named BoyObject and GirlObject must
		// exist.
		GameObject parent = GameObject.Find(GetCharacterObject());
		// Moves the camera onto the character's x and y but keeps its own z. Parenting then makes
		// it follow the character.
		Vector3 change = new Vector3(parent.transform.position.x, parent.transform.position.y, Camera.main.transform.position.z);
		Camera.main.transform.position = change;
		Camera.main.transform.parent = parent.transform;
	}//end ChangeCameraParent
	
	public string GetCharacterObject()
	{
		if (current == CurrentCharacter.BOY)
		{
			return "BoyObject";
		} else {
			return "GirlObject";
		}
	}//end getCurrentCharacter
	
	public CurrentCharacter GetCurrentCharacter()
	{
		return current;
	}//end getCurrentCharacter
	
	public void SwitchCharacters()
	{
		if (cooldown <= 0)
		{
			if ( current == CurrentCharacter.BOY )
			{
				 current = CurrentCharacter.GIRL;
			}
			else
			{
				current = CurrentCharacter.BOY;
			}
		
			// The cooldown starts only when a switch actually happens.
			cooldown = cooldownTime;
			ChangeCameraParent();
		}
	}//end switchcharacters		
}//end class
