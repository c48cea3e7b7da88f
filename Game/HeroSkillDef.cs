/// <summary>
/// Pairs the 19 HeroSkill columns, 0 through 18, with their attribute names, with SkillID first as
/// the UnityXml row key. Only that first attribute keys the map, so rows for several levels of one
/// skill need distinct SkillID values; SkillLevel at 2 is not part of the key.
/// </summary>
public class HeroSkillDef
{
	public const string NAME = "HeroSkill";
	public const int HEROSKILL_SKILLID = 0;
	public const string HEROSKILL_SKILLID_STR = "SkillID";
	public const int HEROSKILL_SKILLNAMEID = 1;
	public const string HEROSKILL_SKILLNAMEID_STR = "SkillNameID";
	public const int HEROSKILL_SKILLLEVEL = 2;
	public const string HEROSKILL_SKILLLEVEL_STR = "SkillLevel";
	public const int HEROSKILL_UPGRADELEVEL = 3;
	public const string HEROSKILL_UPGRADELEVEL_STR = "UpgradeLevel";
	public const int HEROSKILL_CONSUMEGOLD = 4;
	public const string HEROSKILL_CONSUMEGOLD_STR = "ConsumeGold";
	public const int HEROSKILL_DESCRIBEID = 5;
	public const string HEROSKILL_DESCRIBEID_STR = "DescribeID";
	public const int HEROSKILL_SKILLICON = 6;
	public const string HEROSKILL_SKILLICON_STR = "SkillIcon";
	public const int HEROSKILL_SKILLEFFECT = 7;
	public const string HEROSKILL_SKILLEFFECT_STR = "SkillEffect";
	public const int HEROSKILL_SKILLTYPE = 8;
	public const string HEROSKILL_SKILLTYPE_STR = "SkillType";
	public const int HEROSKILL_SKILLCD = 9;
	public const string HEROSKILL_SKILLCD_STR = "SkillCD";
	public const int HEROSKILL_SCOPE = 10;
	public const string HEROSKILL_SCOPE_STR = "Scope";
	public const int HEROSKILL_HP = 11;
	public const string HEROSKILL_HP_STR = "HP";
	public const int HEROSKILL_ATK = 12;
	public const string HEROSKILL_ATK_STR = "ATK";
	/// <summary>
	/// HP1 and ATK2 are separate columns from HP at 11 and ATK at 12.
	/// </summary>
	public const int HEROSKILL_HP1 = 13;
	public const string HEROSKILL_HP1_STR = "HP1";
	public const int HEROSKILL_ATK2 = 14;
	public const string HEROSKILL_ATK2_STR = "ATK2";
	public const int HEROSKILL_ARMS1 = 15;
	/// <summary>
	/// Lowercase "arms1" to "arms3" differ from HeroDef's "Arms1" to "Arms3"; case-sensitive lookup
	/// treats them as different names.
	/// </summary>
	public const string HEROSKILL_ARMS1_STR = "arms1";
	public const int HEROSKILL_ARMS2 = 16;
	public const string HEROSKILL_ARMS2_STR = "arms2";
	public const int HEROSKILL_ARMS3 = 17;
	public const string HEROSKILL_ARMS3_STR = "arms3";
	public const int HEROSKILL_ALLBONUS = 18;
	public const string HEROSKILL_ALLBONUS_STR = "Allbonus";
}
