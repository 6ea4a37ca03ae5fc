/*
 * Gives bullies a fixed priority list, run each frame in Update: escape a force-field bubble, walk
 * toward the nearest active distraction in range, walk back to the spawn x, and otherwise do
 * NormalBehavior. Start records the spawn point and facing, then calls Initialize, which
 * subclasses override along with NormalBehavior and ShouldMoveBackToOrigin. Distractions register
 * through DistractionStart and are dropped once switched off. Path checks probe ahead against the
 * layers listed in the BasicCollisionsScript's collideInX.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof (MovementScript))]
public class BullyScript : MonoBehaviour
{

    /// <summary>
    /// Horizontal speed handed to MovementScript; it also sizes the look-ahead of every path check.
    /// </summary>
    public float WalkSpeed;
	
    protected Vector2 Origin { get; set; }
    protected float OriginalDirection { get; set; }
    protected MovementScript Movement { get; set; }

    float defaultDistanceModifier = 1.5f;
	List<DistractionScript> Distractions { get; set; }
	BasicCollisionsScript collisions;

    void Start()
    {
		collisions = GetComponent<BasicCollisionsScript> ();
		Distractions = new List<DistractionScript> ();
        Movement = gameObject.GetComponent<MovementScript>();
        // OnStart must follow the Movement lookup because it reads the current facing from it.
        OnStart();
    }

    void OnStart()
    {
        Origin = new Vector2(transform.position.x, transform.position.y);
        OriginalDirection = Movement.FacingXDirection();
        // Initialize runs last, so overrides can read or replace Origin and OriginalDirection;
        // YellerScript replaces the direction here.
        Initialize();
    }

    protected virtual void Initialize()
    {
 
    }

    //================================================================= DISTRACTIONS
    public void DistractionStart(DistractionScript distraction)
    {
        // There is no duplicate check; a distraction added twice stays listed twice, which does
        // not change which one is picked.
        Distractions.Add(distraction);
    }

    void Update()
    {
        UpdateDistractions();

        // Escaping a bubble outranks everything; if the way out is blocked, the bully falls
        // through to its other choices.
        if (CollidingWithBubble() && PathOutOfBubbleFree())
        {
            MoveAwayFromBubble();
            return;
        }

        // Get the most eligible distraction, Null if there is none
        DistractionScript distraction = GetCurrentDistraction();
        if (distraction != null)
        {
            // A distraction that is in range but unreachable leads to NormalBehavior rather than
            // heading home.
            if (PathToDistractionFree(distraction))
            {
                MoveTowardDistraction(distraction);
                return;
            }

            NormalBehavior();
            return;
        }

        // There is no distraction, go back to original positioning
        if (ShouldMoveBackToOrigin())
        {
            MoveToOrigin();
            return;
        }

        NormalBehavior();

        return;

    }

    protected virtual bool ShouldMoveBackToOrigin()
    {
        bool atOriginX = AtOriginalX();
        bool pathToOriginFree = PathToOriginFree();
        // The base rule heads home whenever the bully is off its exact starting x and the way
        // there is clear.
        return !atOriginX && pathToOriginFree;
    }

    protected virtual void NormalBehavior()
    {
        Wait();
    }

    bool InDistractionRange(DistractionScript distraction)
    {
        bool isInRange = false;
        if (distraction != null)
        {
            isInRange = GetDistanceToDistraction(distraction) <= distraction.Range;
        }
        return isInRange;
    }

	void UpdateDistractions()
	{
		// Clear out the distractions that are no longer on
		List<DistractionScript> currentDistractions = new List<DistractionScript>();
		// Builds a new list instead of removing items inside the foreach, which modifying the
		// iterated list would not allow.
		foreach (DistractionScript distraction in Distractions)
		{
			if (distraction.isOn)
			{
				currentDistractions.Add (distraction);
			}
		}

		// Set the distractions to the newly updated list
		Distractions = currentDistractions;
	}

    DistractionScript GetCurrentDistraction()
    {
        DistractionScript candidate = null;
        // A value of -1 means no candidate yet, since distances are absolute and never negative. A
        // later distraction wins only if it is strictly nearer, so ties keep the earlier one.
        // Example: at distance 4 with range 5, and at distance 2 with range 1, only the first is
        // in range and it is returned.
        float candidateDistance = -1;

        foreach (DistractionScript distraction in Distractions)
        {
            if (InDistractionRange(distraction))
            {
                if (candidateDistance == -1 || GetDistanceToDistraction(distraction) < candidateDistance)
                {
                    candidate = distraction;
                    candidateDistance = GetDistanceToDistraction(distraction);
                }
            }
        }

        return candidate;
    }

    float GetDistanceToDistraction(DistractionScript distraction)
    {
        return Mathf.Abs(distraction.transform.position.x - transform.position.x);
    }

    protected float DirectionToPoint(Vector2 point)
    {
        // Mathf.Sign returns 1 for zero, so a point at the same x yields +1.
        return Mathf.Sign(point.x - transform.position.x);
    }

    protected void Wait()
    {
        Movement.MoveCharacter(new Vector2(0.0f, 0.0f));
        // Turns back to the original direction after stopping, whatever way the last move pointed.
        Movement.SetFacingXDirection(OriginalDirection);
    }

    void MoveAwayFromBubble()
    {
        GameObject bubble = GetBubble();
        if (bubble == null)
        {
            throw new UnityException("MoveAwayFromBubble called when not colliding with bubble");
        }
        Vector2 collisionPoint = new Vector2(bubble.transform.position.x, bubble.transform.position.y);
        // Negated so the bully walks away from the bubble's centre.
        float direction = -1 * DirectionToPoint(collisionPoint);

        MoveInDirection(direction);
    }

    void MoveToOrigin()
    {
        float direction = DirectionToPoint(Origin);

        MoveInDirection(direction, Origin);
    }

    void MoveTowardDistraction(DistractionScript distraction)
    {
        Vector2 distractionPosition = new Vector2(distraction.transform.position.x, distraction.transform.position.y);
        float direction = DirectionToPoint(distractionPosition);

        MoveInDirection(direction, distractionPosition);
    }

    void MoveInDirection(float direction, Vector2 farthestPoint)
    {
        // This overload also passes the target point as farthestPoint; the one-argument overload
        // passes only direction and speed.
        Movement.MoveCharacter(new Vector2(direction, 0.0f), new Vector2(WalkSpeed, 0.0f), farthestPoint);
    }

    protected void MoveInDirection(float direction)
    {
        Movement.MoveCharacter (new Vector2 (direction, 0.0f), new Vector2 (WalkSpeed, 0.0f));
    }

    //================================================================= PATHING 

    protected bool CollidingWithBubble()
    {
        return GetBubble() != null;
    }

    protected GameObject GetBubble()
    {
        Collider2D[] collisions = BasicCollisionsScript.CheckCollisionsInside(gameObject);
        foreach (Collider2D c in collisions)
        {
            if (c.CompareTag("ForceField"))
            {
                // Returns the first overlap tagged ForceField and ignores all others.
                return c.gameObject;
            }
        }
        return null;
    }

    protected bool PathOutOfBubbleFree()
    {
        GameObject bubble = GetBubble();
        if (bubble == null)
        {
            throw new UnityException("PathOutOfBubbleFree called when not colliding with bubble");
        }
        float direction = -1 * Mathf.Sign(bubble.transform.position.x - transform.position.x);

        // The bubble's layer is left out here, because the bully is still inside it.
        return PathFreeInDirection(direction, false);
    }

    protected bool PathToOriginFree()
    {
        return PathToPointFree(Origin);
    }

    bool PathToDistractionFree(DistractionScript distraction)
    {
        return PathToPointFree(new Vector2(distraction.transform.position.x, distraction.transform.position.y));
    }

    protected bool PathToPointFree(Vector2 point)
    {
        float direction = DirectionToPoint (point);

        // Bubbles do block the way to a point, unlike in the escape check.
        return PathFreeInDirection (direction, true);
    }

    protected bool PathFreeInDirection(float direction, bool collideWithBubble)
    {
        List<Collider2D> collisions = GetCollisionsNextUpdate(direction, defaultDistanceModifier, collideWithBubble);
        return collisions.Count == 0;
    }

    protected List<Collider2D> GetCollisionsNextUpdate(float direction, float distanceMultiplier, bool collideWithBubble)
    {
        List<Collider2D> impeding = new List<Collider2D>();

        // The probe is given a speed of WalkSpeed times distanceMultiplier; WalkSpeed 2 with the
        // default 1.5 gives 3.
        Collider2D[] collisions = BasicCollisionsScript.CheckCollisionsForNextUpdate (gameObject,
			new Vector2(WalkSpeed * distanceMultiplier, 0.0f), new Vector2(direction, 0.0f));
        List<int> layers = new List<int>();
        foreach (string layer in this.collisions.collideInX)
        {
            layers.Add(LayerMask.NameToLayer(layer));
        }
        if (collideWithBubble)
        {
            layers.Add(LayerMask.NameToLayer("ForceField"));
        }

        foreach (Collider2D collision in collisions)
        {
			// Only the layer matters: an overlap outside collideInX (plus ForceField when
			// requested) never blocks.
			if (layers.Contains(collision.gameObject.layer))
            {
                impeding.Add(collision);
            }
        }

        return impeding;
    }

    protected bool AtOriginalX()
    {
        // Compares exactly, with no tolerance.
        return Origin.x == transform.position.x;
    }

}
