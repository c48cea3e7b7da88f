// Stands in for NGUI 2.x's UIDraggablePanel: a scrollable clipped panel. ResetPosition scrolls it
// back to the start, the local position it had at Start; nothing else is used (no pointer, no
// clipping).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    bool mStarted = false;
    Vector3 mStartPos;

    void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            mStartPos = transform.localPosition;
        }
    }

    public void ResetPosition()
    {
        Start();
        transform.localPosition = mStartPos;
    }
}
