/*
 * One test launches a separate process to check the version-up notice, and the rest run in the
 * shared in-process session. These cover dialog conditions, stage play histories, the user int
 * update, sign-in, the theme broadcast, the stored and device ids, camera letterboxing, the title
 * helpers, coin spin and switch buttons. Tests that change global values save the old value and
 * restore it in finally, or put the resolution back at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cross.Android;
using Cross.WebService;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>The notices, the history and sign-in services, the theme, the device values and the screen helpers.</summary>
public class ServiceTests
{
    [Fact]
    public void ALaunchShowsTheServersVersionUpNoticeAndItsButtonsAct()
    {
        // Dismisses the notice with "later", starts, returns to the title where the notice shows
        // again, then presses "update".
        var run = Launcher.Run(Launcher.NewFolder(), "later", "start", "back", "update", "quit");
        string[] screens = run.Out.Split("> ");

        // The notice lists its two buttons next to the title's own commands.
        string notice = "NoticeTitle: Version up\nNoticeMessage: A new version is out.\nNoticeLeft: Later\nNoticeCenter: Update\nbuttons: start rate plus help later update\n";
        Assert.Contains(notice, screens[0]);
        Assert.DoesNotContain("Notice", screens[1]);
        Assert.Contains(notice, screens[3]);
        Assert.DoesNotContain("Notice", screens[4]);
        // "update" opens the store page exactly once, and the log records that request.
        Assert.Single(run.Log.Split('\n'), l => l.Contains("OpenURL https://store.example/apps/tube-runner"));
    }

    [Fact]
    public void DialogsJudgeTheVersionAndTheStage()
    {
        var dialog = new GameObject("StageDialog").AddComponent<ServerDataDialogStage>();
        // Sets the dialog's "stage" value to 3. The assertions then show VersionUp passing for 2
        // but not 1, and Stage passing for 3 but not 2.
        Scenes.Set(dialog, "stage", 3);

        Assert.True(dialog.JudgeDialogIfType(DialogIfType.VersionUp, 2, 0, DialogIncentiveType.Test, 0));
        Assert.False(dialog.JudgeDialogIfType(DialogIfType.VersionUp, 1, 0, DialogIncentiveType.Test, 0));
        Assert.True(dialog.JudgeDialogIfType(DialogIfType.Stage, 3, 0, DialogIncentiveType.Test, 0));
        Assert.False(dialog.JudgeDialogIfType(DialogIfType.Stage, 2, 0, DialogIncentiveType.Test, 0));
        UnityEngine.Object.Destroy(dialog.gameObject);
    }

    [Fact]
    public void StagePlayStatusSendsPlayTimeResultAndInterruption()
    {
        int before = Game.Server.Histories.Count;
        var go = new GameObject("PlayStatus");
        var status = go.AddComponent<StagePlayStatusPuzzleLine>();
        // Starts stage 7, version 2, as the play history fields below show.
        status.Play(7, 2);
        // 1.25 s played, 1 s paused, then 1.25 s more makes 2.5 s of play, and the history reports
        // a playTime of 2. The paused second is not counted.
        Host.RunSeconds(1.25f);
        status.Pause();
        Host.RunSeconds(1f);
        status.Resume();
        Host.RunSeconds(1.25f);
        // The last eight ints, 11 through 18, come back as int17 to int24 of the common history.
        status.Finish(Cross.WebService.Service.StageResultType.Success, 5, 2, 9, 4, 1, 11, 12, 13, 14, 15, 16, 17, 18, null, null, null);
        status.Interruption();
        // After the interruption, a second play finishes as a failure with string arguments. A
        // third play is still running when its object is destroyed.
        status.Play(7, 2);
        status.Finish(Cross.WebService.Service.StageResultType.Failure, "two", "three", null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
        status.Play(7, 2);
        UnityEngine.Object.Destroy(go);
        // Two frames let the Destroy take effect and let the requests reach the server.
        Host.RunFrames(2);

        var sent = Game.Server.Histories.Skip(before).ToList();
        var play = sent.Single(h => h["path"] == "history/addStageHistoryPlay" && h["resultType"] == "1");
        Assert.Equal(new[] { "7", "2", "2", "0", "1", "0" }, new[] { play["stageId"], play["stageVer"], play["playTime"], play["int01"], play["int02"], play["int03"] });
        var common = sent.Single(h => h["path"] == "history/insertCommonHistory" && h["int03"] == "1");
        Assert.Equal(new[] { "1", "7", "2", "1", "2", "5", "1" }, new[] { common["type"], common["int01"], common["int02"], common["int03"], common["int06"], common["int10"], common["int14"] });
        Assert.Equal(new[] { "11", "12", "13", "14", "15", "16", "17", "18" }, Enumerable.Range(17, 8).Select(i => common["int" + i]));
        // Exactly one play history with resultType 3 and exactly one common history carrying "two"
        // and "three" come out of the sequence above.
        Assert.Single(sent, h => h["path"] == "history/addStageHistoryPlay" && h["resultType"] == "3");
        Assert.Single(sent, h => h["path"] == "history/insertCommonHistory" && h.GetValueOrDefault("string02") == "two" && h.GetValueOrDefault("string03") == "three");
    }

    [Fact]
    public void AnIntUpdateIsKeptOnTheUser()
    {
        Cross.JsonOperation answer = null;
        // The answer arrives through the callback after one frame, and the server file then holds
        // 42 as int03 on the user with the current id.
        Cross.WebService.Service.UpdateInt03(42, jo => answer = jo, null, null);
        Host.RunFrames(1);

        Assert.True(answer.GetJson<User>().status);
        var user = Launcher.Server(Game.Data)["Users"].AsArray().Single(u => (string)u["generateId"] == Utility.GenerateId);
        Assert.Equal("42", (string)user["int03"]);
    }

    [Fact]
    public void SignInAnswersNotSignedInAndTheScoreReportFails()
    {
        bool continued = false;
        // Initialize still runs the continuation even though sign-in leaves googlePlaySignIn
        // false.
        GooglePlayGamesManager.Initialize(() => continued = true);

        Assert.True(continued);
        Assert.False(GooglePlayGamesManager.googlePlaySignIn);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        // Reporting a score while not signed in only writes the failure to the log.
        Assert.Contains("Play Games score 12 for board: not signed in", Game.Log(() => GooglePlayGamesManager.GooglePlayScoreSet(12, "board")));
        Assert.Equal(new[] { "UserStageClear50", "UserStageClear100" }, new[] { GooglePlayGamesAchievementId.UserStageClear50.ToString(), GooglePlayGamesAchievementId.UserStageClear100.ToString() });
        GooglePlayGamesManager.SignOut();
        Assert.False(GooglePlayGamesManager.googlePlaySignIn);
    }

    [Fact]
    public void TheThemeIsKeptAndBroadcastOnceAHandler()
    {
        int calls = 0;
        Theme got = Theme.White;
        Action<Theme> handler = t => { calls++; got = t; };
        Global.RegisterTheme(handler);
        // The same handler is registered twice, yet the assertions show it is called once for the
        // change.
        Global.RegisterTheme(handler);

        Global.Theme = Theme.Black;

        Assert.Equal(1, calls);
        Assert.Equal(Theme.Black, got);
        Assert.Equal(Theme.Black, Global.Theme);
        // The Black theme is stored as 2 under ThemeKey.
        Assert.Equal(2, PlayerPrefs.GetInt(Global.ThemeKey));
    }

    [Fact]
    public void TheGeneratedIdLivesInAFile()
    {
        string kept = Utility.GenerateId;
        string path = Utility.SaveStorageDirectory + "GenerateId.txt";
        try
        {
            // Without the file the getter returns null. Setting null then reads back as an empty
            // string, and setting a value writes it to the file.
            File.Delete(path);
            Assert.Null(Utility.GenerateId);
            Utility.GenerateId = null;
            Assert.Equal(string.Empty, Utility.GenerateId);
            Utility.GenerateId = "abc";
            Assert.Equal("abc", File.ReadAllText(path));
        }
        finally { Utility.GenerateId = kept; }
    }

    [Fact]
    public void TheDeviceIdFallsBackToTheMacAddressThenTheStoredOne()
    {
        string id = UserData.DeviceId, mac = UserData.MacAddress;
        try
        {
            // The device id comes from DeviceId first, then MacAddress, and is empty when both are
            // empty. Once a value is set on Utility, that value is returned.
            UserData.DeviceId = "device";
            UserData.MacAddress = "mac";
            Assert.Equal("device", Utility.DeviceId);
            UserData.DeviceId = null;
            Assert.Equal("mac", Utility.DeviceId);
            UserData.MacAddress = string.Empty;
            Assert.Equal(string.Empty, Utility.DeviceId);
            Utility.DeviceId = "stored";
            Assert.Equal("stored", Utility.DeviceId);
        }
        finally { UserData.DeviceId = id; UserData.MacAddress = mac; }
    }

    [Fact]
    public void AdjustAspectLetterboxesTheCamera()
    {
        var camera = new GameObject("Camera").AddComponent<Camera>();
        // 1080x2400 is taller, so a height of 0.8 gives 1920 rows, offset 0.1 from the bottom.
        // 1440x1920 is wider, so a width of 0.75 gives 1080 columns at x 0.125, shown as 0.13.
        // Both leave a 1080:1920 area, which the last call restores as the resolution.
        Screen.SetResolution(1080, 2400, true);
        AdjustAspect.Adjust(camera);
        Assert.Equal("(x:0.00, y:0.10, width:1.00, height:0.80)", camera.rect.ToString());
        Screen.SetResolution(1440, 1920, true);
        AdjustAspect.Adjust(camera.gameObject);
        Assert.Equal("(x:0.13, y:0.00, width:0.75, height:1.00)", camera.rect.ToString());
        Screen.SetResolution(1080, 1920, true);
        UnityEngine.Object.Destroy(camera.gameObject);
    }

    [Fact]
    public void TheTitlesHelpersFlickBlinkAndFilter()
    {
        // Loads scene 3 and swipes 600 pixels to the right twice, once within 3 frames and once
        // held for a second. Both swipes move the help page away from where it started.
        Game.Load(3);
        Host.RunFrames(2);
        var help = UnityEngine.Object.FindObjectOfType<HelpManager>();
        int page = Game.Field<int>(help, "nowImageNum");
        Input.Touch(new Vector3(100, 500, 0), true);
        Host.RunFrames(3);
        Input.Touch(new Vector3(700, 500, 0), false);
        Host.RunFrames(1);
        Assert.NotEqual(page, Game.Field<int>(help, "nowImageNum"));
        Input.Touch(new Vector3(100, 500, 0), true);
        Host.RunSeconds(1f);
        Input.Touch(new Vector3(700, 500, 0), false);
        Host.RunFrames(1);
        Assert.NotEqual(page, Game.Field<int>(help, "nowImageNum"));

        // The blink material's alpha is below 0.6 after a quarter second and higher half a second
        // later.
        var blink = Game.Field<Material>(UnityEngine.Object.FindObjectOfType<Tenmetu>(), "material");
        Host.RunSeconds(0.25f);
        float down = blink.GetColor("_Color").a;
        Host.RunSeconds(0.5f);
        Assert.True(down < 0.6f && blink.GetColor("_Color").a > down);

        GameObject root = Game.Field<GameObject>(Filter.Instance, "root");
        // On activates the filter's root object and Off deactivates it.
        Filter.On();
        Assert.True(root.activeSelf);
        Filter.Off();
        Assert.False(root.activeSelf);
    }

    [Fact]
    public void CoinsSpinAndSwitchButtonsToggle()
    {
        var game = Game.Stage(1);
        Game.Press("right 0.1");
        // The fourth tube holds exactly one coin, and its z rotation changes within 5 frames.
        Transform coin = game.tubeHead.GetChild(3).Cast<Transform>().Single(t => t.tag == "Coin");
        Quaternion start = coin.localRotation;
        Host.RunFrames(5);
        Assert.NotEqual(start.z, coin.localRotation.z);

        var button = new GameObject("Switch").AddComponent<SwitchButton>();
        bool? seen = null;
        int on = 0;
        button.SetOnClickEvent(s => seen = s);
        button.SetOnClickEventAsync((s, onAsync, offAsync) => { if (s) on++; });
        // OnClick is non-public, so it is called through reflection. Each call flips the state:
        // the first gives true and the second false. The async handler counts only the call that
        // turned it on.
        var click = typeof(SwitchButton).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        click.Invoke(button, null);
        Assert.True(seen);
        click.Invoke(button, null);
        Assert.False(seen);
        Assert.Equal(1, on);
    }
}
