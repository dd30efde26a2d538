/*
 * Tracks per-level play time, step-based answer expectations, crowns and screen recording. Awake
 * stores Instance and turns on recording availability the first time HEPlatform reports support.
 * StatisticesBeganTime restarts the clock and recording and arms m_Recording. LateUpdate then
 * keeps recording going and stops it after m_RecordingTime seconds. StatisticesSkipMatch runs when
 * a level is left: it saves elapsed time, best and total times and the crown state, reports the
 * exit, and stops recording. All recording calls check the IsRecord and IsRecordingAvailable flags
 * in GameDataManager.
 */
using System;
using UnityEngine;

public class Statistices : MonoBehaviour
{
    public static Statistices Instance;

    private DateTime m_OldTime;             //记录开始时间
    private DateTime m_NewTime;             //记录当前时间

    public float m_RecordingTime = 300;    //设置录制点时间
    public float m_Timer;
    public long crownTime = 30;          //设置皇冠时间

    private long m_SingleTime = 0;          //记录单次时间
    private bool m_Recording = false;       //是否处于录制
    private bool m_IsNeedPushAnswer = false;      //是否需要上传记录

    void Awake()
    {
        Instance = this;
        m_Timer = m_RecordingTime;
        // On first support, availability is switched on but IsRecord is set to false, so recording
        // stays off until something else sets IsRecord.
        if(Singleton<GameDataManager>.Instance.IsRecordingAvailable == false && HEPlatform.IsRecordingAvailable())
        {
            Singleton<GameDataManager>.Instance.IsRecordingAvailable = true;
            Singleton<GameDataManager>.Instance.IsRecord = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Setting both times here means GetSingleTime returns a value even before
        // StatisticesBeganTime has run.
        m_OldTime = System.DateTime.Now;
        m_NewTime = System.DateTime.Now;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if(m_Recording)
        {
            //没有在录像就开始录像
            if (!IsRecording())
            {
                // IsRecording only reads the two flags. When either flag is off, this branch
                // returns every frame and the timer never runs. Recording is never started during
                // answer playback.
                if(!GameManager.Instance.IsPlayAnswer)
                    StartRecordingVideo();
                return;
            }
            //开启计时
            m_Timer = m_Timer - Time.deltaTime;
            // With the default 300 s at 60 fps, this takes about 18,000 frames before the
            // recording stops.
            if (m_Timer > 0)
                return;
            //到计时时间就停止录像
            StopRecordingVideo();
            //重置计时
            m_Timer = m_RecordingTime;
            //是否允许再次录像
            m_Recording = false;
        }
    }

    //记录开始时间（进入游戏）
    public void StatisticesBeganTime()
    {
        // An active recording is stopped and started again, so each level attempt gets its own
        // clip.
        if(!IsRecording())
        {
            if (!GameManager.Instance.IsPlayAnswer)
                StartRecordingVideo();
        }
        else
        {
            StopRecordingVideo();
            if (!GameManager.Instance.IsPlayAnswer)
                StartRecordingVideo();
        }
        m_OldTime = System.DateTime.Now;
        m_NewTime = System.DateTime.Now;
        //重置状态
        m_Recording = true;
        m_Timer = m_RecordingTime;
        //统计次数
        Singleton<GameDataManager>.Instance.SetReplayCount(GetLevelId());
    }
    //记录预期所需时间
    public void StatisticesLevelData()
    {
        int stepUsed = HESingleton<BackSpace>.Instance.GetStep();
        int bestStep = Singleton<GameDataManager>.Instance.GetBestStep(GetLevelId());
        // Integer division. For example, star 0 to 3 gives i = 1, 4 to 7 gives 2, and 8 to 11
        // gives 3.
        int i = Singleton<GameDataManager>.Instance.CurrentLevelStar / 4 + 1;
        // Example with bestStep 10 and star 5 (i = 2): 8 steps stores 9, 15 steps stores 14, and
        // 25 steps stores 19.
        if (stepUsed < bestStep)
        {
            Singleton<GameDataManager>.Instance.SetAnswerExpect(GetLevelId(), 5 + 2 * i);
        }
        else if (stepUsed < 2 * bestStep)
        {
            Singleton<GameDataManager>.Instance.SetAnswerExpect(GetLevelId(), 10 + 2 * i);
        }
        else
        {
            Singleton<GameDataManager>.Instance.SetAnswerExpect(GetLevelId(), 15 + 2 * i);
        }
    }
    // 记录单次时间(通关之后)
    public void StatisticesSingleTime()
    {
        
    }
    // 记录总共活动时间(通关之后)
    public void StatisticesCountTime()
    {
        
    }
    //记录重玩次数
    public void StatisticesReplayCount()
    {

        Singleton<GameDataManager>.Instance.SetReplayCount(GetLevelId());
    }
    //记录最长时间
    public void StatisticesBestTime()
    {
       
    }
    //玩家进入游戏后退出
    public void StatisticesSkipMatch(int type, int SkipLevelIndex = 0)
    {
        Debug.Log("StatisticesSkipMatch");
        //1.记录本关卡的游戏时间
        //查看是为了得到那个关卡 
        int levelIndex;
        //为0的时候是正常逻辑退出，否则是插关卡退出
        if (SkipLevelIndex == 0)
            levelIndex = GetLevelId();
        else
            levelIndex = SkipLevelIndex;

        // LastLevel takes the skip index when one is given, but the best time, total time and
        // crown below always use the current level.
        Singleton<GameDataManager>.Instance.LastLevel = levelIndex;
        // The value is in FileTime units of 100 ns, so 1 second counts as 10,000,000.
        m_SingleTime = GetSingleTime();
        //如果是最短记录就替换
        if (m_SingleTime < Singleton<GameDataManager>.Instance.GetBestTime(GetLevelId()))
        {
            Singleton<GameDataManager>.Instance.SetBestTime(GetLevelId(), m_SingleTime);
        }
        //记录总游戏时间
        Singleton<GameDataManager>.Instance.SetCountTime(GetLevelId(), m_SingleTime);
        //记录皇冠环节
        SetLevelCrown(type);
        //2.记录退出关卡
        Singleton<GameDataManager>.Instance.GameLevelSkip(levelIndex, type);
        //结束录像
        StopRecordingVideo();
        m_Recording = false;
    }

    //设置当前关卡皇冠
    private void SetLevelCrown(int type)
    {
        //如果关卡还不是皇冠，且退出类型不为1
        if(!Singleton<GameDataManager>.Instance.GetGameLevelCrown(GetLevelId()) && type != AppConfig.SkipLevel)
        {
            int star = Singleton<GameDataManager>.Instance.CurrentLevelStar;
            //如果玩过答案，权重增加
            if (Singleton<GameDataManager>.Instance.GetAnswerPlayed(GetLevelId()))
            {
                // The step limit is a multiple of the best step. After watching the answer it is
                // 1.2 for star up to 7 and 1.5 above; without it, 1.5 and 2. For example, best 10
                // with star 5 and the answer watched needs fewer than 12 steps.
                if (star <= 7)
                {
                    //符合条件
                    if (HESingleton<BackSpace>.Instance.GetStep() < 1.2 * Singleton<GameDataManager>.Instance.GetBestStep(GetLevelId()))
                    {
                        Singleton<GameDataManager>.Instance.SetGameLevelCrown(GetLevelId(), true);
                    }
                }
                else
                {
                    //符合条件
                    if (HESingleton<BackSpace>.Instance.GetStep() < 1.5 * Singleton<GameDataManager>.Instance.GetBestStep(GetLevelId()))
                    {
                        Singleton<GameDataManager>.Instance.SetGameLevelCrown(GetLevelId(), true);
                    }
                }
            }
            else
            {
                if (star <= 7)
                {
                    //符合条件
                    if (HESingleton<BackSpace>.Instance.GetStep() < 1.5 * Singleton<GameDataManager>.Instance.GetBestStep(GetLevelId()))
                    {
                        Singleton<GameDataManager>.Instance.SetGameLevelCrown(GetLevelId(), true);
                    }
                }
                else
                {
                    //符合条件
                    if (HESingleton<BackSpace>.Instance.GetStep() < 2 * Singleton<GameDataManager>.Instance.GetBestStep(GetLevelId()))
                    {
                        Singleton<GameDataManager>.Instance.SetGameLevelCrown(GetLevelId(), true);
                    }
                }
            }
        }
        else
        {
            //关卡被破坏
            Singleton<GameDataManager>.Instance.SetGameLevelCrown(GetLevelId(), false);
        }
    }
    //获得单次时间
    public long GetSingleTime()
    {
        //计算时间
        m_NewTime = System.DateTime.Now;
        // Both times come from DateTime.Now, so a clock change during play shifts the result and
        // can make it negative.
        return m_NewTime.ToFileTime() - m_OldTime.ToFileTime();
    }
    //获得ID
    public int GetLevelId()
    {
        return LevelManager.Instance.GetCurrentLevelIndex();
    }
    /// <summary>
    //  开始录像
    /// </summary>
    /// 
    public void StartRecordingVideo()
    {
        // Both flags must be set before HEPlatform is called; otherwise nothing happens.
        if (!Singleton<GameDataManager>.Instance.IsRecord)
            return;
        if (Singleton<GameDataManager>.Instance.IsRecordingAvailable)
        {
            HEPlatform.StartRecording();
        }
    }
    /// <summary>
    ///  停止录像
    /// </summary>
    /// 
    public void StopRecordingVideo()
    {
        if (!Singleton<GameDataManager>.Instance.IsRecord)
            return;
        if (Singleton<GameDataManager>.Instance.IsRecordingAvailable)
        {
            HEPlatform.StopRecording();
        }
    }
    /// <summary>
    ///  开始编辑录像
    /// </summary>
    public void EditVideo()
    {
        if (!Singleton<GameDataManager>.Instance.IsRecord)
        {
            Debug.Log("not recording");
            return;
        }
        if (Singleton<GameDataManager>.Instance.IsRecordingAvailable)
        {
            HEPlatform.DisplayRecordingContent();
        }
    }
    /// <summary>
    ///  是否正在录像
    /// </summary>
    /// <returns></returns>
    public bool IsRecording()
    {
        // This reads the flags rather than asking the platform, so it stays true between
        // StopRecording and the next start.
        if (!Singleton<GameDataManager>.Instance.IsRecord)
            return false;
        if (Singleton<GameDataManager>.Instance.IsRecordingAvailable)
        {
            return true;
        }
        return false;
    }
    public bool IsSupported()
    {
        // Unlike IsRecording, this ignores IsRecord and reports only whether the platform supports
        // recording.
        if (Singleton<GameDataManager>.Instance.IsRecordingAvailable)
        {
            return true;
        }
        return false;
    }
    private bool IsIPad()
    {
        return false;
    }
}
