/*
 * Computes a camera position and orthographic size that keep the objects tagged Girl and Boy in
 * view. The size comes from the players' separation plus a margin on each side, and never goes
 * below MinimumCameraSize; the center is the players' midpoint. When a CameraBounds object exists,
 * the constructor finds its sprite's world rectangle once. Near the rectangle's edges the margins
 * shrink, and GetNextX and GetNextY slide the view to keep it inside.
 */
using UnityEngine;

public class FollowCamera : CameraCalculator{

    /// <summary>
    /// Total margin across each axis; half goes on each side, so a value of 10 leaves 5 units
    /// beyond each player.
    /// </summary>
    public float threshold_x = 10.0f;
    public float threshold_y = 10.0f;
    public float MinimumCameraSize = 7.0f;

    private bool HasBounds { get; set; }
    private CameraBounds bounds;
    private Vector2 lowerLeftCorner;
    private Vector2 UpperRightCorner;

    public FollowCamera()
    {
        // The bounds are looked up only once, at construction, so a CameraBounds added or moved
        // later is not seen.
        bounds = Object.FindObjectOfType<CameraBounds>();
        HasBounds = (bounds != null);
        if (HasBounds)
        {
            SpriteRenderer boundsSR = bounds.GetComponent<SpriteRenderer>();
            Vector3 originalMin = boundsSR.sprite.bounds.min;
            Vector3 originalMax = boundsSR.sprite.bounds.max;
            // The world corners are the sprite's local bounds scaled and offset by the bounds
            // object's own transform; only its scale and position enter this formula.
            lowerLeftCorner = new Vector2(originalMin.x * bounds.transform.localScale.x + bounds.transform.position.x, originalMin.y * bounds.transform.localScale.y + bounds.transform.position.y);
            UpperRightCorner = new Vector2(originalMax.x * bounds.transform.localScale.x + bounds.transform.position.x, originalMax.y * bounds.transform.localScale.y + bounds.transform.position.y);
        }
    }

    public override CameraInformation CalculateCameraInformation()
    {
        Debug.DrawLine(lowerLeftCorner, UpperRightCorner);
        GameObject girl = GameObject.FindGameObjectWithTag("Girl");
        GameObject boy = GameObject.FindGameObjectWithTag("Boy");
        

        //Figure out cameras X,Y size based on thresholds and Max size
        float leftThreshold;
        float rightThreshold;
        float topThreshold;
        float bottomThreshold;
        if (this.HasBounds)
        {
            float xLower = lowerLeftCorner.x;
            float xUpper = UpperRightCorner.x;
            float yUpper = UpperRightCorner.y;
            float yLower = lowerLeftCorner.y;

            float boyLeftDist = Mathf.Abs(boy.transform.position.x - xLower);
            float boyRightDist = Mathf.Abs(boy.transform.position.x - xUpper);
            float boyTopDist = Mathf.Abs(boy.transform.position.y - yUpper);
            float boyBottomDist = Mathf.Abs(boy.transform.position.y - yLower);

            float girlLeftDist = Mathf.Abs(girl.transform.position.x - xLower);
            float girlRightDist = Mathf.Abs(girl.transform.position.x - xUpper);
            float girlTopDist = Mathf.Abs(girl.transform.position.y - yUpper);
            float girlBottomDist = Mathf.Abs(girl.transform.position.y - yLower);

            // A side's margin is cut short when either player is closer than half the threshold to
            // that bound edge, so the view does not reach far past the bounds.
            leftThreshold = Mathf.Min(threshold_x / 2, girlLeftDist, boyLeftDist);
            rightThreshold = Mathf.Min(threshold_x / 2, girlRightDist, boyRightDist);
            topThreshold = Mathf.Min(threshold_y / 2, girlTopDist, boyTopDist);
            bottomThreshold = Mathf.Min(threshold_y / 2, girlBottomDist, boyBottomDist);
            
        }
        else
        {
            leftThreshold = threshold_x / 2;
            rightThreshold = threshold_x / 2;
            topThreshold = threshold_y / 2;
            bottomThreshold = threshold_y / 2;
        }


        float distX = Mathf.Abs(girl.transform.position.x - boy.transform.position.x);
        // Example without bounds, thresholds 10, aspect 2: a girl at (0,0) and a boy at (12,2)
        // give width 22 and xSize 22/4 = 5.5, and height 12 and ySize 6. The size is max(5.5, 6) =
        // 6, which is then raised to the minimum of 7.
        float width = (distX  + leftThreshold + rightThreshold);

        float xSize = width / (2 * Camera.main.aspect);

        float distY = Mathf.Abs(girl.transform.position.y - boy.transform.position.y);
        float height = (distY  + topThreshold + bottomThreshold);

        float ySize = height / 2;

        // The larger size is taken so both axes fit, since the orthographic size is half the view
        // height and the view width is that height times the aspect.
        float size = Mathf.Max(xSize, ySize);

        size = Mathf.Max(MinimumCameraSize, size);

        float camHeight = 2 * size;
        float camWidth = 2 * size * Camera.main.aspect;




        float averageX = (girl.transform.position.x + boy.transform.position.x) / 2.0f;
        float averageY = (girl.transform.position.y + boy.transform.position.y) / 2.0f;

        CameraInformation info = new CameraInformation();
        
        // Without bounds the corners stay at zero, so the clamp is skipped and the midpoint is
        // used as it is.
        if (this.HasBounds)
        {
            info.position = new Vector2(GetNextX(averageX, camWidth), GetNextY(averageY, camHeight));
            info.size = size;
        }
        else
        {
            info.position = new Vector2(averageX, averageY);
            info.size = size;
            
        }
        return info;
    }

    /// <summary>
    /// Shifts a view of the given width centered at averageX so it lies inside the bounds
    /// horizontally. If it still overflows after one shift, the view is wider than the bounds and
    /// is centered on them instead. Example: bounds 0 to 20, averageX 6, width 28. The left edge -8
    /// is out by 8, so nextX becomes 14, but the right edge 28 then overflows, so 10 is returned.
    /// </summary>
    private float GetNextX(float averageX, float width)
    {
        // Tolerance so that an edge landing on a bound through float rounding does not count as
        // outside.
        float epsilon = .0001F;

        float nextX;
        float leftEdge = averageX - width / 2;
        float rightEdge = averageX + width / 2;


        float leftSlack = leftEdge - lowerLeftCorner.x;
        float rightSlack = rightEdge - UpperRightCorner.x;

        bool leftOutOfBounds = leftSlack < -1 * epsilon;
        bool rightOutOfBounds = rightSlack > epsilon;

        if (rightOutOfBounds && leftOutOfBounds)
        {
            nextX = averageX + -1 * leftSlack + -1 * rightSlack;
        }
        else if (rightOutOfBounds)
        {
            nextX = averageX + -1 * rightSlack;
        }
        else if (leftOutOfBounds)
        {
            nextX = averageX + -1 * leftSlack;
        }
        else
        {
            nextX = averageX;
            
        }
        leftEdge = nextX - width / 2;
        rightEdge = nextX + width / 2;


        leftSlack = leftEdge - lowerLeftCorner.x;
        rightSlack = rightEdge - UpperRightCorner.x;

        leftOutOfBounds = leftSlack < -1 * epsilon;
        rightOutOfBounds = rightSlack > epsilon;

        if (leftOutOfBounds || rightOutOfBounds)
        {
            nextX = (lowerLeftCorner.x + UpperRightCorner.x) / 2;
        }
        return nextX;
    }

    /// <summary>
    /// Applies the same clamp as GetNextX on the vertical axis, with bottom and top in place of
    /// left and right.
    /// </summary>
    private float GetNextY(float averageY, float height)
    {
        float epsilon = .0001F;

        float nextY;
        float bottomEdge = averageY - height / 2;
        float topEdge = averageY + height / 2;


        float bottomSlack = bottomEdge - lowerLeftCorner.y;
        float topSlack = topEdge - UpperRightCorner.y;

        bool bottomOutOfBounds = bottomSlack < -1 * epsilon;
        bool topOutOfBounds = topSlack > epsilon;

        if (topOutOfBounds && bottomOutOfBounds)
        {
            nextY = averageY - bottomSlack - topSlack;
        }
        else if (topOutOfBounds)
        {
            nextY = averageY - topSlack;
        }
        else if (bottomOutOfBounds)
        {
            nextY = averageY - bottomSlack;
        }
        else
        {
            nextY = averageY;

        }
        bottomEdge = nextY - height / 2;
        topEdge = nextY + height / 2;


        bottomSlack = bottomEdge - lowerLeftCorner.y;
        topSlack = topEdge - UpperRightCorner.y;

        bottomOutOfBounds = bottomSlack < -1 * epsilon;
        topOutOfBounds = topSlack > epsilon;

        if (bottomOutOfBounds || topOutOfBounds)
        {
            nextY = (lowerLeftCorner.y + UpperRightCorner.y) / 2;
        }
        return nextY;
    }

    
}
