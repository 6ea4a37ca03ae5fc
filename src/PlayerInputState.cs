/// <summary>
/// Global per-character permission flags and the current menu state, shared by input and power
/// scripts. Being static, the values outlive scene loads until reset.
/// </summary>
public static class PlayerInputState
{
	static PlayerInputState()
	{
		EnableAllInput();
		// Covers only the first use of the class; PlayerInputScript.Start resets the same values
		// on every scene load.
		inputState = InputState.Playing;
	}
		
	private static bool canBoyMove = true;
	
	/// <summary>
	/// Whether or not the boy can move
	/// </summary>
	/// <value>
	/// boolean: can boy move
	/// </value>
	public static bool CanBoyMove
	{
		get
		{
			return canBoyMove;
		}
		set
		{
			// All flag setters ignore writes while lockAll is set. Only DisableAllInput and
			// EnableAllInput write the fields directly, past the lock.
			if ( !lockAll )
				canBoyMove = value;
		}
	}//end CanBoyMove
	
	private static bool canGirlMove = true;
	
	/// <summary>
	/// Whether or not the girl can move
	/// </summary>
	/// <value>
	/// boolean: can girl move
	/// </value>
	public static bool CanGirlMove 
	{ 
		get 
		{
			return canGirlMove; 
		} 
		set
		{
			if ( !lockAll )
				canGirlMove = value;
		} 
	}//end CanGirlMove
	
	private static bool canBoyPower = true;
	
	/// <summary>
	/// Whether or not the boy can activate a power
	/// </summary>
	/// <value>
	/// boolean: can boy power
	/// </value>
	public static bool CanBoyPower 
	{ 
		get 
		{
			return canBoyPower;
		}
		set
		{
			if ( !lockAll )
				canBoyPower = value;
		}
	}//end CanBoyPower
	
	private static bool canGirlPower = true;
	
	/// <summary>
	/// Whether or not the girl can activate a power
	/// </summary>
	/// <value>
	/// boolean: can girl power
	/// </value>
	public static bool CanGirlPower 
	{ 
		get 
		{
			return canGirlPower; 
		} 
		set
		{
			if ( !lockAll )
				canGirlPower = value;
		}
	}//end CanGirlPower
	
	private static bool canBoyPhysical = true;
	
	/// <summary>
	/// Whether or not the boy can perform a physical action
	/// </summary>
	/// <value>
	/// boolean: can boy physical
	/// </value>
	public static bool CanBoyPhysical
	{
		get
		{
			return canBoyPhysical;
		}
		set
		{
			if ( !lockAll )
				canBoyPhysical = value;
		}
	}//end CanBoyPhysical
	
	private static bool canGirlPhysical = true;
	
	/// <summary>
	/// Whether or not the girl can perform a physical action
	/// </summary>
	/// <value>
	/// boolean: can girl physical
	/// </value>
	public static bool CanGirlPhysical
	{
		get
		{
			return canGirlPhysical;
		}
		set
		{
			if ( !lockAll )
				canGirlPhysical = value;
		}
	}//end CanGirlPhysical
	
	private static bool canBoyInteract = true;
	
	/// <summary>
	/// Whether or not the boy can perform a context interaction
	/// </summary>
	/// <value>
	/// boolean: can boy interact
	/// </value>
	public static bool CanBoyInteract
	{
		get
		{
			return canBoyInteract;
		}
		set
		{
			if ( !lockAll )
				canBoyInteract = value;
		}
	}//end CanBoyInteract
	
	private static bool canGirlInteract = true;
	
	/// <summary>
	/// Whether or not the girl can perform a context interaction
	/// </summary>
	/// <value>
	/// boolean: can girl interact
	/// </value>
	public static bool CanGirlInteract
	{
		get
		{
			return canGirlInteract;
		}
		set
		{
			if ( !lockAll )
				canGirlInteract = value;
		}
	}//end CanGirlInteract
	
	/// <summary>
	/// Set only by DisableAllInput(true); cleared by EnableAllInput or by DisableAllInput(false).
	/// </summary>
	private static bool lockAll = false;
	
	/// <summary>
	/// Disables all input.  Optionally sets a lock so that no object can enable input until set to false
	/// </summary>
	/// <param name='lockInput'>
	/// boolean to lock input
	/// </param>
	public static void DisableAllInput(bool lockInput)
	{
		canBoyMove = false;
		canGirlMove = false;
		
		canBoyPower = false;
		canGirlPower = false;
		
		canBoyPhysical = false;
		canGirlPhysical = false;
		
		canBoyInteract = false;
		canGirlInteract = false;
		
		// The flags are cleared whatever lockInput is. With false, setters can still turn input
		// back on one flag at a time.
		lockAll = lockInput;
	}//end DisableAllInput
	
	/// <summary>
	/// Enables all input but not the lock
	/// </summary>
	public static void EnableAllInput()
	{
		canBoyMove = true;
		canGirlMove = true;
		
		canBoyPower = true;
		canGirlPower = true;
		
		canBoyPhysical = true;
		canGirlPhysical = true;
		
		canBoyInteract = true;
		canGirlInteract = true;
		
		// Also drops the lock, so this overrides an earlier DisableAllInput(true).
		lockAll = false;
	}//emd EnabledAllInput
	
	private static InputState inputState;
	
	/// <summary>
	/// Gets the state of the input currently active
	/// </summary>
	/// <returns>
	/// The input state enumeration
	/// </returns>
	public static InputState GetInputState()
	{
		return inputState;
	}
	
	
	/// <summary>
	/// sets the state of the input
	/// </summary>
	/// <param name='state'>
	/// state enumeration
	/// </param>
	public static void SetInputState(InputState state)
	{
		// No transition checks; any state may follow any other.
		inputState = state;
	}//end SetInputState
}//end class
