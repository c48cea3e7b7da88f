/// <summary>
/// Pairs each of eight fields of the NAME set with a position, 0 through 7, and a string key.
/// </summary>
public class awardDef {
	public const string NAME = "award";
	public const int AWARD_AWARDID = 0;
	/// <summary>
	/// The key "Awardid" has a lowercase "id" and is spelled the same in countawardDef and
	/// dayawadDef.
	/// </summary>
	public const string AWARD_AWARDID_STR = "Awardid";
	public const int AWARD_ODDS = 1;
	public const string AWARD_ODDS_STR = "Odds";
	public const int AWARD_GOLD = 2;
	public const string AWARD_GOLD_STR = "Gold";
	public const int AWARD_ELIXIR = 3;
	public const string AWARD_ELIXIR_STR = "Elixir";
	public const int AWARD_EXP = 4;
	public const string AWARD_EXP_STR = "Exp";
	public const int AWARD_PRESTIGE = 5;
	public const string AWARD_PRESTIGE_STR = "Prestige";
	public const int AWARD_FEATS = 6;
	public const string AWARD_FEATS_STR = "Feats";
	public const int AWARD_MONEY = 7;
	public const string AWARD_MONEY_STR = "Money";
}
