// Stand-in for the game's server: one client connection, reading the client's frames and writing
// replies, each frame with a single send.
using System;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace GameServer
{
    public class Session
    {
        public readonly int Id;
        internal Account Account;

        private readonly Server m_Server;
        private readonly Socket m_Socket;
        private readonly object m_SendLock = new object();
        private byte[] m_Buf = new byte[81920];
        private int m_Len;
        private int m_Closed;

        internal Session(Server server, Socket socket, int id)
        {
            m_Server = server;
            m_Socket = socket;
            Id = id;
            m_Socket.NoDelay = true;
        }

        internal void Start()
        {
            Thread t = new Thread(ReadLoop) { IsBackground = true, Name = "GameServer.session" + Id };
            t.Start();
        }

        private void ReadLoop()
        {
            byte[] chunk = new byte[81920];
            try
            {
                while (true)
                {
                    int n = m_Socket.Receive(chunk);
                    if (n <= 0)
                    {
                        break;
                    }
                    Append(chunk, n);
                    Parse();
                }
            }
            catch (Exception)
            {
            }
            Close();
        }

        private void Append(byte[] chunk, int n)
        {
            if (m_Len + n > m_Buf.Length)
            {
                Array.Resize(ref m_Buf, Math.Max(m_Buf.Length * 2, m_Len + n));
            }
            Array.Copy(chunk, 0, m_Buf, m_Len, n);
            m_Len += n;
        }

        /// <summary>
        /// Takes every complete frame from the buffer; a partial header or body stays for the next
        /// read. A wrong mark or code drops what is buffered, as the client does.
        /// </summary>
        private void Parse()
        {
            int pos = 0;
            while (m_Len - pos >= Wire.HeadSize)
            {
                ushort mark = (ushort)(m_Buf[pos] | (m_Buf[pos + 1] << 8));
                ushort code = (ushort)(m_Buf[pos + 2] | (m_Buf[pos + 3] << 8));
                int len = m_Buf[pos + 4] | (m_Buf[pos + 5] << 8);
                if (mark != Wire.Mark || code != Wire.Code(len))
                {
                    m_Server.Log("connection #" + Id + ": bad frame header, " + (m_Len - pos) + " bytes dropped");
                    pos = m_Len;
                    break;
                }
                if (m_Len - pos - Wire.HeadSize < len)
                {
                    break;
                }
                byte[] body = new byte[len];
                Array.Copy(m_Buf, pos + Wire.HeadSize, body, 0, len);
                pos += Wire.HeadSize + len;
                if (len < 4)
                {
                    m_Server.Log("connection #" + Id + ": body of " + len + " bytes dropped");
                    continue;
                }
                m_Server.Dispatch(this, body);
            }
            Array.Copy(m_Buf, pos, m_Buf, 0, m_Len - pos);
            m_Len -= pos;
        }

        /// <summary>Sends a Protocol struct whose nMsgID names the message.</summary>
        public void Send(object msg)
        {
            FieldInfo f = msg.GetType().GetField("nMsgID");
            Send((int)f.GetValue(msg), msg);
        }

        /// <summary>Sends a Protocol struct as message msgId (TaskModify has no nMsgID field).</summary>
        public void Send(int msgId, object msg)
        {
            byte[] frame = Wire.Frame(Wire.Encode(msgId, msg));
            bool failed = false;
            lock (m_SendLock)
            {
                if (m_Closed != 0)
                {
                    return;
                }
                try
                {
                    m_Socket.Send(frame);
                }
                catch (Exception)
                {
                    failed = true;
                }
            }
            if (failed)
            {
                Close();
                return;
            }
            m_Server.Log((Account != null ? Account.Name : "#" + Id) + " <- " + msgId + " " + Server.NameOf(msgId));
        }

        /// <summary>
        /// USER_CLEW: the client looks the code up in MssageTipDef as sent (User.ServerClew, no
        /// remap), so a 9000xxxx error code goes as its tip row 7000xxxx, as Client.ShowMsgTip(int)
        /// maps it.
        /// </summary>
        public void Clew(int code, string param)
        {
            if (code > 90000000)
            {
                code -= 20000000;
            }
            Send(new Protocol.User.clew { nMsgID = Protocol._MESSAGE_ID.USER_CLEW, nErrCode = code, szParam = param });
        }

        public void Close()
        {
            if (Interlocked.Exchange(ref m_Closed, 1) != 0)
            {
                return;
            }
            try { m_Socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            try { m_Socket.Close(); } catch (Exception) { }
            m_Server.Closed(this);
        }
    }
}
