using UnityEngine;

//  To save and display camera information.
public struct CameraInformation
{
		/// <summary>
		/// This is a struct, so a stored copy does not change when the copy it came from does.
		/// </summary>
		public Vector2 position; // Our camera position.
		public float size; // Size of our camera.
}
