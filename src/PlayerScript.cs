/*
 * Reloads the current scene when this character touches a bully or a bully projectile, or enters a
 * looker's vision trigger. An object with BoyPowerScript escapes both while its hide flag is set,
 * and any object without it always reloads.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		// Either component on the other object triggers the check.
		if ( other.gameObject.GetComponent<BullyScript>() != null || other.gameObject.GetComponent<BullyProjectileScript>() != null )
		{
			BoyPowerScript power = gameObject.GetComponent<BoyPowerScript>();
			if ( power != null )
			{
				if ( !power.hide )
				{
					Application.LoadLevel(Application.loadedLevel);
				}
			} else {
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}//end onCollisionEnter
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if ( other.gameObject.GetComponent<LookerVisionSquareScript>() != null )
		{
			BoyPowerScript power = gameObject.GetComponent<BoyPowerScript>();
			if ( power != null )
			{
				if ( !power.hide )
				{
					Application.LoadLevel(Application.loadedLevel);
				}
			} else {
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}//end onTriggerEnter
}//end class
