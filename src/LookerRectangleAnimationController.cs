/*
 * Animates a looker's vision square, a child object whose parent holds the LookerScript and
 * MovementScript. Animator speed is scaled so that one pass of the clip lasts as long as the
 * current look state. ToggleState hands control back to LookerScript to advance the cycle.
 */
using UnityEngine;

public class LookerRectangleAnimationController : MonoBehaviour
{

    Animator anim;
    LookerVisionSquareScript square;
    LookerScript bully;
    MovementScript movement;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        square = GetComponent<LookerVisionSquareScript>();
        bully = this.gameObject.transform.parent.GetComponent<LookerScript>();
        movement = this.gameObject.transform.parent.GetComponent<MovementScript>();
    }

    // Update is called once per frame
    void Update()
    {

        anim.SetBool("moving", movement.isMoving);
        anim.SetBool("airbourne", !movement.isGrounded);

        float totalDuration = bully.GetTotalDurationOfCurrentState();
        // Example: LookTime 3 gives a speed of 1/3, so a one-second clip plays over 3 seconds.
        anim.speed = 1/totalDuration;

        // Specific class code
        switch (bully.GetLookState())
        {
            case LookerScript.LookState.Looking:
                anim.SetBool("looking", true);
                anim.SetBool("turning", false);
                break;
            case LookerScript.LookState.NotLooking:
                anim.SetBool("looking", false);
                anim.SetBool("turning", false);
                break;
            case LookerScript.LookState.Turning:
                anim.SetBool("looking", false);
                anim.SetBool("turning", true);
                break;
            default:
				anim.speed = 1;
                anim.SetBool("looking", false);
                anim.SetBool("turning", false);
                break;
        }
    }


    public void ToggleState()
    {
        // Only when leaving Turning are the bools set ahead of time; Update sets the new state's
        // bools on the next frame.
        if (bully.GetLookState() == LookerScript.LookState.Turning)
        {
            anim.SetBool("looking", false);
            anim.SetBool("turning", true);
        }

		// Advances the cycle NotLooking, Turning, Looking, then back to NotLooking.
		bully.TransitionStates();
    }

}
