/// <summary>
/// Pairs the seven HeroEquip columns, 0 to 6, with their attribute names. EquipID comes first, so
/// UnityXml keys rows by it alone. Two rows that share an EquipID but differ in EquipLevel collide,
/// and the later one replaces the earlier.
/// </summary>
public class HeroEquipDef
{
	public const string NAME = "HeroEquip";
	public const int HEROEQUIP_EQUIPID = 0;
	public const string HEROEQUIP_EQUIPID_STR = "EquipID";
	public const int HEROEQUIP_EQUIPLEVEL = 1;
	public const string HEROEQUIP_EQUIPLEVEL_STR = "EquipLevel";
	public const int HEROEQUIP_EQUIPHP = 2;
	public const string HEROEQUIP_EQUIPHP_STR = "EquipHP";
	public const int HEROEQUIP_EQUIPATK = 3;
	public const string HEROEQUIP_EQUIPATK_STR = "EquipATK";
	public const int HEROEQUIP_EXPENSE = 4;
	public const string HEROEQUIP_EXPENSE_STR = "Expense";
	public const int HEROEQUIP_NAMEID = 5;
	public const string HEROEQUIP_NAMEID_STR = "NameID";
	public const int HEROEQUIP_ICON = 6;
	public const string HEROEQUIP_ICON_STR = "Icon";
}
