/*
 * Centers the camera on a subject's position at size 7. The position is copied when SetSubject
 * runs, so later movement of the subject is not followed. A null subject, or the parameterless
 * constructor, puts the camera at the origin.
 */
using UnityEngine;

public class FocusCamera : CameraCalculator {

    public FocusCamera()
    {
        SubjectPosition = new Vector2(0,0);
        this.Size = 7.0f;
    }

    public FocusCamera(GameObject subject)
    {
        SetSubject(subject);
        this.Size = 7.0f;
    }

    public Vector2 SubjectPosition { get; private set; }
    public float Size { get; set; }

    public void SetSubject(GameObject obj)
    {
        if (obj != null)
        {
            SubjectPosition = new Vector2(obj.transform.position.x, obj.transform.position.y);
        }
        else
        {
            SubjectPosition = new Vector2(0, 0);
        }
    }

    public override CameraInformation CalculateCameraInformation()
    {
        return new CameraInformation()
        {
            position = new Vector2(SubjectPosition.x, SubjectPosition.y),
            size = Size
        };
    }
}
