/*
 * Sends analytics events. Each method makes one HEGspKit.DC101 call with a category string and an
 * event name. Level events build a string dictionary whose "levelName" entry is "GameLevel_" plus
 * the level id, add retry or time counts, and send it through the toJson extension. Button, ad,
 * promotion and payment events send string.Empty as their payload. Model has no body.
 */
using UnityEngine;
using System.Collections.Generic;
public class DCManager : HESingleton<DCManager>
{

    public DCManager()

    {
        
    }

    //DC初始化
    public void InitDCModel()
    {
        HEGspKit.DC5(2);
    }


    /// <summary>
    /// 关卡应用数
    /// </summary>
    /// <param name="levelId"></param>
    public void ApplyLevelEnter(int levelId)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        // For example, levelId 7 gives "GameLevel_7"; the id is written as is, with no padding.
        values["levelName"] = "GameLevel_" + levelId;
        HEGspKit.DC101("level", "level_apply", values.toJson());
    }
    /// <summary>
    /// 关卡进入数
    /// </summary>
    /// <param name="levelId"></param>
    public void LevelEnter(int levelId)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values["levelName"] = "GameLevel_" + levelId;
        HEGspKit.DC101("level", "level_enter", values.toJson());
    }
    /// <summary>
    /// 关卡通关数
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="retry"></param>
    public void LevelClear(int levelId, int retry, long time)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values["levelName"] = "GameLevel_" + levelId;
        // LevelClear and LevelRetryCrown store the retry count under "clearRetry", while
        // LevelSkiped and LevelAnswer use "levelRetry"; whatever reads these events must use the
        // matching key.
        values["clearRetry"] = retry.ToString();
        values["clearTime"] = time.ToString();
        HEGspKit.DC101("level", "level_clear", values.toJson());
    }

    /// <summary>
    /// 关卡皇冠通关数
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="retry"></param>
    public void LevelRetryCrown(int levelId, int retry)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values["levelName"] = "GameLevel_" + levelId;
        values["clearRetry"] = retry.ToString();
        // Same payload as LevelClear minus the time, sent under a separate event name.
        HEGspKit.DC101("level", "level_crown_retry", values.toJson());
    }
    /// <summary>
    /// 关卡被插入数
    /// </summary>
    /// <param name="levelId"></param>
    public void LevelSkiped(int levelId, int retry)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values["levelName"] = "GameLevel_" + levelId;
        values["levelRetry"] = retry.ToString();
        // levelId and retry are both turned into strings here, with no range checks.
        HEGspKit.DC101("level", "level_skip", values.toJson());
    }

    /// <summary>
    /// 关卡看答案次数
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="retry"></param>
    public void LevelAnswer(int levelId, int retry)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values["levelName"] = "GameLevel_" + levelId;
        values["levelRetry"] = retry.ToString();
        HEGspKit.DC101("level", "level_answer_retry", values.toJson());
    }

    /// <summary>
    /// 静态分享按钮的击点
    /// </summary>
    public void HitStaticShareBtn()
    {
        // The static and pop-up share buttons report separate event names in the same "share"
        // category; the follow and reviews pairs below work the same way.
        HEGspKit.DC101("share", "hit_share", string.Empty);
    }


    /// <summary>
    /// 动态分享按钮的弹出数
    /// </summary>
    public void PopShareBtn()
    {
        HEGspKit.DC101("share", "pop_share", string.Empty);
    }


    /// <summary>
    /// 动态分享按钮击点
    /// </summary>
    public void HitDynamicShareBtn()
    {
        HEGspKit.DC101("share", "hit_pop_share", string.Empty);
    }

    /// <summary>
    /// 静态follow按钮的击点数
    /// </summary>
    public void HitFollowBtn()
    {
        HEGspKit.DC101("follow", "hit_follow", string.Empty);
    }


    /// <summary>
    /// 动态follow按钮的击点数
    /// </summary>
    public void HitDynamicFollowBtn()
    {
        HEGspKit.DC101("follow", "hit_pop_follow", string.Empty);
    }

    /// <summary>
    /// 静态的review按钮的击点数
    /// </summary>
    public void HitStaticReviews()
    {
        HEGspKit.DC101("reviews", "hit_reviews", string.Empty);
    }


    /// <summary>
    /// 动态的review按钮的击点数
    /// </summary>
    public void HitDynamicReviews()
    {
        HEGspKit.DC101("reviews", "hit_pop_reviews", string.Empty);
    }

    /// <summary>
    /// 显示静态banner的展示数
    /// </summary>
    public void ShowBannerAds()
    {
        // AdManager.ShowInterstitial sends this same category and event name directly, so both
        // show up together in the counts.
        HEGspKit.DC101("ads", "display_banner_ads", string.Empty);
    }

    /// <summary>
    /// 静态banner的击点数
    /// </summary>
    public void HitBannerAds()
    {
        HEGspKit.DC101("ads", "hit_banner_ads", string.Empty);
    }

    /// <summary>
    /// 获取视频看答案按钮的 展示数
    /// </summary>
    public void ShowVideoAdsBtn()
    {

        HEGspKit.DC101("ads", "display_video_ads", string.Empty);
    }

    /// <summary>
    /// 获取视频看答案按钮的 击点数
    /// </summary>
    public void HitVideoAdsBtn()
    {
        // This pairs with ShowVideoAdsBtn: one counts how often the button is shown, the other how
        // often it is tapped.
        HEGspKit.DC101("ads", "hit_video_ads", string.Empty);
    }


    /// <summary>
    /// 设置按钮弹出数
    /// </summary>
    public void HitSettingsBtn()
    {
        // The settings and HitBeltedorMini events share the "set" category.
        HEGspKit.DC101("set", "hit_set", string.Empty);
    }

    /// <summary>
    /// 右下方图标的击点数
    /// </summary>
    public void HitBeltedorMini()
    {
        HEGspKit.DC101("set", "hit_beltedormini", string.Empty);
    }

    /// <summary>
    /// 推广其他游戏的展示数
    /// </summary>
    public void ShowPromotionGame()
    {
        HEGspKit.DC101("promotion", "display_promotion", string.Empty);
    }

    /// <summary>
    /// 获取增加关卡的收钱数
    /// </summary>
    public void PayForLevel()
    {
        // PayForLevel and PayForResume send only the event name, with no amount or item data.
        HEGspKit.DC101("pay", "pay_level", string.Empty);
    }

    /// <summary>
    /// 获取冰继续的收钱
    /// </summary>
    public void PayForResume()
    {
        HEGspKit.DC101("pay", "pay_resume", string.Empty);
    }

    public void Model()
    {
        
    }

}
