/// <summary>
/// Pairs the six HeroRank columns, 0 to 5, with their attribute names. Rank is first, so it becomes
/// the UnityXml key, and a repeated Rank keeps only the last row.
/// </summary>
public class HeroRankDef
{
	public const string NAME = "HeroRank";
	public const int HERORANK_RANK = 0;
	public const string HERORANK_RANK_STR = "Rank";
	public const int HERORANK_ATKADOLESCE = 1;
	public const string HERORANK_ATKADOLESCE_STR = "ATKAdolesce";
	public const int HERORANK_HPADOLESCE = 2;
	public const string HERORANK_HPADOLESCE_STR = "HPAdolesce";
	public const int HERORANK_PRICE = 3;
	public const string HERORANK_PRICE_STR = "Price";
	public const int HERORANK_EXPENSE = 4;
	public const string HERORANK_EXPENSE_STR = "Expense";
	public const int HERORANK_ALLADOLESCE = 5;
	public const string HERORANK_ALLADOLESCE_STR = "AllAdolesce";
}
