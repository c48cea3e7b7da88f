/// <summary>
/// Assigns each of the twelve fields of the set named by NAME a zero-based position, 0 through 11,
/// paired with a string key in the matching *_STR constant.
/// </summary>
public class PveMapDef {
	public const string NAME = "PveMap";
	public const int PVEMAP_ID = 0;
	public const string PVEMAP_ID_STR = "ID";
	public const int PVEMAP_GROUP = 1;
	public const string PVEMAP_GROUP_STR = "group";
	public const int PVEMAP_NAME = 2;
	public const string PVEMAP_NAME_STR = "name";
	public const int PVEMAP_DESIGNATIONID = 3;
	/// <summary>
	/// Key casing varies from field to field ("DesignationID", "preposeID", "Postposition"), so
	/// each key is spelled out rather than derived from the constant name.
	/// </summary>
	public const string PVEMAP_DESIGNATIONID_STR = "DesignationID";
	public const int PVEMAP_PREPOSEID = 4;
	public const string PVEMAP_PREPOSEID_STR = "preposeID";
	public const int PVEMAP_POSTPOSITION = 5;
	public const string PVEMAP_POSTPOSITION_STR = "Postposition";
	public const int PVEMAP_LEVEL = 6;
	public const string PVEMAP_LEVEL_STR = "Level";
	public const int PVEMAP_DRAMA = 7;
	public const string PVEMAP_DRAMA_STR = "drama";
	public const int PVEMAP_MAP = 8;
	public const string PVEMAP_MAP_STR = "Map";
	public const int PVEMAP_FIXEDBONUS = 9;
	public const string PVEMAP_FIXEDBONUS_STR = "Fixedbonus";
	public const int PVEMAP_RESOURCE = 10;
	public const string PVEMAP_RESOURCE_STR = "resource";
	public const int PVEMAP_GUTID = 11;
	public const string PVEMAP_GUTID_STR = "GutID";
}
