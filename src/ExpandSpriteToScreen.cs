/*
 * Scales the sprite once on Awake so it spans twice the main camera's view on each axis. For
 * example, orthographicSize 5 and aspect 1.6 give a 16 by 10 view, and a sprite 4 units wide gets
 * scaleX 16/4×2 = 8.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ExpandSpriteToScreen : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        SpriteRenderer renderer = this.GetComponent<SpriteRenderer>();
        float screenHeightInUnits = Camera.main.orthographicSize * 2;
        float screenWidthInUnits = Camera.main.orthographicSize * 2 * Camera.main.aspect;

        //Calculate the dimensions of the object
        Bounds spriteBounds = renderer.sprite.bounds;
        float spriteHeight = spriteBounds.size.y;
        float spriteWidth = spriteBounds.size.x;


        //Calculate the scales
        float scaleX = screenWidthInUnits / spriteWidth * 2;
        float scaleY = screenHeightInUnits / spriteHeight * 2;

        //Scale Sprite
        this.transform.localScale = new Vector3(scaleX, scaleY, this.transform.localScale.z);
	}
	

}
