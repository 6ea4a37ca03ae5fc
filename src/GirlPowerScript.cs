/*
 * Toggles the girl's power. A Y press after the cooldown spawns a Power child and freezes her
 * movement, interaction and physical action. The next allowed press destroys it and restores them,
 * raising OnPowerStateChange each time.
 */
using UnityEngine;

public class GirlPowerScript : CharacterPowerScript {
	
	// Use this for initialization
	void Start ()
	{
		CurrentPowerState = PowerState.Off;
		movement = GetComponent<MovementScript>();
		CharacterSelected = GameObject.Find("GirlObject");
	}//end start
	
	// Update is called once per frame
	void Update ()
	{
		if ( cooldown > 0 )
		{
			cooldown -= Time.deltaTime;
		}
	}//end Update
	
	override public void TogglePowerAndState()
	{
		if ( cooldown <= 0 )
		{
			cooldown = cooldownTime;
			if ( CurrentPowerState == PowerState.Off )
			{
				CurrentPower = Instantiate(Power, transform.position, Quaternion.identity) as PowerScript;
				CurrentPowerState = PowerState.On;
				// These writes go through PlayerInputState setters, so they are dropped while its
				// lock from DisableAllInput(true) is set.
				PlayerInputState.CanGirlInteract = false;
				PlayerInputState.CanGirlPhysical = false;
				PlayerInputState.CanGirlMove = false;
				CurrentPower.transform.parent = transform;
				ActivateOnPowerStateChange();
			} else {
				PlayerInputState.CanGirlInteract = true;
				PlayerInputState.CanGirlPhysical = true;
				PlayerInputState.CanGirlMove = true;
				Destroy (CurrentPower.gameObject);
				CurrentPower = null;
				CurrentPowerState = PowerState.Off;
				ActivateOnPowerStateChange();
			}
		}
		
	}//end toggle flag
}//end class
