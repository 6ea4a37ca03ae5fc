/*
 * Lets a looker switch its vision square between the "Bully" and "IgnoreCharacterCollision" layers
 * and recolor its sprite.
 */
using UnityEngine;

[RequireComponent (typeof (SpriteRenderer))]
public class LookerVisionSquareScript : MonoBehaviour 
{
	// Private variables 
	int collideLayer;
	int notCollideLayer;
	SpriteRenderer spriteRenderer;

	// Initialization
	void Awake()
	{
		// Cached in Awake, which runs before any Start, so SetColor works when a looker's
		// Initialize calls it.
		spriteRenderer = GetComponent<SpriteRenderer> ();
		collideLayer = LayerMask.NameToLayer ("Bully");
		notCollideLayer = LayerMask.NameToLayer ("IgnoreCharacterCollision");
	}

	// Public methods
	public void ToggleCollidable()
	{
		// Any layer other than "Bully" switches to "Bully".
		if (gameObject.layer == collideLayer)
		{
			gameObject.layer = notCollideLayer;
		} else {
			gameObject.layer = collideLayer;
		}
	}

	public void SetColor(Color color)
	{
		spriteRenderer.color = color;
	}
}
