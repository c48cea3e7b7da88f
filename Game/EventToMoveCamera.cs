/*
 * Routes presses and drags on this object to MoveCamera and tells a click from a drag on release.
 * OnPress starts a pan and OnDrag marks dragging and pans. A release over this object calls
 * OnMouseUpFun, and also OnClickFun when no drag happened; a release elsewhere after a drag still
 * ends the pan.
 */
using UnityEngine;

public class EventToMoveCamera : MonoBehaviour 
{
    public MoveCamera cam;
    /// <summary>
    /// Set by OnDrag and cleared on release, so a drag does not also count as a click.
    /// </summary>
    private bool bIsDraging;
    private UICamera m_pUiCamera;

    void Start()
    {
        // Falls back to the main camera's MoveCamera when none is assigned.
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
        if (this.gameObject.Equals(UICamera.hoveredObject) && Input.GetMouseButtonUp(0))
        {
            cam.OnMouseUpFun();
            if (!bIsDraging)
            {
                cam.OnClickFun();
            }
            bIsDraging = false;
        }
        else if (bIsDraging && Input.GetMouseButtonUp(0))
        {
            cam.OnMouseUpFun();
            bIsDraging = false;
        }
        //为了防止主城的东西挡住地图，就没用使用UICamera.hoveredObject，只好使用以下代码盗取事件
        if (Time.frameCount % 6 == 0)
        {
            this.gameObject.layer = 10;
        }
    }

    private void OnPress()
    {
        cam.OnMouseDownFun();
    }

    private void OnDrag()
    {
        bIsDraging = true;
        cam.OnMouseDragFun();
        
    }
}
