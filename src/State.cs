using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The machine checks Transitions in list order, and the first one that fires wins.
/// </summary>
public class State {
	public string Name { get; set; }                                    // The name of the state.
	public List<Transition> Transitions { get; set; }           // To which state(s) we can go to from this state.
	
	public List<Action> EnterActions { get; set; }  // A list of actions to perform when entering this state.
	public List<Action> StayActions { get; set; }   // A list of actions to perform when this state is the current one.
	public List<Action> ExitActions { get; set; }   // A list of actions to perform when leaving this state.
	
	// When initializing a state, all of these need to be constructed.
	public State() {
		// All lists start empty, so callers can add to them without null checks.
		Transitions = new List<Transition> ();
		EnterActions = new List<Action> ();
		StayActions = new List<Action> ();
		ExitActions = new List<Action> ();
	}
}
