// Stands in for what NGUI 2.x's UIGrid and UITable share: they lay out their children, sorted by
// name if sorted, skipping inactive children if hideInactive, at Start and on the first Update
// after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public abstract class UILayout : MonoBehaviour
{
    public bool repositionNow = false;
    public bool sorted = false;
    public bool hideInactive = true;

    bool mStarted = false;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }
        Transform myTrans = transform;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (t != null && (!hideInactive || t.gameObject.activeSelf))
            {
                children.Add(t);
            }
        }
        if (sorted)
        {
            children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
        }
        Lay(children);
    }

    // Places the children gathered above, in that order.
    protected abstract void Lay(List<Transform> children);
}
