// Stand-in for the game's server: the HTTP server list and the TCP game server the client connects
// to, on 127.0.0.1, with every account's state in memory. Not the real server: no game rules are
// rebuilt, but every reply is computed from the request and this state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The version the client sends (VarDef.GAME_VERSION).</summary>
        public const string GameVersion = "1.4.3";

        /// <summary>Guards every account and the server lists; handlers and the timer run under it.</summary>
        public readonly object Lock = new object();

        /// <summary>Accounts by login name.</summary>
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();

        /// <summary>Notices sent with CLIENTPRO_NOTICE after a login: {title, text}.</summary>
        public readonly List<string[]> Notices = new List<string[]>();

        /// <summary>Exchange (gift) codes: code -> award id. Each account may use a code once.</summary>
        public readonly Dictionary<string, int> ExchangeCodes = new Dictionary<string, int>();

        /// <summary>Material-exchange activities sent with CLIENTPRO_GAMEACTIVITY_SYNACTIVITYDATA.</summary>
        public readonly List<Activity> Activities = new List<Activity>();

        /// <summary>Bug reports received (CLIENTPRO_BUG): "account: text".</summary>
        public readonly List<string> BugReports = new List<string>();

        /// <summary>Heartbeats received (LOGINPRO_HEARTBEAT).</summary>
        public int Heartbeats;

        public Tables Data { get; private set; }
        public int HttpPort { get; private set; }
        public int TcpPort { get; private set; }

        /// <summary>Added to the clock, so a test can let time pass (training, queues, mop-ups).</summary>
        public long ClockOffsetMs;

        private TcpListener m_Http;
        private TcpListener m_Tcp;
        private Thread m_HttpThread;
        private Thread m_TcpThread;
        private Thread m_TickThread;
        private volatile bool m_Running;
        private readonly List<Session> m_Sessions = new List<Session>();
        private long m_NextUserId = 10001;
        private long m_NextPurchaseId = 1;
        private int m_NextSessionId = 1;
        private int m_RankingVersion = 1;
        private long m_LastDay;

        public Server() : this(Tables.FindDir())
        {
        }

        public Server(string dataDir)
        {
            Data = new Tables(dataDir);
            InitHandlers();
            InitActivities();
        }

        public long NowMs()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + Interlocked.Read(ref ClockOffsetMs);
        }

        public long Now()
        {
            return NowMs() / 1000;
        }

        /// <summary>Lets a test move the clock forward; timers fire on the next tick.</summary>
        public void Advance(int seconds)
        {
            Interlocked.Add(ref ClockOffsetMs, seconds * 1000L);
        }

        /// <summary>Listens on 127.0.0.1; a port of 0 picks a free one (see HttpPort, TcpPort).</summary>
        public void Start(int httpPort, int tcpPort)
        {
            m_Tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            m_Tcp.Start();
            TcpPort = ((IPEndPoint)m_Tcp.LocalEndpoint).Port;
            m_Http = new TcpListener(IPAddress.Loopback, httpPort);
            m_Http.Start();
            HttpPort = ((IPEndPoint)m_Http.LocalEndpoint).Port;
            m_LastDay = Now() / 86400;
            m_Running = true;
            m_TcpThread = new Thread(AcceptTcp) { IsBackground = true, Name = "GameServer.tcp" };
            m_TcpThread.Start();
            m_HttpThread = new Thread(AcceptHttp) { IsBackground = true, Name = "GameServer.http" };
            m_HttpThread.Start();
            m_TickThread = new Thread(TickLoop) { IsBackground = true, Name = "GameServer.tick" };
            m_TickThread.Start();
            Log("server list http://127.0.0.1:" + HttpPort + "/serverlist.aspx, game server 127.0.0.1:" + TcpPort
                + (Data.Dir != null ? ", data " + Data.Dir : ", no data tables"));
        }

        public void Stop()
        {
            m_Running = false;
            try { m_Tcp.Stop(); } catch (Exception) { }
            try { m_Http.Stop(); } catch (Exception) { }
            List<Session> all;
            lock (m_Sessions)
            {
                all = new List<Session>(m_Sessions);
            }
            foreach (Session s in all)
            {
                s.Close();
            }
            if (m_TickThread != null)
            {
                m_TickThread.Join(2000);
            }
        }

        /// <summary>The account with this user id, or null.</summary>
        public Account FindAccount(long userId)
        {
            lock (Lock)
            {
                return ById(userId);
            }
        }

        internal void Log(string line)
        {
            Console.WriteLine("[GameServer] " + line);
        }

        #region HTTP server list
        private void AcceptHttp()
        {
            while (m_Running)
            {
                TcpClient c;
                try
                {
                    c = m_Http.AcceptTcpClient();
                }
                catch (Exception)
                {
                    break;
                }
                ThreadPool.QueueUserWorkItem(_ => ServeHttp(c));
            }
        }

        /// <summary>
        /// Answers any GET with the text WebServer.CheckWebServer parses: "3;flag&amp;ip:port&amp;type&amp;name&amp;state&amp;version"
        /// with one type-2 entry (ServerType_OldServer) pointing at the TCP port, or "2;text" when
        /// the version query names another version.
        /// </summary>
        private void ServeHttp(TcpClient c)
        {
            try
            {
                using (c)
                {
                    NetworkStream ns = c.GetStream();
                    ns.ReadTimeout = 5000;
                    StringBuilder head = new StringBuilder();
                    byte[] one = new byte[1];
                    while (!head.ToString().EndsWith("\r\n\r\n") && head.Length < 8192)
                    {
                        if (ns.Read(one, 0, 1) <= 0)
                        {
                            break;
                        }
                        head.Append((char)one[0]);
                    }
                    string requestLine = head.ToString().Split('\n')[0].Trim();
                    string[] parts = requestLine.Split(' ');
                    string target = parts.Length > 1 ? parts[1] : "/";
                    string version = null;
                    int q = target.IndexOf('?');
                    if (q >= 0)
                    {
                        foreach (string kv in target.Substring(q + 1).Split('&'))
                        {
                            string[] p = kv.Split('=');
                            if (p.Length == 2 && p[0] == "version")
                            {
                                version = Uri.UnescapeDataString(p[1]);
                            }
                        }
                    }
                    string body;
                    if (version != null && version != GameVersion)
                    {
                        body = "2;version " + version + " is not supported, " + GameVersion + " is required";
                    }
                    else
                    {
                        body = "3;1&127.0.0.1:" + TcpPort + "&2&GameServer&1&" + GameVersion;
                    }
                    byte[] b = Encoding.UTF8.GetBytes(body);
                    string resp = "HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + b.Length
                        + "\r\nConnection: close\r\n\r\n";
                    byte[] h = Encoding.ASCII.GetBytes(resp);
                    byte[] all = new byte[h.Length + b.Length];
                    Array.Copy(h, all, h.Length);
                    Array.Copy(b, 0, all, h.Length, b.Length);
                    ns.Write(all, 0, all.Length);
                    Log("http " + requestLine + " -> " + body);
                }
            }
            catch (Exception e)
            {
                Log("http error: " + e.Message);
            }
        }
        #endregion

        #region TCP
        private void AcceptTcp()
        {
            while (m_Running)
            {
                Socket sock;
                try
                {
                    sock = m_Tcp.AcceptSocket();
                }
                catch (Exception)
                {
                    break;
                }
                Session s = new Session(this, sock, Interlocked.Increment(ref m_NextSessionId));
                lock (m_Sessions)
                {
                    m_Sessions.Add(s);
                }
                Log("connection #" + s.Id + " from " + sock.RemoteEndPoint);
                s.Start();
            }
        }

        internal void Closed(Session s)
        {
            lock (m_Sessions)
            {
                m_Sessions.Remove(s);
            }
            lock (Lock)
            {
                if (s.Account != null && s.Account.Session == s)
                {
                    s.Account.Session = null;
                    s.Account.MapId = 0;
                    s.Account.MapStarted = false;
                }
            }
            Log("connection #" + s.Id + " closed" + (s.Account != null ? " (" + s.Account.Name + ")" : ""));
        }

        private delegate void Handler(Session s, object req);

        private class Route
        {
            public Type Type;
            public Handler Fn;
            public bool NeedLogin;
        }

        private readonly Dictionary<int, Route> m_Routes = new Dictionary<int, Route>();
        private static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();

        private void On<T>(int id, Action<Session, T> fn, bool needLogin = true)
        {
            m_Routes[id] = new Route { Type = typeof(T), Fn = (s, o) => fn(s, (T)o), NeedLogin = needLogin };
        }

        internal static string NameOf(int id)
        {
            lock (s_Names)
            {
                if (s_Names.Count == 0)
                {
                    foreach (FieldInfo f in typeof(Protocol._MESSAGE_ID).GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        int v = (int)f.GetValue(null);
                        if (!s_Names.ContainsKey(v) || s_Names[v].EndsWith("BEGIN") || s_Names[v].EndsWith("END"))
                        {
                            s_Names[v] = f.Name;
                        }
                    }
                }
                string n;
                return s_Names.TryGetValue(id, out n) ? n : "?";
            }
        }

        /// <summary>One complete frame body from a session: decode by id, handle under the lock.</summary>
        internal void Dispatch(Session s, byte[] body)
        {
            int id = BitConverter.ToInt32(body, 0);
            byte[] rest = new byte[body.Length - 4];
            Array.Copy(body, 4, rest, 0, rest.Length);
            lock (Lock)
            {
                string who = s.Account != null ? s.Account.Name : "#" + s.Id;
                Route r;
                if (!m_Routes.TryGetValue(id, out r))
                {
                    Log(who + " -> " + id + " unknown request");
                    s.Clew(CodeNoConfig, id.ToString());
                    return;
                }
                object req;
                try
                {
                    req = Wire.Decode(r.Type, id, rest);
                }
                catch (Exception e)
                {
                    Log(who + " -> " + id + " " + NameOf(id) + " malformed body (" + e.Message + ")");
                    s.Clew(CodeNoConfig, id.ToString());
                    return;
                }
                if (r.NeedLogin && s.Account == null)
                {
                    Log(who + " -> " + id + " " + NameOf(id) + " before login");
                    s.Clew(CodeNoData, id.ToString());
                    return;
                }
                Log(who + " -> " + id + " " + NameOf(id) + Describe(req));
                try
                {
                    r.Fn(s, req);
                }
                catch (Exception e)
                {
                    Log("handler " + NameOf(id) + " failed: " + e);
                }
            }
        }

        private static string Describe(object req)
        {
            StringBuilder sb = new StringBuilder();
            foreach (FieldInfo f in Wire.Fields(req.GetType()))
            {
                if (f.Name == "nMsgID")
                {
                    continue;
                }
                object v = f.GetValue(req);
                if (f.Name.ToLowerInvariant().Contains("password") || f.Name == "szKey" || f.Name == "szToken" || f.Name == "szSecret" || f.Name == "szSessionID")
                {
                    v = "***";
                }
                else if (v is Protocol.sBuffer)
                {
                    v = "[" + ((Protocol.sBuffer)v).nLength + " bytes]";
                }
                sb.Append(' ').Append(f.Name).Append('=').Append(v);
            }
            return sb.ToString();
        }
        #endregion

        #region timer
        private void TickLoop()
        {
            while (m_Running)
            {
                Thread.Sleep(100);
                lock (Lock)
                {
                    try
                    {
                        Tick();
                    }
                    catch (Exception e)
                    {
                        Log("tick failed: " + e);
                    }
                }
            }
        }

        /// <summary>Timed events: trained units, finished mop-ups, recruit refresh, a new day.</summary>
        private void Tick()
        {
            long nowMs = NowMs();
            long now = nowMs / 1000;
            long day = now / 86400;
            bool newDay = day != m_LastDay;
            m_LastDay = day;
            foreach (Account a in Accounts.Values)
            {
                TickTraining(a, nowMs);
                TickMopUp(a, now);
                TickHeroes(a, now);
                if (newDay)
                {
                    NewDay(a);
                }
            }
        }
        #endregion
    }
}
