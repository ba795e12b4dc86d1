/*
 * Tests here share the single in-process launch held by Game. Each opens a stage with Game.Stage,
 * drives it with Game.Press and Host frames, and then reads game objects, MainManager state and
 * the histories recorded by the in-process server. Because state carries over between tests, the
 * best score or unlocked stages can come from earlier tests, and a test that changes the shared
 * stage number sets it back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Playing a stage and its result, in the shared in-process session.</summary>
public class PlayTests
{
    /// <summary>
    /// Counts as a game over when the result layout is shown and its result type image holds the
    /// third sprite in resultTypeSprite.
    /// </summary>
    static bool Failed(MyGameManager game)
    {
        ResultLayout result = game.layoutManager.resultLayout;
        return result.gameObject.activeSelf && result.resultTypeImage.sprite == result.resultTypeSprite[2];
    }

    static float Z(MyGameManager game) { return game.playerManager.transform.position.z; }

    [Fact]
    public void SteeringCollectsTheCoinsAndReachesTheGoal()
    {
        var game = Game.Stage(1);
        Game.Press("right 0.1");
        string screen = Game.Press("wait 6");

        Assert.Contains("Score: 7\nBest: BEST : 7\nGrade: S\n", screen);
        Assert.Contains(" next retry back rate plus settings", screen);
        // A clean run records exactly these three actions, in this order.
        Assert.Equal(new[] { "r", "er", "g" }, MainManager.mainManager.backRecords.Select(r => r.actionType));
        Assert.True(MainManager.mainManager.stageClearFlag[0]);
    }

    [Fact]
    public void HittingAWallEndsInAGameOver()
    {
        var game = Game.Stage(1);
        Game.Press("right 0.4");
        string screen = Game.Press("wait 6");

        Assert.Contains("Score: 0\n", screen);
        Assert.True(Failed(game));
    }

    [Fact]
    public void InvincibilityPassesTheWallsAndTitleReturnsToTheTitle()
    {
        Game.Stage(1);
        Assert.Contains("Invincible: 無敵ON", Game.Press("invincible"));
        Game.Press("right 0.4");
        Assert.Contains(" next ", Game.Press("wait 6"));
        Game.Press("invincible");

        Assert.StartsWith("--- Game ---\nTitle: TUBE RUNNER", Game.Press("title"));
    }

    [Fact]
    public void FallingOffEndsInAGameOver()
    {
        var game = Game.Stage(3);
        Game.Press("left 0.1");
        Game.Press("wait 5");

        Assert.True(Failed(game));
        // Falling off is confirmed by the player ending more than 7 units away from its parent's
        // position.
        Assert.True(Vector3.Distance(game.playerManager.transform.position, game.playerManager.transform.parent.position) > 7);
    }

    [Fact]
    public void BoostDecelerationNarrowAndMistChangeTheRun()
    {
        var game = Game.Stage(2);
        Game.Press("right 0.1");
        Rigidbody head = game.playerManager.headRigidbody;

        // Each wait continues from where the previous one stopped, so the order of these checks
        // matters. Speed first goes above 35, then drops below 25 past z 62. After that aheadValue
        // reaches 80 and finally the upper mist becomes fully opaque.
        Assert.True(Game.RunUntil(() => head.velocity.z > 35f, 1.5f));
        Assert.True(Game.RunUntil(() => Z(game) > 62f && head.velocity.z < 25f, 2f));
        Assert.True(Game.RunUntil(() => game.stageManager.aheadValue == 80f, 2f));
        Assert.True(Game.RunUntil(() => game.layoutManager.upperMistImage.color.a == 1f, 1f));
        Assert.Contains("Grade: S", Game.Press("wait 6"));
    }

    [Fact]
    public void TubesFollowTheLayoutsRepeatCountsWithOneGoal()
    {
        var game = Game.Stage(1);
        Game.Press("right 0.1");
        // The fourth tube in stage 1 holds a wall, a coin and a wall, in that order.
        Assert.Equal(new[] { "Wall", "Coin", "Wall" }, game.tubeHead.GetChild(3).Cast<Transform>().Select(t => t.tag));
        Game.Press("wait 6");

        string[] names = game.tubeHead.Cast<Transform>().Select(t => t.name).ToArray();
        // The first 13 tubes are named after the stage layout, and the thirteenth carries the
        // Goal. All later tubes share one filler name.
        Assert.Equal(new[] { "000000000000", "000000000000", "000000000000", "000020802000", "000020802000", "000000800000",
            "000000800000", "000000800000", "000020802000", "000020802000", "000000000000", "000000000000", "00000000000g" }, names.Take(13));
        Assert.All(names.Skip(13), n => Assert.Equal("00000000000", n));
        Assert.Equal("Goal", game.tubeHead.GetChild(12).GetChild(0).tag);
    }

    [Fact]
    public void AStageNumberOutOfRangeFallsBackToStageOne()
    {
        // Stage 26 stores nowStageNum 25. The stage manager still plays stage 1, which the
        // assertions show through its 0 and its stage 1 tube layout.
        var game = Game.Stage(26);
        Game.Press("right 0.1");
        Game.RunUntil(() => Z(game) > 40f, 3f);

        Assert.Equal(0, game.stageManager.nowStageNum);
        Assert.Equal("000020802000", game.tubeHead.GetChild(3).name);
        // Resets the shared stage number so that later tests in the session start from stage 1.
        MainManager.mainManager.nowStageNum = 0;
    }

    [Fact]
    public void ResultKeepsTheBestUnlocksTheNextStageAndSendsRetryAndBack()
    {
        Game.Stage(1);
        Game.Press("right 0.1");
        Game.Press("wait 6");
        Game.Stage(1);
        Game.Press("right 0.4");
        string fail = Game.Press("wait 6");
        // The failed run keeps the earlier best of 7 and grades D, and neither this result nor the
        // clear below offers a share button.
        Assert.Contains("Score: 0\nBest: BEST : 7\nGrade: D\n", fail);
        Assert.DoesNotContain(" share ", fail);

        // Only histories sent after this count are checked, which leaves out the two plays above.
        int before = Game.Server.Histories.Count;
        Game.Press("retry");
        Assert.Contains("StageText: STAGE 1", Game.Press("right 0.1"));
        string clear = Game.Press("wait 6");
        Assert.Contains("Score: 7\nBest: BEST : 7\nGrade: S\n", clear);
        Assert.DoesNotContain(" share ", clear);
        Assert.Contains("StageText: STAGE 2", Game.Press("next"));
        Game.Stage(1);
        Game.Press("right 0.1");
        Game.Press("wait 6");
        Assert.Contains("--- StageSelect ---", Game.Press("back"));

        // Keeps the type 3 common histories from the retry onward, in the order they were sent.
        var sent = Game.Server.Histories.Skip(before).Where(h => h["path"] == "history/insertCommonHistory" && h["type"] == "3").ToList();
        Assert.Equal(new[] { "1", "0" }, sent.Select(h => h["int02"]));
        Assert.Equal(new[] { "1", "0" }, sent.Select(h => h["int03"]));
        Assert.True(MainManager.mainManager.stageClearFlag[0]);
        // At least 3 because earlier tests in the shared session may also have played stage 1.
        Assert.True(PrefsManager.LoadPlayCountNum(1) >= 3);
    }

    [Fact]
    public void LockedStagesDoNotStart()
    {
        // Marks stage 1 as already played, so tapping it starts the stage directly instead of
        // opening help.
        PrefsManager.SavePlayCountNum(1);
        Game.Load(1);
        Host.RunSeconds(1f);

        // Stage 20 is locked, so the tap leaves the stage select on screen.
        Assert.Contains("--- StageSelect ---", Game.Press("stage 20"));
        Assert.Contains("--- Stage ---\nStageText: STAGE 1\n", Game.Press("stage 1"));
    }

    [Theory]
    [InlineData(1, 5, "D")]
    [InlineData(2, 5, "C")]
    [InlineData(3, 5, "B")]
    [InlineData(4, 5, "A")]
    [InlineData(5, 5, "S")]
    [InlineData(6, 5, "")]
    public void ClearRateGradesByPercent(int coins, int max, string grade)
    {
        // Five coins give 1/5 = 20 % for D, then C, B and A, up to 5/5 for S. Six of five goes
        // past 100 % and returns an empty grade.
        Assert.Equal(grade, MainManager.mainManager.ClearRateReturn(coins, max));
    }
}
