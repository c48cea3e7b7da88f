/// <summary>
/// Pairs the five HeroDrug columns, 0 to 4, with their attribute names. ID is first, so UnityXml
/// keys each row by it, and the rest are read by name or position.
/// </summary>
public class HeroDrugDef
{
	public const string NAME = "HeroDrug";
	public const int HERODRUG_ID = 0;
	public const string HERODRUG_ID_STR = "ID";
	public const int HERODRUG_ATTRIBUTE = 1;
	public const string HERODRUG_ATTRIBUTE_STR = "Attribute";
	public const int HERODRUG_INCREASE = 2;
	public const string HERODRUG_INCREASE_STR = "Increase";
	public const int HERODRUG_PRICE = 3;
	public const string HERODRUG_PRICE_STR = "Price";
	public const int HERODRUG_OPENLV = 4;
	public const string HERODRUG_OPENLV_STR = "OpenLv";
}
