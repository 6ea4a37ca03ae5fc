using UnityEngine;

public class BoyPhysicalActionScript : PhysicalActionScript
{
    public Sprite defaultSprite;
    public Sprite rollSprite;

    // For the Roll, how much of the ability has passed to have force applied
    private float cooldown = 0;
    private float actionProgress = 0;

    GameObject boy;
    MovementScript move;

    float lastXDirection;
    
    // For testing if the boy can get up or not
    Vector2 defaultBoxSize;
    GameObject boundTester;
 
    SoundController source;
    public AudioClip clip;

    public bool IsRolling { get; private set; }

    public float force = 10f;

    public float cooldownTime = 1f;
    public float actionTime = 0.25f;

    bool actionOver = true;

    float skin = 0.05f;

    // Use this for initialization
    void Start()
    {
        boy = GameObject.Find("BoyObject");
        move = boy.GetComponent<MovementScript>();
        
        // Initializing the bound tester
        BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
        // The standing size minus skin, used to test whether there is room to stand after a roll.
        defaultBoxSize = Vector2.Scale(gameObject.transform.localScale, box.size);
        defaultBoxSize = new Vector2(defaultBoxSize.x - skin, defaultBoxSize.y - skin);

        boundTester = new GameObject();
        boundTester.AddComponent<BoxCollider2D>();
        boundTester.GetComponent<BoxCollider2D>().size = defaultBoxSize;
        // Disabled so this probe box never blocks or gets detected itself; only its bounds are
        // used.
        boundTester.GetComponent<BoxCollider2D>().enabled = false;


        //Initializing the noise
        source = GameObject.Find("SoundController").GetComponent<SoundController>();

    }

    // Update is called once per frame
    void Update()
    {

        // Counted in Update with deltaTime while the roll is applied in FixedUpdate.
        if (cooldown > 0f)
            cooldown -= Time.deltaTime;

        if (actionProgress > 0f)
            actionProgress -= Time.deltaTime;

    }

    void FixedUpdate()
    {
        // The roll carries on past actionTime as long as something overhead would stop the boy
        // standing up.
        if (actionProgress > 0f || (!actionOver && CheckTopCollision()))
        {
			move.MoveCharacter(new Vector2(lastXDirection, 0), new Vector2(force, 0));
			CheckForVent();
        }
        else if (!actionOver)
        {
            StopRolling();
        }



    }

    public override void PerformAction()
    {
        // Rolling locks all of the boy's input until StopRolling is called.
        if (cooldown <= 0)
        {
            cooldown = cooldownTime;
            actionProgress = actionTime;
            actionOver = false;

            lastXDirection = move.FacingXDirection();

            PlayerInputState.CanBoyMove = false;
            PlayerInputState.CanBoyPower = false;
            PlayerInputState.CanBoyPhysical = false;
            PlayerInputState.CanBoyInteract = false;
            
            IsRolling = true;

            source.PlaySound(clip);
        }
    }

    // Returns true if there is something above the boy. Used for checking if the boy can get up
    bool CheckTopCollision ()
    {
        // Uses the scaled collider size to find the bottom of the box, then centres the
        // standing-size probe above it.
        float posY = gameObject.transform.position.y - gameObject.GetComponent<BoxCollider2D>().size.y * gameObject.transform.localScale.y / 2f;
        float testY = posY + defaultBoxSize.y / 2f;
        boundTester.transform.position = new Vector2 (gameObject.transform.position.x, testY);

        Collider2D[] hit = BasicCollisionsScript.CheckCollisionsInside(boundTester);

        foreach (Collider2D col in hit)
        {

            // Only count termaces as things for blocking
            if (col.gameObject.layer == LayerMask.NameToLayer("Default"))
                return true;
        }

        return false;
    }

    void CheckForVent ()
    {
        Collider2D[] hit = BasicCollisionsScript.CheckCollisionsInside(gameObject);

        foreach (Collider2D col in hit)
        {
            if (col.gameObject.layer == LayerMask.NameToLayer("Vent"))
            {
                // Ending the timed part here lets the vent take over the motion.
                actionProgress = 0;//stops boy from rolling
                col.gameObject.GetComponent<EnvironmentScript>().PerformInteraction(gameObject);
                break;
            }
        }
    }

    public void StopRolling ()
    {
        actionOver = true;
		// Sets a full-force step for one more frame after the roll ends.
		move.MoveCharacter (new Vector2 (lastXDirection, 0), new Vector2 (force, 0));
		PlayerInputState.CanBoyMove = true;
		PlayerInputState.CanBoyPower = true;
		PlayerInputState.CanBoyPhysical = true;
		PlayerInputState.CanBoyInteract = true;
		IsRolling = false;
    }
}
