/// <summary>
/// Gives each of nine fields of the NAME set a position, 0 through 8, and a string key in the
/// matching *_STR constant.
/// </summary>
public class rmbDef {
	public const string NAME = "rmb";
	public const int RMB_ID = 0;
	public const string RMB_ID_STR = "ID";
	public const int RMB_NAME = 1;
	public const string RMB_NAME_STR = "name";
	/// <summary>
	/// "TID" and "InfoTID" match TaskDef's keys but sit at positions 2 and 3 here, not 1 and 2.
	/// </summary>
	public const int RMB_TID = 2;
	public const string RMB_TID_STR = "TID";
	public const int RMB_INFOTID = 3;
	public const string RMB_INFOTID_STR = "InfoTID";
	public const int RMB_PRICE = 4;
	public const string RMB_PRICE_STR = "Price";
	public const int RMB_GOLD = 5;
	public const string RMB_GOLD_STR = "Gold";
	public const int RMB_ELIXIR = 6;
	public const string RMB_ELIXIR_STR = "Elixir";
	public const int RMB_FEATS = 7;
	public const string RMB_FEATS_STR = "Feats";
	public const int RMB_ICON = 8;
	public const string RMB_ICON_STR = "Icon";
}
