public class Transition
{
	public delegate bool TransitionTriggerDelegate();   // A delegate that returns a bool. Reference: http://msdn.microsoft.com/en-us/library/900fyy8e(v=vs.80)
	public State TargetState;                                                           // The state to go to.
	public TransitionTriggerDelegate TriggerDelegate;           // The method to invoke to find out if the state should change or not.

	public Transition(State target, TransitionTriggerDelegate trigger)
	{
			TargetState = target;
			TriggerDelegate = trigger;
	}

	public bool IsTriggered()
	{
			// A transition without a trigger never fires.
			if (TriggerDelegate == null)
					return false;
			return TriggerDelegate();
	}
}
