// The Unity player's part: creates the boot scene object holding the game's `Boot` script, runs real-time
// frames on the main thread, and gives the text screen and typed commands (read from stdin, one a line):
//   screen | click PATH | type PATH TEXT | toggle PATH | key NAME | wait SECONDS | quit
// Nothing of the game itself is here. Options: --server HOST:PORT  --app-id ID  --data DIR  --fps N
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

static class PlayerProgram
{
    static int Main(string[] args)
    {
        // Frames are paced at 30 a second unless --fps is given; a Unity standalone player's
        // default target frame rate of -1 sets no such fixed cap.
        int fps = 30;
        for (int i = 0; i < args.Length; i++)
        {
            string Value() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
            switch (args[i])
            {
                case "--server": Environment.SetEnvironmentVariable("PROGRAM_SERVER", Value()); break;
                case "--app-id": Environment.SetEnvironmentVariable("UNITY_APP_IDENTIFIER", Value()); break;
                case "--data": Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Value()); break;
                case "--fps": fps = Math.Max(1, int.Parse(Value(), CultureInfo.InvariantCulture)); break;
                default:
                    Console.Error.WriteLine("usage: Player [--server HOST:PORT] [--app-id ID] [--data DIR] [--fps N]");
                    return 2;
            }
        }
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROGRAM_SERVER")))
            Environment.SetEnvironmentVariable("PROGRAM_SERVER", "127.0.0.1:7000");

        var commands = new ConcurrentQueue<string>();
        var eof = false;
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) commands.Enqueue(line);
            Volatile.Write(ref eof, true);
        }) { IsBackground = true, Name = "stdin" };
        reader.Start();

        UnityPlayer.FrameTime = 1f / fps;
        UnityPlayer.Boot(typeof(Boot));

        var clock = Stopwatch.StartNew();
        double frame = 1.0 / fps, last = 0, waitUntil = 0;
        while (!UnityPlayer.QuitRequested)
        {
            double now = clock.Elapsed.TotalSeconds;
            try { UnityPlayer.Frame((float)(now - last)); }
            catch (Exception e) { Console.Error.WriteLine("frame error: " + e); }
            last = now;

            bool quit = false;
            while (!quit && !UnityPlayer.QuitRequested && clock.Elapsed.TotalSeconds >= waitUntil
                   && commands.TryDequeue(out var line))
            {
                try { quit = Run(line, clock.Elapsed.TotalSeconds, ref waitUntil); }
                catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            }
            // eof is read before the queue: every line was queued before eof was set.
            if (quit || (Volatile.Read(ref eof) && commands.IsEmpty && clock.Elapsed.TotalSeconds >= waitUntil)) break;

            double sleep = last + frame - clock.Elapsed.TotalSeconds;
            if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
        }
        Console.Out.Flush();
        return 0;
    }

    /// <summary>Runs one command line; true when it asks to quit.</summary>
    static bool Run(string line, double now, ref double waitUntil)
    {
        line = line.TrimEnd('\r', '\n');
        var trimmed = line.TrimStart();
        if (trimmed.Length == 0 || trimmed.StartsWith("#")) return false;
        int sp = trimmed.IndexOf(' ');
        string verb = sp < 0 ? trimmed : trimmed.Substring(0, sp);
        string rest = sp < 0 ? "" : trimmed.Substring(sp + 1);
        string Arg() => rest.Trim().Length > 0 ? rest.Trim() : throw new ArgumentException(verb + " needs an argument");
        switch (verb)
        {
            case "screen": Console.Write(UnityPlayer.ScreenText()); break;
            case "click":
            case "toggle": UnityPlayer.Click(Arg()); break;
            case "key": UnityPlayer.Key(Arg()); break;
            case "press": UnityPlayer.Press(Arg()); break;
            case "release": UnityPlayer.Release(Arg()); break;
            case "type":
                {
                    var r = rest.TrimStart();
                    int p = r.IndexOf(' ');
                    if (r.Length == 0) throw new ArgumentException("type needs PATH TEXT");
                    UnityPlayer.Type(p < 0 ? r : r.Substring(0, p), p < 0 ? "" : r.Substring(p + 1));
                    break;
                }
            case "wait":
                if (!double.TryParse(Arg(), NumberStyles.Float, CultureInfo.InvariantCulture, out var s) || s < 0)
                    throw new ArgumentException("wait needs SECONDS");
                waitUntil = now + s;
                break;
            case "quit": return true;
            default: throw new ArgumentException("unknown command '" + verb + "' (screen, click, press, release, type, toggle, key, wait, quit)");
        }
        return false;
    }
}
