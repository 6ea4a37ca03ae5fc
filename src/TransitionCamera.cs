/*
 * Base for camera movers, exposing whether a subclass is mid-transition.
 */
using UnityEngine;

public class TransitionCamera : MonoBehaviour {
	protected bool transitioning;
	public bool IsTransitioning()
	{
		return transitioning;
	}
}
