/// <summary>
/// Declares a single field, "Word", at position 0 of the set named by NAME.
/// </summary>
public class SensitiveWordDef {
	public const string NAME = "SensitiveWord";
	public const int SENSITIVEWORD_WORD = 0;
	public const string SENSITIVEWORD_WORD_STR = "Word";
}
