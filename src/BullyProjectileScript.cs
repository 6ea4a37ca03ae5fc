using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A yeller projectile that flies straight, ends after its range and breaks on solid layers.
/// </summary>
[RequireComponent(typeof(MovementScript))]
public class BullyProjectileScript : MonoBehaviour
{

    /* The floating point amount how much horizontal distance this projectile
     * should be moving per second.  So if this was 1.0, it would move 1 unit
     * horizontal distance per second. */
    public float Speed;

    /* The floating point amount how much horizontal distance this projectile
     * should travel before it gets destroyed. So if this is 10.0, the projectile
     * will get destroyed after it has traveled 10 or more units. */
    public float Range { get; set; }

    /// <summary>
    /// Indestructible projectiles skip both the range check and the collision check.
    /// </summary>
    public bool Indestructible;

    public YellerScript Source { get; set; }

    MovementScript Movement { get; set; }
    Vector2 Origin { get; set; }
    BasicCollisionsScript Collisions { get; set; }

    // Use this for initialization
    void Start()
    {
        // Get the Movement script
        Movement = gameObject.GetComponent<MovementScript>();

        // Remember the starting position for the range check
        Origin = new Vector2(transform.position.x, transform.position.y);

        // Get collisions
        Collisions = GetComponent<BasicCollisionsScript>();
    }

    // Update is called once per frame
    void Update()
    {

        // Check range
        if (Mathf.Abs(transform.position.x - Origin.x) > Range && !Indestructible)
        {
            Destroy(gameObject);
            return;
        }

        // Move in horizontal direction
        Movement.MoveCharacter(new Vector2(Speed, 0.0f));

        // Check collisions
        Collider2D[] collisions = BasicCollisionsScript.CheckCollisionsInside(gameObject);

        // The set of layer names that break the projectile is rebuilt every frame from both axis
        // lists.
        HashSet<string> collisionLayerNames = new HashSet<string>(Collisions.collideInX);
        foreach (string collisionLayer in Collisions.collideInY)
        {
            collisionLayerNames.Add(collisionLayer);
        }

        foreach (Collider2D collision in collisions)
        {
            var name = LayerMask.LayerToName(collision.gameObject.layer);

            // It skips its own collider. Destroy takes effect at the end of the frame, so several
            // hits do no harm.
            if (collision.gameObject != gameObject && collisionLayerNames.Contains(name) && !Indestructible)
            {
                Destroy(gameObject);
            }
        }
    }
}
