/// <summary>
/// Gives three fields of the NAME set positions 0 to 2, each paired with its string key.
/// </summary>
public class SystemConfigDef {
	public const string NAME = "SystemConfig";
	public const int SYSTEMCONFIG_SVID = 0;
	public const string SYSTEMCONFIG_SVID_STR = "svId";
	public const int SYSTEMCONFIG_SVIP = 1;
	public const string SYSTEMCONFIG_SVIP_STR = "svIp";
	public const int SYSTEMCONFIG_SVPORT = 2;
	public const string SYSTEMCONFIG_SVPORT_STR = "svPort";
}
