// Stands in for NGUI 2.x's UICamera: the component on each camera that turns pointer input into
// NGUI event messages. There is no pointer here: hoveredObject stays null unless the Host sets
// it, and the Host hands each player action in through Notify, which delivers it the way NGUI
// does (SendMessage to the object's components). Guide, guideObject and CheckCameraGuide are this
// project's own additions for the tutorial guide: while a camera's Guide is on, input is locked to
// its guideObject (Notify drops messages to any other object), and CheckCameraGuide() tells the
// map and camera input handlers that they must not act.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static List<UICamera> mList = new List<UICamera>();

    public static GameObject hoveredObject;

    public bool Guide = false;
    public GameObject guideObject = null;

    void Awake()
    {
        mList.Add(this);
    }

    void OnDestroy()
    {
        mList.Remove(this);
    }

    // True while the guide lock is on.
    public bool CheckCameraGuide()
    {
        return Guide;
    }

    // Sends funcName (with obj as its argument, or none when obj is null) to the components of go,
    // unless go is inactive, a guide lock lets only another object through, or go's UIImageButton
    // is disabled. A message no component takes is logged by SendMessage.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !IsActive(go.transform))
        {
            return;
        }
        foreach (UICamera cam in mList)
        {
            if (cam.Guide && cam.guideObject != null && !IsChildOf(go.transform, cam.guideObject.transform))
            {
                Debug.Log("UICamera: guide step shown, " + funcName + " to " + go.name + " dropped");
                return;
            }
        }
        UIImageButton button = go.GetComponent<UIImageButton>();
        if (button != null && !button.isEnabled)
        {
            return;
        }
        if (obj == null)
        {
            go.SendMessage(funcName);
        }
        else
        {
            go.SendMessage(funcName, obj);
        }
    }

    static bool IsActive(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            if (!t.gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }

    static bool IsChildOf(Transform t, Transform parent)
    {
        for (; t != null; t = t.parent)
        {
            if (t == parent)
            {
                return true;
            }
        }
        return false;
    }
}
