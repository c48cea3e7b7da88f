/*
 * Equipment strengthening panel for one hero. SetIntensifyData shows the equipment's level,
 * current HP and attack, and the cost from its current configuration row, and below the maximum
 * level also the next row's stats. ClickIntensify checks the equipment level against the hero
 * level before sending the request through HeroManager.
 */
using UnityEngine;

public class intensifyUIFunUI : MonoBehaviour {
	public UILabel mLevel;  //当前等级
	public UILabel mBeforeAtk;
	public UILabel mBeforeHp;

	public UILabel mAfterAck;
	public UILabel mAfterHp;

	public UILabel mCost; //当前强化费

	private int iEquipId;
	private int iEquipLv;
	private int iHeroId;

	private HeroManager mHeroManager;
	private HeroData.HeroEquipmentData mHeroEquipmentData;
	private HeroData.HeroAllAttribute mHeroAllAttribute;

	private int iHeroLv;

	// Use this for initialization
	void Start () {
		mHeroManager = Client.GetOpMap().GetComponent<HeroManager>();
	}
	/// <summary>
	/// //隐藏
	/// </summary>
	public void SetHide() {
		// Moves the panel 10000 units along x instead of deactivating it, so the object and its
		// scripts stay active.
		Vector3 _Vec = new Vector3(10000f,0,0);
		transform.localPosition=_Vec;
	}
	/// <summary>
	/// //显示 
	/// </summary>
	public void SetShow() {
		Vector3 _Vec = new Vector3(0f,0,0);
		transform.localPosition=_Vec;
	}
	UnityXmlNote GetEquipmentDataInDB(int _defId) {
		UnityXmlNote _resXml = Client.GetDB().HEROEQUIP.Get(_defId);
		return _resXml;
	}

	public void SetIntensifyData(int heroId,HeroData.HeroEquipmentData _HeroEquipmentData) {
		iHeroId = heroId;
		mHeroAllAttribute = Client.GetUser().GetUserData().GetHeroData().GetHeroDataById(heroId);
		// A failed hero lookup stops here, before the equipment object is stored.
		if(mHeroAllAttribute==null){return;}
		iHeroLv	= mHeroAllAttribute.iLv;
		mHeroEquipmentData = _HeroEquipmentData;
		if(_HeroEquipmentData == null) { 
			return;
		}

		iEquipId = _HeroEquipmentData.iDefID;
		iEquipLv = _HeroEquipmentData.iLv;

		int _iConfigID = _HeroEquipmentData.GetConfigID ();
		// The next configuration row is the current one plus 1, e.g. 3005 gives 3006.
		int _nextLv = _iConfigID + 1 ;//等级加1


		int _iSHP = _HeroEquipmentData.iHP; //装备当前hp
		int _iSAtk = _HeroEquipmentData.iATK; //装备当前atk
		
		UnityXmlNote _beforexmlNote = GetEquipmentDataInDB (_iConfigID);
		if(_beforexmlNote == null) {return;}
		// Values below 1 on the equipment fall back to the base values of the current
		// configuration row.
		if(_iSHP < 1)  {_iSHP = _beforexmlNote.GetInt ("EquipHP");}
		if(_iSAtk < 1 ) {_iSAtk = _beforexmlNote.GetInt ("EquipATK");}
		int _iCost = _beforexmlNote.GetInt ("Expense");

		mLevel.text = iEquipLv.ToString();   //当前等级
		mBeforeHp.text = _iSHP.ToString();
		mBeforeAtk.text = _iSAtk.ToString();
		mCost.text = _iCost.ToString(); //当前强化费

		// At the maximum level the after-labels keep whatever text they had before.
		if( iEquipLv < VarDef.HERO_EQUIP_MAX_LV ) {
			SetNextLvData(_nextLv);//设置强化成功的属性
		}

	}
	public void ReSetEquipMentData() {
		// Re-reads everything from the hero id and equipment object stored by the last call.
		SetIntensifyData (iHeroId,mHeroEquipmentData);
	}

	public void SetNextLvData(int _defId) {
		UnityXmlNote _sysEquipmentNextXmlNote =  GetEquipmentDataInDB (_defId);//下级配置表
		int _iNextHp = _sysEquipmentNextXmlNote.GetInt ("EquipHP");  //下级
		int _iNextAtk = _sysEquipmentNextXmlNote.GetInt ("EquipATK");  //下级
		mAfterHp.text = _iNextHp.ToString();
		mAfterAck.text = _iNextAtk.ToString();
	}

	#region 确认强化  发送消息
	public void ClickIntensify() {
		// The equipment level must stay below the hero level cached by SetIntensifyData; otherwise
		// a tip shows and no request is sent.
		if(iEquipLv >= iHeroLv) {
			Client.ShowMsgTip (10074);
			return;
		}
		mHeroManager.IntensifyHeroEquip (iHeroId,iEquipId);
	}

	#endregion
}
