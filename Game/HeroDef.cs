/// <summary>
/// Pairs each of the Hero table's 16 columns, 0 through 15, with its attribute name. ID at position
/// 0 is the UnityXml row key; HeroID at 1 is an ordinary column that Get does not search by.
/// </summary>
public class HeroDef
{
	public const string NAME = "Hero";
	public const int HERO_ID = 0;
	public const string HERO_ID_STR = "ID";
	public const int HERO_HEROID = 1;
	public const string HERO_HEROID_STR = "HeroID";
	public const int HERO_OCCUPATION = 2;
	public const string HERO_OCCUPATION_STR = "Occupation";
	public const int HERO_RANK = 3;
	public const string HERO_RANK_STR = "Rank";
	public const int HERO_ATK = 4;
	public const string HERO_ATK_STR = "ATK";
	public const int HERO_HP = 5;
	public const string HERO_HP_STR = "HP";
	public const int HERO_SKILL1 = 6;
	public const string HERO_SKILL1_STR = "Skill1";
	public const int HERO_SKILL2 = 7;
	public const string HERO_SKILL2_STR = "Skill2";
	public const int HERO_SKILL3 = 8;
	public const string HERO_SKILL3_STR = "Skill3";
	public const int HERO_SKILL4 = 9;
	public const string HERO_SKILL4_STR = "Skill4";
	/// <summary>
	/// Arms1 to Arms3 start with a capital A here, while HeroSkillDef spells them in lowercase;
	/// each must match its own table's XML.
	/// </summary>
	public const int HERO_ARMS1 = 10;
	public const string HERO_ARMS1_STR = "Arms1";
	public const int HERO_ARMS2 = 11;
	public const string HERO_ARMS2_STR = "Arms2";
	public const int HERO_ARMS3 = 12;
	public const string HERO_ARMS3_STR = "Arms3";
	public const int HERO_ALLBONUS = 13;
	public const string HERO_ALLBONUS_STR = "Allbonus";
	public const int HERO_SUFFICIENCY = 14;
	public const string HERO_SUFFICIENCY_STR = "Sufficiency";
	public const int HERO_ICON = 15;
	public const string HERO_ICON_STR = "Icon";
}
