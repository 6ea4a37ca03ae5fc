/*
 * Animates a sprite toward a target position, opacity and scale over a set time while spinning it
 * a whole number of turns, then raises TransformationComplete. Callers set targets with the Set
 * methods, each recording the current value as its start, and start the run with SetTransformTime,
 * which resets the countdown. Each frame, Update moves every property by a fixed share of its
 * start-to-target gap and snaps it once the remaining gap is smaller. When time runs out, Update
 * restores the original rotation.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class TransformableSprite : MonoBehaviour
{

    SpriteRenderer spriteRenderer;

    Vector2 destination;
    Vector2 startPosition;
    Vector2 scale;
    Vector2 startingScale;
    /// <summary>
    /// Defaults to 1 while startingOpacity stays 0, so without SetTargetOpacity a sprite below full
    /// alpha rises toward 1 during a run.
    /// </summary>
    float opacity = 1.0f;
    float startingOpacity;
    int numberRotations;
    float transformTime;
    float currentTime;
    Quaternion originalRotation;

    /// <summary>
    /// The empty default handler means Invoke never meets a null event.
    /// </summary>
    public event Action TransformationComplete = delegate {  };

    // Use this for initialization
    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        // transformTime is still 0 here, so nothing runs until SetTransformTime is given a
        // positive time.
        currentTime = this.transformTime;
        // Captured once, so every run ends by restoring this rotation rather than the rotation the
        // run began with.
        this.originalRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentTime > 0)
        {
            // Check x position
            if (!destination.Equals(transform.position))
            {
                Vector3 temp = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                // Steps are sized from the start-to-destination gap, not the remaining gap, so
                // motion is linear. Example: start x 0, destination 10, transformTime 2 and
                // 0.1-second frames give 0.5 per frame, reaching 10 after 20 frames.
                float diffX = destination.x - startPosition.x;
                float deltaX;

                if (transformTime == 0)
                {
                    deltaX = diffX;
                }
                else
                {
                    deltaX = diffX * Time.deltaTime / transformTime;
                }

                // Snaps to the target when the next step would overshoot; after that the remaining
                // gap is 0, so it keeps snapping to the same value.
                if (Mathf.Abs(temp.x - destination.x) < Mathf.Abs(deltaX))
                {
                    temp.x = destination.x;
                }
                else
                {
                    temp.x += deltaX;
                }

                // Check y position
                float diffY = destination.y - startPosition.y;
                float deltaY;
                if (transformTime == 0)
                {
                    deltaY = diffY;
                }
                else
                {
                    deltaY = diffY * Time.deltaTime / transformTime;
                }

                if (Mathf.Abs(temp.y - destination.y) < Mathf.Abs(deltaY))
                {
                    temp.y = destination.y;
                }
                else
                {
                    temp.y += deltaY;
                }

                // Update the position of the object
                transform.position = temp;
            }

            // Check opacity
            if (spriteRenderer.color.a != opacity)
            {
                // Uses the same linear scheme as position, based on the alpha captured by
                // SetTargetOpacity.
                float diffOpacity = opacity - startingOpacity;
                float deltaOpacity;
                if (transformTime == 0)
                {
                    deltaOpacity = diffOpacity;
                }
                else
                {
                    deltaOpacity = diffOpacity * Time.deltaTime / transformTime;
                }

                // If you are within the range, just update it to be the target, otherwise
                // continue updating it the appropriate amount each update
                Color color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, spriteRenderer.color.a);
                if (Mathf.Abs(spriteRenderer.color.a - opacity) < Mathf.Abs(deltaOpacity))
                {
                    color.a = opacity;
                }
                else
                {
                    color.a += deltaOpacity;
                }

                // Apply the new color to the sprite
                spriteRenderer.color = color;
            }

            // Check scale
            if (!transform.localScale.Equals(scale))
            {
                // Only x and y scale animate, and z is carried over unchanged. Without
                // SetTargetScale, start and target are both zero, so the step is zero and the
                // scale stays put.
                float diffScaleX = scale.x - startingScale.x;
                float diffScaleY = scale.y - startingScale.y;
                float deltaScaleX;
                float deltaScaleY;

                if (transformTime == 0)
                {
                    deltaScaleX = diffScaleX;
                    deltaScaleY = diffScaleY;
                }
                else
                {
                    deltaScaleX = diffScaleX * Time.deltaTime / transformTime;
                    deltaScaleY = diffScaleY * Time.deltaTime / transformTime;
                }

                // Set the new local scale
                Vector3 newScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
                if (Mathf.Abs(transform.localScale.x - scale.x) < Mathf.Abs(deltaScaleX))
                {
                    newScale.x = scale.x;
                }
                else
                {
                    newScale.x += deltaScaleX;
                }

                if (Mathf.Abs(transform.localScale.y - scale.y) < Mathf.Abs(deltaScaleY))
                {
                    newScale.y = scale.y;
                }
                else
                {
                    newScale.y += deltaScaleY;
                }

                transform.localScale = newScale;
            }

            // Check rotation - always check this
            transform.RotateAround(transform.position, new Vector3(0.0f, 0.0f, 1.0f), 360 * numberRotations * Time.deltaTime / transformTime);

            // Update time
            currentTime -= Time.deltaTime;
            // The rotation above turns 360 × numberRotations × deltaTime / transformTime degrees
            // per frame, e.g. 720 degrees per second for 2 turns in 1 second. Once time runs out,
            // the reset fixes the final angle regardless of frame timing. The event fires once,
            // because currentTime is clamped to 0.
            if (currentTime <= 0)
            {
                transform.rotation = this.originalRotation;
                currentTime = 0;

				// Send the event so anyone interested knows it's over.
				TransformationComplete.Invoke();
            }
        }
    }

    // Public methods
    public void SetNumberOfRotations(int numRotations)
    {
        // Whole turns only; 0 leaves the rotation untouched apart from the final reset.
        numberRotations = numRotations;
    }

    public void SetDestination(Vector2 dest)
    {
        destination.x = dest.x;
        destination.y = dest.y;

        // The start only sizes the steps; motion begins from wherever the sprite is when the run
        // starts.
        startPosition.x = transform.position.x;
        startPosition.y = transform.position.y;
    }

    public void SetTargetOpacity(float target)
    {
        opacity = target;
        startingOpacity = spriteRenderer.color.a;
    }

    public void SetTargetScale(Vector2 target)
    {
        scale.x = target.x;
        scale.y = target.y;

        startingScale.x = transform.localScale.x;
        startingScale.y = transform.localScale.y;
    }

    public void SetTransformTime(float time)
    {
        transformTime = time;
        // Call this after setting the targets. Calling it again mid-run restarts the timer but
        // keeps the recorded start values.
        currentTime = transformTime;
    }

    public void SetCurrentOpacity(float opacity)
    {
        // Changes alpha directly without touching the run's recorded starting opacity.
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, opacity);
    }

    public void SetColor(float red, float green, float blue, float alpha)
    {
        Color color = new Color(red, green, blue, alpha);
        spriteRenderer.color = color;
    }

    public float GetSpriteWidth()
    {
        float scaleX = transform.localScale.x;
        // Uses localScale only, so a scaled parent is not reflected. Example: scale 2 and a bounds
        // width of 0.5 give 1.
        return scaleX * spriteRenderer.sprite.bounds.size.x;
    }

    public float GetSpriteHeight()
    {
        float scaleY = transform.localScale.y;
        return scaleY * spriteRenderer.sprite.bounds.size.y;
    }
}
