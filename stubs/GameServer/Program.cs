// Stand-in for the game's server: the console entry, `dotnet run --project stubs/GameServer -- <http port> <tcp port>`.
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
            if (args.Length != 2 || !int.TryParse(args[0], out http) || !int.TryParse(args[1], out tcp))
            {
                Console.Error.WriteLine("usage: GameServer <http port> <tcp port>   (0 picks a free port)");
                return 2;
            }
            Server server = new Server();
            server.Start(http, tcp);
            ManualResetEvent quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
