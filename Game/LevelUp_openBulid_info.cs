/*
 * Fills a building's combat labels from its table row: attack mode, target kinds derived from the
 * air and ground flags, a fixed label, and the attack range.
 */
using UnityEngine;

/// <summary>
/// 开启建筑的属性
/// </summary>
public class LevelUp_openBulid_info : MonoBehaviour {
	public UILabel mFightType;
	public UILabel mHobby;
	public UILabel mHurt; //攻击方式
	public UILabel mScope;
	public void SetOpenBulidInfo(long defId) {
		UnityXmlNote xml = Client.GetDB().BUILDDATADB.Get(defId);
		int altAttackMode = xml.GetInt("AltAttackMode");
		int attackRange = xml.GetInt("AttackRange");
		int air = xml.GetInt("AirTargets");
		int ground = xml.GetInt("GroundTargets");
		
		int attacktype = 0;
		// Ground only gives 1, air only 2, both 3; with neither flag attacktype stays 0 and
		// mFightType keeps its previous text.
		if(air == 0 && ground == 1) {attacktype = 1;}
		if(air == 1 && ground == 0) {attacktype = 2;}
		if(air == 1 && ground == 1) {attacktype = 3;}
		
		//根据id来读取
		if(altAttackMode == 1) {
			mHurt.text = Client.GetLanguageById(714);
		}else{
			// Any AltAttackMode other than 1 uses this second text.
			mHurt.text = Client.GetLanguageById(715);
		}
		if(attacktype == 1) {
			mFightType.text = Client.GetLanguageById(717);
		} else if(attacktype == 2) {
			mFightType.text = Client.GetLanguageById(718);
		} else if(attacktype == 3) {
			mFightType.text = Client.GetLanguageById(719);
		}
		
		mHobby.text = Client.GetLanguageById(721);
		mScope.text = attackRange.ToString();
	}
}
