/*
 * Runs a blocking TCP client on its own thread. SocketConnection parses the address, sets the
 * state to Connecting and starts a SocketThread. Its loop calls Connect, then calls ReceiveMsg
 * repeatedly while the state is Connected. Outgoing bodies get a header with a mark, the length
 * and a check code derived from the length. Incoming bytes are buffered until whole frames can be
 * cut out and handed back to the owning UnityIO.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net.Sockets;
using System.Net;

public class UnitySocket
{
    public UnitySocket()
    {
    }
    private class SocketThread
    {
        private USocket socket = null;

        public SocketThread(USocket socket)
        {
            this.socket = socket;
        }

        ~SocketThread()
        {
            socket = null;
        }

        public void run()
        {
            while (true)
            {
                try
                {
                    // Once closed (a failed connect closes the socket) the thread ends.
                    int iostate = socket.GetUnityIoState();
                    if (IODefine.SocketState.SocketState_Connecting == iostate)
                    {
                        socket.Connect();

                    }
                    else if (IODefine.SocketState.SocketState_Connected == iostate)
                    {
                        socket.ReceiveMsg();
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    socket.close();
                    socket = null;
                    break;
                }
            }

        }
    }

    public class USocket
    {
        public USocket()
        {
        }
        ~USocket()
        {
            mSocket = null;
            t = null;
            st = null;
        }

        private int m_UnityIoState = IODefine.SocketState.SocketState_Close;
        private Socket mSocket = null;
        private byte[] bytes = new byte[IODefine.BUF_SIZE];
        private Thread t = null;
        private SocketThread st = null;
        private UnityIO m_UnityIo = null;
        private IPEndPoint m_Ipe = null;

        public Socket GetSocket()
        {
            return mSocket;
        }
        /// <summary>
        /// opebytes collects received bytes across reads, and opebytespos counts how many bytes at
        /// its start belong to a frame that is still incomplete.
        /// </summary>
        private byte[] opebytes = new byte[IODefine.BUF_SIZE];
        private int opebytespos = 0;

        public void SocketConnection(string LocalIP, int LocalPort,
                UnityIO uIo)
        {
            mSocket = new Socket(AddressFamily.InterNetwork,
                    SocketType.Stream, ProtocolType.Tcp);
            m_UnityIo = uIo;
            try
            {
                IPAddress ip = IPAddress.Parse(LocalIP);
                m_Ipe = new IPEndPoint(ip, LocalPort);
                m_UnityIoState = IODefine.SocketState.SocketState_Connecting;
                st = new UnitySocket.SocketThread(this);
                t = new Thread(new ThreadStart(st.run));
                t.Start();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // A bad address string makes IPAddress.Parse throw before the thread starts, and
                // close still reports DisConnected.
                close();
            }
        }

        public void close()
        {
            try
            {
                // Close(0) releases the socket without waiting to flush unsent data. DisConnected
                // is called last, so the state is already Close when the UnityIO sees it.
                mSocket.Close(0);
                mSocket = null;
                m_UnityIoState = IODefine.SocketState.SocketState_Close;

                m_Ipe = null;

                m_UnityIo.DisConnected();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void Connect()
        {
            try
            {
                if (GetIPEndPoint() == null)
                {
                    return;
                }

                // Blocking connect on the socket thread; the state becomes Connected before
                // OnConnected fires, so the sends that OnConnected releases find it connected.
                mSocket.Connect(GetIPEndPoint());
                m_UnityIoState = IODefine.SocketState.SocketState_Connected;
                m_UnityIo.OnConnected();
                
            }
            catch (Exception e)
            {
                close();
                Console.WriteLine(e.ToString());
            }
        }

        public void OnConnected()
        {
            if (m_UnityIo != null)
            {
                m_UnityIo.OnConnected();
            }
        }
        public void DisConnected()
        {
            if (m_UnityIo != null)
            {
                m_UnityIo.DisConnected();
            }
        }

        public bool SendMsg(byte[] bytes)
        {
            // Sends are refused until the socket thread has finished Connect, so a message sent
            // right after UnityIO.Connect may return false.
            if (this.GetUnityIoState() != IODefine.SocketState.SocketState_Connected)
            {
                return false;
            }
            try
            {
                MemClass stream = new MemClass();
                IODefine.HeadData hData = new IODefine.HeadData();
                hData.mark = IODefine.HEAD_MARK;
                // The length is stored as a ushort, which holds values up to 65535. The receiver
                // recomputes the code from the length and requires a match, so a frame whose
                // length was altered is rejected.
                hData.length = (ushort)bytes.Length;
                hData.code = (ushort)((hData.length ^ IODefine.HEAD_CODE1) & IODefine.HEAD_CODE2);
                stream.append(hData);
                stream.append(bytes);
                byte[] sendbuf = stream.getBytes();
                // A send error closes the whole connection, not just this message.
                mSocket.Send(sendbuf);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());

                close();

                return false;
            }
            return true;
        }

        public void ReceiveMsg()
        {
            IODefine.SocketData sData = new IODefine.SocketData();
            // Blocks until data arrives.
            int len = mSocket.Receive(bytes, IODefine.BUF_SIZE, 0);
            // Nothing read: the server closed the connection; the thread's catch closes the socket.
            if (len == 0)
            {
                throw new SocketException((int)SocketError.ConnectionReset);
            }
            // Grows the staging buffer when the leftover partial data plus this read exceed it;
            // the buffer is never shrunk.
            if (opebytespos + len > opebytes.Length)
            {
                Array.Resize(ref opebytes, opebytespos + len);
            }
            Array.Copy(bytes, 0, opebytes, opebytespos, len);
            int headLength = Marshal.SizeOf(sData.head);
            // Parses only the valid bytes, which are the leftover prefix plus this read.
            MemClass stream = new MemClass(opebytes, opebytespos + len);
            while (stream.isEnoughRead(headLength))
            {
                sData.head.mark = stream.getUShort();
                sData.head.code = stream.getUShort();
                sData.head.length = stream.getUShort();
                // A wrong mark or check code stops parsing, and since opebytespos is reset below,
                // the rest of the buffer is not kept.
                if (sData.head.mark != IODefine.HEAD_MARK)
                {
                    break;
                }
                if (((sData.head.length ^ IODefine.HEAD_CODE1) & IODefine.HEAD_CODE2) != sData.head.code)
                {
                    break;
                }
                // The body is incomplete, so step back over the header and move the whole unread
                // frame to the front of opebytes. For example, if 10 body bytes sit behind a
                // header that claims 40, the header and those 10 bytes are kept and the next read
                // appends after them.
                if (!stream.isEnoughRead(sData.head.length))
                {
                    stream.BackPos(headLength);

                    byte[] tmp = stream.getBinary();
                    opebytespos = tmp.Length;
                    Array.Copy(tmp, opebytes, opebytespos);
                    return;
                }
                sData.body = stream.getBinary(sData.head.length);
                // Handlers run here on the socket thread, once for each complete frame.
                IODefine.BodyData _data = m_UnityIo.getBody(sData.body);
                if (_data.body != null)
                {
                    m_UnityIo.NetMessage(_data);
                }
                else
                {
                    m_UnityIo.NoProtocol(_data);
                }
            }
            // All buffered frames were consumed or parsing stopped, so the next read fills the
            // buffer from the start.
            opebytespos = 0;
        }

        /// <summary>
        /// The state and endpoint are read and written under lock(this) because the socket thread
        /// polls them while other threads send or close.
        /// </summary>
        public int GetUnityIoState()
        {
            int t = 0;
            lock (this)
            {
                t = m_UnityIoState;
            }
            return t;
        }

        public void SetUnityIoState(int _state)
        {
            lock (this)
            {
                m_UnityIoState = _state;
            }
        }

        public IPEndPoint GetIPEndPoint()
        {
            IPEndPoint m_Ipe_return = null;
            lock (this)
            {
                m_Ipe_return = m_Ipe;
            }
            return m_Ipe_return;
        }

    }
}
