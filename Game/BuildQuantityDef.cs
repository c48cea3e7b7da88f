/// <summary>
/// Pairs each of the 19 BuildQuantity columns, positions 0 through 18, with its attribute name. The
/// first column is Lv rather than an ID, so UnityXml keys each row by its Lv value parsed as a
/// long. Two rows with the same Lv leave only the later one in the map.
/// </summary>
public class BuildQuantityDef
{
	/// <summary>
	/// With strPath "BuildQuantity", InitUnityXml expects a BuildQuantityRoot element.
	/// </summary>
	public const string NAME = "BuildQuantity";
	public const int BUILDQUANTITY_LV = 0;
	public const string BUILDQUANTITY_LV_STR = "Lv";
	public const int BUILDQUANTITY_CITY = 1;
	public const string BUILDQUANTITY_CITY_STR = "City";
	public const int BUILDQUANTITY_GOLDMINE = 2;
	public const string BUILDQUANTITY_GOLDMINE_STR = "Goldmine";
	public const int BUILDQUANTITY_GOLDWAREHOUSE = 3;
	public const string BUILDQUANTITY_GOLDWAREHOUSE_STR = "Goldwarehouse";
	public const int BUILDQUANTITY_CRYSTALORE = 4;
	public const string BUILDQUANTITY_CRYSTALORE_STR = "Crystalore";
	public const int BUILDQUANTITY_CRYSTALWAREHOUSE = 5;
	public const string BUILDQUANTITY_CRYSTALWAREHOUSE_STR = "Crystalwarehouse";
	public const int BUILDQUANTITY_BARRACKS = 6;
	public const string BUILDQUANTITY_BARRACKS_STR = "Barracks";
	public const int BUILDQUANTITY_POPULATION = 7;
	public const string BUILDQUANTITY_POPULATION_STR = "Population";
	public const int BUILDQUANTITY_SOLDIERSUP = 8;
	public const string BUILDQUANTITY_SOLDIERSUP_STR = "SoldiersUp";
	public const int BUILDQUANTITY_HEROUP = 9;
	public const string BUILDQUANTITY_HEROUP_STR = "HeroUp";
	public const int BUILDQUANTITY_WALL = 10;
	public const string BUILDQUANTITY_WALL_STR = "Wall";
	public const int BUILDQUANTITY_MINE = 11;
	/// <summary>
	/// Only this name starts lowercase; attribute lookup is case-sensitive, so "Mine" would not
	/// find the column.
	/// </summary>
	public const string BUILDQUANTITY_MINE_STR = "mine";
	public const int BUILDQUANTITY_ICETOWER = 12;
	public const string BUILDQUANTITY_ICETOWER_STR = "Icetower";
	public const int BUILDQUANTITY_STONETOWER = 13;
	public const string BUILDQUANTITY_STONETOWER_STR = "Stonetower";
	public const int BUILDQUANTITY_WINDTOWER = 14;
	public const string BUILDQUANTITY_WINDTOWER_STR = "Windtower";
	public const int BUILDQUANTITY_ELECTRICTOWER = 15;
	public const string BUILDQUANTITY_ELECTRICTOWER_STR = "Electrictower";
	public const int BUILDQUANTITY_FIRETOWER = 16;
	public const string BUILDQUANTITY_FIRETOWER_STR = "Firetower";
	public const int BUILDQUANTITY_ARROWTOWER = 17;
	public const string BUILDQUANTITY_ARROWTOWER_STR = "Arrowtower";
	public const int BUILDQUANTITY_FORTIFICATION = 18;
	public const string BUILDQUANTITY_FORTIFICATION_STR = "Fortification";
}
