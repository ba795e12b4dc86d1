/*
 * Provides two ways to drive the game from tests. Launcher starts the built program as a separate
 * dotnet process on a given data folder, feeds it command lines on standard input, and returns the
 * printed screens and the standard error log. It can also read back the server.json and the
 * Android-style files folder that the run left in that folder. Game instead holds a single
 * in-process launch, which its static constructor creates, and every in-process test shares it.
 * The assembly attribute stops tests from running at the same time, so they never touch that
 * shared session or the swapped Console.Error together.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json.Nodes;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example in its own process, for a fresh launch: commands on standard input.</summary>
public static class Launcher
{
    public class Result
    {
        public string Out, Log;
        /// <summary>
        /// Cuts the output from the last "--- " header to the end, which keeps only the final
        /// screen. If no header was printed, LastIndexOf gives -1 and Substring throws.
        /// </summary>
        public string LastScreen { get { return Out.Substring(Out.LastIndexOf("--- ", StringComparison.Ordinal)); } }
    }

    public static string NewFolder() { return Directory.CreateTempSubdirectory("tube-runner-test").FullName; }

    public static Result Run(string data, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(typeof(Program).Assembly.Location);
        // Every launch gets the same data folder and seed arguments, so the only differences
        // between runs are the folder contents and the commands.
        foreach (string a in new[] { "--data", data, "--seed", "1" }) start.ArgumentList.Add(a);
        // Drops the server setting variable from the child's environment, so the test process's
        // own value is not inherited.
        start.Environment.Remove(Cross.JsonManager.ServerSetting);
        using (Process process = Process.Start(start))
        {
            // Standard error is drained in the background before any input is written. That way a
            // full error pipe cannot stall the child while standard output is being read.
            var log = process.StandardError.ReadToEndAsync();
            foreach (string c in commands) process.StandardInput.WriteLine(c);
            // Closing standard input marks the end of the script, so the child reaches end of
            // stream after the last command.
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return new Result { Out = output, Log = log.Result };
        }
    }

    public static JsonNode Server(string data) { return JsonNode.Parse(File.ReadAllText(Path.Combine(data, "server.json"))); }

    /// <summary>
    /// Mirrors the Android external storage layout, storage/Android/data/&lt;identifier&gt;/files,
    /// inside the data folder.
    /// </summary>
    public static string Files(string data) { return Path.Combine(data, "storage", "Android", "data", Application.identifier, "files"); }
}

/// <summary>One launch of the game in this process, shared by the in-process tests as a player's session is.</summary>
public static class Game
{
    public static readonly string Data;
    public static readonly GameServer Server;

    /// <summary>
    /// Runs once, the first time any test touches Game. Everything done in the session after that
    /// builds on this one launch.
    /// </summary>
    static Game()
    {
        Data = Launcher.NewFolder();
        Server = Program.Launch(Data, 1);
    }

    /// <summary>
    /// Runs one command line exactly as the launched program reads it from input, then returns the
    /// screen text rendered afterwards.
    /// </summary>
    public static string Press(string line)
    {
        Program.Run(line);
        return Program.Screen();
    }

    public static void Load(int scene)
    {
        Host.LoadScene(scene);
    }

    /// <summary>Opens stage number as the stage select's button does once the first play is past.</summary>
    public static MyGameManager Stage(int number)
    {
        // The stage number here is one-based and nowStageNum is zero-based, so Stage(1) stores 0.
        // Half a second of frames then lets the scene start up before the manager is returned.
        MainManager.mainManager.nowStageNum = number - 1;
        Load(2);
        Host.RunSeconds(0.5f);
        return MyGameManager.gameManager;
    }

    public static bool RunUntil(Func<bool> condition, float seconds)
    {
        // Counts 60 frames per requested second, so 1.5 seconds allows 90 checks. The condition is
        // tested once more after the loop so that the last frame also counts.
        for (int i = 0; i < seconds * 60f; i++)
        {
            if (condition()) return true;
            Host.Frame();
        }
        return condition();
    }

    /// <summary>What the game writes to the log while the action runs.</summary>
    public static string Log(Action action)
    {
        // Captures the log by swapping the error writer for a StringWriter. The finally block puts
        // the previous writer back even when the action throws.
        TextWriter before = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { action(); }
        finally { Console.SetError(before); }
        return log.ToString();
    }

    public static T Field<T>(object target, string name)
    {
        // Walks the type and then its base types with DeclaredOnly, so private fields declared on
        // a base class are still found. The first match wins, and if none is found
        // MissingFieldException is thrown.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new MissingFieldException(name);
    }
}
