using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The first state added becomes the initial state. At least one must be added before Update, or
/// entering a null state throws.
/// </summary>
public class StateMachine {
	private List<State> states; // List of the states.
	private State currentState; // Our current state.
	private State initialState; // Which will be the starting state.

	// Constructor
	public StateMachine() {
		states = new List<State> ();
	}

	// Add a state to our states.
	public void AddState(State state) {
		states.Add (state);
		if(initialState == null) {
			initialState = state;
		}
	}

	// Called each frame.
	public List<Action> Update() {
		// List of performed actions.
		List<Action> performed = new List<Action> ();
		// The first call only enters the initial state and returns its enter actions. Transitions
		// are checked from the second call on.
		if(currentState != null) {
			// Get the transitions of the current state
			List<Transition> transitions = currentState.Transitions;

			bool stateTransition = false;

			// Iterate over all the transitions and see which ones are true
			foreach(Transition t in transitions) {
				// Later transitions are not evaluated once one fires. A transition to the same
				// state still yields its exit then enter actions.
				if(t.IsTriggered()) {
					stateTransition = true;

					// Add in the exit actions
					performed.AddRange(currentState.ExitActions);

					// Set the current state
					currentState = t.TargetState;

					// Add the enter actions
					performed.AddRange(currentState.EnterActions);

					// End the listing since we have a transition that is been found.
					break;
				}
			}

			// On a frame with a transition, stay actions are skipped.
			if(!stateTransition) {
				// If a transition is not found, do the current state actions.
				performed.AddRange(currentState.StayActions);
			}
		}
		else {
			// Set the current state to the start and do its enter actions.
			currentState = initialState;
			performed.AddRange(currentState.EnterActions);
		}

		// Actions are only collected here; the caller must invoke them, in list order.
		return performed;
	}
}
