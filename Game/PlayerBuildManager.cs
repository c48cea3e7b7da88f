/*
 * Shows another player's base during a visit. InitBuildPlayer swaps the UI panels, decodes the
 * building buffer from a visituser_ack and creates one object per entry under the player game
 * root, keyed by building id. Leave destroys them and hands the return home to the loading panel.
 * Start must have run first, since prefabs are parented under mGame.
 */
using UnityEngine;
using static Protocol.User;
using System;
using System.Collections.Generic;

public class PlayerBuildManager:MonoBehaviour
{
	private GameObject mGame;
	private MapManager m_pMapMgr;
	public BuildWall buildWall=new BuildWall();
	private Dictionary<long,GameObject> playerBuildAll=new Dictionary<long, GameObject>();
	
	void Start()
	{
		mGame=Client.GetPlayerGame();
		m_pMapMgr=Client.GetPlayOpMap().GetComponent<MapManager>();
	}
	
	public MapManager GetMapManger()
	{
		return m_pMapMgr;
	}
	
	//初始化其他玩家数据
	public void InitBuildPlayer(object data)
	{
		Client.HidePanel("mainUI");
		Client.ShowPanel("VisitPlayerUI");
		visituser_ack pack=(visituser_ack)data;
	
		Client.Find("VisitPlayerUI").GetComponent<VisitPlayerUI>().InitPlayInfo(pack.szNickName,pack.nCup);
		
		BuildDataEx buildData=new BuildDataEx();
        buildData.InitBulidData(pack._BuildData.szBuffer);
        Dictionary<int,BuildDataEx.BuildBaseData> dicBaseData=buildData.BuildDataMap;
		foreach(var item in dicBaseData.Values)
		{
			// The id looked up in BUILDDATADB is derived from the entry's definition id and its
			// level.
			long bid=BuildData.GetDefIdByBuildId(item.i64DefID,item.iLv);
			GameObject obj=CreateBuild(bid,item.iX,item.iY);
			// Add throws on a repeated building id. A null from CreateBuild, when no record
			// exists, is stored as is.
			playerBuildAll.Add(item.iID,obj);
		}
		
		// Hide loading...
		
		Client.GetUIMgr().GetPanel("FBloading").SendMessage("OnHideAnimation");
	}
	
	public GameObject LoadBuildPrefab(string sPath)
	{
		return Client.LoadPrefab(mGame.transform,sPath,new Vector3(0,0,0),mGame.transform.rotation);
	}
	
	private GameObject CreateBuild(long defId,int x,int y)
    {
        UnityXmlNote note=Client.GetDB().BUILDDATADB.Get(defId);
        if(note==null)
            return null;
        
        string sModel=note.GetString("SWF");
		string[] strs = ClientTools.StringSplit(sModel, "/");
    	// The second '/'-separated part of SWF names the model folder: "x/tower" becomes the build
    	// model path plus "/tower/model".
    	sModel = Client.GetBuildModelPath() + "/" + strs[1] + "/model";
		GameObject ob;
		bool trueModel=true;
        try
        {
            ob = LoadBuildPrefab(sModel);
        }
        catch (Exception e)
        {
            Client.print(e.ToString());
            // A failed load falls back to a plain placeholder prefab, and m_bNoInitShow is then
            // set to false.
            ob = LoadBuildPrefab("prefabs/build/planeBuild");
			trueModel = false;
        }
        
        ob.name = "Build"+defId;
        ob.AddComponent<YtFightBuild>();
		
        BaseBuild pBB = ob.GetComponent<BaseBuild>();
		pBB.m_bNoInitShow = trueModel;
        pBB.Init(defId, this, GetMapManger(), x, y, false);
        return ob;
    }
	
	
	//返回主界面
	public void ReturnHome()
	{
		
		Client.HidePanel("VisitPlayerUI");
		Client.ShowPanel("mainUI");
		Client.GetUser().ReturnHome(3);
		
	}
	
	//leave the building world
	public void Leave()
	{
        //显示加载屏蔽层
        Client.GetUser().ShowFBLoading();
        // ReturnHome is attached as the panel's AniPalyEnd before its hide animation is triggered.
        Client.GetUIMgr().GetPanel("FBloading").GetComponent<FBloading>().AniPalyEnd = ReturnHome;
		Client.GetUIMgr().GetPanel("FBloading").SendMessage("OnHideAnimation");
		foreach (GameObject obj in this.playerBuildAll.Values) 
		{
			GameObject.Destroy(obj);
		}
		// Clearing lets a later visit reuse the same building ids without Add throwing.
		this.playerBuildAll.Clear();
	}
}
