/*
 * Changes the camera's orthographic size toward targetSize at a constant rate, set so the change
 * from startingSize takes changeTime seconds. A changeTime of 0 jumps there in one frame.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SizeChangeCamera : TransitionCamera
{
    private float startingSize;
    private Camera camera;

    public float changeTime = 5.0f;

    public float targetSize = 7.0f;


    // Use this for initialization
    void Start()
    {
        camera = GetComponent<Camera>();
        // The rate uses this size, taken again when a new targetSize is set after arriving.
        startingSize = camera.orthographicSize;
        transitioning = true;
    }

    // Update is called once per frame
    void Update()
    {

        float currentSize = camera.orthographicSize;
        // The exact comparison works because the last step snaps to targetSize. Example: going
        // from 10 to 7 over 1.5 s with 0.5 s frames, each step is -1.
        if (currentSize != targetSize)
        {
            // A target set mid-change keeps the old starting size for the rate.
            if (!transitioning)
                startingSize = currentSize;
            transitioning = true;
            float diff_x = targetSize - startingSize;

            float sizeIncrement;
            if (changeTime == 0)
            {
                sizeIncrement = diff_x;
            }
            else
            {
                sizeIncrement = (diff_x * Time.deltaTime / changeTime);
            }
            float nextSize;
            if (Mathf.Abs(currentSize - targetSize) < Mathf.Abs(sizeIncrement))
            {
                nextSize = targetSize;
            }
            else
            {
                nextSize = currentSize + sizeIncrement;
            }
            camera.orthographicSize = nextSize;

        }
        else
        {
            transitioning = false;
        }

    }
}
