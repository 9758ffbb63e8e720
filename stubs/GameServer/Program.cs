// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Console entry: `GameServer [--port N]` (default 7000); runs until Ctrl+C or SIGTERM.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 7000;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) i++;
                else { Console.Error.WriteLine("usage: GameServer [--port N]"); return 2; }
            }

            StandInServer server = new StandInServer(port);
            server.Log = line => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
            server.AddAccount("demo", "demo123", 100000);
            server.Accounts.Find("demo").ShowCashier = true;
            server.Start();
            Console.WriteLine("stand-in game server listening on 127.0.0.1:" + server.Port);

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
            stop.WaitOne();

            server.Stop();
            Console.WriteLine("stand-in game server stopped");
            return 0;
        }
    }
}
