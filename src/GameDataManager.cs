/*
 * Stores game progress and settings in ObscuredPrefs under fixed string keys. Per-level values use
 * keys built by appending the level id. Most properties read and write a pref directly and supply
 * a default. Several setters only move one way: LastLevel only rises, and the tutorial, evaluate,
 * unlock, infinity and stored-answer flags never return to false once true. A few writes also
 * report to DCManager, HEGameKit or TTLAchievement.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameDataManager : Singleton<GameDataManager>
{
    // KEY
    private const string kLastLevel = "30qLtwaJ";
    private const string kBestTime = "z9RT4iHD";
    private const string kReplayCount = "2sRtQzZi";
    private const string kCountTimes = "eots60Js";
    private const string kSkipMatch = "ZB5pjPfJ";
    private const string kPrompt = "DjUb9nuk";
    private const string kSkipCount = "1ztEAFe3";
    private const string kMusic = "7ouTrHeY";
    private const string kSound = "PNEg0Lpv";
    private const string kBeginner = "vAWn6fhj";
    private const string kLockControls = "Zdo6bJD8";
    private const string kTutorial = "bBQnJLr9";
    private const string kJellyIntroduce = "tAYp9azu";
    private const string kBundleId = "32S08hui";
    private const string kEvalute = "pnMOazG3";
    private const string kCancelEvalute = "qK9xiIg0";
    private const string kCancelCount = "fkOxRo3o";
    private const string kLevelStar = "HMw4Avpj";
    private const string kAvailable = "fq1TiW1t";
    private const string kSupport = "EI1tJ5Am";
    private const string kCrown = "zd08V8CF"; //已经显示过皇冠 提示玩家
    private const string kIsRecord = "umiPq55E"; //InScreenRecording  是否正在录制
    private const string kUnLockLevel = "fCnrBp98"; // 解锁所有关卡
    private const string kInfinity = "WmHzgTs0"; //使用无限返回次数

    //Level certain fine
    private const string kExpect = "AymGQIwQ"; //色子的预估参数 目前不知道怎么设置 预留
    private const string kBestStep = "5ztjxa0P"; //最佳答案的步数
    private const string kStoreAnswer = "xy2TVar5"; //已经存储过用于预填的最佳答案步数
    private const string kAnswerPlayed = "r8vRptq7"; //提醒过玩家有多个步数的答案可供参考
    private const string kQuality = "c1VUilOS"; //画质设置

    void Awake()
    {
    }

    #region 游戏相关

    //最后通过关卡
    /// <summary>
    /// 最后通过关卡
    /// </summary>
    /// <value>The last level count.</value>
    public int LastLevel
    {
        get
        {
            return ObscuredPrefs.GetInt(kLastLevel, 0);
        }
        set
        {          
            // Values lower than or equal to the stored one are ignored. Replaying an old level
            // therefore neither lowers progress nor reports the score or achievement points again.
            if (value > ObscuredPrefs.GetInt(kLastLevel, 0))
            {
                ObscuredPrefs.SetInt(kLastLevel, value);

                //干掉空气墙后 给玩家跳过关卡的次数
                if (value == 20 || value == 50)
                {
                    SkipCount++;
                }
                //排行榜单
                HEGameKit.ReportScore(value, "jellycube_rank");
                TTLAchievement.Instance.SetAllPoints(value);
            }
        }
    }

    //解锁所有关卡
    /// <summary>
    /// 所有关卡已开启
    /// </summary>
    /// <value><c>true</c> if un lock all level; otherwise, <c>false</c>.</value>
    public bool UnLockAllLevel
    {
        get
        {
            return ObscuredPrefs.GetBool(kUnLockLevel, false);
        }
        set
        {
            // Writing false is ignored, so the unlock cannot be turned off through this property.
            if(value)
                ObscuredPrefs.SetBool(kUnLockLevel, value);
        }
    }

    //无限返回
    public bool IsInfinity
    {
        get
        {
            return ObscuredPrefs.GetBool(kInfinity, false);
        }
        set
        {
            // Same one-way rule: once unlimited undo is on, it stays on.
            if(value)
                ObscuredPrefs.SetBool(kInfinity, value);
        }
    }

    //记录游戏最好成绩
    /// <summary>
    /// 记录游戏最好成绩
    /// </summary>
    /// <param name="levelId">要记录游戏的级别ID</param>
    /// <param name="time">要记录游戏的时间</param>
    public void SetBestTime(int levelId, long time)
    {
        // 小于零的时间认为是错误数据
        // 级别超出配置的级别也认为是错误数据
        if (levelId <= AppConfig.GameLevelCount && levelId > 0 && time > 0)
        {
            // The time given replaces any earlier value without comparison. Ids are padded to
            // three digits, so level 7 is stored under the key followed by "007".
            ObscuredPrefs.SetLong(kBestTime + string.Format("{0:D3}", levelId), time);
        }
        else
        {
            Debug.Log("Level id or best time less than zero");
        }
    }

    //获取游戏最好成绩
    /// <summary>
    /// 获取游戏最好成绩
    /// </summary>
    /// <returns>The best time.</returns>
    /// <param name="levelId">取得最好时间的级别ID</param>
    public long GetBestTime(int levelId)
    {
        return ObscuredPrefs.GetLong(kBestTime + string.Format("{0:D3}", levelId));
    }

    //记录每一关每个玩家在重玩按钮上的点击次数
    /// <summary>
    /// 记录每一关每个玩家在重玩按钮上的点击次数
    /// </summary>
    /// <param name="levelId">要保存点击次数的Level</param>
    public void SetReplayCount(int levelId)
    {
        // Ids outside 1 to GameLevelCount are dropped before any read or write.
        if (levelId <= 0 || levelId > AppConfig.GameLevelCount)
        {
            return;
        }

        // Each valid call reads the count and stores it plus one.
        int count = GetReplayCount(levelId);

        ObscuredPrefs.SetInt(kReplayCount + string.Format("{0:D3}", levelId), count + 1);
    }

    //获取保存的Level中每个玩家在Level上的点击次数
    /// <summary>
    /// 获取保存的Level中每个玩家在Level上的点击次数
    /// </summary>
    /// <returns>The replay count.</returns>
    /// <param name="levelId">返回的Level</param>
    public int GetReplayCount(int levelId)
    {
        return ObscuredPrefs.GetInt(kReplayCount + string.Format("{0:D3}", levelId), 0);
    }

    //记录每一关每个玩家用的时间
    /// <summary>
    /// 记录每一关每个玩家用的时间
    /// </summary>
    /// <param name="levelId">要记录的Level</param>
    /// <param name="time">实际停留时间</param>
    public void SetCountTime(int levelId, long time)
    {
        if (levelId <= 0 || levelId > AppConfig.GameLevelCount || time <= 0)
        {
            return;
        }

        // Each call adds to the stored total rather than replacing it. Non-positive times are
        // ignored.
        long times = GetCountTime(levelId);

        ObscuredPrefs.SetLong(kCountTimes + string.Format("{0:D3}", levelId), times + time);
    }

    //获取保存的Level中每个玩家在Level上停留的时间
    public long GetCountTime(int levelId)
    {
        return ObscuredPrefs.GetLong(kCountTimes + string.Format("{0:D3}", levelId), 0);
    }

    //判断跳关时是否弹窗跳关提示
    public bool IsPrompt
    {
        set
        {
            ObscuredPrefs.SetBool(kPrompt, value);
        }

        get
        {
            // With nothing saved, the skip prompt is shown.
            return ObscuredPrefs.GetBool(kPrompt, true);
        }
    }

    //保存可跳关次数
    public int SkipCount
    {
        set
        {
            ObscuredPrefs.SetInt(kSkipCount, value);
        }

        get
        {
            // The default of 1 means that a player with nothing saved starts with one skip.
            return ObscuredPrefs.GetInt(kSkipCount, 1);
        }
    }

    public bool IsMusic
    {
        set
        {
            ObscuredPrefs.SetBool(kMusic, value);
        }

        get
        {
            return ObscuredPrefs.GetBool(kMusic, true);
        }
    }

    public bool IsSound
    {
        set
        {
            ObscuredPrefs.SetBool(kSound, value);
        }

        get
        {
            return ObscuredPrefs.GetBool(kSound, true);
        }
    }

    public int Step
    {
        set
        {
            ObscuredPrefs.SetInt(kBeginner, value);
        }

        get
        {
            return ObscuredPrefs.GetInt(kBeginner, 1);
        }
    }

    //教程完成状态
    public bool IsTutorialFinished
    {
        set
        {
            // Once true, the flag stays true. Writing false while it is still false changes
            // nothing.
            if(ObscuredPrefs.GetBool(kTutorial, false)){
                return; 
            }
            ObscuredPrefs.SetBool(kTutorial, value);
        }

        get
        {
            return ObscuredPrefs.GetBool(kTutorial, false);
        }
    }

    public bool IsJellyCubeIntroduced
    {
        set
        {
            if(ObscuredPrefs.GetBool(kJellyIntroduce, false)){
                return; 
            }
            ObscuredPrefs.SetBool(kJellyIntroduce, value);
        }

        get
        {
            return ObscuredPrefs.GetBool(kJellyIntroduce, false);
        }
    } 

    //禁用输入(滑动)
    public bool LockControls
    {
        set
        {
            ObscuredPrefs.SetBool(kLockControls, value);
        }

        get
        {
            // Defaults to true when never saved.
            return ObscuredPrefs.GetBool(kLockControls, true);
        }
    }
    #endregion

    //记录是否跳过本关
    public void GameLevelSkip(int levelId, int type)
    {
        if (levelId <= 0 || levelId > AppConfig.GameLevelCount)
        {
            return;
        }
        // A finish is written and reported only while the stored value is 1, the default for a
        // level that was never stored. A skip is only reported and writes nothing.
        if (type == AppConfig.FinishLevel && GetGameLevelSkip(levelId) == 1)
        {
            ObscuredPrefs.SetInt(kSkipMatch + string.Format("{0:D3}", levelId), type);
            // Integer division truncates, so a stored total of 359,999,999 gives 35.
            long clearTime =  GetCountTime(levelId) / 10000000;
            //通关了
            HESingleton<DCManager>.Instance.LevelClear(levelId, GetReplayCount(levelId), clearTime);
        }
        else if (type == AppConfig.SkipLevel)
        {
            //跳过了
            HESingleton<DCManager>.Instance.LevelSkiped(levelId, GetReplayCount(levelId));
        }
    }

    //判断本关是否跳过
    public int GetGameLevelSkip(int levelId)
    {
        return ObscuredPrefs.GetInt(kSkipMatch + string.Format("{0:D3}", levelId), 1);
    }




    //记录打赏渠道ID
    public void SetBundleId(string bundle, bool flag)
    {
        // Keys are this key, an underscore and the bundle string. Once a bundle's flag is true,
        // later calls cannot change it.
        if(ObscuredPrefs.GetBool(kBundleId + "_" + bundle)){
            return;
        }
        ObscuredPrefs.SetBool(kBundleId + "_" + bundle, flag);      
    }

    public bool GetBundleId(string bundle)
    {
        return ObscuredPrefs.GetBool(kBundleId + "_" + bundle, false);
    }


    public bool Evaluate 
    {
        set
        {
            if(ObscuredPrefs.GetBool(kEvalute, false)){
                return;
            }
            ObscuredPrefs.SetBool(kEvalute, value);
        }
        get
        {
            return ObscuredPrefs.GetBool(kEvalute, false);
        }
    }

    //点击取消显示Evaluate 的关卡数量
    public int CancelEvaluateLevel
    {
        set
        {
            ObscuredPrefs.SetInt(kCancelEvalute, value);
        }
        get
        {
            // Defaults to 25 when never set.
            return ObscuredPrefs.GetInt(kCancelEvalute, 25);
        }
    }

    //当前关卡获得的星
    public int CurrentLevelStar
    {
        set
        {
            ObscuredPrefs.SetInt(kLevelStar, value);
        }
        get
        {
            return ObscuredPrefs.GetInt(kLevelStar, 0);
        }
    }



    public bool IsRecordingAvailable 
    {
        set
        {
            ObscuredPrefs.SetBool(kAvailable, value);
        }
        get
        {
            return ObscuredPrefs.GetBool(kAvailable, false);
        }
    }

    public bool IsRecordingSupported
    {
        set
        {
            ObscuredPrefs.SetBool(kSupport, value);
        }

        get
        {
            return ObscuredPrefs.GetBool(kSupport, true);
        }
    }


    //记录是否获得皇冠  没有获得过 显示皇冠 要求玩家前去获得 板子设计额外步数
    /// <summary>
    /// Sets the index of the game level crown.
    /// </summary>
    /// <param name="levelId">Level identifier.</param>
    /// <param name="showed">If set to <c>true</c> showed.</param>
    public void SetGameLevelCrown(int levelId, bool showed)
    {
        if (levelId <= 0 || levelId > AppConfig.GameLevelCount)
        {
            return;
        }
        // The crown is recorded only once, and only with showed true. Otherwise nothing is
        // reported to DCManager or written.
        if(GetGameLevelCrown(levelId) == true){
            return;
        }
        if(showed == false){
            return;
        }

        HESingleton<DCManager>.Instance.LevelRetryCrown(levelId, Singleton<GameDataManager>.Instance.GetReplayCount(levelId));

        ObscuredPrefs.SetBool(kCrown + "_" + levelId, showed);
    }

    public bool GetGameLevelCrown(int levelId)
    {
        if (levelId <= 0)
        {
            // Non-positive ids read as false without touching prefs.
            return false;
        }
        return ObscuredPrefs.GetBool(kCrown + "_" + levelId, false);
    }

    public void SetAnswerExpect(int levelId, float exValue)
    {
        if (levelId <= 0)
        {
            return;
        }
        // Values accumulate, and adds stop once the stored sum is over 100. The final value can
        // pass 100 by one addition: 95 plus 10 stores 105, and later calls are ignored.
        if(GetAnswerExpect(levelId) > 100 )
        {
            return;
        }
        ObscuredPrefs.SetFloat(kExpect + "_" + levelId, exValue + GetAnswerExpect(levelId));
    }

    public float GetAnswerExpect(int levelId)
    {
        if (levelId <= 0)
        {
            return 0;
        }
        return ObscuredPrefs.GetFloat(kExpect + "_" + levelId, 0);
    }

    //获取Answer中步数最小的步骤数
    public int GetBestStep(int levelId)
    {
        // Returns 0 until Answer has filled the best steps on first run.
        return ObscuredPrefs.GetInt(kBestStep + "_" + levelId, 0);
    }

    public void SetBestStep(int levelId, int answer)
    {
        if (levelId <= 0)
        {
            return;
        }
        // Overwrites without comparing with the stored value. Non-positive ids are ignored.
        ObscuredPrefs.SetInt(kBestStep + "_" + levelId, answer);
    }

    public bool StoreAnswer 
    {
        set
        {
            if(ObscuredPrefs.GetBool(kStoreAnswer, false)){
                return;
            }
            ObscuredPrefs.SetBool(kStoreAnswer, value);
        }
        get
        {
            return ObscuredPrefs.GetBool(kStoreAnswer, false);
        }
    }


    public bool IsRecord
    {
        set
        {
            ObscuredPrefs.SetBool(kIsRecord, value);
        }

        get
        {
            // Defaults to true when never saved.
            return ObscuredPrefs.GetBool(kIsRecord, true);
        }
    } 

    public void SetAnswerPlayed(int levelId, bool flag)
    {
        if (levelId < 0)
        {
            return;
        }
        // A true flag can be written as true again but never turned back to false. Id 0 is
        // accepted here, unlike most other per-level setters.
        if (GetAnswerPlayed(levelId) == true && flag == false)
        {
            return;
        }

        ObscuredPrefs.SetBool(kAnswerPlayed + "_" + levelId, flag);
    }

    public bool GetAnswerPlayed(int levelId)
    {
        return ObscuredPrefs.GetBool(kAnswerPlayed + "_" + levelId, false);
    }

    //画质调整
    public void SetQualitySettings(int value)
    {
        // Only values 0 to 5 are saved; any other value is dropped silently.
        if(value < 0 || value > 5){
            return;
        }
        ObscuredPrefs.SetInt(kQuality, value);
    }

    public int GetQualitySettings()
    {
        // Until a value is saved, this returns Unity's current quality level.
        return ObscuredPrefs.GetInt(kQuality, UnityEngine.QualitySettings.GetQualityLevel());
    }
}
