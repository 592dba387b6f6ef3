// Stands in for the game's servers: one console program on 127.0.0.1 that serves the client's
// TCP protocol (--port, default 9000) and its HTTP downloads from the folder www/ (--http-port,
// default 8080). It keeps its state in memory and runs until "quit" or the end of its input.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 9000;
            int httpPort = 8080;
            string www = Path.Combine(AppContext.BaseDirectory, "www");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--http-port": httpPort = int.Parse(args[i + 1]); break;
                    case "--www": www = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: GameServer [--port N] [--http-port N] [--www DIR]");
                        return 2;
                }
            }
            using (HttpFolder http = new HttpFolder(www, httpPort, port))
            using (GameServerService service = new GameServerService())
            {
                service.Start(port);
                Console.WriteLine("[server] http on 127.0.0.1:" + httpPort + " from " + www);
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                }
                if (line == null)
                {
                    // Without input (started in the background) it serves until it is stopped.
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            return 0;
        }
    }
}
