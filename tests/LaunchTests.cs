/*
 * Each test starts the program in its own process on a fresh data folder and sends it a command
 * script. It then checks the printed screens, the PlayerPrefs.txt and GenerateId.txt files the
 * game wrote, and the users, histories and rankings in server.json. One test launches twice on the
 * same folder to see what survives a restart.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs that need a fresh launch of the game: each runs the example in its own process.</summary>
public class LaunchTests
{
    /// <summary>
    /// Goes from the title to the stage select and taps stage 1. On a first play that tap opens
    /// help, and closing help starts the stage. The script then steers right for 0.1 and waits 6,
    /// which clears the stage with 7 coins. Other tests append their own commands to this script.
    /// </summary>
    static string[] PlayStage1 = { "start", "stage 1", "help", "right 0.1", "wait 6" };

    /// <summary>
    /// Multiline makes ^ match at every line start, so this counts lines that begin with the
    /// pattern.
    /// </summary>
    static int Count(string text, string pattern) { return Regex.Matches(text, pattern, RegexOptions.Multiline).Count; }

    [Fact]
    public void FirstLaunchShowsTheTitleRegistersAndReportsTheInstall()
    {
        string data = Launcher.NewFolder();
        var run = Launcher.Run(data, "wait 3", "quit");

        // PlayerPrefs.txt holds one key, a tab and the value on each line.
        Assert.Contains("OneLoginSecondSave\t3\n", File.ReadAllText(Path.Combine(Launcher.Files(data), "PlayerPrefs.txt")));
        Assert.StartsWith("--- Game ---\nTitle: TUBE RUNNER\nTapText: TAP TO START\nNotice", run.Out);
        string id = File.ReadAllText(Path.Combine(Launcher.Files(data), "GenerateId.txt"));
        var server = Launcher.Server(data);
        Assert.Equal(id, (string)server["Users"][0]["generateId"]);
        var histories = server["Histories"].AsArray();
        // With no referrer stored, the install report and the type 2 common history both carry
        // "-1".
        Assert.Contains(histories, h => (string)h["path"] == "user/insert_install_info" && (string)h["referrer_string"] == "-1");
        Assert.Single(histories, h => (string)h["path"] == "history/insertCommonHistory" && (string)h["type"] == "2" && (string)h["string01"] == id && (string)h["string02"] == "-1");
        Assert.Contains(histories, h => (string)h["path"] == "history/updateUserDailyHistory");
    }

    [Fact]
    public void SecondLaunchKeepsProgressAndLogsInWithTheSameId()
    {
        string data = Launcher.NewFolder();
        // The first launch clears stage 1, picks colour 2 and toggles sound before quitting. The
        // second launch then checks that all of this was kept.
        Launcher.Run(data, PlayStage1.Concat(new[] { "settings", "colour 2", "sound", "quit" }).ToArray());
        string id = File.ReadAllText(Path.Combine(Launcher.Files(data), "GenerateId.txt"));

        var second = Launcher.Run(data, "start", "quit");

        Assert.Contains("BestSum: BestSum : 7", second.LastScreen);
        // The stage 1 clear gives 007/007 and rate S. Stage 2 is now open with rate D, and stage 3
        // still shows no rate.
        Assert.Contains("Number: 1\nScore: 007/007\nRate: S\nNumber: 2\nScore: 000/006\nRate: D\nNumber: 3\nScore: 000/008\nNumber: 4", second.LastScreen);
        Assert.Equal(id, File.ReadAllText(Path.Combine(Launcher.Files(data), "GenerateId.txt")));
        Assert.Single(Launcher.Server(data)["Users"].AsArray());
        string prefs = File.ReadAllText(Path.Combine(Launcher.Files(data), "PlayerPrefs.txt"));
        Assert.Contains("PlayerColor\t2", prefs);
        Assert.Contains("Sound\t1", prefs);
    }

    [Fact]
    public void LoginWithAnUnknownIdRegistersAgainAndSendsTheStoredReferrer()
    {
        string data = Launcher.NewFolder();
        // Seeds an id the server does not know and a URL-encoded referrer. The history at the end
        // expects the decoded form "utm_source=ads".
        Directory.CreateDirectory(Launcher.Files(data));
        File.WriteAllText(Path.Combine(Launcher.Files(data), "GenerateId.txt"), "unknown");
        File.WriteAllText(Path.Combine(Launcher.Files(data), "PlayerPrefs.txt"), "referrer\tutm_source%3Dads\n");

        Launcher.Run(data, "quit");

        string id = File.ReadAllText(Path.Combine(Launcher.Files(data), "GenerateId.txt"));
        Assert.NotEqual("unknown", id);
        var server = Launcher.Server(data);
        Assert.Equal(id, (string)server["Users"][0]["generateId"]);
        Assert.Single(server["Histories"].AsArray(), h => (string)h["type"] == "2" && (string)h["string02"] == "utm_source=ads");
    }

    [Fact]
    public void StageSelectShowsTwentyButtonsOnlyTheFirstOpenAndSendsTheRankingRow()
    {
        string data = Launcher.NewFolder();
        var run = Launcher.Run(data, "start", "quit");

        // All twenty stage buttons are listed, but only one has a Rate line, which is the only
        // open stage on a fresh install.
        Assert.Equal(20, Count(run.LastScreen, "^Number: "));
        Assert.Equal(1, Count(run.LastScreen, "^Rate: "));
        var row = Launcher.Server(data)["Rankings"][0];
        Assert.Equal(File.ReadAllText(Path.Combine(Launcher.Files(data), "GenerateId.txt")), (string)row["generateId"]);
        Assert.Equal("0", (string)row["score"]);
    }

    [Fact]
    public void FirstStageTapOpensHelpAndClosingItStartsStageOne()
    {
        var run = Launcher.Run(Launcher.NewFolder(), "start", "stage 5", "page", "help", "quit");
        // Splitting on the prompt gives screens[0] for the launch, then one piece per command that
        // starts with the echoed command. Piece 2 follows "stage 5", piece 3 follows "page" and
        // piece 4 follows "help".
        string[] screens = run.Out.Split("> ");

        Assert.Contains("HelpText: HOW TO PLAY", screens[2]);
        Assert.Contains("PageText: PAGE 1/2", screens[2]);
        Assert.Contains("PageText: PAGE 2/2", screens[3]);
        // Stage 5 was tapped, yet stage 1 starts: on a first play the tap goes to help and closing
        // help opens stage 1.
        Assert.StartsWith("help\n--- Stage ---\nStageText: STAGE 1\n", screens[4]);
    }

    [Fact]
    public void ResultShowsTheServersAveragesOfTheStageHistories()
    {
        // Plays stage 1 twice: a clear with 7 coins, then a retry that hits a wall with 0 coins.
        var run = Launcher.Run(Launcher.NewFolder(), PlayStage1.Concat(new[] { "retry", "right 0.4", "wait 6", "quit" }).ToArray());

        Assert.Contains("UserAvgScoreText: Your  7\nUserFailureRateText: Your  100 %\nAllAvgScoreText: World  7", run.Out);
        // Over the two plays the average score (7+0)/2 = 3.5 shows as 4, and one failure in two
        // plays shows as 50 %.
        Assert.Contains("UserAvgScoreText: Your  4\nUserFailureRateText: Your  50 %\nAllAvgScoreText: World  4\nAllFailureRateText: World  50 %", run.LastScreen);
    }
}
