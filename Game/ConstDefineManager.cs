/// <summary>
/// Game-wide codes used by BulidManager. Each value equals the existing code it is compared with.
/// </summary>
public class ConstDefineManager
{
    // Building definition ids; HFriend is the hero altar, defId 60101 (CallHeroUI, role).
    public enum BuildBuildId
    {
        HFriend = 60101,
    }

    // Compared with Client.GetBuildType(defId, false) (defId / 10000): gold mine and elixir
    // collector are both resource producers, User.BuildType.RESPRODUCT.
    public enum BuildBuildType
    {
        Metal = User.BuildType.RESPRODUCT,
        Elixir = User.BuildType.RESPRODUCT,
    }

    // The BuildingClass column and the BuildDataByType key (Client.GetBuildType with level):
    // metal is the class of the producers that can be collected, User.BuildType.RESPRODUCT.
    public enum BuildType
    {
        metal = User.BuildType.RESPRODUCT,
    }

    // Passed as the _type of TaskManager.UpDateTaskData, a Task column (TaskData.TaskNeedData):
    // a building changed, so the building column; it only refreshes the task panel.
    public struct CommitWay
    {
        public const int CommitBySelf = TaskDef.TASK_BUILDID;
    }

    // Server result code of a build request refused for want of a free build queue
    // (VarDef.CLIENTPROCODE_USER_NOQUEUE); the client then shows guide 1001, the queue guide
    // (LogicObject sets User.g_iGuideQueue when 1001 shows; 1002 is on the queue button).
    public struct ErrorCode
    {
        public const int MainBuildBeNotExist = VarDef.CLIENTPROCODE_USER_NOQUEUE;
    }

    // Compared with User.GetCurMapType(): User.MapType.HOME.
    public enum MapType
    {
        Home = User.MapType.HOME,
    }

    // Compared with the BuildID column (User.BuildName): the gold mine is PRODUCT_GOLD.
    public enum ResourceType
    {
        Gold = User.BuildName.PRODUCT_GOLD,
    }

    // Passed as the _id of TaskManager.UpDateTaskData: the building-count Task column.
    public enum TaskCommitProp
    {
        AddupBuildCount = TaskDef.TASK_BUILDNUMBER,
    }
}
