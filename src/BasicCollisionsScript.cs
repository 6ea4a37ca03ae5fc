using UnityEngine;

public class BasicCollisionsScript : MonoBehaviour
{
    //What layers the Character can be blocked by
    public string[] collideInY;
    public string[] collideInX;

    private LayerMask colliderMaskY;
    private LayerMask colliderMaskX;

    private BoxCollider2D box;
    
    //How close the object must be to the top or bottom to collide
    //A value too small may result in it possibly not falling on top of platfroms (they'll be in the middle)
    //As such, it should be set to slightly larger than 0
    float skin = 0.05f;

    // Use this for initialization
    void Start()
    {
        box = gameObject.GetComponent<BoxCollider2D>();
        isGrounded = false;

        foreach (string layerName in collideInY)
        {
            // A missing layer name gives NameToLayer -1, so the shift would not land on a real
            // layer bit.
            colliderMaskY = (colliderMaskY | (1 << LayerMask.NameToLayer(layerName)));
        }
        foreach (string layerName in collideInX)
        {
            colliderMaskX = (colliderMaskX | (1 << LayerMask.NameToLayer(layerName)));
        }
    }

    public bool isGrounded { get; private set; }


    /// <summary>
    /// Changes the Y of the MovementScript so that it collides with terrain on its way
    /// </summary>
    /// <param name="pos">The Position of the object calling it. Put transform.position</param>
    /// <param name="deltaY">The Y speed of the object calling it. Put deltaY</param>
    /// <returns>Returns the new Y speed of the object</returns>
    public float CheckYCollisions(Vector2 pos, float deltaY)
    {

        // Limits the update so that it hits the middle instead of the corner
        Vector2 colliderOffset = Vector2.Scale(gameObject.transform.localScale, box.center);
        // Checks use the collider's centre rather than the transform pivot.
        pos = new Vector2(pos.x + colliderOffset.x, pos.y + colliderOffset.y);
        isGrounded = false;
             
        float directionY = Mathf.Sign(deltaY);
        

        float positionCalculation = deltaY;


        Vector2 tempScale = Vector2.Scale(gameObject.transform.localScale, box.size);
        tempScale = new Vector2(Mathf.Abs(tempScale.x), Mathf.Abs(tempScale.y));

        // The box is narrowed by skin on each side so walls touching the sides are not counted as
        // floor or ceiling.
        Vector2 topCorner = new Vector2(pos.x - tempScale.x / 2f + skin,
                                        pos.y + tempScale.y / 2f + positionCalculation);

        Vector2 botCorner = new Vector2(pos.x + tempScale.x / 2f - skin,
                                        pos.y - tempScale.y / 2f + positionCalculation);

        Collider2D[] hit = Physics2D.OverlapAreaAll(topCorner, botCorner, colliderMaskY);

        foreach (Collider2D col in hit)
        {
            //If the thing I collided with was a platform, check if the player was above it. If so, ignore that collision
            BoxCollider2D platform = col.GetComponent<BoxCollider2D>();
            Vector2 platformOffset = Vector2.Scale(platform.transform.localScale, platform.center);
            Vector2 platformPos = new Vector2(col.gameObject.transform.position.x + platformOffset.x, col.gameObject.transform.position.y + platformOffset.y);
            Vector2 platformSize = Vector2.Scale(col.transform.localScale, platform.size);
            platformSize = new Vector2(Mathf.Abs(platformSize.x), Mathf.Abs(platformSize.y));
            // The edge of the other box that faces us: its bottom when moving up, its top when
            // falling.
            float collisionContactPoint = platformPos.y - platformSize.y / 2f * directionY;


            // Platforms are one-way: they block only when the character's feet were already above
            // the platform top.
            if (col.gameObject.layer == LayerMask.NameToLayer("Platforms"))
            {
                float platformTop = platformPos.y + platformSize.y / 2f;

                if (pos.y - tempScale.y / 2f + skin < platformTop)
                    continue;
            }


            // If the platform is in my direction of travel only
            // Ex: If the platform is below me and I am also trying to fall OR if the platform is above me and I am moving up
            if (directionY == Mathf.Sign(platformPos.y - pos.y))
            {
                // The largest step that still leaves our edge touching the contact edge. Example:
                // falling at y=2 with height 1 onto a top at 1 gives 1+0.5-2 = -0.5.
                float tempDelta = collisionContactPoint - tempScale.y / 2f * directionY - pos.y;

                //If this new delta is lower than the deltaY, then it means an object is closer and I should care more about ti
                if (Mathf.Abs(tempDelta) < Mathf.Abs(deltaY))
                {
                    deltaY = tempDelta;
                    if (directionY == -1)
                        isGrounded = true;
                }
            }
        }

        return deltaY;

    }


    /// <summary>
    /// Changes the X of the MovementScript so that it collides with terrain on its way
    /// </summary>
    /// <param name="pos">The Position of the object calling it. Put transform.position</param>
    /// <param name="deltaX">The X speed of the object calling it. Put deltaX</param>
    /// <returns>Returns the new X speed of the object</returns>
    public float CheckXCollisions(Vector2 pos, float deltaX)
    {
        // With no horizontal movement the check is skipped, and a zero is never shrunk.
        if (deltaX == 0f)
            return deltaX;


        Vector2 colliderOffset = Vector2.Scale(gameObject.transform.localScale, box.center);
        pos = new Vector2(pos.x + colliderOffset.x, pos.y + colliderOffset.y);


        float directionX = Mathf.Sign(deltaX);


        float positionCalculation = deltaX;


        Vector2 tempScale = Vector2.Scale(gameObject.transform.localScale, box.size);
        tempScale = new Vector2(Mathf.Abs(tempScale.x), Mathf.Abs(tempScale.y));

        // Narrowed vertically by skin so the floor beneath doesn't count as a wall.
        Vector2 topCorner = new Vector2(pos.x - tempScale.x / 2f + positionCalculation,
                                        pos.y + tempScale.y / 2f - skin);

        Vector2 botCorner = new Vector2(pos.x + tempScale.x / 2f + positionCalculation,
                                        pos.y - tempScale.y / 2f + skin); 


        Collider2D[] hit = Physics2D.OverlapAreaAll(topCorner, botCorner, colliderMaskX);

        foreach (Collider2D col in hit)
        {

            // If the platform is in my direction of travel only
            // Ex: If the platform is to the right of me and I am also trying to move right
            if (directionX == Mathf.Sign(col.transform.position.x - pos.x))
            {

                BoxCollider2D boxColl = col.GetComponent<BoxCollider2D>();
                Vector2 platformOffset = Vector2.Scale(boxColl.transform.localScale, boxColl.center);
                Vector2 platformPos = new Vector2(col.gameObject.transform.position.x + platformOffset.x, col.gameObject.transform.position.y + platformOffset.y);
                Vector2 colliderSize = Vector2.Scale(col.transform.localScale, boxColl.size);
                colliderSize = new Vector2(Mathf.Abs(colliderSize.x), Mathf.Abs(colliderSize.y));
                float collisionContactPoint = platformPos.x - colliderSize.x / 2f * directionX;
 
                float tempDelta = collisionContactPoint - tempScale.x / 2f * directionX - pos.x;
				
                //If this new delta is lower than the deltaX, then it means an object is closer and I should care more about ti
                if (Mathf.Abs(tempDelta) < Mathf.Abs(deltaX))
                {
                    deltaX = tempDelta;
                }
                
            }
        }

        return deltaX;

    }

    /// <summary>
    /// Checks if the parameter gameObject is currently colliding with anything
    /// </summary>
    /// <param name="thisObject">The gameObject to check</param>
    /// <returns></returns>
    public static Collider2D[] CheckCollisionsInside(GameObject thisObject)
    {
        float positionCalculation = 0f;

        Vector2 tempScale = Vector2.Scale(thisObject.transform.localScale, thisObject.GetComponent<BoxCollider2D>().size);
        tempScale = new Vector2(Mathf.Abs(tempScale.x), Mathf.Abs(tempScale.y));

        Vector2 topCorner = new Vector2(thisObject.transform.position.x - tempScale.x / 2f + positionCalculation,
                                        thisObject.transform.position.y + tempScale.y / 2f);

        Vector2 botCorner = new Vector2(thisObject.transform.position.x + tempScale.x / 2f + positionCalculation,
                                        thisObject.transform.position.y - tempScale.y / 2f);


        // No layer mask is used, so every collider overlapping the box is returned, including the
        // object's own.
        Collider2D[] hit = Physics2D.OverlapAreaAll(topCorner, botCorner);

        return hit;
    }

    /// <summary>
    /// Predicts one fixed step ahead along a single axis; X takes priority when both direction
    /// components are set.
    /// </summary>
    public static Collider2D[] CheckCollisionsForNextUpdate (GameObject thisObject, Vector2 speed, Vector2 direction)
    {
        float skin = 0.05f;
        
        Vector2 tempScale = Vector2.Scale(thisObject.transform.localScale, thisObject.GetComponent<BoxCollider2D>().size);
        tempScale = new Vector2(Mathf.Abs(tempScale.x), Mathf.Abs(tempScale.y));
        
        float x = 0;
        float y = 0;
        float dirX = 0;
        float dirY = 0;
        Vector2 topCorner;
        Vector2 botCorner;

        if (direction.x != 0)
        {
            dirX = direction.x;
            x = speed.x * Time.fixedDeltaTime * dirX;
            topCorner = new Vector2(thisObject.transform.position.x - tempScale.x / 2f + x,
                                    thisObject.transform.position.y + tempScale.y / 2f - skin);

            botCorner = new Vector2(thisObject.transform.position.x + tempScale.x / 2f + x,
                                    thisObject.transform.position.y - tempScale.y / 2f + skin);
        }
        else if (direction.y != 0)
        {
            dirY = direction.y;
            y = speed.y * Time.fixedDeltaTime * dirY;
            topCorner = new Vector2(thisObject.transform.position.x - tempScale.x / 2f + skin,
                                    thisObject.transform.position.y + tempScale.y / 2f + y);

            botCorner = new Vector2(thisObject.transform.position.x + tempScale.x / 2f - skin,
                                    thisObject.transform.position.y - tempScale.y / 2f + y);
        }
        //If the direction vector has nothing in it, then this method will act as the other one
        else
            return CheckCollisionsInside(thisObject);

        Collider2D[] hit = Physics2D.OverlapAreaAll(topCorner, botCorner);

        return hit;
    }
}
