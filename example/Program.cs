// The start: does the engine's part on the engine stand-in. It builds the scenes that the scripts
// load, runs the frames, passes on the player's commands (one a line on standard input, see the
// README) and shows what is on the screen.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameServer.Server server = new GameServer.Server();
        WWW.BaseUrl = server.Start();
        PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "example-prefs.txt";
        Engine.Echo = true;
        Scenes.Register();
        Engine.LoadScene("Splash");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                foreach (string shown in Player.Do(line)) Console.WriteLine(shown);
            }
            catch (Exception e) { Console.WriteLine("error: " + e.GetBaseException().Message); }
        }
        // As the engine does when the application quits.
        PlayerPrefs.Save();
        server.Stop();
    }
}
