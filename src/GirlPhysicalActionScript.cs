using UnityEngine;

public class GirlPhysicalActionScript : PhysicalActionScript
{
    // For the Jump, how much of the ability has passed to have force applied
    private float actionProgress = 0;
    
    GameObject girl;
    MovementScript move;
    SoundController source;
    public AudioClip clip;

    public float force = 10f;
    public float actionTime = 0.5f;

	// Use this for initialization
	void Start () {
        girl = GameObject.Find("GirlObject");
        move = girl.GetComponent<MovementScript>();
        source = GameObject.Find("SoundController").GetComponent<SoundController>();
    }
	
	// Update is called once per frame
	void Update ()
    {


        if (actionProgress > 0)
        {
            // The jump power stays blocked until the character lands again.
            actionProgress -= Time.deltaTime;
            PlayerInputState.CanGirlPower = false;
        }
        else if (move.isGrounded)
        {
            PlayerInputState.CanGirlPower = true;
        }

    }

    void FixedUpdate ()
    {
        if (actionProgress > 0)
        {          
            // The upward step shrinks as actionProgress runs down, so the jump slows near its top.
            move.MoveCharacterVertically(new Vector2(0, 1), new Vector2(0, force * actionProgress));
        }
    }

    public override void PerformAction()
    {
        // Can only jump while on the ground
        if (move.isGrounded)
        {
            actionProgress = actionTime;
            PlayerInputState.CanGirlPower = false;
            source.PlaySound(clip);
        }

        
    }
}
