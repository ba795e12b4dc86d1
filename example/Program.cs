// The start: does the Unity player's part for this game. It registers the scenes, builds their objects, runs frames,
// turns typed commands into the scenes' button presses and prints the screen after each.
using System;
using System.IO;
using System.Linq;
using System.Text;
using GameServerStandIn;
using UnityEngine;

public static class Program
{
    const float Settle = 0.5f;

    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tube-runner");
        int seed = 1;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        GameServer server = Launch(data, seed);
        PrintScreen();

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            Run(line);
            PrintScreen();
        }
        if (!Host.QuitRequested) Host.Quit();
        if (server != null) server.Dispose();
        return 0;
    }

    /// <summary>
    /// Sets the device's storage and the seed, starts the server stand-in unless the server setting names one, and
    /// loads the bootstrap scene. Returns the stand-in it started, if any.
    /// </summary>
    public static GameServer Launch(string data, int seed)
    {
        Application.DataFolder = data;
        UnityEngine.Random.InitState(seed);

        GameServer server = null;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(Cross.JsonManager.ServerSetting)))
        {
            Directory.CreateDirectory(data);
            server = new GameServer(stateFile: Path.Combine(data, "server.json"));
            Environment.SetEnvironmentVariable(Cross.JsonManager.ServerSetting, server.Url);
        }

        Scenes.Register();
        Host.LoadScene(0);
        Host.RunSeconds(Settle);
        return server;
    }

    public static void Run(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        float seconds;
        switch (command)
        {
            case "screen":
                return;
            case "quit":
                Host.Quit();
                return;
            case "wait":
                Host.RunSeconds(float.TryParse(argument, out seconds) ? seconds : 1f);
                return;
        }
        var button = Scenes.Buttons.FirstOrDefault(b => b.Name == command && Host.Shown(b.Object));
        if (button == null)
        {
            Console.WriteLine("(no button '" + command + "' on this screen)");
            return;
        }
        button.Press(argument);
        Host.RunSeconds(Settle);
    }

    public static string Screen()
    {
        var screen = new StringBuilder("--- " + Host.LoadedLevelName + " ---\n");
        foreach (UnityEngine.UI.Text text in Host.ActiveTexts())
            if (text.text.Length > 0) screen.Append(text.name + ": " + text.text.Replace("\n", " | ") + "\n");
        screen.Append("buttons: " + string.Join(" ", Scenes.Buttons.Where(b => Host.Shown(b.Object)).Select(b => b.Name).Distinct()) + "\n");
        return screen.ToString();
    }

    static void PrintScreen()
    {
        Console.Write(Screen());
        Console.Out.Flush();
    }
}
