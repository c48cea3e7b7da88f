// Stands in for NGUI 2.x's UIDragCamera: put on a widget with a collider, it passes drags on that
// widget ("OnDrag" with the pointer's delta) to draggableCamera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;

    void OnDrag(Vector2 delta)
    {
        if (enabled && draggableCamera != null)
        {
            draggableCamera.Drag(delta);
        }
    }
}
