/*
 * Passes connection events from the socket thread to whichever thread calls Update. OnConnected,
 * DisConnected and Close only record a flag and a state under a static lock, and Update later
 * delivers them to ClientIO. Received messages are not queued and reach ClientIO.NetMessage on the
 * socket thread.
 */
using UnityEngine;

public class UserIO : UnityIO
{
    private ClientIO pClientIo;

    public struct ConnectState
    {
        public const int CONNECTED =1;
        public const int DISCONNECT =2;
    }
    /// <summary>
    /// Zero means no event yet. Only the latest state is kept, so a connect followed by a
    /// disconnect before Update is delivered as a single DisConnected.
    /// </summary>
    public int m_iConnectedState = 0;
    public bool m_bStateChange = false;

    public UserIO(ClientIO p,string svIp,int svPort)
    {
        pClientIo = p;
        Connect(svIp, svPort);
    }
    /// <summary>
    /// Static, so every UserIO instance shares this one lock.
    /// </summary>
    public static object locker = new object();
    
    public override void NetMessage(IODefine.BodyData _data)
    {
        MonoBehaviour.print("net Msg :" + _data.nMsgID);
        base.NetMessage(_data);
        pClientIo.NetMessage(_data);
    }

    public override bool SendMsg(int nMsgID, object o)
    {
        return base.SendMsg(nMsgID, o);
    }
    public override void OnConnected()
    {
        lock (locker)
        {
            m_bStateChange = true;
            m_iConnectedState = ConnectState.CONNECTED;
        }
    }
    public override void DisConnected()
    {
        
        lock (locker)
        {
            m_bStateChange = true;
            m_iConnectedState = ConnectState.DISCONNECT;
        }
        base.DisConnected();
    }

    public override void Close()
    {
        // When no socket was ever created, base.Close does nothing, and this still queues a
        // DisConnected for ClientIO.
        base.Close();
        lock (locker)
        {
            m_bStateChange = true;
            m_iConnectedState = ConnectState.DISCONNECT;
        }
    }

    public void Update()
    {
        lock (locker)
        {
            if (m_bStateChange)
            {
                if (m_iConnectedState == ConnectState.CONNECTED)
                {
                    pClientIo.OnConnected();
                }
                if (m_iConnectedState == ConnectState.DISCONNECT)
                {
                    pClientIo.DisConnected();
                }
                m_bStateChange = false;
            }
        }
    }
}
