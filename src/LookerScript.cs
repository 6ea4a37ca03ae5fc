/*
 * A bully that stands still and cycles through look states, each shown by recoloring a vision
 * square that it adopts as a child. The state changes only when TransitionStates is called, which
 * LookerRectangleAnimationController.ToggleState does. The durations here are read by that
 * controller to pace the animation.
 */
using UnityEngine;

public class LookerScript : BullyScript
{

    public enum LookState { Looking, NotLooking, Turning };

    LookState state { get; set; }
    public float LookTime = 3f;
    public float TurnTime = 1f;
    public float NotLookTime = 2f;
    public LookerVisionSquareScript VisionSquare;
    public Color LookColor;
    public Color TurnColor;
    public Color NotLookColor;

    //====================================================== Initialization
    protected override void Initialize()
    {
        state = LookState.NotLooking;
        // Parenting the square to the looker makes it move with the looker.
        VisionSquare.gameObject.transform.parent = transform;
        VisionSquare.SetColor(NotLookColor);
    }

    protected override void NormalBehavior()
    {
        Wait();
    }

    //====================================================== State behavior functions
    public LookState GetLookState()
    {
        return state;
    }

    public float GetTotalDurationOfCurrentState()
    {
        // Values are in seconds; the animation controller uses their reciprocal as the animator
        // speed.
        switch (state)
        {
            case LookState.Looking:
                return LookTime;
            case LookState.NotLooking:
                return NotLookTime;
            case LookState.Turning:
                return TurnTime;
            default:
                return 1.0f;
        }
    }

    public void TransitionStates()
    {
        // Collision toggles on entering Looking and again on leaving it, so it flips twice per
        // full cycle.
        switch (state)
        {
            case LookState.Looking:
                state = LookState.NotLooking;
                VisionSquare.ToggleCollidable();
                VisionSquare.SetColor(NotLookColor);
                break;
            case LookState.NotLooking:
                state = LookState.Turning;
                VisionSquare.SetColor(TurnColor);
                break;
            case LookState.Turning:
                state = LookState.Looking;
                VisionSquare.ToggleCollidable();
                VisionSquare.SetColor(LookColor);
                break;
            default:
                break;
        }
    }
}
