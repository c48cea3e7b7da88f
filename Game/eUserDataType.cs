/// <summary>
/// Event codes on UserData.UserDataListener for the soldier queue panel (SoldierLevelUp); they
/// equal the soldier-queue codes UserData fires with the whole queue list.
/// </summary>
public enum eUserDataType
{
    queueData = (int)UserData.ListenerTpye.soldierQueueAll,   // fired by ChangeQueue
    queryData = (int)UserData.ListenerTpye.soldierQueue,      // fired by each countdown tick
}
