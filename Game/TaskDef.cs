/// <summary>
/// Gives each of the 29 fields of the set named by NAME a zero-based position, 0 through 28, and
/// pairs it with a string key in the *_STR constant that follows. Positions are contiguous with no
/// gaps, so the last index equals the field count minus one.
/// </summary>
public class TaskDef {
	public const string NAME = "Task";
	public const int TASK_ID = 0;
	/// <summary>
	/// "ID" at 0, "TID" at 1 and "InfoTID" at 2 are three distinct keys with three distinct
	/// positions.
	/// </summary>
	public const string TASK_ID_STR = "ID";
	public const int TASK_TID = 1;
	public const string TASK_TID_STR = "TID";
	public const int TASK_INFOTID = 2;
	public const string TASK_INFOTID_STR = "InfoTID";
	public const int TASK_NAME = 3;
	public const string TASK_NAME_STR = "Name";
	public const int TASK_LV = 4;
	public const string TASK_LV_STR = "Lv";
	public const int TASK_ENDLV = 5;
	/// <summary>
	/// The key "Endlv" uses a lowercase "lv", unlike "Lv" and "CompleteLv", so casing cannot be
	/// inferred from neighbouring keys.
	/// </summary>
	public const string TASK_ENDLV_STR = "Endlv";
	public const int TASK_PREVIOUSTASK = 6;
	public const string TASK_PREVIOUSTASK_STR = "Previoustask";
	public const int TASK_NEXTTASK = 7;
	public const string TASK_NEXTTASK_STR = "Nexttask";
	public const int TASK_GOLDNUMBER = 8;
	public const string TASK_GOLDNUMBER_STR = "GoldNumber";
	public const int TASK_ELIXIRNUMBER = 9;
	public const string TASK_ELIXIRNUMBER_STR = "ElixirNumber";
	public const int TASK_PRESTIGENUMBER = 10;
	public const string TASK_PRESTIGENUMBER_STR = "PrestigeNumber";
	public const int TASK_COMPLETELV = 11;
	public const string TASK_COMPLETELV_STR = "CompleteLv";
	public const int TASK_CHECKID = 12;
	public const string TASK_CHECKID_STR = "CheckID";
	public const int TASK_CHECKLEVEL = 13;
	public const string TASK_CHECKLEVEL_STR = "CheckLevel";
	public const int TASK_CHECKCOUNT = 14;
	public const string TASK_CHECKCOUNT_STR = "CheckCount";
	public const int TASK_SOLDIERID = 15;
	public const string TASK_SOLDIERID_STR = "SoldierID";
	public const int TASK_NUMBERSOLDIERS = 16;
	/// <summary>
	/// Like "Previoustask" and "Nexttask", "Numbersoldiers" has no inner capital, unlike its
	/// neighbours "SoldierID" and "SoldierLv".
	/// </summary>
	public const string TASK_NUMBERSOLDIERS_STR = "Numbersoldiers";
	public const int TASK_SOLDIERLV = 17;
	public const string TASK_SOLDIERLV_STR = "SoldierLv";
	public const int TASK_BUILDID = 18;
	public const string TASK_BUILDID_STR = "BuildID";
	public const int TASK_BUILDNUMBER = 19;
	public const string TASK_BUILDNUMBER_STR = "BuildNumber";
	public const int TASK_BUILDLV = 20;
	public const string TASK_BUILDLV_STR = "BuildLv";
	public const int TASK_QUICKENID = 21;
	public const string TASK_QUICKENID_STR = "QuickenID";
	public const int TASK_QUICKENCOUNT = 22;
	public const string TASK_QUICKENCOUNT_STR = "QuickenCount";
	/// <summary>
	/// Positions 23 to 27 hold the five "Award..." keys, separate from the gold, elixir and
	/// prestige keys at 8 to 10.
	/// </summary>
	public const int TASK_AWARDGOLDNUMBER = 23;
	public const string TASK_AWARDGOLDNUMBER_STR = "AwardGoldNumber";
	public const int TASK_AWARDELIXIRNUMBER = 24;
	public const string TASK_AWARDELIXIRNUMBER_STR = "AwardElixirNumber";
	public const int TASK_AWARDFEATS = 25;
	public const string TASK_AWARDFEATS_STR = "AwardFeats";
	public const int TASK_AWARDPRESTIGENUMBER = 26;
	public const string TASK_AWARDPRESTIGENUMBER_STR = "AwardPrestigeNumber";
	public const int TASK_AWARDEXP = 27;
	public const string TASK_AWARDEXP_STR = "AwardExp";
	public const int TASK_CARRYID = 28;
	/// <summary>
	/// "CarryId" ends in a lowercase "d", unlike every other "...ID" key in this set.
	/// </summary>
	public const string TASK_CARRYID_STR = "CarryId";
}
