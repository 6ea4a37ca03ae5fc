/*
 * Supplies a fixed camera placement at the origin with size 10, which subclasses override with
 * their own calculations.
 */
using UnityEngine;

public class CameraCalculator
{
	private Vector2 DefaultPosition = new Vector2(0, 0);
	private float defaultSize = 10.0f;

	public CameraCalculator()
	{
		
	}


	public virtual CameraInformation CalculateCameraInformation()
	{
		return new CameraInformation()
		{
			position = new Vector2(DefaultPosition.x, DefaultPosition.y),
			size = defaultSize
		};
	}
}
