using UnityEngine;

/// <summary>
/// Adds no members; all behaviour is inherited from PowerScript.
/// </summary>
public class PowerProjectileShield : PowerScript {
	
};//end class
