/// <summary>
/// Gives each of the eleven fields of the set named by NAME a zero-based position, 0 through 10,
/// and a string key; each *_STR constant holds the key for the position declared just before it.
/// </summary>
public class PveEctivityMapDef {
	public const string NAME = "PveEctivityMap";
	public const int PVEECTIVITYMAP_ID = 0;
	/// <summary>
	/// Keys keep their own casing, such as "ID", "nameID" and "Level", so they cannot be built from
	/// the constant names.
	/// </summary>
	public const string PVEECTIVITYMAP_ID_STR = "ID";
	public const int PVEECTIVITYMAP_NAMEID = 1;
	public const string PVEECTIVITYMAP_NAMEID_STR = "nameID";
	public const int PVEECTIVITYMAP_LEVEL = 2;
	public const string PVEECTIVITYMAP_LEVEL_STR = "Level";
	public const int PVEECTIVITYMAP_NUMBER = 3;
	public const string PVEECTIVITYMAP_NUMBER_STR = "number";
	public const int PVEECTIVITYMAP_INCREASE1 = 4;
	public const string PVEECTIVITYMAP_INCREASE1_STR = "increase1";
	public const int PVEECTIVITYMAP_INCREASE2 = 5;
	public const string PVEECTIVITYMAP_INCREASE2_STR = "increase2";
	public const int PVEECTIVITYMAP_FIXEDBONUS = 6;
	public const string PVEECTIVITYMAP_FIXEDBONUS_STR = "Fixedbonus";
	public const int PVEECTIVITYMAP_PRIZE = 7;
	public const string PVEECTIVITYMAP_PRIZE_STR = "prize";
	public const int PVEECTIVITYMAP_POINTOUTID = 8;
	public const string PVEECTIVITYMAP_POINTOUTID_STR = "PointOutID";
	public const int PVEECTIVITYMAP_EXPENSE = 9;
	public const string PVEECTIVITYMAP_EXPENSE_STR = "expense";
	public const int PVEECTIVITYMAP_PURCHASE = 10;
	public const string PVEECTIVITYMAP_PURCHASE_STR = "purchase";
}
