/// <summary>
/// Holds only the Gut table's name; it defines no column constants.
/// </summary>
public class GutDef
{
	public const string NAME = "Gut";
}
