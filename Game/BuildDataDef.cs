/// <summary>
/// Pairs each column of the BuildData table with a zero-based position and an attribute name:
/// BUILDDATA_X is the index and BUILDDATA_X_STR the name. Indices run 0 through 60 with no gaps, 61
/// columns in all. The names fit UnityXmlNote's name-based getters (GetString, GetInt, GetFloat,
/// GetLong, GetBool). The indices fit GetValueByIndex, which reads by position, so they match only
/// when an element's attributes are written in this order. The class holds constants only and has
/// no state.
/// </summary>
public class BuildDataDef
{
	/// <summary>
	/// Table name. InitUnityXml looks for a root element named strPath plus "Root", so a file
	/// loaded with strPath "BuildData" must keep its rows under a BuildDataRoot element; any other
	/// root fails the load and clears the map.
	/// </summary>
	public const string NAME = "BuildData";
	/// <summary>
	/// Position 0 also decides lookup: InitUnityXml keys every row by parsing its first attribute
	/// as a long, so ID must come first and be an integer, or the whole load fails.
	/// </summary>
	public const int BUILDDATA_ID = 0;
	public const string BUILDDATA_ID_STR = "ID";
	/// <summary>
	/// BuildID is an ordinary column separate from ID at 0; only ID becomes the row's key in
	/// UnityXml's map, so Get cannot find a row by BuildID.
	/// </summary>
	public const int BUILDDATA_BUILDID = 1;
	public const string BUILDDATA_BUILDID_STR = "BuildID";
	public const int BUILDDATA_NAME = 2;
	public const string BUILDDATA_NAME_STR = "Name";
	public const int BUILDDATA_TID = 3;
	public const string BUILDDATA_TID_STR = "TID";
	public const int BUILDDATA_INFOTID = 4;
	public const string BUILDDATA_INFOTID_STR = "InfoTID";
	public const int BUILDDATA_BUILDINGCLASS = 5;
	public const string BUILDDATA_BUILDINGCLASS_STR = "BuildingClass";
	public const int BUILDDATA_BUILDTIMEM = 6;
	public const string BUILDDATA_BUILDTIMEM_STR = "BuildTimeM";
	public const int BUILDDATA_BUILDRESOURCE = 7;
	public const string BUILDDATA_BUILDRESOURCE_STR = "BuildResource";
	public const int BUILDDATA_BUILDCOST = 8;
	public const string BUILDDATA_BUILDCOST_STR = "BuildCost";
	public const int BUILDDATA_TOWNHALLLEVEL = 9;
	public const string BUILDDATA_TOWNHALLLEVEL_STR = "TownHallLevel";
	/// <summary>
	/// Column 10 is named Length; it is not a count of columns, and treating 10 as one would miss
	/// the 51 columns numbered 11 to 60.
	/// </summary>
	public const int BUILDDATA_LENGTH = 10;
	public const string BUILDDATA_LENGTH_STR = "Length";
	public const int BUILDDATA_MAXSTOREDGOLD = 11;
	public const string BUILDDATA_MAXSTOREDGOLD_STR = "MaxStoredGold";
	public const int BUILDDATA_MAXSTOREDELIXIR = 12;
	public const string BUILDDATA_MAXSTOREDELIXIR_STR = "MaxStoredElixir";
	public const int BUILDDATA_BUNKER = 13;
	public const string BUILDDATA_BUNKER_STR = "Bunker";
	public const int BUILDDATA_HOUSINGSPACE = 14;
	public const string BUILDDATA_HOUSINGSPACE_STR = "HousingSpace";
	public const int BUILDDATA_PRODUCESRESOURCE = 15;
	public const string BUILDDATA_PRODUCESRESOURCE_STR = "ProducesResource";
	public const int BUILDDATA_RESOURCEPER = 16;
	public const string BUILDDATA_RESOURCEPER_STR = "ResourcePer";
	public const int BUILDDATA_RESOURCEMAX = 17;
	public const string BUILDDATA_RESOURCEMAX_STR = "ResourceMax";
	public const int BUILDDATA_HITPOINTS = 18;
	public const string BUILDDATA_HITPOINTS_STR = "Hitpoints";
	public const int BUILDDATA_ATTACKRANGE = 19;
	public const string BUILDDATA_ATTACKRANGE_STR = "AttackRange";
	public const int BUILDDATA_ALTATTACKMODE = 20;
	public const string BUILDDATA_ALTATTACKMODE_STR = "AltAttackMode";
	public const int BUILDDATA_ATTACKSPEED = 21;
	public const string BUILDDATA_ATTACKSPEED_STR = "AttackSpeed";
	public const int BUILDDATA_DAMAGE = 22;
	public const string BUILDDATA_DAMAGE_STR = "Damage";
	public const int BUILDDATA_BUILDINGW = 23;
	public const string BUILDDATA_BUILDINGW_STR = "BuildingW";
	public const int BUILDDATA_AIRTARGETS = 24;
	public const string BUILDDATA_AIRTARGETS_STR = "AirTargets";
	public const int BUILDDATA_GROUNDTARGETS = 25;
	public const string BUILDDATA_GROUNDTARGETS_STR = "GroundTargets";
	public const int BUILDDATA_ALTAIRTARGETS = 26;
	public const string BUILDDATA_ALTAIRTARGETS_STR = "AltAirTargets";
	public const int BUILDDATA_AMMOCOUNT = 27;
	public const string BUILDDATA_AMMOCOUNT_STR = "AmmoCount";
	public const int BUILDDATA_AMMORESOURCE = 28;
	public const string BUILDDATA_AMMORESOURCE_STR = "AmmoResource";
	public const int BUILDDATA_AMMOCOST = 29;
	public const string BUILDDATA_AMMOCOST_STR = "AmmoCost";
	public const int BUILDDATA_MINATTACKRANGE = 30;
	public const string BUILDDATA_MINATTACKRANGE_STR = "MinAttackRange";
	public const int BUILDDATA_DAMAGERADIUS = 31;
	public const string BUILDDATA_DAMAGERADIUS_STR = "DamageRadius";
	public const int BUILDDATA_PUSHBACK = 32;
	public const string BUILDDATA_PUSHBACK_STR = "PushBack";
	public const int BUILDDATA_CANNOTSELLLAST = 33;
	public const string BUILDDATA_CANNOTSELLLAST_STR = "CanNotSellLast";
	public const int BUILDDATA_DEFENDERZ = 34;
	public const string BUILDDATA_DEFENDERZ_STR = "DefenderZ";
	public const int BUILDDATA_DESTRUCTIONXP = 35;
	public const string BUILDDATA_DESTRUCTIONXP_STR = "DestructionXP";
	public const int BUILDDATA_LOCKED = 36;
	public const string BUILDDATA_LOCKED_STR = "Locked";
	public const int BUILDDATA_HIDDEN = 37;
	public const string BUILDDATA_HIDDEN_STR = "Hidden";
	public const int BUILDDATA_SWF = 38;
	public const string BUILDDATA_SWF_STR = "SWF";
	public const int BUILDDATA_ICON = 39;
	public const string BUILDDATA_ICON_STR = "Icon";
	public const int BUILDDATA_EXPORTNAMEBUILDANIM = 40;
	public const string BUILDDATA_EXPORTNAMEBUILDANIM_STR = "ExportNameBuildAnim";
	public const int BUILDDATA_ANIMATIONFRAMES = 41;
	public const string BUILDDATA_ANIMATIONFRAMES_STR = "AnimationFrames";
	public const int BUILDDATA_DESTROYEFFECT = 42;
	public const string BUILDDATA_DESTROYEFFECT_STR = "DestroyEffect";
	public const int BUILDDATA_EFFECTTYPE = 43;
	public const string BUILDDATA_EFFECTTYPE_STR = "EffectType";
	public const int BUILDDATA_ATTACKEFFECT = 44;
	public const string BUILDDATA_ATTACKEFFECT_STR = "AttackEffect";
	public const int BUILDDATA_NEXTEFFECT = 45;
	public const string BUILDDATA_NEXTEFFECT_STR = "NextEffect";
	public const int BUILDDATA_HITEFFECT = 46;
	public const string BUILDDATA_HITEFFECT_STR = "HitEffect";
	public const int BUILDDATA_HPUPEFFECT = 47;
	public const string BUILDDATA_HPUPEFFECT_STR = "HpupEffect";
	public const int BUILDDATA_PROJECTILE = 48;
	public const string BUILDDATA_PROJECTILE_STR = "Projectile";
	public const int BUILDDATA_EXPORTNAMEDAMAGED = 49;
	public const string BUILDDATA_EXPORTNAMEDAMAGED_STR = "ExportNameDamaged";
	public const int BUILDDATA_TOGGLEATTACKMODEEFFECT = 50;
	public const string BUILDDATA_TOGGLEATTACKMODEEFFECT_STR = "ToggleAttackModeEffect";
	public const int BUILDDATA_PICKUPEFFECT = 51;
	public const string BUILDDATA_PICKUPEFFECT_STR = "PickUpEffect";
	public const int BUILDDATA_PLACINGEFFECT = 52;
	public const string BUILDDATA_PLACINGEFFECT_STR = "PlacingEffect";
	/// <summary>
	/// The name keeps a lowercase u in "units", and XmlElement.GetAttribute matches names
	/// case-sensitively. "NumberBuildingUnits" would therefore count as missing: GetString returns
	/// an empty string, and GetInt logs the failed parse and returns 0.
	/// </summary>
	public const int BUILDDATA_NUMBERBUILDINGUNITS = 53;
	public const string BUILDDATA_NUMBERBUILDINGUNITS_STR = "NumberBuildingunits";
	public const int BUILDDATA_HEROACT = 54;
	public const string BUILDDATA_HEROACT_STR = "Heroact";
	public const int BUILDDATA_HEROHP = 55;
	public const string BUILDDATA_HEROHP_STR = "Herohp";
	/// <summary>
	/// Herohp (55) and Herohp1 (56) differ only by the trailing digit, so a wrong suffix quietly
	/// reads the other column.
	/// </summary>
	public const int BUILDDATA_HEROHP1 = 56;
	public const string BUILDDATA_HEROHP1_STR = "Herohp1";
	public const int BUILDDATA_TAKEUP = 57;
	public const string BUILDDATA_TAKEUP_STR = "Takeup";
	public const int BUILDDATA_TAKEDOWN = 58;
	public const string BUILDDATA_TAKEDOWN_STR = "Takedown";
	public const int BUILDDATA_MACT = 59;
	public const string BUILDDATA_MACT_STR = "Mact";
	public const int BUILDDATA_MBEATEN = 60;
	/// <summary>
	/// Highest index, 60; GetValueByIndex with a larger index finds no attribute, logs the
	/// exception and returns 0.
	/// </summary>
	public const string BUILDDATA_MBEATEN_STR = "Mbeaten";
}
