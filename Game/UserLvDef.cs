/// <summary>
/// Gives the NAME set two fields, "Lv" at position 0 and "exp" at 1.
/// </summary>
public class UserLvDef {
	public const string NAME = "UserLv";
	public const int USERLV_LV = 0;
	public const string USERLV_LV_STR = "Lv";
	public const int USERLV_EXP = 1;
	public const string USERLV_EXP_STR = "exp";
}
