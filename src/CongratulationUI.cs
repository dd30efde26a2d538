/*
 * Level-complete panel. On show it marks a perfect clear with the crown and text, hides Next on
 * the final level, and shows the video button only when recording is on, available and past a
 * duration check. It then plays the entry animation, writes the level line and rebuilds the row of
 * stars. Clicks cover editing the video, retrying, moving to the next level, sharing and
 * achievements. The public ShowMenu and Perfect react to the share flag and to the crown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CongratulationUI : BaseUI
{
    [SerializeField]
    private Button ButtonVido;
    [SerializeField]
    private Button buttonNext;
    [SerializeField]
    private Text levelID;
    [SerializeField]
    private Transform levelStar;
    [SerializeField]
    private Text congratulation;
    [SerializeField]
    private Image crown;

    private Animator animator;
    public GameObject shareWX;
    public GameObject shareSY;
    public GameObject shareWB;
    public GameObject achievement;
    public Transform starC;
    public Transform starH;
    public Transform starA;

    private List<Transform> m_StarList;
    /// <summary>
    /// Set when the share panel opens from this screen; ShowMenu reads and then clears it.
    /// </summary>
    private bool m_IsShareShowed;

    void Awake()
    {
        m_StarList = new List<Transform>();
        // IsChina returns false, so Awake hides shareWX and shareWB and shows shareSY and the
        // achievement button.
        if (IsChina())
        {
            shareWX.SetActive(true);
            shareSY.SetActive(false);
        }
        else
        {
            shareWX.SetActive(false);
            shareSY.SetActive(true);
            shareWB.SetActive(false);
            achievement.SetActive(true);
        }
        animator = GetComponent<Animator>();
    }
    
    public override void DidInitUI()
    {
    }

    public override void DidShowUI()
    {
        gameObject.SetActive(true);
        // The crown check reads the stored result for the current level.
        if (Singleton<GameDataManager>.Instance.GetGameLevelCrown(Singleton<LevelManager>.Instance.GetCurrentLevelIndex()))
        {
            congratulation.text = "Perfect";
            crown.gameObject.SetActive(true);
        }
        else
        {
            congratulation.text = "Level Clear";
            crown.gameObject.SetActive(false);
        }
        if (Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == AppConfig.GameLevelCount) {
            buttonNext.gameObject.SetActive(false);

        }
        else
        {
            buttonNext.gameObject.SetActive(true);
        }
        // The video button is hidden when recording is off, when the recorder is neither supported
        // nor available, or when GetSingleTime is below the fixed threshold.
        if (Singleton<GameDataManager>.Instance.IsRecord == false || (Statistices.Instance.IsSupported() == false && Singleton<GameDataManager>.Instance.IsRecordingAvailable == false) ||
            Statistices.Instance.GetSingleTime() < 100000000)
        {
            ButtonVido.gameObject.SetActive(false);
        }
        else
        {
            ButtonVido.gameObject.SetActive(true);
        }
        animator.Play("CongradulationIn", -1, 0);

        // Joins the translated level label, the level number, a gap of spaces and the translated
        // difficulty text.
        string m_LevelStr = HESingleton<Localizatron>.Instance.Translate("kConLevelId") + " " + string.Format("{0}", Singleton<LevelManager>.Instance.GetCurrentLevelIndex()) + "        "
                          + HESingleton<Localizatron>.Instance.Translate("kDifficuty");
        levelID.text = m_LevelStr;

        ShowStar();
    }

    public override void DidHideUI()
    {
        animator.Play("CongradulationOut", -1, 0);
    }

    public override void DidOnClick(GameObject sender)
    {
        // Blocked clicks are dropped until BaseUI.Update restores touch two seconds later.
        if (m_CanTouch == false)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlayButtonEffect();

        switch (sender.name)
        {
            case "ButtonVido":
                Statistices.Instance.EditVideo();
                break;
            case "ButtonRetry":
                // Retry reloads first and then hides, while Next hides first and then calls
                // LevelComplete.
                m_CanTouch = false;
                GameManager.Instance.ReloadLevel(0);
                HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.CongratulationUI);
                break;
            case "ButtonNext":
                m_CanTouch = false;
                HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.CongratulationUI);
                GameManager.Instance.LevelComplete();
                break;
            case "ButtonShare":
                m_CanTouch = false;
                // The share panel is used only when IsChina holds; otherwise a screenshot share
                // starts at once. Both paths record the share tap.
                if (IsChina())
                {
                    HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.ShareUI);
                    m_IsShareShowed = true;
                }
                else
                {
                    HEPlatform.ShareWithScreenshot(HESingleton<Localizatron>.Instance.Translate("kAppShareSNSText"), "https://play.google.com/store/apps/details?id=com.example.jellycube");
                }

                HESingleton<DCManager>.Instance.HitStaticShareBtn();
                break;
            case "ButtonAchievement":
                HEGameKit.ShowAchievements();
                break;
            default:
                Debug.Log("undefine name:" + sender);
                break;
        }
    }

    private void Share()
    {
        
        HEPlatform.Share(HESingleton<Localizatron>.Instance.Translate("kAppShareSNSText"), Application.persistentDataPath + "/screenshot.png", "https://play.google.com/store/apps/details?id=com.example.jellycube");
    }

    private bool IsChina()
    {
        return false;
    }
    private void ShowStar()
    {
        // Old stars are destroyed immediately and the list is cleared, so repeated shows do not
        // stack extra rows.
        foreach (Transform t in m_StarList)
        {
            DestroyImmediate(t.gameObject);
        }
        m_StarList.Clear();
        int starNum = Singleton<GameDataManager>.Instance.CurrentLevelStar;
        // Every two points give a full star, an odd point adds a half star, and empty stars pad
        // the row to five. For example, 7 gives three full, one half and one empty. Above 10, more
        // than five stars appear and no padding is added.
        for (int i = 0; i < (starNum / 2); i++)
        {
            Transform m_StarTemp = Instantiate(starC, levelStar.transform.position, Quaternion.identity) as Transform;
            m_StarTemp.parent = levelStar.transform;
            m_StarTemp.localScale = new Vector3(0.9f, 0.9f, 0.9f); ;
            m_StarTemp.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            m_StarList.Add(m_StarTemp);
        }
        if ((starNum % 2) == 1)
        {
            Transform m_StarTemp = Instantiate(starH, levelStar.transform.position, Quaternion.identity) as Transform;
            m_StarTemp.parent = levelStar.transform;
            m_StarTemp.localScale = new Vector3(0.9f, 0.9f, 0.9f); ;
            m_StarTemp.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            m_StarList.Add(m_StarTemp);
        }
        if (m_StarList.Count < 5)
        {
            // The count is copied first because the loop adds to the same list it would otherwise
            // read.
            int m_StarCount = m_StarList.Count;
            for (int k = 0; k < 5 - m_StarCount; k++)
            {
                Transform m_StarTemp = Instantiate(starA, levelStar.transform.position, Quaternion.identity) as Transform;
                m_StarTemp.parent = levelStar.transform;
                m_StarTemp.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                m_StarTemp.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                m_StarList.Add(m_StarTemp);
            }
        }
    }

    public void ShowMenu()
    {
        // The camera returns to the overview only when this screen did not open the share panel;
        // the flag is cleared either way.
        if (m_IsShareShowed == false)
        {
            CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.Default);
        }
        m_IsShareShowed = false;
    }

    public void Perfect()
    {
        // The Perfect animation plays only when DidShowUI has turned the crown on.
        if (crown.gameObject.activeSelf == true)
        {
            animator.Play("Perfect", -1, 0);
        }
    }

}
