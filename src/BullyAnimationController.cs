/*
 * Drives a bully's Animator from the movement and behavior scripts on the same object. Each frame
 * it mirrors the sprite to match the facing direction and copies the moving and grounded state
 * into animator bools. Lookers also pass on their look state. Yellers fire a trigger through the
 * OnYell event hooked in Start.
 */
using System;
using UnityEngine;

public class BullyAnimationController : MonoBehaviour
{

    BullyScript bully;
    Animator anim;
    MovementScript movement;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator> ();
        bully = GetComponent<BullyScript> ();
        movement = GetComponent<MovementScript> ();

        // Only yellers raise OnYell, so other bullies never receive the "yelled" trigger.
        if (bully is YellerScript)
        {
            ((YellerScript)bully).OnYell += new Action(YellerEvent);
        }
    }
	
    // Update is called once per frame
    void Update()
    {

        // Flip the object appropriately along the x axis
        float x = this.transform.localScale.x;
        float y = this.transform.localScale.y;
        float z = this.transform.localScale.z;
        // Facing positive x keeps localScale.x negative, and facing the other way keeps it
        // positive. The scale is negated only when its sign disagrees, so it does not flip back
        // every frame. Example: scale (2, 1, 1) facing right becomes (-2, 1, 1) and then stays.
        if (movement.FacingXDirection() > 0)
        {
            if (anim.transform.localScale.x > 0)
                anim.transform.localScale = new Vector3(-1 * x, y, z);
        }
        else
        {
            if (anim.transform.localScale.x < 0)
                anim.transform.localScale = new Vector3(-1 * x, y, z);
        }

        anim.SetBool("moving", movement.isMoving);
        anim.SetBool("airbourne", !movement.isGrounded);


        if (bully is LookerScript)
        {
            LookerScript looker = (LookerScript)bully;
            // Looking and Turning each set exactly one of the two bools; NotLooking clears both.
            switch (looker.GetLookState())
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
                    anim.SetBool("looking", false);
                    anim.SetBool("turning", false);
                    break;
            }
        }
    }


    void YellerEvent()
    {
        this.anim.SetTrigger("yelled");
    }

}
