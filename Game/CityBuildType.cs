/// <summary>
/// Compared with Client.GetBuildType(defId, true), so the values are User.BuildType's.
/// </summary>
public enum CityBuildType
{
    MainBuild = User.BuildType.CENTER,
}
