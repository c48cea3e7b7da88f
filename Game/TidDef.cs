/// <summary>
/// Gives the NAME set three fields at positions 0 to 2: "Tid", "Cn" and "En".
/// </summary>
public class TidDef {
	public const string NAME = "Tid";
	public const int TID_TID = 0;
	public const string TID_TID_STR = "Tid";
	public const int TID_CN = 1;
	public const string TID_CN_STR = "Cn";
	public const int TID_EN = 2;
	public const string TID_EN_STR = "En";
}
