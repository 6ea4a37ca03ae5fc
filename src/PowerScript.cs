using UnityEngine;

/// <summary>
/// The type held by CharacterPowerScript.Power and instantiated as the active power.
/// </summary>
public class PowerScript : MonoBehaviour {
	
	//Animator related variables
	private Animator anim;
	
	// Use this for initialization
	void Start ()
	{
	}//end start
	
	// Update is called once per frame
	void Update ()
	{
	
	}//end update
}//end class
