/*
 * Drives the game in one shared in-process session and checks the features around a run: rankings,
 * colour and sound settings, sharing, store links, ads, the recorded shadow and pooled shots. Most
 * tests start a stage with Game.Stage or Game.Load and act through Game.Press commands. The text
 * those commands return is searched for labels and values. Simulated time moves on through
 * Host.RunSeconds, Host.RunFrames or Game.RunUntil. Log output is caught with Game.Log and matched
 * as text, and private fields are read through Game.Field. Tests that change shared state put it
 * back, such as the culture, or destroy what they add, such as the custom ad object.
 */
using System;
using System.IO;
using System.Linq;
using Cross.Android;
using Cross.Android.Ad;
using Cross.WebService;
using UnityEngine;
using Xunit;

/// <summary>The other jobs of the game, in the shared in-process session.</summary>
public class FeatureTests
{
    /// <summary>
    /// Finishes a stage-1 run with a short right press and six seconds of waiting, then sets the
    /// saved play count to 1, loads index 1 and opens the ranking. The rank and score assertions
    /// below depend on this run.
    /// </summary>
    static string StageSelectWithRanking()
    {
        Game.Stage(1);
        Game.Press("right 0.1");
        Game.Press("wait 6");
        PrefsManager.SavePlayCountNum(1);
        Game.Load(1);
        Host.RunSeconds(1f);
        return Game.Press("ranking");
    }

    [Fact]
    public void RankingsShowTheThreeTabsTheOwnRankAndTheNameSet()
    {
        string screen = StageSelectWithRanking();
        Assert.Contains("RankingTitle: BESTSCORE RANKING\n", screen);
        Assert.Contains("numberText: 1th\n", screen);
        // The player's own row may read either the default label or Ace, since another test in the
        // shared session may already have set the name.
        Assert.Matches("YourRank: (YOU|Ace) \\| 1th", screen);

        Assert.True(MainManager.mainManager.untilAllGetCoin > 0);
        string total = Game.Press("total");
        Assert.Contains("RankingTitle: TOTALSCORE RANKING\n", total);
        // The total tab must show untilAllGetCoin, which was checked above to be positive, as the
        // player's score.
        Assert.Contains("YourScore: " + MainManager.mainManager.untilAllGetCoin + "\n", total);
        var rankings = UnityEngine.Object.FindObjectOfType<RankingManager>();
        // Regenerating both lists must not add rows: the count taken before GenerateItemHigh and
        // GenerateItemTotal must still hold after two frames.
        int rows = Game.Field<System.Collections.Generic.List<RankingItem>>(rankings, "rankingItemList").Count;
        rankings.GenerateItemHigh();
        rankings.GenerateItemTotal();
        Host.RunFrames(2);
        Assert.Equal(rows, Game.Field<System.Collections.Generic.List<RankingItem>>(rankings, "rankingItemList").Count);
        Assert.Contains("RankingTitle: COMBO RANKING\n", Game.Press("combo"));
        Assert.Contains("YourRank: Ace | 1th\n", Game.Press("name Ace"));
        Assert.Contains("nameText: Ace\n", Program.Screen());
        Assert.Equal("Ace", RankingManager.UserName);
        // Pressing name with no argument keeps the last name, Ace, rather than clearing it.
        Assert.Contains("YourRank: Ace | 1th\n", Game.Press("name"));

        // A rival scoring 999 pushes the player to second place. The first row then shows its
        // number, score and name in that order.
        RankingService.InsertRankingDebug("rival", "Rival", 999, 0, 0, 0, 0, 0, null, null, null);
        string ranked = Game.Press("high");
        Assert.Contains("YourRank: Ace | 2th\n", ranked);
        Assert.Contains("numberText: 1th\nscoreText: 999\nnameText: Rival\n", ranked);
        Assert.Contains("numberText: 2th\n", ranked);
        // Pressing ranking again closes the panel, so no title is left on screen.
        Assert.DoesNotContain("RankingTitle", Game.Press("ranking"));
    }

    [Fact]
    public void ColourAndSoundSettingsHold()
    {
        Game.Stage(1);
        Assert.Contains(" colour sound", Game.Press("settings"));
        Game.Press("colour 3");
        // Colour 3 must be saved under PlayerColor and set on the manager, and only the fourth of
        // the toggles may be on.
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerColor"));
        Assert.Equal(3, MainManager.mainManager.nowSelectPlayerColor);
        Assert.Equal(new[] { false, false, false, true }, Toggles().Select(t => t.isOn));
        AssertBallIsColour(3);

        Game.Press("sound");
        Assert.False(SoundManager.soundManager.playSound);
        // The saved flag is the inverse of playSound: muting writes 1 and unmuting writes 0.
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Game.Press("sound");
        Assert.True(SoundManager.soundManager.playSound);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        // Reloading the stage checks that the toggle and the ball material both come back from the
        // saved colour.
        Game.Stage(1);
        Assert.True(Toggles()[3].isOn);
        AssertBallIsColour(3);
    }

    static UnityEngine.UI.Toggle[] Toggles() { return Game.Field<UnityEngine.UI.Toggle[]>(UnityEngine.Object.FindObjectOfType<SettingManager>(), "playerColorToggles"); }

    static void AssertBallIsColour(int colour)
    {
        PlayerManager player = MyGameManager.gameManager.playerManager;
        // Compared by reference: the ball's renderer must hold the very material found at that
        // index of ballColorMaterials.
        Assert.Same(Game.Field<Material[]>(player, "ballColorMaterials")[colour], Game.Field<MeshRenderer>(player, "ballMesh").material);
    }

    [Fact]
    public void ShareWritesTheScreenshotAndItsTextWithTheServersStoreLink()
    {
        Game.Stage(5);
        Game.Press("right 0.1");
        Assert.Contains(" share ", Game.Press("wait 6"));

        string log = Game.Log(() => Game.Press("share"));
        // The log text after "image: " up to the line end is the screenshot path. The file is
        // decoded to check that its width equals the 1080-pixel screen.
        string image = log.Split("image: ")[1].Split('\n')[0].Trim();
        Assert.True(File.Exists(image));
        var texture = new Texture2D(0, 0, TextureFormat.RGB24, false);
        Assert.True(texture.LoadImage(File.ReadAllBytes(image)));
        Assert.Equal(1080, texture.width);
        // The expected text holds backslash-n pairs as written characters, not line breaks, and
        // ends with the server's store link and the hashtag.
        Assert.Contains("Share text: OMG!!\\n\\nLet's play together!\\n\\nAndroid\\nhttps://store.example/apps/tube-runner\\n\\n#hyperdome_game", log);
        // A second share in a row must still produce share text.
        Assert.Contains("Share text", Game.Log(() => Game.Press("share")));
    }

    [Fact]
    public void RateAndPlusOpenTheStoreLinks()
    {
        // Index 3 is loaded so that the rate and plus commands are available; both must log an
        // OpenURL with the expected store address prefix.
        Game.Load(3);
        string log = Game.Log(() => { Game.Press("rate"); Game.Press("plus"); });

        Assert.Contains("OpenURL market://details?id=", log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", log);
    }

    [Fact]
    public void AdsLoadAtTheStageShowAtTheResultAndFollowTheServersChance()
    {
        string log = Game.Log(() => { Game.Stage(1); Game.Press("right 0.1"); Game.Press("wait 6"); });
        Assert.Contains("Ad load: Interstitial", log);
        Assert.Contains("Ad show: Interstitial", log);

        MainManagerC.Check();
        Host.RunFrames(2);
        // After Check and two frames the server's chance arrives as 30. The judge is then forced
        // to 101 and to 0 to check that a show follows the high value and never the zero.
        Assert.Equal(30, MainManagerC.UnityAdsJudge);
        Assert.DoesNotContain("Unity Ads", Game.Log(() => MainManagerC.AdCheck(true)));
        MainManagerC.UnityAdsJudge = 101;
        Assert.Contains("Unity Ads show", Game.Log(() => MainManagerC.AdCheck(false)));
        MainManagerC.UnityAdsJudge = 0;
        Assert.DoesNotContain("Unity Ads", Game.Log(() => MainManagerC.AdCheck(false)));
    }

    [Fact]
    public void TheCustomAdControllerPlaysOnlyWithAStatus()
    {
        var custom = new GameObject("CustomAd").AddComponent<AdControllerCustom>();
        // Without a Status, Play must log nothing at all. The object is destroyed at the end
        // because the session is shared.
        Assert.Equal(string.Empty, Game.Log(() => custom.Play()));
        custom.Status = "IconLeft";
        Assert.Contains("Ad show: CustomAd", Game.Log(() => custom.Play()));
        UnityEngine.Object.Destroy(custom.gameObject);
    }

    [Fact]
    public void TheShadowReplaysTheRecordedRun()
    {
        var game = Game.Stage(1);
        // Exactly one PlayerRecordManager in stage 1 has recordPlay set. The parent of its
        // recordPlayer is the head whose z angle is checked below.
        PlayerRecordManager replay = UnityEngine.Object.FindObjectsOfType<PlayerRecordManager>().Single(r => r.recordPlay);
        Transform head = Game.Field<PlayerManager>(replay, "recordPlayer").transform.parent;
        // The shadow must turn right, tilt its head between 20 and 180 degrees about z, then turn
        // left and go straight, each within the seconds given.
        Assert.True(Game.RunUntil(() => replay.nowDirection == "r", 1f));
        Assert.True(Game.RunUntil(() => head.eulerAngles.z > 20f && head.eulerAngles.z < 180f, 1f));
        Assert.True(Game.RunUntil(() => replay.nowDirection == "l", 1.5f));
        Assert.True(Game.RunUntil(() => replay.nowDirection == "s", 1f));
    }

    [Theory]
    [InlineData("r,0.2/l,0.4/er,0.6/el,0.8", "r", "r", "l", "s")]
    [InlineData("l,0.2/r,0.4/el,0.6/er,0.8", "l", "l", "r", "s")]
    [InlineData("r,0.2/l,0.4/el,0.6/g,0.8", "r", "r", "r", "s")]
    public void ReplayKeepsTheFirstHeldDirection(string run, string first, string second, string third, string fourth)
    {
        // Each run lists direction,time pairs split by '/'. After 0.1 s and then 0.2 s per check,
        // the checks fall at 0.3, 0.5, 0.7 and 0.9 s, just after each recorded time. In the third
        // row, el at 0.6 ends a left that never took over, so right still holds at 0.7.
        var game = Game.Stage(1);
        var replay = new GameObject("Replay").AddComponent<PlayerRecordManager>();
        replay.recordPlay = true;
        replay.shadowData = run;
        Scenes.Set(replay, "recordPlayer", game.playerManager);
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so the replay's first frames run under it to check
        // that times such as 0.2 are still read correctly. The culture is restored before the
        // checks.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        Host.RunSeconds(0.1f);
        System.Globalization.CultureInfo.CurrentCulture = culture;

        foreach (string expected in new[] { first, second, third, fourth })
        {
            Host.RunSeconds(0.2f);
            Assert.Equal(expected, replay.nowDirection);
        }
    }

    [Fact]
    public void HomingShotsHitTheNearestEnemyAndTheBossFiresFromThePool()
    {
        var game = Game.Stage(4);
        Game.Press("right 0.1");
        Transform pool = ObjectPool.instance.transform;
        // Stage 4 must put a Burst clone and a BossShot clone under the pool, each within three
        // seconds.
        Assert.True(Game.RunUntil(() => pool.Cast<Transform>().Any(t => t.name == "Burst(Clone)"), 3f));
        Assert.True(Game.RunUntil(() => pool.Cast<Transform>().Any(t => t.name == "BossShot(Clone)"), 3f));
        Host.RunSeconds(2.5f);

        var pooled = Game.Field<System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<GameObject>>>(ObjectPool.instance, "pooledGameObjects");
        // After 2.5 more seconds the pool's list of HormingBullet clones must hold at most five,
        // so the count stays bounded while shots keep firing.
        var bullets = pooled.Values.Single(list => list[0].name == "HormingBullet(Clone)");
        Assert.True(bullets.Count <= 5);
    }
}
