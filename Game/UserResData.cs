/// <summary>
/// Event codes on UserData.UserDataListener for the resource stores.
/// </summary>
public class UserResData
{
    // New user data: the code UserData.InitUserBaseData fires, on which User spreads the
    // resources over the stores again.
    public enum BouldDataDel
    {
        NEW = (int)UserData.ListenerTpye.All,
    }
}
