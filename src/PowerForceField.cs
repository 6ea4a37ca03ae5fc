using UnityEngine;

/// <summary>
/// Adds no members; all behaviour is inherited from PowerScript.
/// </summary>
public class PowerForceField : PowerScript {
		
}//end class
