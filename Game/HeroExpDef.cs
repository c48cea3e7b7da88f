/// <summary>
/// Two columns; Level comes first, so UnityXml keys the experience rows by level.
/// </summary>
public class HeroExpDef
{
	public const string NAME = "HeroExp";
	public const int HEROEXP_LEVEL = 0;
	public const string HEROEXP_LEVEL_STR = "Level";
	public const int HEROEXP_LEVELUPEXP = 1;
	public const string HEROEXP_LEVELUPEXP_STR = "LevelupExp";
}
