/// <summary>
/// Pairs the four HeroDrill columns with their attribute names; Buildinglevel is first, so UnityXml
/// keys the rows by building level.
/// </summary>
public class HeroDrillDef
{
	public const string NAME = "HeroDrill";
	public const int HERODRILL_BUILDINGLEVEL = 0;
	public const string HERODRILL_BUILDINGLEVEL_STR = "Buildinglevel";
	public const int HERODRILL_GOLD = 1;
	public const string HERODRILL_GOLD_STR = "Gold";
	public const int HERODRILL_COST = 2;
	public const string HERODRILL_COST_STR = "Cost";
	public const int HERODRILL_RMB = 3;
	public const string HERODRILL_RMB_STR = "RMB";
}
