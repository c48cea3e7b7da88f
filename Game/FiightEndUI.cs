/*
 * Fills the fight result panel from a MapBalance message: win or failure text, stars, soldier
 * icons and reward labels. SetFightEnd first clears earlier icons, then SetEndSoliderData builds
 * one icon per entry of the FightManager's soldier dictionary and hands that dictionary to the
 * user's soldier data. On a win it records the map's stars, opens the next map and updates task
 * type 12. Rewards take one of two paths chosen by map id: one group shows gold, elixir and an
 * experience int from the data buffer, the others sum award table rows read from the prize buffer
 * plus fixed values.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
public class FiightEndUI : MonoBehaviour {
	public GameObject mStar1;
	public GameObject mStar1ed;
	public GameObject mStar2;
	public GameObject mStar2ed;
	public GameObject mStar3;
	public GameObject mStar3ed;
	
	public GameObject mWinWord;
	public GameObject mFailureWord;
	
	public UILabel mReward2;
	public UILabel mReward3;
	public UILabel mReward4;
	public UILabel mReward5;
	
	public UIGrid mGrid;
	public UIDraggablePanel mUIDraggablePanel;
	private int iMapId;
	private Dictionary<long,GameObject> mSoldierListDic = new Dictionary<long, GameObject>();

	public void SetFightEnd(object _data)
	{
		ClearSoliderList();
		
		Protocol.GameMap.MapBalance sEnd = (Protocol.GameMap.MapBalance)_data;
		iMapId = sEnd.nMapID;
		int iWin = sEnd.nWin;//0失败1胜利
		int iStar = sEnd.nStar;
		int iGold = sEnd.nGold;
		int iElixir = sEnd.nElixir;
		
		SetEndSoliderData();
		if(iWin == 1)
		{
			Client.GetUser().GetUserData().GetMapData().AddPveEndData(sEnd.nMapID,sEnd.nStar);
			Client.Find("MapMenu").GetComponent<MapMenu>().OpenNextMap(sEnd.nMapID);
			Client.GetOpMap().GetComponent<TaskManager>().UpDateTaskData(12,sEnd.nMapID,sEnd.nStar);
		}
		
		SetWinShow(iWin);
		SetSatrShow(iStar);
		
		
		int iResultGold = 0;
		int iResultElixir = 0;
		int iResultTypeExp = 0;
		
		// Integer division picks the map group, e.g. map 30005 / 10000 = 3 takes this branch,
		// while 20005 gives 2 and does not.
		if(iMapId / 10000 == 3)
		{

			iResultGold = iGold;
			iResultElixir = iElixir;
			
			MemClass mc = new MemClass(sEnd._data.szBuffer);
			
			
			int iExp = 0;
			// The experience int is read only when the data buffer has a non-zero length;
			// otherwise 0 is shown.
			if(sEnd._data.nLength > 0)
			{
				iExp = mc.getInt();
			}
				
			mReward2.text = iResultGold.ToString();
			mReward3.text = iResultElixir.ToString();
			mReward4.text = iExp.ToString();
			mReward5.text = "0";
			
			return ;
		}
		
		
		// The prize buffer holds an int count, that many award ids, then optionally three ints of
		// fixed gold, elixir and experience.
		MemClass sClass1 = new MemClass(sEnd._Prize.szBuffer);
		
		int iPrizeCount = 0;
		int iConstGold = 0;
		int iConstElixir = 0;
		int iConstExp = 0;
		// Marshal.SizeOf of Int32 is 4, so this only checks that the count itself can be read.
		if(sClass1.isEnoughRead(Marshal.SizeOf(iPrizeCount.GetType())))
		{
			iPrizeCount = sClass1.getInt();

			for(int i = 0; i<iPrizeCount;i++)
			{
				int iAwardId = sClass1.getInt();
				
				UnityXmlNote tab = Client.GetDB().Award.Get(iAwardId);
				
				if(tab != null)
				{
					iResultGold += tab.GetInt("Gold");
					iResultElixir += tab.GetInt("Elixir");
					iResultTypeExp += tab.GetInt("Exp");
				}
			}
			// The fixed values are read only when 12 more bytes remain; otherwise they stay 0.
			if(sClass1.isEnoughRead(Marshal.SizeOf(iPrizeCount.GetType())*3))
			{
				iConstGold = sClass1.getInt();
				iConstElixir = sClass1.getInt();
				iConstExp = sClass1.getInt();
			}
		}
		// Example: award rows giving 100 gold, 50 gold in the message and 20 fixed gold show 170.
		int iAllGold = iResultGold + iGold + iConstGold;
		int iAllElixir = iResultElixir + iElixir + iConstElixir;
		int iAllExp = iResultTypeExp + iConstExp;
		if(iWin == 1)
		{
			mReward2.text = iAllGold.ToString();
			mReward3.text = iAllElixir.ToString();
			mReward4.text = "0";
			mReward5.text = iAllExp.ToString();
		}
		else
		{
			// On failure only the message's own gold and elixir are shown; the prize totals summed
			// above are not used.
			mReward2.text = iGold.ToString();
			mReward3.text = iElixir.ToString();
			mReward4.text = "0";
			mReward5.text = "0";
		}
		
		
	}
	
	/// <summary>
	/// Looks up the map's Fixedbonus award id in PVEMAP and returns that Award row, or null when
	/// either lookup finds nothing.
	/// </summary>
	public UnityXmlNote GetRewardById(int mapId)
	{
		UnityXmlNote gameMap = Client.GetDB().PVEMAP.Get(mapId);
		
		if(gameMap == null)
		{
			return null;
		}
		
		int iRewardId = gameMap.GetInt("Fixedbonus");
		
		UnityXmlNote awardData = Client.GetDB().Award.Get(iRewardId);
		
		if(awardData == null)
		{
			return null;
		}
		
		return awardData;
	}
	
	public void SetWinShow(int _win)
	{
		if(_win == 1)
		{
			mWinWord.SetActive(true);
			mFailureWord.SetActive(false);
		}
		else
		{
			mWinWord.SetActive(false);
			mFailureWord.SetActive(true);
		}
	}
	
	/// <summary>
	/// Every star starts on its alternate object, then each is lit when the count exceeds its
	/// index, e.g. 2 lights the first two; values above 3 act as 3, zero or less lights none.
	/// </summary>
	public void SetSatrShow(int proportion)
	{
		mStar1.SetActive(false);
		mStar1ed.SetActive(true);
		mStar2.SetActive(false);
		mStar2ed.SetActive(true);
		mStar3.SetActive(false);
		mStar3ed.SetActive(true);
		
		if(proportion > 0)
		{
			mStar1.SetActive(true);
			mStar1ed.SetActive(false);
		}
		if(proportion > 1)
		{
			mStar2.SetActive(true);
			mStar2ed.SetActive(false);
		}
		if(proportion > 2)
		{
			mStar3.SetActive(true);
			mStar3ed.SetActive(false);
		}
	}
	public void SetEndSoliderData()
	{
		Dictionary<long,SoldierData.UserSoldier> mDic = Client.GetFightOpMap().GetComponent<FightManager>().GetCutSolierDic();
		// An empty dictionary returns early, skipping the panel reset and the hand-off to the
		// soldier data.
		if(mDic.Count < 1)
		{
			return ;
		}
		
		foreach(long def in mDic.Keys)
		{
			SoldierData.UserSoldier mSolider = mDic[def];
			AddSoldier(def,mSolider.iCount,mSolider.iLv);
		}
		
		mUIDraggablePanel.ResetPosition();
		
		Client.GetUser().GetUserData().GetSoldierData().SetCutDownSolider(mDic);
	}
	private void AddSoldier(long defId,int num,int lv)
	{
		Vector3 position = new Vector3(0,0,-3);
		
		Transform mparents = mGrid.transform;
		GameObject mObj = Client.LoadPrefab(mparents,Client.GetUIPath()+"FightUI_Soldier_icon",position,mparents.rotation);
		mObj.name = "FightUI_Soldier_icon" + defId;
		mObj.transform.localPosition = position;
		mObj.transform.localScale = new Vector3(1,1,1);
		mObj.GetComponentInChildren<FightUI_Soldier_icon>().SetSoldierData(defId,num,lv);
		
		// Dictionary.Add throws on a key already present, which is why SetFightEnd clears the list
		// before rebuilding it.
		mSoldierListDic.Add(defId,mObj);
		
		// Asks the NGUI grid to lay out its children again after one is added.
		mGrid.repositionNow = true;
	}
	
	public void ClearSoliderList()
	{
		if(mSoldierListDic.Count < 1 )
		{
			return ;
		}
		foreach(int i in mSoldierListDic.Keys)
		{
			GameObject mObj = mSoldierListDic[i];
			if(mObj != null)
			{
				Destroy(mObj);
			}
		}
		
		mSoldierListDic.Clear();

		mGrid.repositionNow = true;
	}
	
	/// <summary>
	/// Clears the result icons through the panel found by name, then leaves the map through
	/// GameMapManager.
	/// </summary>
	public void ClickBackHome()
	{
		Client.Find("FiightEndUI").GetComponent<FiightEndUI>().ClearSoliderList();

		Client.GetOpMap().GetComponent<GameMapManager>().GameMapLeaveAck(null);
	}
}
