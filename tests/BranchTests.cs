using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The branches behind the purchase, video and share panels, with the stand-ins' answers set by the test.
[Collection("InProcess")]
public class BranchTests
{
    public BranchTests()
    {
        InProcess.FreshData();
        Singleton<GameDataManager>.Instance.IsSound = false;
    }

    private static Button AddButton(Component panel, string name)
    {
        GameObject go = new GameObject(name);
        // The button becomes a child of the panel under the given name, and each test adds it
        // before calling InitSuper on the panel.
        go.transform.SetParent(panel.transform);
        return go.AddComponent<Button>();
    }

    [Fact]
    public void APaidPurchaseUnlocksAllLevels()
    {
        PurchaseUI purchase = InProcess.Make<PurchaseUI>();
        Button money = AddButton(purchase, "ButtonMoney");
        purchase.InitSuper();
        HEGspKit.s_AnswerPaid = true;
        try
        {
            money.onClick.Invoke();
        }
        finally
        {
            HEGspKit.s_AnswerPaid = false;
        }
        // The store answers in the next frame; only its answer is run here.
        PlayerLoop.s_Answers.ForEach(answer => answer());
        // Clearing the queue keeps this answer from running again in a later test of the
        // collection.
        PlayerLoop.s_Answers.Clear();
        Assert.True(Singleton<GameDataManager>.Instance.UnLockAllLevel);
    }

    [Fact]
    public void ASkippedVideoGivesNoUndos()
    {
        // The ad manager is made only by the first test that needs it and is reused afterwards,
        // since its instance outlives a single test.
        if (AdManager.Instance == null)
        {
            InProcess.Make<AdManager>();
        }
        Advertisement.Initialize("test", false);
        Text count = new GameObject("Count").AddComponent<Text>();
        BacKSpaceUI panel = InProcess.Make<BacKSpaceUI>("resumeCount", count);
        Button free = AddButton(panel, "GetFree");
        MainScene.Set(panel, "GetFree", free);
        panel.InitSuper();
        MainScene.Set(HESingleton<BackSpace>.Instance, "resume", new GameObject("Resume").AddComponent<Text>());
        int before = HESingleton<BackSpace>.Instance.GetResumeCount();

        Advertisement.s_Result = ShowResult.Skipped;
        try
        {
            free.onClick.Invoke();
        }
        finally
        {
            Advertisement.s_Result = ShowResult.Finished;
        }
        Assert.Equal(before, HESingleton<BackSpace>.Instance.GetResumeCount());
    }

    [Fact]
    public void TheChinaSharePanelCountsClearedLevelsFromOneAndSharesItsScreenshot()
    {
        string folder = Path.GetFullPath(Application.persistentDataPath);
        GameDataManager data = Singleton<GameDataManager>.Instance;
        // With levels 1 to 5 passed through GameLevelSkip, the panel is expected to show a score
        // of 5, a percentage of 29 and the first achievement title.
        data.LastLevel = 5;
        for (int level = 1; level <= 5; level++)
        {
            data.GameLevelSkip(level, 0);
        }
        GameObject go = new GameObject("ShareUI", typeof(RectTransform));
        // The object stays inactive until its fields and the UIManager entry are set, as
        // InProcess.Make does for a single component.
        go.SetActive(false);
        ShareUI share = go.AddComponent<ShareUI>();
        share.BackGround = (RectTransform)new GameObject("BackGround", typeof(RectTransform)).transform;
        share.achievement = new GameObject("Achievement").AddComponent<Text>();
        share.score = new GameObject("Score").AddComponent<Text>();
        share.percentage = new GameObject("Percentage").AddComponent<Text>();
        InProcess.Make<UIManager>("uiInfo", new[] { new UIManager.UIInfo { type = UIManager.UIType.ShareUI, ui = share } });
        go.SetActive(true);

        string printed = InProcess.Printed(() =>
        {
            // One frame runs before ShowUI and forty after it, and only then are the screenshot
            // and the share call checked; the printed text is passed to the file check so that a
            // failing run shows what the game printed.
            PlayerLoop.RunFrame();
            share.ShowUI();
            for (int frame = 0; frame < 40; frame++)
            {
                PlayerLoop.RunFrame();
            }
        });
        Assert.Equal("5", share.score.text);
        Assert.Equal("29", share.percentage.text);
        Assert.Equal("Jelly Beginner", share.achievement.text);
        Assert.True(File.Exists(Path.Combine(folder, "Screenshot1.png")), printed);
        Assert.Contains("HEShareKit.WXShareImage " + folder + "/Screenshot1.png 1", printed);
    }
}
