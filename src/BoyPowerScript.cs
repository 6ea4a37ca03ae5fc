/*
 * Toggles the boy's power. Each Y press after the cooldown either spawns a Power child, halves his
 * walking speed and blocks his physical action, or destroys it and restores them. Separately,
 * BoyIsHiding opens a short hiding window. Update shows that window by tinting the sprite gray and
 * exposes it through hide, which PlayerScript checks before reloading the level.
 */
using UnityEngine;

public class BoyPowerScript : CharacterPowerScript {
	
	public float cooldownTimeHide = .5f;
	public bool hide;
	public float cooldownHide;
	private bool hidingUpdate;
	public AudioClip clip;
	private SoundController source;
	private SpriteRenderer change;
	
	void Start ()
	{
		CurrentPowerState = PowerState.Off;
		movement = GetComponent<MovementScript>();
		CharacterSelected = GameObject.Find("BoyObject");
		change = GameObject.Find("BoyObject").GetComponent<SpriteRenderer>();
		
		source = GameObject.Find("SoundController").GetComponent<SoundController>();
		hide = false;
	}//end start
	
	// Update is called once per frame
	void Update ()
	{
		if ( cooldown > 0 )
		{
			cooldown -= Time.deltaTime;
		}
		// hide stays true only while cooldownHide is above zero, and each BoyIsHiding call refills
		// it. With cooldownTimeHide 0.5 the boy stays hidden until 0.5 s after the last call.
		if ( hidingUpdate && cooldownHide > 0 )
		{
			hide = true;
			cooldownHide -= Time.deltaTime;
			change.color = Color.gray;
		}
		else
		{
			hide = false;
			change.color = Color.white;
		}
	}//end Update
	
	//Arm Field (SELECTED,disable physical action)
	override public void TogglePowerAndState()
	{
		if ( cooldown <= 0 )
		{
			// The cooldown is rearmed on both switching on and switching off, so toggling either
			// way waits cooldownTime.
			cooldown = cooldownTime;
			if ( CurrentPowerState == PowerState.Off )
			{
				PlayerInputState.CanBoyPhysical = false;
				CurrentPower = Instantiate(Power, transform.position, Quaternion.identity) as PowerScript;
				CurrentPowerState = PowerState.On;
				movement.SetSpeed(new Vector2(movement.defaultSpeed.x/2, 0));
				CurrentPower.transform.parent = transform;
				source.PlaySound(clip);
				ActivateOnPowerStateChange();
			} else {
				PlayerInputState.CanBoyPhysical = true;
				Destroy (CurrentPower.gameObject);
				movement.SetSpeed(movement.defaultSpeed);
				CurrentPower = null;
				CurrentPowerState = PowerState.Off;
				ActivateOnPowerStateChange();
			}
		}
		
	}//end toggle flag
	
	public void BoyIsHiding()
	{
		hidingUpdate = true;
		cooldownHide = cooldownTimeHide;
	}
	
	
}//end class
