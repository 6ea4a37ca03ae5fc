/*
 * Moves a character by a per-step offset. Callers set deltaX through the MoveCharacter overloads,
 * and deltaY comes from gravity or MoveCharacterVertically. Each FixedUpdate clips both against
 * the BasicCollisionsScript on the same object and then translates. deltaX persists between steps,
 * so the character keeps going until some call sets it to zero. canMove gates only the speed-based
 * overload.
 */
using UnityEngine;

public class MovementScript : MonoBehaviour
{
    float deltaX;
    float deltaY;
    float velY;

    bool canMove;

    BasicCollisionsScript collisions;
    private float lastXDirection = 1;

    
    public Vector2 defaultSpeed = new Vector2(5, 0);
    

    Vector2 speed = new Vector2(0, 0);

    public float gravity = 5f;

    // Use this for initialization
    void Start ()
    {
        canMove = true;
        collisions = gameObject.GetComponent<BasicCollisionsScript>();
        isGrounded = false;
        
        speed = defaultSpeed;

    }

    // Update is called once per frame
    void Update () {
        
	}

    void FixedUpdate()
    {
        // Gravity builds up deltaY as an offset per step, not as a velocity: gravity 5 with a 0.02
        // step takes 0.0004 off deltaY each step. CheckYCollisions then cuts it to the gap below,
        // so the build-up stops while the character stands.
        deltaY += - gravity * Time.fixedDeltaTime * Time.fixedDeltaTime;

        deltaX = collisions.CheckXCollisions(gameObject.transform.position, deltaX);
        deltaY = collisions.CheckYCollisions(gameObject.transform.position, deltaY);
        isGrounded = collisions.isGrounded;

        if (deltaX == 0)
        {
            isMoving = false;
        }
        else
        {
            isMoving = true;
        }

        gameObject.transform.Translate(new Vector2(deltaX, deltaY));
    }

    public void MoveCharacter(Vector2 dir)
    {
        if (canMove)
        {
            MoveCharacter(dir, new Vector2(speed.x, speed.y));
        }
    }

    public void MoveCharacter(Vector2 dir, Vector2 vel)
    {
        deltaX = dir.x * vel.x * Time.fixedDeltaTime;

        if (dir.x != 0)
            lastXDirection = Mathf.Sign(dir.x);
    }

    public void MoveCharacter(Vector2 dir, Vector2 vel, Vector2 positionLimit)
    {
        float delta = Mathf.Abs(dir.x * vel.x * Time.fixedDeltaTime);
        float difference = Mathf.Abs(positionLimit.x - gameObject.transform.position.x);

        // Snaps onto positionLimit.x when one more step would reach or pass it. At 9.95 with limit
        // 10 and a 0.1 step, the 0.05 gap is smaller, so the character lands on 10 and stops.
        if (difference < delta)
        {
            deltaX = 0;
            transform.position = new Vector2(positionLimit.x, transform.position.y);
        }
        else
        {
            MoveCharacter(dir, new Vector2(vel.x, vel.y));
        }     
    }

    public void MoveCharacterVertically(Vector2 dir, Vector2 vel)
    {
        deltaY = dir.y * vel.y * Time.fixedDeltaTime;
    }

    public float FacingXDirection ()
    {
        return lastXDirection;
    }

    public void SetFacingXDirection (float dir)
    {
        if (dir == 1f || dir == -1f)
            lastXDirection = dir;
    }

    public void DisableMovement()
    {
        // Zeroes deltaX while canMove is still true. Locking first would make this call skip, and
        // the character would keep sliding.
        MoveCharacter(new Vector2(0, 0));
        canMove = false;
    }

    public void EnableMovement()
    {
        canMove = true; 
    }

    public bool MovementEnabled()
    {
        return canMove;
    }

    public void SetSpeed (Vector2 speed)
    {
        this.speed = speed;
    }

    /// <summary>
    /// How much a point should move when given a speed. Assumes timescale of that objecet to be NOT zero
    /// </summary>
    public static float GetDeltaXFromSpeed (float speed)
    {
        return speed * Time.fixedDeltaTime;
    }

    public bool isGrounded { get; private set; }

    public bool isMoving { get; private set; }
}
