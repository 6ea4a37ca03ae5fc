/*
 * Frames the whole rectangle of the scene's CameraBounds sprite: the camera centers on it and
 * takes the smallest orthographic size that fits both its height and its width. Without a
 * CameraBounds object the corners stay at zero, which gives the origin and size 0.
 */
using UnityEngine;

public class OverallViewCameraCalculator : CameraCalculator {

    private bool HasBounds { get; set; }

    //Only calculare Upper and Lower corner
    private CameraBounds bounds;
    private Vector2 lowerLeftCorner;
    private Vector2 UpperRightCorner;

    public OverallViewCameraCalculator()
    {
        bounds = Object.FindObjectOfType<CameraBounds>();
        HasBounds = (bounds != null);
        if (HasBounds)
        {
            SpriteRenderer boundsSR = bounds.GetComponent<SpriteRenderer>();
            Vector3 originalMin = boundsSR.sprite.bounds.min;
            Vector3 originalMax = boundsSR.sprite.bounds.max;
            lowerLeftCorner = new Vector2(originalMin.x * bounds.transform.localScale.x + bounds.transform.position.x, originalMin.y * bounds.transform.localScale.y + bounds.transform.position.y);
            UpperRightCorner = new Vector2(originalMax.x * bounds.transform.localScale.x + bounds.transform.position.x, originalMax.y * bounds.transform.localScale.y + bounds.transform.position.y);
        }
    }
    public override CameraInformation CalculateCameraInformation()
    {
        CameraInformation info = new CameraInformation();
        info.position = new Vector2((lowerLeftCorner.x + UpperRightCorner.x) / 2, (lowerLeftCorner.y + UpperRightCorner.y) / 2);
        float height = UpperRightCorner.y - lowerLeftCorner.y;
        float width = UpperRightCorner.x - lowerLeftCorner.x;
        // The height limits the size when the bounds are relatively taller than the view. Example:
        // a 20 by 10 area at aspect 1.5 gives 15 < 20, so size = 20 / 3 ≈ 6.67, a view 13.3 tall
        // and 20 wide.
        if (height * Camera.main.aspect >= width)
        {
            info.size = height / 2;
        }
        else
        {
            info.size = width / (2 * Camera.main.aspect);
        }
        return info;
    }
}
