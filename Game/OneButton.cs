/*
 * A window tip that adds nothing to MsgTipWindow: each override calls the base. ShowPanel refills
 * the text and sets the position again after the base call has already done both.
 */
using UnityEngine;

public class OneButton : MsgTipWindow
{
    public OneButton()
    {
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }



    public override void InitShowData(int id)
    {
        base.InitShowData(id);
    }

    public override void ShowPanel(int id, string sParam)
    {
        base.ShowPanel(id, sParam);
        InitShowData(id);
        gameObject.transform.localPosition = info.pos;
    }
 
}
