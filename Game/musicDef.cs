/// <summary>
/// Gives each of six fields of the NAME set a position, 0 through 5, and a string key in the
/// matching *_STR constant.
/// </summary>
public class musicDef {
	public const string NAME = "music";
	public const int MUSIC_ID = 0;
	public const string MUSIC_ID_STR = "ID";
	public const int MUSIC_DESCRIBE = 1;
	public const string MUSIC_DESCRIBE_STR = "Describe";
	public const int MUSIC_NAME = 2;
	public const string MUSIC_NAME_STR = "name";
	public const int MUSIC_LOOP = 3;
	public const string MUSIC_LOOP_STR = "loop";
	public const int MUSIC_POSTFIX = 4;
	public const string MUSIC_POSTFIX_STR = "Postfix";
	public const int MUSIC_TYPE = 5;
	public const string MUSIC_TYPE_STR = "type";
}
