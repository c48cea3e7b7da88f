/// <summary>
/// Pairs each of the Guide table's seven columns, 0 to 6, with its attribute name. Id comes first
/// and becomes the UnityXml row key, and names such as "build" and "Tid" must match the XML's
/// letter case exactly.
/// </summary>
public class GuideDef
{
	public const string NAME = "Guide";
	public const int GUIDE_ID = 0;
	public const string GUIDE_ID_STR = "Id";
	public const int GUIDE_NEXTID = 1;
	public const string GUIDE_NEXTID_STR = "NextId";
	public const int GUIDE_TASKID = 2;
	public const string GUIDE_TASKID_STR = "TaskID";
	public const int GUIDE_BUILD = 3;
	public const string GUIDE_BUILD_STR = "build";
	public const int GUIDE_TYPE = 4;
	public const string GUIDE_TYPE_STR = "Type";
	public const int GUIDE_TID = 5;
	public const string GUIDE_TID_STR = "Tid";
	public const int GUIDE_FORCE = 6;
	public const string GUIDE_FORCE_STR = "Force";
}
