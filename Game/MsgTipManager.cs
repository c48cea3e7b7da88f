/*
 * Shows message tip panels described in the game database and keeps callbacks for them. A
 * definition's type code carries a category in its hundreds digit and a variant below it. An
 * existing registered panel of the same category is reused when possible; otherwise a new prefab
 * is instantiated under UIParentOfPanel and handed a MsgTipInfo. Registered panels are kept in
 * lists per category through AddMsgTip and DelMsgTip, and callbacks are stored per message id and
 * fetched by button kind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MsgTipManager : MonoBehaviour {
	public GameObject UIParentOfPanel;
	/// <summary>
	/// The hundreds digit is the category: 1 for windows with buttons, 2 for the windowless tip.
	/// </summary>
	public struct MsgType
	{
		public const int ONEBTN 				= 101;
		public const int ONEBTN_NOCLOSE			= 102;
		public const int TWOBTN					= 103;
		public const int TWOBTN_NOCLOSE			= 104;
		public const int NOWINDOW 				= 201;
	}
	private UnityXml DBMsgTipDef;

	public MsgTipCallBackDef msgTipCallBackDef = new MsgTipCallBackDef();

	public struct MsgCallBackType
	{
		public const int OK = 1;
		public const int CANCEL = 2;
		public const int CLOSE = 3;
	}
	public delegate void Fun_MsgCallBack();
	public class MsgCallBack
	{
		public Fun_MsgCallBack ok;
		public Fun_MsgCallBack cancel;
		public Fun_MsgCallBack close;
		
		public MsgCallBack()
		{
			
		}
		
		/// <summary>
		/// Replaces all three callbacks at once, so a null argument clears that slot.
		/// </summary>
		public MsgCallBack Init(Fun_MsgCallBack o,Fun_MsgCallBack c,Fun_MsgCallBack cl)
		{
			ok = o;
			cancel = c;
			close = cl;
			return this;
		}
		
	};
	Dictionary<int,MsgCallBack> msgCallBackMap = new Dictionary<int,MsgCallBack>();
	/// <summary>
	/// A second call for the same id overwrites its callbacks in place.
	/// </summary>
	public void AddMsgCallBack(int id,Fun_MsgCallBack ok,Fun_MsgCallBack cancel = null,Fun_MsgCallBack close = null)
	{
		if(!msgCallBackMap.ContainsKey(id))
		{
			MsgCallBack msgCallBack = new MsgCallBack().Init(ok,cancel,close);
			msgCallBackMap.Add(id,msgCallBack);
		}
		else
		{
			msgCallBackMap[id].Init(ok,cancel,close);
		}
	}
	/// <summary>
	/// Returns null when the id has no entry or type is not one of MsgCallBackType.
	/// </summary>
	public Fun_MsgCallBack GetMsgCallBack(int id,int type)
	{
		MsgCallBack msgCallBack;
		Fun_MsgCallBack action = null;
		if(msgCallBackMap.TryGetValue(id,out msgCallBack))
		{
			switch (type)
			{
				case MsgCallBackType.OK:
					action = msgCallBack.ok;
					break;
				case MsgCallBackType.CANCEL:
					action = msgCallBack.cancel;
					break;
				case MsgCallBackType.CLOSE:
					action = msgCallBack.close;
					break;
				default:
					action = null;
					break;
			}
		}
		return action;
	}
	public void ClearMsgCallBack(int id)
	{
		if(!msgCallBackMap.ContainsKey(id))
			return;
		msgCallBackMap.Remove(id);
	}
	
	void Start () 
	{
		// ShowMsgTip reads this table, so it needs Start to have run.
		DBMsgTipDef = Client.GetDB().MSSAGETIPDEF;
	}

	Dictionary<int,ArrayList> msgTipMap = new Dictionary<int,ArrayList>();
	public void ShowMsgTip (int id)
	{
		// Negative ids and ids without a definition show nothing.
		if (id < 0)
			return;

		UnityXmlNote node = DBMsgTipDef.Get(id);		
		if (node == null) 
			return;
		int type = node.GetInt ("type");
		ShowMsgByType (id, type,null);
	}

	public void ShowMsgTip (object sParam)
	{
		// Expects id or id;param, so 7;abc shows message 7 with parameter abc; parts after the
		// second are ignored, and int.Parse throws on a non-numeric id.
		string [] sSplit =  ClientTools.StringSplit((string)sParam, ";");

	
		int iId =  int.Parse(sSplit[0]);
		if(sSplit.Length > 1)
		{
			ShowMsgTip(iId,sSplit[1]);
		}
		else
		{
			ShowMsgTip(iId);
		}


	}

	public void ShowMsgTip (int iId, string sParam)
	{
		
		if (iId < 0)
			return;
		
		UnityXmlNote node = DBMsgTipDef.Get(iId);		
		if (node == null) 
			return;
		int type = node.GetInt ("type");
		ShowMsgByType (iId, type,sParam);
		
	}

	public int GetMsgType(int t)
	{
		// Category of a type code: 103 / 100 = 1.
		return t/100;
	}
	public int GetMsgSubType(int t)
	{
		// Variant of a type code: 103 % 100 = 3.
		return t%100;
	}
	public void AddMsgTip(MsgTip  tip)
	{
		// Tips are grouped by category, so all button windows share one list.
		int msgType = GetMsgType(tip.GetMsgType());
		if(!msgTipMap.ContainsKey(msgType))
		{
			msgTipMap[msgType] = new ArrayList();
		}
		msgTipMap[msgType].Add(tip);
	}
	public void DelMsgTip(MsgTip  tip)
	{
		int msgType = GetMsgType(tip.GetMsgType());
		if(!msgTipMap.ContainsKey(msgType))
		{
			return;
		}
		ArrayList tips = msgTipMap[msgType];
		// Removing a tip that is not in the list does nothing.
		if(tips.IndexOf(tip) < 0)
			return;
		tips.Remove(tip);
	}
	private void NewPanel (int id, string panelName,int type,string sParam)
	{
		MsgTip.MsgTipInfo info = new MsgTip.MsgTipInfo();
		GameObject prefab = Resources.Load (Client.GetUIPath () + panelName) as GameObject;  
		GameObject go= Instantiate(prefab,prefab.transform.localPosition,prefab.transform.localRotation) as GameObject;
		// Parents the copy to UIParentOfPanel and copies its scale, then resets the local position
		// after parenting so the prefab's layout position is kept.
		go.transform.parent = UIParentOfPanel.transform;
		go.transform.localScale = UIParentOfPanel.transform.localScale;
		go.transform.localPosition = prefab.transform.localPosition;
		info.Init(id,this,go.transform.localPosition,true,type,sParam);
		// The panel receives its id, owner, type and parameter through an Init message.
		go.SendMessage ("Init", info);
	}
	private MsgTip GetThisType(int type)
	{
		int msgType = GetMsgType(type);
		ArrayList tips = new ArrayList();
		if(msgTipMap.TryGetValue(msgType,out tips)){
			for(int i = 0 ,n = tips.Count;i < n ;++ i)
			{
				MsgTip tip = (MsgTip)tips[i];
				// A windowless request takes the first tip in its category whatever its state.
				if(type == MsgType.NOWINDOW)
					return tip;
				// A window is reused only when GetState is false and the exact type matches.
				if(tip.GetState() == false && type == tip.GetMsgType())
					return tip;
			}
		}
		return null;
	}
	private void ShowMsgByType (int id, int type,string sParam)
	{
		MsgTip msgTip = GetThisType(type);
		if(msgTip != null)
		{
			msgTip.ShowPanel (id,sParam);
			return;
		}
		switch (type) 
		{
			case MsgType.ONEBTN:
				NewPanel (id, "MsgTip_OneBtn",type,sParam);
				break;
			case MsgType.ONEBTN_NOCLOSE:
				NewPanel (id, "MsgTip_OneBtnNoClose",type,sParam);
				break;
			case MsgType.TWOBTN:
				NewPanel (id, "MsgTip_TwoBtn",type,sParam);
				break;
			case MsgType.TWOBTN_NOCLOSE:
				NewPanel (id, "MsgTip_TwoBtnNoClose",type,sParam);
				break;
			case MsgType.NOWINDOW:
				NewPanel (id, "MsgTip_NoWindow",type,sParam);
				break;
			// Unknown types show nothing.
			default :
				return;
		}
	}

}
