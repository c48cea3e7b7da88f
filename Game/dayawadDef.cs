/// <summary>
/// Gives the NAME set two fields: "ID" at position 0 and "Awardid" at 1.
/// </summary>
public class dayawadDef {
	public const string NAME = "dayawad";
	public const int DAYAWAD_ID = 0;
	public const string DAYAWAD_ID_STR = "ID";
	public const int DAYAWAD_AWARDID = 1;
	public const string DAYAWAD_AWARDID_STR = "Awardid";
}
