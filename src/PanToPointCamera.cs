/*
 * Moves the object's x and y toward destination at a constant speed, set so the trip from
 * startPosition takes travelTime seconds, while keeping z unchanged. transitioning stays true
 * while it moves, and a travelTime of 0 jumps there in one frame.
 */
using UnityEngine;

public class PanToPointCamera : TransitionCamera {

	public Vector2 destination = new Vector2(0.0f, 0.0f);

	public float travelTime = 5.0f;

	private Vector3 startPosition = new Vector3(0, 0, 0);
	// Use this for initialization
	void Start () {
		// The start is captured here and again when a new destination is set after arriving, and
		// sets the speed.
		startPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		transitioning = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (!(destination.Equals(new Vector2(transform.position.x, transform.position.y))))
		{
			// Mid-pan, transitioning is still true, so a new destination keeps the old start when
			// the step size is worked out.
			if (!transitioning)
				startPosition = transform.position;
			transitioning = true;
			Vector3 newPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);

            float diff_x = destination.x - startPosition.x;
            float xIncrement;
            if (travelTime == 0)
            {
                xIncrement = diff_x;
            }
            else
            {
                // Example: start x 0, destination 10, travelTime 2 and frames of 0.5 s give steps
                // of 2.5, arriving after four frames.
                xIncrement = (diff_x * Time.deltaTime / travelTime);
            }

			// Snapping to the destination when the gap left is smaller than a step lets the exact
			// equality test above succeed, which ends the move.
			if (Mathf.Abs(newPosition.x - destination.x) < Mathf.Abs(xIncrement))
			{
				newPosition.x = destination.x;
			}
			else
			{
				newPosition.x += xIncrement;
			}
			 

			float diff_y = destination.y - startPosition.y;

            float yIncrement;
            if (travelTime == 0)
            {
                yIncrement = diff_y;
            }
            else
            {
                yIncrement = (diff_y * Time.deltaTime / travelTime);
            }

			if(Mathf.Abs(newPosition.y - destination.y) < Mathf.Abs(yIncrement))
			{
				newPosition.y = destination.y;
			}
			else
			{
				newPosition.y += yIncrement;
			}

			transform.position = newPosition;
		}else{
			transitioning = false;
		}
	
	}
}
