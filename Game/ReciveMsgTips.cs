/*
 * Shows confirmation and warning popups through the UI's MsgTipManager. Each method registers the
 * callbacks for one message id, then shows that message with an optional text argument. Methods
 * taking an object expect it boxed, the way SendMessage passes it; SoldierManager sends the
 * shortfall to ShowBuyElixirTip this way. Start must run before any of them, because it fetches
 * the manager and its callback definitions.
 */
using UnityEngine;

public class ReciveMsgTips : MonoBehaviour
{
	private MsgTipManager pMsgTipMgr;
	
	private MsgTipCallBackDef def;
	void Start()
	{
		pMsgTipMgr = Client.GetUI().GetComponent<MsgTipManager>();
		def = pMsgTipMgr.msgTipCallBackDef;
	}
	
	public void DisConnectedShowTip()
	{
		pMsgTipMgr.AddMsgCallBack(VarDef.MSG_NO_CONNECT_NET,new MsgTipManager.Fun_MsgCallBack(def.OneButtonDisConnect));
		pMsgTipMgr.ShowMsgTip(VarDef.MSG_NO_CONNECT_NET);
	}
	
	//当用户第一次点击返回键
	public void OnQuitGameShowTip()
	{
		// The fourth argument binds a separate handler, here for cancelling the quit, while the
		// third is left null.
		pMsgTipMgr.AddMsgCallBack(10076,new MsgTipManager.Fun_MsgCallBack(def.OnQuteGame),null,new MsgTipManager.Fun_MsgCallBack(def.OnQuteGamePressCancel));
		pMsgTipMgr.ShowMsgTip(10076);
	}
	
	//粮食不足部分
	public void ShowBuyMoneyTip(object _pack)
	{
		// Unboxing needs exactly an int; a boxed long or string throws. The count is shown as
		// plain decimal text, e.g. 250 becomes "250".
		int iNum=(int)_pack;
		pMsgTipMgr.AddMsgCallBack(10001,new MsgTipManager.Fun_MsgCallBack(def.OpenBuyMoney));
		pMsgTipMgr.ShowMsgTip(10001,""+iNum);
	}
	
	//灵药不足部分
	public void ShowBuyElixirTip(object _pack)
	{
		int iNum=(int)_pack;
		// Uses the same buy handler as the other shortage tips, with SetShowTipOK bound as the
		// fourth callback.
		pMsgTipMgr.AddMsgCallBack(10002,new MsgTipManager.Fun_MsgCallBack(def.OpenBuyMoney),null,new MsgTipManager.Fun_MsgCallBack(def.SetShowTipOK));
		pMsgTipMgr.ShowMsgTip(10002,""+iNum);
	}
	
	//军功不足部分
	public void ShowBuyFeatsTip(object _pack)
	{
		int iNum=(int)_pack;
		pMsgTipMgr.AddMsgCallBack(10073,new MsgTipManager.Fun_MsgCallBack(def.OpenBuyMoney));
		pMsgTipMgr.ShowMsgTip(10073,""+iNum);
	}
	
	//金矿不足部分
	public void ShowBuyGoldTip()
	{
		// This shortage tip takes no amount, so the message is shown without text.
		pMsgTipMgr.AddMsgCallBack(10003,new MsgTipManager.Fun_MsgCallBack(def.OpenBuyMoney));
		pMsgTipMgr.ShowMsgTip(10003);
	}
	
	//确认购买资源
	public void ShowBuyResTip(object _pack)
	{
		// The text is the amount and the localized resource name joined by a comma, e.g. 500 and a
		// name give "500,name".
		var data=(Shop_Gold_btn.TipBuyData)_pack;
		pMsgTipMgr.AddMsgCallBack(10029,new MsgTipManager.Fun_MsgCallBack(def.EnSureBuyRes));
		string resTyep = Client.GetLanguageById(data.iResType);
		pMsgTipMgr.ShowMsgTip(10029,""+data.iNum+","+resTyep);
	}
	
	//清空队列
	public void ShowClearQueue(object _pack)
	{
		int iNum=(int)_pack;
		pMsgTipMgr.AddMsgCallBack(10031,new MsgTipManager.Fun_MsgCallBack(def.ClearQueue));
		pMsgTipMgr.ShowMsgTip(10031,""+iNum);
	}
	
	//新增建造对队
	public void ShowBuyQueue(object _pack)
	{
		int iNum=(int)_pack;
		pMsgTipMgr.AddMsgCallBack(10033,new MsgTipManager.Fun_MsgCallBack(def.BuyQueue));
		pMsgTipMgr.ShowMsgTip(10033,""+iNum);
	}
	
	//花费金币开启pvp保护时间
	public void ShowPvpTipRrotected()
	{
		pMsgTipMgr.AddMsgCallBack(10027,new MsgTipManager.Fun_MsgCallBack(def.ShowPvpTipRrotected));
		pMsgTipMgr.ShowMsgTip(10027);
	}
	
	//英雄技能学习
	public void ShowStudyHeroSkill(object _pack)
	{
		int iCost=(int)_pack;
		pMsgTipMgr.AddMsgCallBack(10050,new MsgTipManager.Fun_MsgCallBack(def.StudySkill));
		pMsgTipMgr.ShowMsgTip(10050,""+iCost);
	}
	
	//解雇英雄
	public void ShowFireHeroTip()
	{
		pMsgTipMgr.AddMsgCallBack(10056,new MsgTipManager.Fun_MsgCallBack(def.ShowFireHero));
		pMsgTipMgr.ShowMsgTip(10056);
	}
	
	//立刻生产
	public void ShowQuickBulidSoldier(object _pack)
	{
		int iCost=(int)_pack;
		pMsgTipMgr.AddMsgCallBack(10057,new MsgTipManager.Fun_MsgCallBack(def.QuickBulidSolider));
		pMsgTipMgr.ShowMsgTip(10057,""+iCost);
	}
	
	//使用金币增加士兵座位
	public void ShowCostAddHeroSiteTip(object _pack)
	{
		int iCost=(int)_pack;
		pMsgTipMgr.AddMsgCallBack(10072,new MsgTipManager.Fun_MsgCallBack(def.AddHeroSite));
		pMsgTipMgr.ShowMsgTip(10072,""+iCost);
	}

	
	//购买护盾
	public void ShowBuyShieldTip(object _pack)
	{
		// Expects a string, which is shown as the tip's text unchanged.
		string Tips=(string)_pack;
		pMsgTipMgr.AddMsgCallBack(10058,new MsgTipManager.Fun_MsgCallBack(def.BuyShield));
		pMsgTipMgr.ShowMsgTip(10058,""+Tips);
	}
	
	//取消英雄练习
	public void ShowStopHeroPractice()
	{
		pMsgTipMgr.AddMsgCallBack(10071,new MsgTipManager.Fun_MsgCallBack(def.StopHeroPractice));
		pMsgTipMgr.ShowMsgTip(10071);
	}
	
	/// <summary>
	/// Reuses the quit handler, as WebServerMsg does, so confirming either tip runs OnQuteGame.
	/// </summary>
	public void VersionErr()
	{
		pMsgTipMgr.AddMsgCallBack(10080,new MsgTipManager.Fun_MsgCallBack(def.OnQuteGame));
		pMsgTipMgr.ShowMsgTip(10080);
	}
	
	public void BuyFightSignMsgTip(object _pack){
		pMsgTipMgr.AddMsgCallBack(10085,new MsgTipManager.Fun_MsgCallBack(def.OnBuyFightSign));
		// The cast comes after registering, so a non-string argument throws with the callback
		// already added.
		string str = (string)_pack;
		pMsgTipMgr.ShowMsgTip(10085,str);
	}
	
	public void WebServerMsg(object _pack){
		string str = (string)_pack;
		pMsgTipMgr.AddMsgCallBack(10086,new MsgTipManager.Fun_MsgCallBack(def.OnQuteGame));
		pMsgTipMgr.ShowMsgTip(10086,str);
	}
}
