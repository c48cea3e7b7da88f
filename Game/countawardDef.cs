/// <summary>
/// Gives four fields of the NAME set positions 0 to 3, including "NextID" at 1 and the shared key
/// "Awardid" at 2.
/// </summary>
public class countawardDef {
	public const string NAME = "countaward";
	public const int COUNTAWARD_ID = 0;
	public const string COUNTAWARD_ID_STR = "ID";
	public const int COUNTAWARD_NEXTID = 1;
	public const string COUNTAWARD_NEXTID_STR = "NextID";
	public const int COUNTAWARD_AWARDID = 2;
	public const string COUNTAWARD_AWARDID_STR = "Awardid";
	public const int COUNTAWARD_TIME = 3;
	public const string COUNTAWARD_TIME_STR = "time";
}
