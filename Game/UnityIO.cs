/*
 * Wraps a USocket for the game layer. Connect builds the socket and starts its connection thread.
 * SendMsg encodes a message through ProtocolManager and passes the bytes on for framing, and
 * getBody turns each received frame body back into an id and a decoded object. The virtual
 * callbacks run on the socket thread and are meant to be overridden.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Runtime.InteropServices;



public class UnityIO
{
    private UnitySocket.USocket m_Socket = null;

    public UnityIO()
    {

    }

    public void Connect(string LocalIP, int LocalPort)
    {
        m_Socket = new UnitySocket.USocket();

        m_Socket.SocketConnection(LocalIP, LocalPort, this);
    }

    public virtual void Close()
    {
        if (m_Socket == null) return;
        m_Socket.close();
    }

    public virtual bool SendMsg(int nMsgID, object o)
    {
        if (m_Socket == null) return false;
        byte[] b;
        if (false == ProtocolManager.GetProtocolManager().GetEncode(nMsgID,o,out b))
        {
            return false;
        }
        return m_Socket.SendMsg(b);
    }

    /// <summary>
    /// Reads the leading int id and then decodes the remaining bytes. Input too short for the id
    /// returns null; a failed decode returns the id with body null, which the receiver routes to
    /// NoProtocol.
    /// </summary>
    public IODefine.BodyData getBody(byte[] bytes)
    {
        IODefine.BodyData mData = new IODefine.BodyData();
        int nMsgLength = Marshal.SizeOf(mData.nMsgID);
        if (bytes.Length < nMsgLength)
        {
            return null;
        }
        MemClass mMemClass = new MemClass(bytes);
        mData.nMsgID = mMemClass.getInt();

        mData.body = null;

        object msg;
        if (false == ProtocolManager.GetProtocolManager().GetDecode(mData.nMsgID,mMemClass.getBinary(),out msg))
        {
            return mData;
        }
        mData.body = msg;
        return mData;       
    }

    public virtual void OnConnected()
    {
    }

    public virtual void DisConnected()
    {
        // USocket.close calls this, so after any close or failed connect SendMsg returns false
        // until Connect runs again.
        m_Socket = null;
    }

    public virtual void NetMessage(IODefine.BodyData _data)
    {
        Debug.Log("Net Message");
    }

    public virtual void NoProtocol(IODefine.BodyData _data)
    {
        Debug.LogWarning("No Protocol! msgId=" + _data.nMsgID);
    }
}
