/// <summary>
/// Pairs the eight columns of the table named MssageTipDef, 0 to 7, with their attribute names; ID
/// is first and becomes the row key. Every other name is lowercase, and GetAttribute matches case
/// exactly, so "Title" would not find "title".
/// </summary>
public class MssageTipDefDef
{
	public const string NAME = "MssageTipDef";
	public const int MSSAGETIPDEF_ID = 0;
	public const string MSSAGETIPDEF_ID_STR = "ID";
	public const int MSSAGETIPDEF_TYPE = 1;
	public const string MSSAGETIPDEF_TYPE_STR = "type";
	public const int MSSAGETIPDEF_TITLE = 2;
	public const string MSSAGETIPDEF_TITLE_STR = "title";
	public const int MSSAGETIPDEF_BODY = 3;
	public const string MSSAGETIPDEF_BODY_STR = "body";
	public const int MSSAGETIPDEF_CONFIRM = 4;
	public const string MSSAGETIPDEF_CONFIRM_STR = "confirm";
	public const int MSSAGETIPDEF_CANCEL = 5;
	public const string MSSAGETIPDEF_CANCEL_STR = "cancel";
	public const int MSSAGETIPDEF_CLOSE = 6;
	public const string MSSAGETIPDEF_CLOSE_STR = "close";
	public const int MSSAGETIPDEF_DESCRIBE = 7;
	public const string MSSAGETIPDEF_DESCRIBE_STR = "describe";
}
