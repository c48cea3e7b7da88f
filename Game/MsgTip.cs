/*
 * Base class for message tips. It holds a MsgTipInfo with the id, manager, position, shown state,
 * type and a comma-separated parameter string. Start registers the tip with its manager and
 * OnDestroy removes it, so info must carry the manager before Start runs. ShowPanel and HidePanel
 * only update the info fields. GetReplaceString fills the %1, %2 ... placeholders from the
 * parameters.
 */
using UnityEngine;
public class MsgTip : MonoBehaviour {
	
	/// <summary>
	/// A far-away position; subclasses move a hidden tip here rather than deactivating it.
	/// </summary>
	protected Vector3 outPos = new Vector3(10000, 10000, 10000);
	public class MsgTipInfo
	{
		public int id;
		public MsgTipManager msgTipMgr;
		public Vector3 pos;
		public bool state;
		public int type;
		public string param;
		public MsgTipInfo()
		{

		}
        /// <summary>
        /// Returns itself so the fields can be set and passed on in one expression.
        /// </summary>
        public MsgTipInfo Init(int mid, MsgTipManager mgr, Vector3 p, bool s, int t, string pam)
		{
			id = mid;
			msgTipMgr = mgr; 
			pos = p;
			state = s;
			type = t;
			param = pam;
            return this;
		}
	}
	
	public MsgTipInfo info = new MsgTipInfo();   // pos and state
	
	/// <summary>
	/// Replaces info with the object given. It must be a MsgTipInfo, or the cast throws.
	/// </summary>
	public virtual void Init(object _data)
	{
        info = (MsgTipInfo)_data; 
	}

	public virtual MsgTipInfo GetInfo()
	{
        return new MsgTipInfo();
	}
	
	public virtual void ShowPanel(int id,string sParam)
	{
		info.id = id;
        info.param = sParam;
        info.state = true;
	}
	
	public virtual void HidePanel()
	{
		info.state= false;
	}
	
	public virtual void Start()
	{
		if (info.msgTipMgr != null)
		{
			info.msgTipMgr.AddMsgTip(this);
		}
	}
	
	public virtual void OnDestroy()
	{
		if (info.msgTipMgr != null)
		{
			info.msgTipMgr.DelMsgTip(this);
		}
	}
	
	public virtual int GetMsgType()
	{
        return info.type;
	}
	
	public virtual bool GetState()
    {
        return info.state;
    }




    public string GetReplaceString(string sTargetStr, string sParam)
    {
        if (sTargetStr == null || sTargetStr == string.Empty)
        {
            return string.Empty;
        }
        string[] sArray = ClientTools.StringSplit(sParam, ",");
        System.Text.StringBuilder sBulider = new System.Text.StringBuilder(sTargetStr);
        // Runs from the last parameter down, so %10 is replaced before %1, which would otherwise
        // also match the start of "%10". For example, params "a,b" turn "%1 and %2" into "a and
        // b". An empty entry leaves its placeholder in place.
        for (int i = sArray.Length - 1; i >= 0; i--)
        {
            if (sArray[i] == string.Empty || sArray[i] == null)
            {
                continue;
            }
            int iCurParam = i + 1;
            sBulider.Replace("%" + iCurParam.ToString(), sArray[i]);
        }
        return sBulider.ToString();
    }

}
