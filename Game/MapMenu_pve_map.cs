/*
 * One map button in a PVE group. InitData binds the slot to a map id: it resets the button to the
 * guanqia_2 sprites with no stars, names it from PVEMAP, and lets SetMapIsOpen decide from the
 * user's finished-map data whether it turns guanqia_1 and clickable. SetSelfMapOpen opens it with
 * no stars. ClickOpen opens the map's open-and-sweep panel only while bIsCanClick is set. Four
 * fixed map ids also get a GuideObject and the "guide" tag.
 */
using UnityEngine;

public class MapMenu_pve_map : MonoBehaviour 
{

	public UISprite mBtnbk;
	public UIImageButton mBtn;
	public GameObject mStar1;
	public GameObject mStar2;
	public GameObject mStar3;
	public GameObject mStar1ed;
	public GameObject mStar2ed;
	public GameObject mStar3ed;
	public UILabel mName;

	private int iMapId;

	private bool bIsCanClick;

	public void InitData(int _mapid)
	{
		// Each of these four map ids gets a GuideObject with its own guide id.
		if(_mapid == 10101)
		{
			mBtn.gameObject.AddComponent<GuideObject>().SetMyGuideId(26);
			mBtn.gameObject.tag = "guide";
		}
		if(_mapid == 10102)
		{
			mBtn.gameObject.AddComponent<GuideObject>().SetMyGuideId(41);
			mBtn.gameObject.tag = "guide";
		}
		if(_mapid == 10103)
		{
			mBtn.gameObject.AddComponent<GuideObject>().SetMyGuideId(47);
			mBtn.gameObject.tag = "guide";
		}
		if(_mapid == 10104)
		{
			mBtn.gameObject.AddComponent<GuideObject>().SetMyGuideId(58);
			mBtn.gameObject.tag = "guide";
		}
		mName.text = string.Empty;
		iMapId=_mapid;
		mBtnbk.spriteName = "guanqia_2";
		mBtn.hoverSprite = "guanqia_2";
		mBtn.normalSprite = "guanqia_2";
		mBtn.pressedSprite = "guanqia_2";
		SetStart(0);
		// Provisional value; SetMapIsOpen below sets the final one.
		bIsCanClick = true;

        UnityXmlNote _map = Client.GetDB().PVEMAP.Get(_mapid);

		int nameId = _map.GetInt("DesignationID");
		int mapBefore = _map.GetInt("preposeID");
        mName.text = Client.GetLanguageById(nameId);
		SetMapIsOpen(_mapid,mapBefore);
	}

	public void SetMapIsOpen(int _mapId,int _beforeId)
	{
		MapData.PveData userMapData = Client.GetUser().GetUserData().GetMapData().m_dPveData;
		// A finished map shows its earned stars and is always clickable.
		if(userMapData.dPveEndData.ContainsKey(_mapId))
		{
			MapData.PveEndData _singleData = userMapData.dPveEndData[_mapId];
			int nStar = _singleData.iStar;
			SetStart(nStar);
			bIsCanClick = true;
			mBtnbk.spriteName = "guanqia_1";
			mBtn.hoverSprite = "guanqia_1";
			mBtn.normalSprite = "guanqia_1";
			mBtn.pressedSprite = "guanqia_1";
		}
		else
		{
			// An unfinished map opens when its prerequisite is finished or its preposeID is 0;
			// otherwise it keeps the guanqia_2 sprites set by InitData.
			if(userMapData.dPveEndData.ContainsKey(_beforeId) || _beforeId == 0)
			{
				bIsCanClick = true;
				mBtnbk.spriteName = "guanqia_1";
				mBtn.hoverSprite = "guanqia_1";
				mBtn.normalSprite = "guanqia_1";
				mBtn.pressedSprite = "guanqia_1";
			}
			else
			{
				bIsCanClick = false;
			}
			SetStart(0);//重置了星星
		}
	}

	public void SetSelfMapOpen()
	{
		bIsCanClick = true;
		mBtnbk.spriteName = "guanqia_1";
		mBtn.hoverSprite = "guanqia_1";
		mBtn.normalSprite = "guanqia_1";
		mBtn.pressedSprite = "guanqia_1";
		SetStart(0);
	}

	public void SetStart(int _star)
	{
		// All six star objects are switched on, then each case hides one of each pair. With n
		// stars, the first n show mStarN and the rest show mStarNed: for 2, mStar1, mStar2 and
		// mStar3ed stay visible. Any value outside 0 to 3 leaves all six visible.
		mStar1ed.SetActive(true);
		mStar2ed.SetActive(true);
		mStar3ed.SetActive(true);
		mStar1.SetActive(true);
		mStar2.SetActive(true);
		mStar3.SetActive(true);
		switch(_star)
		{
		case 0:
			mStar1.SetActive(false);
			mStar2.SetActive(false);
			mStar3.SetActive(false);
			break;
		case 1:
			mStar1ed.SetActive(false);
			mStar2.SetActive(false);
			mStar3.SetActive(false);
			break;
		case 2:
			mStar1ed.SetActive(false);
			mStar2ed.SetActive(false);
			mStar3.SetActive(false);
			break;
		case 3:
			mStar1ed.SetActive(false);
			mStar2ed.SetActive(false);
			mStar3ed.SetActive(false);
			break;
		default:
				break;
		}
	}

	void ClickOpen () 
	{
		if(!bIsCanClick)
		{
			return;
		}
		
		Client.ShowPanel("MapOpenAndMop");
		Client.Find("MapOpenAndMop").GetComponent<MapOpenAndMop>().SetMopId(iMapId);
	}



}
