/*
 * Drives the player character's Animator. Each frame it mirrors the sprite to match the facing
 * direction, copies the moving and grounded state, and for a BoyPhysicalActionScript also copies
 * the rolling flag. A power-state event from CharacterPowerScript, subscribed in Start, sets
 * "powerOn" and orients the power effect's own animator.
 */
using UnityEngine;

public class CharacterAnimationController : MonoBehaviour
{
    MovementScript movement;
    PhysicalActionScript physicalAction;
    Animator anim;
    BoxCollider2D currentBox;
    CharacterPowerScript powerScript;

    // Use this for initialization
    void Start()
    {
        powerScript = GetComponent<CharacterPowerScript>();
        powerScript.OnPowerStateChange += new System.Action(PowerEvent);

        physicalAction = GetComponent<PhysicalActionScript>();
        anim = GetComponent<Animator>();
        movement = GetComponent<MovementScript>();
        currentBox = GetComponent<BoxCollider2D>();

        // Starts with the power effect off; PowerEvent is the only other place this bool changes.
        anim.SetBool("powerOn", false);
    }

    // Update is called once per frame
    void Update()
    {

        // Flip the object appropriately along the x axis
        float x = this.transform.localScale.x;
        float y = this.transform.localScale.y;
        float z = this.transform.localScale.z;
        // Follows the same rule as the bully controller: facing positive x keeps localScale.x
        // negative, otherwise positive, and only a sign mismatch triggers a flip.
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


        // Specific class code
        if (physicalAction is BoyPhysicalActionScript)
        {
            // Only the boy's rolling state drives this bool; other action scripts never set it
            // here.
            anim.SetBool("physicalAction", ((BoyPhysicalActionScript)physicalAction).IsRolling);
        }
    }

    void PowerEvent()
    {
        if (powerScript.GetCurrentPowerState() == CharacterPowerScript.PowerState.On)
        {
            // The Animator under the PowerScript child is looked up again on every On event.
            Animator powerAnim = powerScript.GetComponentInChildren<PowerScript>().GetComponentInChildren<Animator>();
            float x = powerAnim.transform.localScale.x;
            float y = powerAnim.transform.localScale.y;
            float z = powerAnim.transform.localScale.z;
            // Facing positive x negates the effect's current x scale; facing the other way leaves
            // it unchanged.
            if (movement.FacingXDirection() > 0)
            {
                // Each activation brings a new copy, parented with its world scale kept, so this
                // flip makes the effect face the way the child does.
                powerAnim.transform.localScale = new Vector3(-1 * x, y, z);
            }
            else
            {
                powerAnim.transform.localScale = new Vector3(x, y, z);
            }
            anim.SetBool("powerOn", true);
        }
        else
        {
            print("OFF");
            anim.SetBool("powerOn", false);
        }
    }
}
