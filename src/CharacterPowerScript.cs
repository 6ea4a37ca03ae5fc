using UnityEngine;

/// <summary>
/// Base for per-character powers. Subclasses override TogglePowerAndState and declare their own
/// Start, which Unity runs instead of this one.
/// </summary>
public class CharacterPowerScript : MonoBehaviour {
	
	public enum PowerState { On, Off };
	
	/// <summary>
	/// Seconds left before another toggle; subclasses count it down in their Update.
	/// </summary>
	protected float cooldown = 0.0f;
	public float cooldownTime = 0.0f;
	
	protected GameObject CharacterSelected = null;
	
	public PowerState CurrentPowerState = PowerState.Off;

	protected PowerScript CurrentPower = null;
	
	public event System.Action OnPowerStateChange;
	
	public PowerScript Power = null;
	
	protected MovementScript movement = null;
	
	void Start()
	{
		movement = GetComponent<MovementScript>();
	}//end start
	
	// Update is called once per frame
	void Update () {
	
	}//end update
	
	virtual public void TogglePowerAndState()
	{
		Debug.LogError("UNIMPLEMENTED POWER");
	}//end virtual CurrentPowerState
	
	public PowerState GetCurrentPowerState()
	{
		return CurrentPowerState;
	}//end getCurrentState
	
	protected void ActivateOnPowerStateChange()
	{
		// Requires at least one subscriber; with none the event is null and this call throws.
		OnPowerStateChange();
	}//end ActivatePowerStateChange
	
}//end class
