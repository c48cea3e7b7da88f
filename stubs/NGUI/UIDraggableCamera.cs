// Stands in for NGUI 2.x's UIDraggableCamera: a camera that a drag moves (against the drag, times
// scale). IsCameraSpringEnd and ResetCameraPosByUiWidget are this project's own additions, used by
// the scrolling lists: the reset brings the camera back to the list's top, the local position it
// had at Start (where the UI puts it to show the top of the list widgets), at once when the flag is
// true, else by a spring (NGUI's SpringPosition, strength 13) that moves it a little each frame;
// IsCameraSpringEnd is true when no spring is moving the camera. A drag stops the spring.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
    const float SpringStrength = 13f;

    public Vector2 scale = new Vector2(1f, 1f);

    bool mStarted = false;
    Vector3 mStartPos;
    bool mSpringing = false;

    void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            mStartPos = transform.localPosition;
        }
    }

    public void Drag(Vector2 delta)
    {
        mSpringing = false;
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x - delta.x * scale.x, pos.y - delta.y * scale.y, pos.z);
    }

    public bool IsCameraSpringEnd()
    {
        return !mSpringing;
    }

    public void ResetCameraPosByUiWidget(bool immediate)
    {
        Start();
        if (immediate)
        {
            mSpringing = false;
            transform.localPosition = mStartPos;
        }
        else
        {
            mSpringing = true;
            Spring();
        }
    }

    void Update()
    {
        if (mSpringing)
        {
            Spring();
        }
    }

    // Moves toward the start position by the share 1 - e^(-strength * deltaTime) of the distance;
    // within 0.001 it arrives and the spring ends.
    void Spring()
    {
        Vector3 pos = transform.localPosition;
        Vector3 d = mStartPos - pos;
        if (d.x * d.x + d.y * d.y + d.z * d.z < 0.000001f)
        {
            transform.localPosition = mStartPos;
            mSpringing = false;
            return;
        }
        float f = 1f - (float)System.Math.Exp(-SpringStrength * Time.deltaTime);
        transform.localPosition = new Vector3(pos.x + d.x * f, pos.y + d.y * f, pos.z + d.z * f);
    }
}
