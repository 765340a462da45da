// Starts the game as Unity would: `dotnet run --project stubs/Player`. In a terminal the arrow keys,
// Z and X play; with standard input redirected it reads one key name a line and prints the screen
// after each. UserData (Save.dat, Config.dat, edit CSVs) is kept in the current directory.
using System;
using System.Diagnostics;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        MaouPlayer player = new MaouPlayer(Environment.CurrentDirectory);
        if (Array.IndexOf(args, "--debug") >= 0) { CDataBase.DebugSW = true; }
        player.Start();

        if (Console.IsInputRedirected)
        {
            // ロゴが終わりタイトルが出るまで
            player.Frames(MaouPlayer.FramesPerKey * 2);
            Console.WriteLine(player.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string key = line.Trim().ToLowerInvariant();
                if (Array.IndexOf(MaouPlayer.Keys, key) < 0) { continue; }
                player.Key(key);
                Console.WriteLine("> " + key);
                Console.WriteLine(player.Screen());
            }
            return;
        }

        string shown = "";
        Stopwatch clock = Stopwatch.StartNew();
        for (long frame = 0; ; frame++)
        {
            while (Console.KeyAvailable)
            {
                string key = Name(Console.ReadKey(true));
                if (key != null) { UnityEngine.InputSystem.InputSystem.Press(key); }
            }
            player.Frame();
            string screen = player.Screen();
            if (screen != shown)
            {
                Console.Clear();
                Console.Write(screen);
                shown = screen;
            }
            // 60 frames a second
            long wait = (frame + 1) * 1000 / 60 - clock.ElapsedMilliseconds;
            if (wait > 0) { Thread.Sleep((int)wait); }
        }
    }

    static string Name(ConsoleKeyInfo k)
    {
        switch (k.Key)
        {
            case ConsoleKey.UpArrow: return "up";
            case ConsoleKey.DownArrow: return "down";
            case ConsoleKey.LeftArrow: return "left";
            case ConsoleKey.RightArrow: return "right";
        }
        string c = char.ToLowerInvariant(k.KeyChar).ToString();
        return Array.IndexOf(MaouPlayer.Keys, c) >= 0 ? c : null;
    }
}
