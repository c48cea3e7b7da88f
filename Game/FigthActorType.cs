/// <summary>
/// Compared with Client.GetBuildType(defId, true), so the values are User.BuildType's.
/// </summary>
public enum FigthActorType
{
    FIGHT_BUILD_WALD = User.BuildType.WALL,
}
