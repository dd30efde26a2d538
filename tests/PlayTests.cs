/*
 * Drives the whole game from scripts of player commands (wait, look, swipe, tap, key) and checks
 * the printed output: sounds, analytics lines, saved files and the snapshot each look prints. Most
 * tests seed saved progress with LastLevel so play opens on a chosen level, and GameRun.Answer
 * supplies the swipes that clear a level. The tests read looks[i] as the snapshot of the i-th look
 * command, counting from zero.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

// Starting, rolling, clearing and moving on, as a player does through the host.
public class PlayTests
{
    /// <summary>
    /// Preferences key that the clear test later finds holding the cleared level in
    /// PlayerPrefs.json; PromotionTests reuse it to seed progress.
    /// </summary>
    public const string LastLevelKey = "30qLtwaJ";

    public static string LastLevel(int level)
    {
        // Builds a one-entry JSON preferences object; for example LastLevel(4) gives {"<key>":4}.
        // It is passed where other tests pass FreshStart, as the saved data a run starts from.
        return "{\"" + LastLevelKey + "\":" + level + "}";
    }

    [Fact]
    public void StartOpensWithSoundAndFadeThenBuildsTheFirstLevelAndUnlocks()
    {
        // wait 1 catches the opening panel, wait 7 lets the first level be built, and the single
        // swipe right moves the player one tile, x -1.5 to -0.5.
        string output = GameRun.Play(GameRun.FreshStart, "wait 1", "look", "wait 7", "look", "swipe right", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("AudioSource.PlayOneShot Opening", output);
        Assert.Contains("panel Begining", looks[0]);
        Assert.Contains("AudioSource.Play Music", output);
        Assert.Contains("arena SmallArena(Clone), 96 tiles shown", looks[1]);
        Assert.Contains("jelly Player (-1.5, 0.5, -0.5)", looks[1]);
        Assert.Contains("checkpoint Player (0.5, 0, 0.5)", looks[1]);
        Assert.Contains("panel MenuUI: [ButtonOut] [ButtonMenu] [ButtonRetry: Retry] [ButtonResume: x100] [ButtonAnswer]", looks[1]);
        Assert.DoesNotContain("Begining", looks[1]);
        Assert.Contains("jelly Player (-0.5, 0.5, -0.5)", looks[2]);
    }

    [Fact]
    public void ARollMovesEveryJellyThatCanMoveAndRecordsNothingWhenNoneCan()
    {
        // Level 5 opens with the player and a White jelly. Four swipes right move the player four
        // tiles (-0.5 to 3.5) but White only three (2.5 to 5.5), so one swipe moved just one of
        // them. Three swipes up bring both to z 3.5, and the fourth up moves neither.
        string output = GameRun.Play(LastLevel(4), "wait 8", "look", "swipe right", "swipe right", "swipe right", "swipe right", "look",
            "swipe up", "swipe up", "swipe up", "look", "swipe up", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("jelly Player (-0.5, 0.5, 1.5)", looks[0]);
        Assert.Contains("jelly White (2.5, 0.5, 0.5)", looks[0]);
        Assert.Contains("jelly Player (3.5, 0.5, 1.5)", looks[1]);
        Assert.Contains("jelly White (5.5, 0.5, 0.5)", looks[1]);
        Assert.Contains("jelly Player (3.5, 0.5, 3.5)", looks[2]);
        Assert.Contains("jelly White (5.5, 0.5, 3.5)", looks[2]);
        // The third swipe up still plays the move sound because White moves on it, whatever the
        // player does.
        Assert.Contains("> swipe up\nAudioSource.PlayClipAtPoint JellyMove\n> look", output);
        // The fourth swipe up moves no jelly, so nothing is printed between the swipe and the
        // look.
        Assert.Contains("> swipe up\n> look", output);
    }

    [Fact]
    public void AClearSavesReportsAndCongratulatesWithACrownOnlyForFewSteps()
    {
        string folder = GameRun.NewFolder();
        // A null second argument keeps whatever data the folder already holds. The first clear
        // takes five swipes and earns only a half star. Retry then clears in three swipes, which
        // earns the crown.
        string output = GameRun.PlayIn(folder, null, "wait 8", "swipe right", "swipe left", "swipe right", "swipe right", "swipe up", "wait 2", "look",
            "tap ButtonRetry", "wait 5", "swipe right", "swipe right", "swipe up", "wait 2", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("AudioSource.PlayOneShot Victory", output);
        // The regex accepts any leaderboard id ending in _rank.
        Assert.Matches("HEGameKit.ReportScore 1 \\w+_rank\n", output);
        Assert.Contains("HEGameKit.ReportAchievement ANDROID_ACHIEVEMENT_ID_01 20 True", output);
        Assert.Contains("level level_clear {\"levelName\":\"GameLevel_1\",\"clearRetry\":\"1\"", output);
        Assert.Contains("panel CongratulationUI (CongradulationIn): \"Level Clear\" \"half star\" \"no star\" \"no star\" \"no star\" \"no star\" \"Level 1        Difficulty\" [ButtonRetry] [ButtonNext]", looks[0]);
        Assert.Contains("level level_crown_retry {\"levelName\":\"GameLevel_1\",\"clearRetry\":\"2\"}", output);
        Assert.Contains("panel CongratulationUI (CongradulationIn): \"Perfect\" \"crown\" \"half star\"", looks[1]);
        // The clear is written to the folder's PlayerPrefs.json under LastLevelKey.
        Assert.Contains("\"" + LastLevelKey + "\":1", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
    }

    [Fact]
    public void NextLoadsTheFollowingLevelWithAnAdAndLevel18AsksForAShareFirst()
    {
        // Clearing level 18 shows the share panel before the congratulation. Cancel reveals the
        // congratulation, and Next shows an interstitial ad and enters level 19.
        string output = GameRun.Play(LastLevel(17), GameRun.Join("wait 8", GameRun.Answer(18), "wait 2", "look",
            "tap ButtonCancel", "wait 1", "look", "tap ButtonNext", "wait 5", "look"));
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("panel GameFinishedShareUI: \"Great progress! / Share it with your friends.\" [ButtonShare] [ButtonCancel]", looks[0]);
        Assert.Contains("panel CongratulationUI", looks[1]);
        Assert.Contains("InterstitialAd.Show", output);
        Assert.Contains("level level_enter {\"levelName\":\"GameLevel_19\"}", output);
        Assert.DoesNotContain("CongratulationUI", looks[2]);
    }

    [Fact]
    public void RetryFromTheMenuOrBackOnTheCongratulationBuildsTheLevelAgain()
    {
        string[] answer = GameRun.Answer(2);
        // answer[0] is the answer's first swipe, so Retry rebuilds level 2 after one move. The
        // full answer then clears it as retry 2, and escape on the congratulation rebuilds it once
        // more.
        string output = GameRun.Play(LastLevel(1), GameRun.Join("wait 8", answer[0], "tap ButtonRetry", "wait 5", "look",
            answer, "wait 2", "key escape", "wait 5", "look"));
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("jelly Player (5.5, 0.5, 1.5)", looks[0]);
        Assert.Contains("panel LevelUI: \"half star\"", looks[0]);
        Assert.Contains("level level_clear {\"levelName\":\"GameLevel_2\",\"clearRetry\":\"2\"", output);
        Assert.Contains("jelly Player (5.5, 0.5, 1.5)", looks[1]);
        Assert.DoesNotContain("CongratulationUI", looks[1]);
        // Splitting on the marker yields one more piece than it has occurrences. The three
        // occurrences are the opening build, the Retry and the escape.
        Assert.Equal(3, output.Split("level_apply {\"levelName\":\"GameLevel_2\"}").Length - 1);
    }

    [Fact]
    public void ProgressCrownsAndSkipsAreThereOnTheNextRun()
    {
        string folder = GameRun.NewFolder();
        // The first run clears level 1. The second run uses the same folder, so it must load
        // progress, the crown and the x1 label from that folder's saved data.
        GameRun.PlayIn(folder, null, GameRun.Join("wait 8", GameRun.Answer(1), "wait 2"));
        string output = GameRun.PlayIn(folder, null, "wait 8", "tap ButtonMenu", "wait 1", "look");
        Assert.Contains("level level_apply {\"levelName\":\"GameLevel_2\"}", output);
        Assert.Contains("[Button: 1 crown]", output);
        Assert.Contains("\"x1\"", output);
    }

    [Fact]
    public void AnalyticsEventsArePrintedWithTheirPayloads()
    {
        // Each analytics event is printed with its category and JSON payload, so the tests can
        // match a prefix of the payload.
        string output = GameRun.Play(GameRun.FreshStart, GameRun.Join("wait 8", GameRun.Answer(1), "wait 2", "tap ButtonNext", "wait 1"));
        Assert.Contains("HEGspKit.DC5 2", output);
        Assert.Contains("HEGspKit.DC101 level level_apply {\"levelName\":\"GameLevel_1\"}", output);
        Assert.Contains("HEGspKit.DC101 level level_enter {\"levelName\":\"GameLevel_1\"}", output);
        Assert.Contains("HEGspKit.DC101 level level_clear {\"levelName\":\"GameLevel_1\",\"clearRetry\":\"1\",\"clearTime\":", output);
        Assert.Contains("HEGspKit.DC101 ads display_banner_ads ", output);
    }

    [Fact]
    public void TheClearedLevelsMovesAreRecordedWithoutTheUndoneOne()
    {
        string folder = GameRun.NewFolder(LastLevel(1));
        string[] answer = GameRun.Answer(2);
        // The swipe down after the first move is undone with ButtonResume, so the recorded file
        // must hold only the answer's moves, each as a letter, ending with #.
        GameRun.PlayIn(folder, null, GameRun.Join("wait 8", answer[0], "swipe down", "tap ButtonResume", answer[1..], "wait 2"));
        Assert.Equal("U;L;L;D;D;#", File.ReadAllText(Path.Combine(folder, "test.csv")).Trim());
    }

    [Fact]
    public void EveryLevelIsClearedByItsAnswerLine()
    {
        List<string> script = new List<string> { "wait 8" };
        for (int level = 1; level <= 120; level++)
        {
            script.AddRange(GameRun.Answer(level));
            script.Add("wait 2");
            // Clearing these three levels raises the share panel, which must be cancelled before
            // Next is reachable.
            if (level == 18 || level == 50 || level == 62)
            {
                script.Add("tap ButtonCancel");
            }
            // Level 120 is the last one, so it gets no Next.
            if (level < 120)
            {
                script.Add("tap ButtonNext");
            }
            script.Add("wait 4");
        }
        string output = GameRun.Play(GameRun.FreshStart, script.ToArray());
        for (int level = 1; level <= 120; level++)
        {
            Assert.Contains("level_clear {\"levelName\":\"GameLevel_" + level + "\"", output);
        }
    }
}
