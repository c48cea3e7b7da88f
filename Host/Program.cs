// Stands in for Unity's player loop: builds the "login" scene, then runs a frame about every 16 ms
// until Application.Quit; each line of standard input is handed in during a frame (see Input.cs).
// The server-list address: --server-list URL, or the environment variable GAME_SERVER_LIST;
// without either, the code's own address (WebServer.WebServerAddress).
using System;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_LIST");
            for (int i = 0; i + 1 < args.Length; ++i)
            {
                if (args[i] == "--server-list")
                {
                    url = args[i + 1];
                }
            }
            Scene.Build(url);

            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    Input.Deliver(line);
                }
            });
            reader.IsBackground = true;
            reader.Start();

            while (!Engine.QuitRequested)
            {
                Engine.RunFrame();
                Thread.Sleep(16);
            }
            // The socket's thread does not end by itself.
            Environment.Exit(0);
        }
    }
}
