/// <summary>
/// Event codes on ExchangeActivityData.listener.
/// </summary>
public class CopyData
{
    // Fired by User.ActivityMaterailChanging after a material count changed: the material-change
    // code, on which Prize_Activity refreshes its exchange bars (ChangeState.changeItem).
    public enum ExchangeDataDel
    {
        REFRESH_NUM = (int)ExchangeActivityData.ListenerType.MaterialChange,
    }
}
