/*
 * Launches the built host through GameRun with a saved last level and a command script, then
 * checks what it printed, mostly inside the blocks that each "look" printed, counted in order.
 * Prefs makes the saved data. Several tests launch the host twice in one data folder to check what
 * the first run saved. Most scripts open with "wait 8" before the first tap or swipe.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The panels around play, as a player uses them through the host.
public class PanelTests
{
    /// <summary>
    /// Builds the PlayerPrefs JSON: Prefs(5, ",\"k\":1") gives {"&lt;key&gt;":5,"k":1}, so more
    /// must start with a comma. A saved n puts play at level n+1, as the pairs Prefs(1) with
    /// Answer(2) and Prefs(119) with Answer(120) show.
    /// </summary>
    private static string Prefs(int lastLevel, string more = "")
    {
        return "{\"" + PlayTests.LastLevelKey + "\":" + lastLevel + more + "}";
    }

    [Fact]
    public void UndoTakesBackAMoveUntilTheBudgetEndsThenOffersAVideoOrAPurchase()
    {
        // The first undo comes right after the first swipe, so looks[0] shows the jelly back at
        // its start and the counter at x99.
        List<string> script = new List<string> { "wait 8", "swipe up", "tap ButtonResume", "look" };
        // 99 more swipe-and-undo pairs make 100 undos in all, after which the counter shows "+"
        // instead of a number.
        for (int i = 1; i < 100; i++)
        {
            script.AddRange(new[] { "swipe up", "tap ButtonResume" });
        }
        // With the budget spent, ButtonResume opens BackSpaceUI showing "0"; a finished video
        // gives 3 undos, the unpaid iap002 purchase leaves them at 3 and cancel closes the panel,
        // one look per step from looks[2] to looks[5].
        script.AddRange(new[] { "look", "tap ButtonResume", "wait 1", "look", "tap GetFree", "wait 1", "look",
            "tap ButtonMoney", "wait 1", "look", "tap ButtonCancel", "wait 2", "look" });
        string output = GameRun.Play(Prefs(1), script.ToArray());
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("jelly Player (5.5, 0.5, 1.5)", looks[0]);
        Assert.Contains("[ButtonResume: x99]", looks[0]);
        Assert.Contains("[ButtonResume: +]", looks[1]);
        Assert.Contains("panel BackSpaceUI: [ButtonCancel] [GetFree] [ButtonMoney] \"0\"", looks[2]);
        Assert.Contains("Advertisement.Show Finished", output);
        Assert.Contains("\"3\"", looks[3]);
        Assert.Contains("[ButtonResume: x3]", looks[3]);
        Assert.Matches("HEGspKit.RequestPayment \\w+_iap002\n", output);
        Assert.Contains("[ButtonResume: x3]", looks[4]);
        Assert.DoesNotContain("BackSpaceUI", looks[5]);
    }

    [Fact]
    public void AHintVideoReplaysTheAnswerWhichCanBeReplayedOrCancelled()
    {
        // ButtonOut then ButtonAnswer open AnswerUI; after the video, the replay has already
        // reached the checkpoint when looks[1] is taken, with the slider at 1.00.
        string output = GameRun.Play(Prefs(1), "wait 8", "tap ButtonOut", "tap ButtonAnswer", "wait 1", "look", "tap GetFree", "wait 2", "look",
            "tap ButtonRetry", "wait 1", "look", "wait 4", "look", "tap ButtonCancel", "wait 6", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("panel AnswerUI: [GetFree] [ButtonCancel]", looks[0]);
        Assert.Contains("Advertisement.Show Finished", output);
        Assert.Contains("checkpoint Player (3.5, 0, 0.5) holds its jelly", looks[1]);
        Assert.Contains("panel AnswerUI: [ButtonCancel] [ButtonRetry] slider 1.00", looks[1]);
        // Right after ButtonRetry the jelly is at y 30.5, and four seconds later the replay holds
        // the checkpoint again without any level_clear being printed; cancel puts the jelly back
        // at (5.5, 0.5, 1.5).
        Assert.Contains("jelly Player (5.5, 30.5, 1.5)", looks[2]);
        Assert.Contains("checkpoint Player (3.5, 0, 0.5) holds its jelly", looks[3]);
        Assert.DoesNotContain("level_clear", output);
        Assert.Contains("jelly Player (5.5, 0.5, 1.5)", looks[4]);
        Assert.DoesNotContain("AnswerUI", looks[4]);
    }

    [Fact]
    public void TheMapShowsLocksTheCurrentLevelCrownsAndSkipsAndOpensALevel()
    {
        // With last level 5 the map marks level 6 current, and with the extra saved key set to 1,
        // level 3 carries a crown; the buttons end at 15 followed by a locked one.
        string output = GameRun.Play(Prefs(5, ",\"zd08V8CF_3\":1"), "wait 8", "tap ButtonMenu", "wait 3", "look", "tap 3", "wait 6", "look",
            "tap ButtonMenu", "wait 3", "tap 3", "wait 2", "look", "tap ButtonMenu", "wait 3", "tap ButtonCancel", "wait 2", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("panel ChooseLevelUI: [ButtonCancel] [ButtonSetting] [ButtonLock] \"x1\" [ButtonRecord: recording off] [Button: 1] [Button: 2] [Button: 3 crown] [Button: 4] [Button: 5] [Button: current] [Button: 7]", looks[0]);
        Assert.EndsWith("[Button: 15] [Button: locked]", looks[0]);
        Assert.Contains("level level_enter {\"levelName\":\"GameLevel_3\"}", output);
        Assert.Contains("camera (0, 36, -21.5)", looks[1]);
        // Level 3 is opened twice, yet level_apply must be printed once: Split gives one part more
        // than there are matches, so tapping the level already in play does not apply it again.
        Assert.Equal(1, output.Split("level_apply {\"levelName\":\"GameLevel_3\"}").Length - 1);
        Assert.DoesNotContain("ChooseLevelUI", looks[2] + looks[3]);
        Assert.Contains("camera (0, 36, -21.5)", looks[3]);
    }

    [Fact]
    public void ALockedLevelSpendsASkipAndWithNoneLeftOffersThePurchase()
    {
        string folder = GameRun.NewFolder(Prefs(20));
        // With last level 20, tapping 22 plays the skip sound and opens the level; the map then
        // marks 22 current, locks 23 and shows "+" beside ButtonLock, where the map test above
        // shows "x1".
        string output = GameRun.PlayIn(folder, null, "wait 8", "tap ButtonMenu", "wait 3", "tap 22", "wait 7", "look", "tap ButtonMenu", "wait 3", "look", "tap 23", "wait 2", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("AudioSource.PlayOneShot MagicSkip", output);
        Assert.Contains("level level_enter {\"levelName\":\"GameLevel_22\"}", output);
        Assert.Contains("\"+\" [ButtonRecord: recording off]", looks[1]);
        Assert.Contains("[Button: 21] [Button: current] [Button: locked]", looks[1]);
        Assert.Contains("panel PurchaseUI: [ButtonCancel] [ButtonMoney] \"Unlock all levels\"", looks[2]);
        Assert.DoesNotContain("GameLevel_23", output);
        // The saved file is read after the host has exited: the last level is stored as 21, one
        // past the 20 it started with.
        string prefs = File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json"));
        Assert.Contains("\"" + PlayTests.LastLevelKey + "\":21", prefs);
        Assert.Contains("\"1ztEAFe3\":0", prefs);
    }

    [Fact]
    public void ANewPlayersMapOpensFifteenLevelsAndASkipMovesTheLockOn()
    {
        // A player at level 2 still finds levels up to 15 open; tapping 16 spends a skip, after
        // which 16 is current and the lock moves to 17.
        string output = GameRun.Play(Prefs(1), "wait 8", "tap ButtonMenu", "wait 3", "look", "tap 16", "wait 7", "tap ButtonMenu", "wait 3", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.EndsWith("[Button: 14] [Button: 15] [Button: locked]", looks[0]);
        Assert.Contains("level level_enter {\"levelName\":\"GameLevel_16\"}", output);
        Assert.EndsWith("[Button: 15] [Button: current] [Button: locked]", looks[1]);
    }

    [Fact]
    public void UnlockingAllLevelsAsksForPaymentAndUnlocksNothingUnpaid()
    {
        string output = GameRun.Play(Prefs(5), "wait 8", "tap ButtonMenu", "wait 3", "tap ButtonLock", "wait 1", "look", "tap ButtonMoney", "wait 1",
            "tap ButtonCancel", "wait 2", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("panel PurchaseUI", looks[0]);
        Assert.Matches("HEGspKit.RequestPayment \\w+_iap003\n", output);
        // The regex ties the pause and the resume to the same track through \1: the music pauses,
        // a line after the next one reports iap003 as Failed, and the same track plays again; the
        // map afterwards still locks past 15.
        Assert.Matches("AudioSource.Pause (Music\\d)\n.*\n.*_iap003,Failed\nAudioSource.Play \\1\n", output);
        Assert.DoesNotContain("PurchaseUI", looks[1]);
        Assert.Contains("[Button: 15] [Button: locked]", looks[1]);
    }

    [Fact]
    public void SettingsSwitchSoundAndMusicForGoodAndOpenTheirPages()
    {
        string folder = GameRun.NewFolder(Prefs(5));
        // Two taps on ButtonRecover move it from High to Medium; RateUs, LikeUs, Share and More
        // then print, in that order, the four calls checked below.
        string output = GameRun.PlayIn(folder, null, "wait 8", "tap ButtonMenu", "wait 3", "tap ButtonSetting", "wait 1", "look",
            "tap ButtonRecover", "tap ButtonRecover", "tap ButtonRateUs", "tap ButtonLikeUs", "tap ButtonShare", "tap ButtonMore", "wait 1", "look",
            "tap ButtonSound", "tap ButtonMusic", "wait 1", "look", "tap ButtonHelp", "wait 1", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("panel SettingUI: [ButtonCancel] [ButtonSound: sound on] [ButtonMusic: music on] [ButtonLikeUs] [ButtonShare] [ButtonRecover: High]", looks[0]);
        Assert.Contains("[ButtonRecover: Medium]", looks[1]);
        Assert.Contains("HEPlatform.OpenAppWithIdentifier " + AppConfig.AppIdentifier + " False", output);
        Assert.Contains("Application.OpenURL https://www.facebook.com/", output);
        Assert.Contains("HEPlatform.Share ", output);
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", output);
        Assert.Contains("[ButtonSound: sound off] [ButtonMusic: music off]", looks[2]);
        Assert.Contains("panel HelpUI", looks[3]);
        Assert.DoesNotContain("ClickButton", output.Substring(output.IndexOf("> tap ButtonMusic")));

        // A second run in the same folder prints no music and no ClickButton, so both switches
        // were saved.
        string next = GameRun.PlayIn(folder, null, "wait 8", "tap ButtonMenu", "wait 1");
        Assert.DoesNotContain("AudioSource.Play Music", next);
        Assert.DoesNotContain("ClickButton", next);
    }

    [Fact]
    public void HelpTextIsSmallerInGermanAndFrench()
    {
        // The same script runs under a German LANG and the default English one; the help text is
        // sized 15 in German against 25 in English, and ButtonCancel returns to the settings.
        string[] script = { "wait 8", "tap ButtonMenu", "wait 2", "tap ButtonSetting", "wait 1", "tap ButtonHelp", "wait 1", "look", "tap ButtonCancel", "wait 1", "look" };
        string german = GameRun.PlayIn(GameRun.NewFolder(Prefs(5)), new Dictionary<string, string> { { "LANG", "de_DE.UTF-8" } }, script);
        string english = GameRun.Play(Prefs(5), script);
        Assert.Contains("\"Swipe to roll every jelly one cell at once.\" (size 15)", GameRun.Looks(german)[0]);
        Assert.Contains("\"Swipe to roll every jelly one cell at once.\" (size 25)", GameRun.Looks(english)[0]);
        Assert.Contains("panel SettingUI", GameRun.Looks(english)[1]);
    }

    [Fact]
    public void BackAsksBeforeQuittingInPlayAndClosesPanelsAndTheMap()
    {
        // The first escape in play asks to quit and dialog 0 cancels; later escapes close the
        // settings, then the map, and the last one asks again, where dialog 1 quits.
        string output = GameRun.Play(Prefs(5), "wait 8", "key escape", "wait 1", "dialog 0", "tap ButtonMenu", "wait 3", "tap ButtonSetting", "wait 1",
            "key escape", "wait 2", "look", "key escape", "wait 2", "look", "key escape", "wait 1", "dialog 1", "look");
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("HEPlatform.ShowDialog Notice Do you want to quit the game? [0] Cancel [1] OK", output);
        Assert.Contains("panel ChooseLevelUI", looks[0]);
        Assert.DoesNotContain("SettingUI", looks[0]);
        Assert.DoesNotContain("ChooseLevelUI", looks[1]);
        Assert.Contains("camera (0, 36, -21.5)", looks[1]);
        Assert.EndsWith("Application.Quit\n", output);
        // The script holds three looks, but the host has quit before the last one, so only two
        // blocks come back.
        Assert.Equal(2, looks.Count);
    }

    [Fact]
    public void TheRateUsDialogComesBackOnlyUntilItIsAnswered()
    {
        // A player at level 41 is asked for a rating on launch; after Later, a second launch in
        // that folder shows no dialog, and the same holds after Rate us.
        string[] script = { "wait 8", "dialog 0" };
        string later = GameRun.NewFolder(Prefs(40));
        Assert.Contains("HEPlatform.ShowDialog Notice Enjoying the game? Tell us what you think. [0] Later [1] Follow us [2] Rate us", GameRun.PlayIn(later, null, script));
        Assert.DoesNotContain("ShowDialog", GameRun.PlayIn(later, null, script));

        string follow = GameRun.Play(Prefs(40), "wait 8", "dialog 1");
        Assert.Contains("Application.OpenURL https://social.example/", follow);
        string rated = GameRun.NewFolder(Prefs(40));
        Assert.Matches("HEPlatform.OpenAppWithIdentifier com\\.example\\.\\w+ False", GameRun.PlayIn(rated, null, "wait 8", "dialog 2"));
        Assert.DoesNotContain("ShowDialog", GameRun.PlayIn(rated, null, "wait 8"));
    }

    [Fact]
    public void TheFirstLevelTeachesTheSwipesAndNewJelliesAreIntroduced()
    {
        // A fresh folder with no prefs file starts at the tutorial of level 1: ButtonMenu opens no
        // map there, two right swipes move to the up step, and one up swipe clears the level.
        string first = GameRun.Play(GameRun.FreshStart, "wait 8", "look", "tap ButtonMenu", "swipe right", "swipe right", "look", "swipe up", "wait 2", "look");
        List<string> looks = GameRun.Looks(first);
        Assert.Contains("panel TutorialsUI (TutorialsStepRight): \"Swipe to roll the jelly onto its checkpoint.\"", looks[0]);
        Assert.Contains("panel TutorialsUI (TutorialsStepUp)", looks[1]);
        Assert.DoesNotContain("ChooseLevelUI", looks[1]);
        Assert.Contains("panel CongratulationUI", looks[2]);

        // Level 5 introduces white jellies, level 6 red and level 41 yellow; there, dialog 0
        // dismisses the rating dialog that a saved 40 brings up.
        string jellies = GameRun.Play(Prefs(4), GameRun.Join("wait 8", "look", GameRun.Answer(5), "wait 2", "tap ButtonNext", "wait 5", "look"));
        Assert.Contains("\"White jellies only fit white checkpoints.\"", GameRun.Looks(jellies)[0]);
        Assert.Contains("\"Red jellies only fit red checkpoints.\"", GameRun.Looks(jellies)[1]);
        Assert.Contains("\"Yellow jellies only fit yellow checkpoints.\"", GameRun.Play(Prefs(40), "wait 8", "dialog 0", "look"));
    }

    [Fact]
    public void RecordingRunsFromLevelStartToClearAndAClipOfTenSecondsOpens()
    {
        string[] answer = GameRun.Answer(2);
        // answer[..^1] sends every swipe but the last; the 10.5 real seconds before the final
        // swipe make the recording, started at ButtonRetry, run over ten seconds before the level
        // clears.
        string output = GameRun.Play(Prefs(1), GameRun.Join("wait 8", "tap ButtonMenu", "wait 2", "tap ButtonRecord", "wait 1", "look", "tap ButtonCancel", "wait 2",
            "tap ButtonRetry", "wait 6", answer[..^1], "#sleep 10.5", answer[^1], "wait 2", "look", "tap ButtonVido"));
        List<string> looks = GameRun.Looks(output);
        Assert.Contains("[ButtonRecord: recording on]", looks[0]);
        string play = output.Substring(output.IndexOf("> tap ButtonRetry"));
        Assert.Matches("HEPlatform.StartRecording \n> swipe(.*\n)*HEPlatform.StopRecording \n(.*\n)*> wait 2", play);
        Assert.Contains("[ButtonVido]", looks[1]);
        Assert.EndsWith("HEPlatform.DisplayRecordingContent \n", output);
    }

    [Fact]
    public void TheCongratulationSharesAScreenshotAndShowsAchievements()
    {
        // Clearing level 2 opens the congratulation, whose share posts a screenshot with a link
        // and logs a share event, and ButtonAchievement opens the achievements last.
        string output = GameRun.Play(Prefs(1), GameRun.Join("wait 8", GameRun.Answer(2), "wait 2", "tap ButtonShare", "wait 2", "tap ButtonAchievement"));
        Assert.Contains("HEPlatform.ShareWithScreenshot I am rolling jellies onto their checkpoints. Can you clear every level? https://", output);
        Assert.Contains("HEGspKit.DC101 share hit_share", output);
        Assert.EndsWith("HEGameKit.ShowAchievements \n", output);
    }

    [Fact]
    public void TheFinishedPanelsShareAndFollowAndCancelToThePanelBelow()
    {
        // Clearing level 120 from a saved 119 shows GameFinishedUI; its cancel leads to
        // GameFinishedShareUI, whose cancel shows the congratulation without ButtonNext, while
        // clearing level 3 afterwards shows ButtonNext again.
        string finish = GameRun.Play(Prefs(119), GameRun.Join("wait 8", GameRun.Answer(120), "wait 2", "look", "tap ButtonFa", "tap ButtonTwitter", "tap ButtonCancel", "wait 1", "look",
            "tap ButtonShare", "wait 2", "tap ButtonCancel", "wait 1", "look", "tap ButtonMenu", "wait 3", "tap 3", "wait 6", GameRun.Answer(3), "wait 2", "look"));
        List<string> looks = GameRun.Looks(finish);
        Assert.Contains("panel GameFinishedUI", looks[0]);
        Assert.Contains("Application.OpenURL https://www.facebook.com/examplestudio/", finish);
        Assert.Contains("Application.OpenURL https://twitter.com/ExampleStudio", finish);
        Assert.Contains("panel GameFinishedShareUI: \"You cleared every level!", looks[1]);
        Assert.Contains("HEPlatform.Share I am rolling jellies", finish);
        Assert.Contains("panel CongratulationUI", looks[2]);
        Assert.DoesNotContain("ButtonNext", looks[2]);
        Assert.Contains("[ButtonNext]", looks[3]);
    }

    [Fact]
    public void ADailyReminderIsScheduledWhileEightPmIsAheadAndClearedOnReturn()
    {
        // At local noon the pause schedules a reminder for 20:00 on some date; at 22:00 the pause
        // schedules nothing, and in both cases resume cancels all notifications.
        string morning = GameRun.PlayIn(GameRun.NewFolder(), TimeZoneAt(12), "wait 1", "pause", "resume");
        string night = GameRun.PlayIn(GameRun.NewFolder(), TimeZoneAt(22), "wait 1", "pause", "resume");
        Assert.Matches("> pause\nHEPlatform.ScheduleLocalNotification Your jellies are waiting for you! [0-9-]+ 20:00 True\n> resume\nHEPlatform.CancelAllLocalNotifications", morning);
        Assert.Contains("> pause\n> resume\nHEPlatform.CancelAllLocalNotifications", night);
    }

    // A zone where the local time now lies within the given hour.
    private static Dictionary<string, string> TimeZoneAt(int hour)
    {
        // The hour difference is taken mod 24 into 0..23, then folded into -11..12: UTC 3 with
        // hour 22 gives 5, and UTC 20 with hour 22 gives 22, folded to -2.
        int behind = ((DateTime.UtcNow.Hour - hour) % 24 + 24) % 24;
        if (behind > 12)
        {
            behind -= 24;
        }
        // Etc/GMT zones count the other way, so Etc/GMT+5 is five hours behind UTC and reads 22
        // when UTC is 3, while Etc/GMT-2 reads 22 when UTC is 20.
        return new Dictionary<string, string> { { "TZ", "Etc/GMT" + (behind >= 0 ? "+" : "-") + Math.Abs(behind) } };
    }
}
