using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ends a level once every checkpoint holds a jelly of its colour, and loads the next or the same level.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    [HideInInspector]
    public int m_ReloadLevelIndex;

    private bool m_IsLoading;
    private bool m_IsPlayAnswer;
    private bool m_LevelFinished;
    private List<CheckPoint> m_CheckPoints;

    public bool IsLoading
    {
        set { m_IsLoading = value; }
        get { return m_IsLoading; }
    }

    public bool IsPlayAnswer
    {
        set { m_IsPlayAnswer = value; }
        get { return m_IsPlayAnswer; }
    }

    // A new level's checkpoints can finish it once more.
    public List<CheckPoint> CheckPoints
    {
        set
        {
            m_CheckPoints = value;
            m_LevelFinished = false;
        }
    }

    public void CheckGame()
    {
        if (m_LevelFinished || m_IsPlayAnswer || m_CheckPoints == null)
        {
            return;
        }
        foreach (CheckPoint point in m_CheckPoints)
        {
            if (!point.m_Success)
            {
                return;
            }
        }
        m_LevelFinished = true;

        int levelIndex = Singleton<LevelManager>.Instance.GetCurrentLevelIndex();
        HESingleton<InputManager>.Instance.LockControls();
        Statistices.Instance.StatisticesSkipMatch(AppConfig.FinishLevel);
        if (levelIndex == 1)
        {
            Singleton<GameDataManager>.Instance.IsTutorialFinished = true;
        }
        HESingleton<OperationToExcel>.Instance.StoreData();
        Singleton<SoundManager>.Instance.PlayVictory();

        // Each panel shown here lies over the one before; its cancel returns to the panel below.
        HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.CongratulationUI);
        if (levelIndex == 18 || levelIndex == 50 || levelIndex == 62 || levelIndex == AppConfig.GameLevelCount)
        {
            HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.GameFinishedShareUI);
        }
        if (levelIndex == AppConfig.GameLevelCount)
        {
            HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.GameFinishedUI);
        }
    }

    // 0 reloads the current level.
    public void ReloadLevel(int levelIndex = 0)
    {
        Singleton<LevelManager>.Instance.LoadLevel(levelIndex == 0 ? m_ReloadLevelIndex : levelIndex);
    }

    public void LevelComplete()
    {
        Singleton<LevelManager>.Instance.LoadLevel(Singleton<LevelManager>.Instance.GetCurrentLevelIndex() + 1);
        AdManager.Instance.ShowInterstitial();
    }
}
