/*
 * Fills the soldier detail panel from one row of the soldier table and configures its two buttons.
 * Init must run before SetSoldierData because it sets mSoldierDB. The type argument selects the
 * mode: 1 shows the description text and hides the upgrade button, while any other value hides the
 * description, shows the button, and makes the back button return to the upgrade panel. Numeric
 * columns are shown as plain numbers, times go through the shared time formatter, and ids go
 * through the language table.
 */
using UnityEngine;
using synData;

public class SoldierInfoOfBulid : MonoBehaviour {
	
	public	UILabel	mName;               //名字
	public	UILabel	mCoolTime;           //冷却时间
	public	UILabel mHobby;              //喜欢攻击目标
	public	UILabel mHurtType;           //攻击方式
	public	UILabel mFightTYpe;          //攻击类型
	public	UILabel mPeople;             //占人口
	public	UILabel mTime;               //训练时间
	public	UILabel mSpeed;              //速度
	public	UILabel mAttack;             //攻杀
	public	UILabel mHp;                 //生命
	public	UILabel mCost;               //升级花费
	public  UISprite mCostType;
	public  GameObject mIcon;		     //OBJ
	public  UILabel mExplain;
	
	private UnityXml mSoldierDB;         //兵种DB
	
	/// <summary>
	/// Returns null for an id missing from the table. SetSoldierData dereferences the result, so
	/// the id must exist.
	/// </summary>
	private UnityXmlNote GetSoldierInDB(long defId)  
	{	
		UnityXmlNote SoldierNode = mSoldierDB.Get(defId);
    	if (SoldierNode == null) 
		{
       		return null;
    	}
		
    	return SoldierNode;
	}
	
	//所在建筑ID 兵种defID  界面类型  1为生产小兵 ，2为升级兵种
	public void Init(int bulidId , long DefId , int type)
	{	
		// The table is set before SetSoldierData, which reads it.
		mSoldierDB = Client.GetDB().CHARACTERSR;
		
		SetSoldierData(DefId,type );

		// Both child buttons receive the building and soldier ids so they can act on them later.
		transform.FindChild("SoldierInfoOfBulid_btn").GetComponent<SoldierInfoOfBulid_btn>().SetLevelUpSend(bulidId,DefId,type);
		
		transform.FindChild("SoldierInfoOfBulid_back").GetComponent<SoldierInfoOfBulid_back>().SeInfoBack(bulidId ,type);
	}
	
	//设置兵种数据
	public void SetSoldierData(long defId , int type)
	{
		UnityXmlNote note = GetSoldierInDB(defId);
		
		int name = note.GetInt("TID");                //名字
		int CoolTime = note.GetInt("UpgradeTimeH");   //冷却时间
		int Hobby = note.GetInt("PreferedTargetBuilding"); //偏爱攻击的建筑
		int AttackCount = note.GetInt("AttackCount");  //攻击弓类型
		int AirTargets = note.GetInt("AirTargets");   //攻击空军
		int GroundTargets = note.GetInt("GroundTargets"); //攻击地面
		int Population = note.GetInt("Population");   //人口数量
		int TrainingTime = note.GetInt("TrainingTime"); //训练时间
		int Speed = note.GetInt("Speed"); //速度
		int Damage = note.GetInt("Damage"); //伤害值
		int HP = note.GetInt("Hitpoints"); //生命值
		int UpgradeResource = note.GetInt("UpgradeResource");   //升级花费类型
		int UpgradeCost = note.GetInt("UpgradeCost");   //升级花费
		string SWF = note.GetString("SWF");  //3d模型WAF

		if(type == 1)
		{
			mExplain.gameObject.SetActive(true);
			int explain = note.GetInt("ExplainTid");  //说明
			mExplain.text = Client.GetLanguageById(explain);
		}
		else{
			mExplain.gameObject.SetActive(false);	
		}
		// The last two digits of the id are the level; for example, 10103 shows level 3.
		int level = (int)(defId%100);
		
		string _name = Client.GetLanguageById(name)  +  "(" + level + ")" + Client.GetLanguageById(527);
		
		mName.text = _name;
		mCoolTime.text = Client.GetTimeShowType(CoolTime, true);
		mHobby.text = GetHobbyShow(Hobby);
		
		//攻击弓类型也显示在攻击类型里面
		if(AttackCount ==0)
		{
			mHurtType.text = Client.GetLanguageById(714);
		}
		
		mFightTYpe.text = GetFightType(AirTargets ,GroundTargets);
		
		mPeople.text = "" + Population;
		mTime.text = Client.GetTimeShowType(TrainingTime, true);
		mSpeed.text = "" + Speed ;
		mAttack.text = "" + Damage ;
		mHp.text = "" + HP ;
		mCostType.spriteName = Client.GetMoneyIcon(UpgradeResource);
		mCost.text = "" + UpgradeCost ;
		
		// The icon texture is loaded from Resources by name and set on the icon's material.
		string path = Client.GetSoldierIcon() + SWF;
		 
		Texture image = (Texture)Resources.Load(path);
		
		mIcon.renderer.material.mainTexture = image;
	}
	
	private  string  GetHobbyShow(int _type)
	{	
		string _hobby = "";
		
		
		if(_type == 0)
		{
			_hobby = Client.GetLanguageById(721);
		}
		
		_hobby = Client.GetLanguageById(721);
		
		return _hobby;
	}
	
	private string GetFightType(int _air , int _ground)
	{
		string _fight = "";
		
		
		// The combined case is checked first. Otherwise air-only gives 718 and ground-only gives
		// 717, and with neither flag the result is an empty string.
		if(_air == 1 && _ground == 1)
		{
			_fight = Client.GetLanguageById(719);  // = "防空，也防地";
			return _fight;
		}
		
		if(_air == 1)	
		{
			_fight = Client.GetLanguageById(718);  // = "防空";
			return _fight;
			
		}
		
		if(_ground == 1)
		{
			_fight = Client.GetLanguageById(717);
			return _fight;
			
		}
		
		return _fight;
	}
}
