/*
 * Icon tile used both for an unlockable building, looked up by column index through
 * GetOpenBulidId, and for a soldier read from the character table. mNumObj and mNewObj are toggled
 * so that after a successful fill one of them is shown: a count or a new marker. A missing id or
 * row returns early and leaves the tile as it was.
 */
using UnityEngine;

/// <summary>
/// 开启建筑的图标
/// </summary>
public class LevelUp_open_icon : MonoBehaviour {

	public UILabel mNum;
	public GameObject mIcon;
	public UILabel mName;

	public GameObject mNewObj;
	public GameObject mNumObj;

	/// <summary>
	/// 设置开启建筑物的图标
	/// </summary>
	/// <param name="_index">_index, 类型.</param>
	/// <param name="num">Number.</param>
	public void SetOpenIconData(int _index,int num) {
		// _index is the column number passed by LevelUpUI.SetOpenIcon; indexes outside 1 to 18 map
		// to 0 and leave the tile unchanged.
		long defId = GetOpenBulidId (_index);
		if(defId < 1) {return;} 
		UnityXmlNote xml = Client.GetDB().BUILDDATADB.Get (defId);
		if(xml == null) {return;}
		string icon = xml.GetString("Icon");
		int tid = xml.GetInt("TID");
		
		mName.text = Client.GetLanguageById(tid);
		string url = Client.GetBuildModelPath() + icon;
		Texture tex = (Texture) Resources.Load(url);
		mIcon.renderer.material.mainTexture = tex;
		// A positive count shows the number label; zero or below shows the new marker.
		if(num > 0)
		{
			mNumObj.SetActive(true);
			mNewObj.SetActive(false);
			mNum.text = num.ToString();
		}else{
			mNumObj.SetActive(false);
			mNewObj.SetActive(true);
		}

	}
	/// <summary>
	/// 设置士兵图标的显示
	/// </summary>
	/// <param name="defId">Def identifier.</param>
	public void SetOpenSoldierData(int defId) {
		// This single-argument form, used by LevelUpUI for the next unlockable soldier, always
		// shows the new marker.
		if(defId < 1) {return;}
		
		// 读士兵icon
		UnityXmlNote soliderXml =  Client.GetDB().CHARACTERSR.Get(defId);
		if(soliderXml == null) {return;}
		mNumObj.SetActive(false);
		mNewObj.SetActive(true);
		int tid = soliderXml.GetInt("TID");
		string icon = soliderXml.GetString("SWF");
		// Icon path is the soldier icon folder, then the SWF name, then the fixed suffix _xiao.
		string soliderButton = Client.GetSoldierIcon() + icon + "_xiao";
		Texture tex = (Texture)Resources.Load(soliderButton);
		mIcon.renderer.material.mainTexture = tex;

		mName.text = Client.GetLanguageById(tid);
	}

	/// <summary>
	/// Form used by BulidInfoUI's soldier list: shows the count label instead of the new marker.
	/// </summary>
	public void SetOpenSoldierData(int defId,int num) {
		if(defId < 1) {return;}
		
		// 读士兵icon
		UnityXmlNote soliderXml =  Client.GetDB().CHARACTERSR.Get(defId);
		if(soliderXml == null) {return;}
		mNumObj.SetActive(true);
		mNewObj.SetActive(false);
		int tid = soliderXml.GetInt("TID");
		string icon = soliderXml.GetString("SWF");
		string soliderButton = Client.GetSoldierIcon() + icon + "_xiao";
		Texture tex = (Texture)Resources.Load(soliderButton);
		mIcon.renderer.material.mainTexture = tex;
		
		mName.text = Client.GetLanguageById(tid);
		mNum.text = num.ToString();
	}

	#region 根据不同的type 类型返回不同的建筑id

	/// <summary>
	/// Fixed table from column index to a building row id; unknown indexes return 0, which
	/// SetOpenIconData treats as nothing to show.
	/// </summary>
	long GetOpenBulidId(int _index) {
		long retBulidId = 0;
		switch (_index) {
		case 1:	//盟军矿场
			retBulidId = 1010101;
			break;
		case 2:	//仓库
			retBulidId = 2010201;
			break;
		case 3:	//天线
			retBulidId = 3010201;	
			break;
		case 4:	//兵营
			retBulidId = 2020201;	
			break;
		case 5:	//矿厂
			retBulidId = 3020201;	
			break;
		case 6:	//电厂
			retBulidId = 4010101;	
			break;
		case 7:	//维修厂
			retBulidId = 8010101;	
			break;
		case 8:	//防空
			retBulidId = 5010101;	
			break;
		case 9:	//光棱塔
			retBulidId = 6010101;	
			break;
		case 10:	//喷射
			retBulidId = 10010101;	
			break;
		case 11:	//AMC
			retBulidId = 11010101;	
			break;
		case 12:	//防御筑墙
			retBulidId = 9010101;	
			break;
		case 13:	//防御大门
			retBulidId = 9020101;	
			break;
		case 14:	//诱捕器
			retBulidId = 9030101;	
			break;
		case 15:	//特斯拉
			retBulidId = 9040101;	
			break;
		case 16:	//犰狳战车
			retBulidId = 9050101;	
			break;
		case 17:	//巨爪
			retBulidId = 9060101;	
			break;
		case 18:	//光棱坦克
			retBulidId = 12010101;	
			break;
		default:
			break;
		}
		return retBulidId;
	}

	#endregion
}
