/*
 * Scrolls this credits line upward at scrollSpeed units per second and destroys it once it is
 * buffer units above the camera's top edge.
 */
using UnityEngine;


public class CreditsObject : MonoBehaviour {

	private float scrollSpeed = 2.0f;
	private float buffer = 3.0f;
	
	void Update()
	{
		transform.Translate(Vector3.up * Time.deltaTime * scrollSpeed);
		
		
		if ( gameObject.transform.position.y > (Camera.main.transform.position.y + Camera.main.orthographicSize + buffer) ){
			Destroy( gameObject );
		}
		
	}//end update
	
}//end class
