// Stand-in for the game's server: the console entry, `dotnet run --project stubs/GameServer -- <http port> <tcp port>
// [--notice "title|text"]... [--code CODE=<award id>]...`.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int http;
            int tcp;
            Server server = new Server();
            if (args.Length < 2 || !int.TryParse(args[0], out http) || !int.TryParse(args[1], out tcp) || !Options(server, args, 2))
            {
                Console.Error.WriteLine("usage: GameServer <http port> <tcp port> [--notice \"title|text\"]... [--code CODE=<award id>]...   (0 picks a free port)");
                return 2;
            }
            server.Start(http, tcp);
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
            quit.WaitOne();
            server.Stop();
            return 0;
        }

        /// <summary>The options from args[start] on: `--notice "title|text"` adds a notice, `--code CODE=<award id>`
        /// an exchange code; false on anything else.</summary>
        public static bool Options(Server server, string[] args, int start)
        {
            lock (server.Lock)
            {
                for (int i = start; i + 1 < args.Length; i += 2)
                {
                    string[] v = args[i + 1].Split(args[i] == "--code" ? '=' : '|', 2);
                    int award;
                    if (args[i] == "--notice" && v.Length == 2)
                    {
                        server.Notices.Add(v);
                    }
                    else if (args[i] == "--code" && v.Length == 2 && v[0].Length > 0 && int.TryParse(v[1], out award))
                    {
                        server.ExchangeCodes[v[0]] = award;
                    }
                    else
                    {
                        return false;
                    }
                }
                return (args.Length - start) % 2 == 0;
            }
        }
    }
}
