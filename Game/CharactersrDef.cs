/// <summary>
/// Pairs each of the Charactersr table's 44 columns, numbered 0 through 43 without gaps, with its
/// attribute name. Each _STR string is the exact, case-sensitive name for UnityXmlNote's name-based
/// getters. Each integer is the position for GetValueByIndex, valid only when attributes are
/// written in this order. Several names also appear in BuildDataDef, such as TID, SWF, Hitpoints
/// and AttackRange, but their indices differ: Hitpoints is 8 here and 18 there.
/// </summary>
public class CharactersrDef
{
	/// <summary>
	/// When loaded with this name as strPath, InitUnityXml expects a CharactersrRoot element.
	/// </summary>
	public const string NAME = "Charactersr";
	/// <summary>
	/// ID is first, so InitUnityXml parses it as the row key; a non-numeric ID makes long.Parse
	/// throw and clears the whole table.
	/// </summary>
	public const int CHARACTERSR_ID = 0;
	public const string CHARACTERSR_ID_STR = "ID";
	public const int CHARACTERSR_NAME = 1;
	public const string CHARACTERSR_NAME_STR = "Name";
	public const int CHARACTERSR_TID = 2;
	public const string CHARACTERSR_TID_STR = "TID";
	public const int CHARACTERSR_SWF = 3;
	public const string CHARACTERSR_SWF_STR = "SWF";
	public const int CHARACTERSR_HOUSINGSPACE = 4;
	public const string CHARACTERSR_HOUSINGSPACE_STR = "HousingSpace";
	public const int CHARACTERSR_BARRACKLEVEL = 5;
	public const string CHARACTERSR_BARRACKLEVEL_STR = "BarrackLevel";
	public const int CHARACTERSR_LABORATORYLEVEL = 6;
	public const string CHARACTERSR_LABORATORYLEVEL_STR = "LaboratoryLevel";
	public const int CHARACTERSR_SPEED = 7;
	public const string CHARACTERSR_SPEED_STR = "Speed";
	public const int CHARACTERSR_HITPOINTS = 8;
	public const string CHARACTERSR_HITPOINTS_STR = "Hitpoints";
	public const int CHARACTERSR_TRAININGTIME = 9;
	public const string CHARACTERSR_TRAININGTIME_STR = "TrainingTime";
	public const int CHARACTERSR_TRAININGRESOURCE = 10;
	public const string CHARACTERSR_TRAININGRESOURCE_STR = "TrainingResource";
	public const int CHARACTERSR_TRAININGCOST = 11;
	public const string CHARACTERSR_TRAININGCOST_STR = "TrainingCost";
	public const int CHARACTERSR_UPGRADETIMEH = 12;
	public const string CHARACTERSR_UPGRADETIMEH_STR = "UpgradeTimeH";
	public const int CHARACTERSR_UPGRADERESOURCE = 13;
	public const string CHARACTERSR_UPGRADERESOURCE_STR = "UpgradeResource";
	public const int CHARACTERSR_UPGRADECOST = 14;
	public const string CHARACTERSR_UPGRADECOST_STR = "UpgradeCost";
	public const int CHARACTERSR_ATTACKRANGE = 15;
	public const string CHARACTERSR_ATTACKRANGE_STR = "AttackRange";
	public const int CHARACTERSR_ATTACKSPEED = 16;
	public const string CHARACTERSR_ATTACKSPEED_STR = "AttackSpeed";
	public const int CHARACTERSR_DAMAGE = 17;
	public const string CHARACTERSR_DAMAGE_STR = "Damage";
	/// <summary>
	/// The string is spelled "Prefered", with one r, as is PreferedTargetBuilding at 23; the XML
	/// attributes must use the same spelling for name lookups to find them.
	/// </summary>
	public const int CHARACTERSR_PREFEREDTARGETDAMAGEMOD = 18;
	public const string CHARACTERSR_PREFEREDTARGETDAMAGEMOD_STR = "PreferedTargetDamageMod";
	public const int CHARACTERSR_DAMAGERADIUS = 19;
	public const string CHARACTERSR_DAMAGERADIUS_STR = "DamageRadius";
	public const int CHARACTERSR_ICONSWF = 20;
	public const string CHARACTERSR_ICONSWF_STR = "IconSWF";
	public const int CHARACTERSR_ICONEXPORTNAME = 21;
	public const string CHARACTERSR_ICONEXPORTNAME_STR = "IconExportName";
	public const int CHARACTERSR_BIGPICTURE = 22;
	public const string CHARACTERSR_BIGPICTURE_STR = "BigPicture";
	public const int CHARACTERSR_PREFEREDTARGETBUILDING = 23;
	public const string CHARACTERSR_PREFEREDTARGETBUILDING_STR = "PreferedTargetBuilding";
	public const int CHARACTERSR_DESTROYEFFECT = 24;
	public const string CHARACTERSR_DESTROYEFFECT_STR = "DestroyEffect";
	public const int CHARACTERSR_EFFECTTYPE = 25;
	public const string CHARACTERSR_EFFECTTYPE_STR = "EffectType";
	public const int CHARACTERSR_ATTACKEFFECT = 26;
	public const string CHARACTERSR_ATTACKEFFECT_STR = "AttackEffect";
	public const int CHARACTERSR_NEXTEFFECT = 27;
	public const string CHARACTERSR_NEXTEFFECT_STR = "NextEffect";
	public const int CHARACTERSR_HITEFFECT = 28;
	public const string CHARACTERSR_HITEFFECT_STR = "HitEffect";
	public const int CHARACTERSR_HPUPEFFECT = 29;
	public const string CHARACTERSR_HPUPEFFECT_STR = "HpupEffect";
	/// <summary>
	/// GetBool uses bool.Parse, which accepts only "true" or "false" in any letter case, so an
	/// IsFlying value of "1" is logged and read as false.
	/// </summary>
	public const int CHARACTERSR_ISFLYING = 30;
	public const string CHARACTERSR_ISFLYING_STR = "IsFlying";
	public const int CHARACTERSR_AIRTARGETS = 31;
	public const string CHARACTERSR_AIRTARGETS_STR = "AirTargets";
	public const int CHARACTERSR_GROUNDTARGETS = 32;
	public const string CHARACTERSR_GROUNDTARGETS_STR = "GroundTargets";
	public const int CHARACTERSR_ATTACKCOUNT = 33;
	public const string CHARACTERSR_ATTACKCOUNT_STR = "AttackCount";
	/// <summary>
	/// DieEffect (34) and DestroyEffect (24) are separate columns with their own indices.
	/// </summary>
	public const int CHARACTERSR_DIEEFFECT = 34;
	public const string CHARACTERSR_DIEEFFECT_STR = "DieEffect";
	public const int CHARACTERSR_ANIMATION = 35;
	public const string CHARACTERSR_ANIMATION_STR = "Animation";
	public const int CHARACTERSR_POPULATION = 36;
	public const string CHARACTERSR_POPULATION_STR = "Population";
	public const int CHARACTERSR_HEROACT = 37;
	public const string CHARACTERSR_HEROACT_STR = "Heroact";
	public const int CHARACTERSR_HEROHP = 38;
	public const string CHARACTERSR_HEROHP_STR = "Herohp";
	public const int CHARACTERSR_MACT = 39;
	public const string CHARACTERSR_MACT_STR = "Mact";
	public const int CHARACTERSR_MDEATH = 40;
	public const string CHARACTERSR_MDEATH_STR = "Mdeath";
	public const int CHARACTERSR_AMMOCOUNT = 41;
	public const string CHARACTERSR_AMMOCOUNT_STR = "AmmoCount";
	public const int CHARACTERSR_ALTATTACKMODE = 42;
	public const string CHARACTERSR_ALTATTACKMODE_STR = "AltAttackMode";
	/// <summary>
	/// ExplainTid uses a lowercase "id", unlike "TID" at 2; GetAttribute is case-sensitive, so the
	/// two spellings cannot be swapped.
	/// </summary>
	public const int CHARACTERSR_EXPLAINTID = 43;
	public const string CHARACTERSR_EXPLAINTID_STR = "ExplainTid";
}
