/// <summary>
/// Button codes of the message-tip window, passed to MsgTipManager.GetMsgCallBack, so they equal
/// MsgTipManager.MsgCallBackType.
/// </summary>
public class Constant
{
    public struct MsgTipWindowCallBackType
    {
        public const int Sure = MsgTipManager.MsgCallBackType.OK;
        public const int Cancel = MsgTipManager.MsgCallBackType.CANCEL;
        public const int Close = MsgTipManager.MsgCallBackType.CLOSE;
    }
}
