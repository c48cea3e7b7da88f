/*
 * Forwards presses and drags on this object to MoveCamera so the map can be panned, except while
 * the UICamera's CheckCameraGuide is true; release and click are not handled here.
 */
using UnityEngine;

public class FbDragBuild : MonoBehaviour
{
    public MoveCamera cam;
    private UICamera m_pUiCamera;

    void Start()
    {
        if (cam == null)
        {
            cam = Client.GetMainCamera().GetComponent<MoveCamera>();
        }
        m_pUiCamera = Client.GetMainCameraGo().GetComponent<UICamera>();
    }

    void Update()
    {
        if (m_pUiCamera.CheckCameraGuide())
        {
            return;
        }
        if (this.gameObject.Equals(UICamera.hoveredObject) && Input.GetMouseButtonDown(0))
        {
            cam.OnMouseDownFun();
        }
    }

    private void OnDrag()
    {
        cam.OnMouseDragFun();
    }
}
