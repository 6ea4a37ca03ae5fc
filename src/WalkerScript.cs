/*
 * A bully that patrols back and forth within DistanceFromOrigin of its spawn x. It reverses when
 * blocked or at the edge, and walks home when pushed outside that range.
 */
using UnityEngine;

public class WalkerScript : BullyScript
{

	public float DistanceFromOrigin;

    protected override void NormalBehavior()
    {
        float direction = Movement.FacingXDirection();

        // When out of bounds, both tries fail and it waits; BullyScript.Update first sends it home
        // if the path is clear.
        if (EnoughRoomToMove())
        {
            if (InBounds() && PathFreeInDirection(direction, true))
            {
                MoveInDirection(direction);
            }
            else
            {
                direction *= -1;
                if (InBounds() && PathFreeInDirection(direction, true))
                {
                    MoveInDirection(direction);
                }
                else
                {
                    Wait();
                }
            }
        }
        else
        {
            Wait();
        }
    }

    protected override bool ShouldMoveBackToOrigin()
    {
        bool pathToOriginFree = PathToOriginFree();
        bool inBounds = InBounds();
        bool backToOrigin = !inBounds && pathToOriginFree;
        return backToOrigin;
    }

    bool InBounds()
    {
        // The test is inclusive, so standing exactly at the edge counts as in bounds.
        bool atLessThanX = Mathf.Abs(gameObject.transform.position.x - Origin.x) <= DistanceFromOrigin;

        return atLessThanX;
    }

    // Checks if there is enough horizontal space on either side to move
    bool EnoughRoomToMove()
    {
        float distanceModifier = 5;

        var collidersLeft = GetCollisionsNextUpdate(-1, distanceModifier, true);
        var collidersRight = GetCollisionsNextUpdate(1, distanceModifier, true);

        float deltaX = MovementScript.GetDeltaXFromSpeed (WalkSpeed * distanceModifier);
        var noRoomLeft = (collidersLeft.Count > 0 || (transform.position.x - deltaX) < (Origin.x - DistanceFromOrigin));
        var noRoomRight = (collidersRight.Count > 0 || (transform.position.x + deltaX) > (Origin.x + DistanceFromOrigin));

        // A side has room when nothing blocks the longer probe and the probed x stays inside the
        // patrol range; one side is enough. Example: with DistanceFromOrigin 3 and deltaX 4 at the
        // origin, both sides fail and it waits.
        return !(noRoomLeft && noRoomRight);
    }

}
