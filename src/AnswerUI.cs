/*
 * Drives the answer-playback screen: showing it pulls the camera up, puts input into answer mode
 * and offers a rewarded-video button, and hiding it reverses those steps and reloads the level
 * when IsMoveCube is set. A finished video or the retry button starts the answer playback on the
 * current level index. While that runs, LateUpdate eases the progress slider toward full over a
 * duration set by SetScrollbarProgress. m_Playing and m_TimerCount are the state those two methods
 * share.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AnswerUI : BaseUI
{
    [SerializeField]
    Button getFree;
    [SerializeField]
    Transform panel;
    [SerializeField]
    Button ButtonRetry;
    [SerializeField]
    Slider slider;
    Animator animator;
    Slider m_Slider;

    bool m_Playing;
    float m_TimerCount;
    bool m_IsShowed;

    void LateUpdate()
    {
        if (m_Playing)
        {
            // Each frame closes the fraction deltaTime / m_TimerCount of the remaining gap to 1;
            // with m_TimerCount 1.8 and a 0.018 s frame, a slider at 0 moves to 0.01, and one at
            // 0.5 moves to 0.505.
            m_Slider.value += (1 - m_Slider.value) * Time.deltaTime / m_TimerCount;
            if (m_Slider.value == 1f)
            {
                m_Playing = false;
            }
        }
    }

    public override void DidInitUI()
    {
        animator = GetComponent<Animator>();
        m_Slider = GetComponentInChildren<Slider>();
    }

    public override void DidShowUI()
    {
        gameObject.SetActive(true);
                // The button is enabled only when a rewarded video can be shown; when none is
                // ready, its active state is left as it was.
                if (AdManager.Instance.IsVideoReady())
                {
                    getFree.gameObject.SetActive(true);
                    HESingleton<DCManager>.Instance.ShowVideoAdsBtn();
                }

        panel.gameObject.SetActive(false);
        HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.TutorialsUI);
        CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.PullUp);
        HESingleton<InputManager>.Instance.IsPlayAnswer = true;
        animator.Play("PlayAnswerIn", -1, 0f);
    }

    public override void DidHideUI()
    {
        // When IsMoveCube is set, the current level is reloaded by index before playback stops and
        // input leaves answer mode.
        if (Singleton<LevelManager>.Instance.IsMoveCube)
        {
            Singleton<LevelManager>.Instance.LoadLevel(Singleton<LevelManager>.Instance.GetCurrentLevelIndex());
        }
        CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.Default);
        HESingleton<Answer>.Instance.StopPlayAnswer();
        HESingleton<InputManager>.Instance.IsPlayAnswer = false;
        animator.Play("PlayAnswerOut", -1, 0f);
    }

    public override void DidOnClick(GameObject sender)
    {
        if (m_CanTouch == false)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlayButtonEffect();
        switch (sender.name)
        {
            case "ButtonCancel":
                // Clearing m_CanTouch makes this UI ignore further clicks while it hides.
                m_CanTouch = false;
                HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.AnswerUI);
                break;
            case "GetFree":
                HESingleton<DCManager>.Instance.HitVideoAdsBtn();
                if (AdManager.Instance.IsVideoReady())
                {
                    // Only a finished video plays the answer; a skipped or failed one closes the
                    // answer UI instead.
                    var options = new ShowOptions { resultCallback = delegate(ShowResult result)
                        {
                            if (result == ShowResult.Finished)
                            {
                                PlayAnswerModel();
                            }
                            else
                            {
                                HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.AnswerUI);
                            }
                        }
                    };

                    AdManager.Instance.ShowAdVideo(options);
                }
                break;
            case "ButtonRetry":
                // Playback is stopped before the reload and restarted afterwards on the same level
                // index.
                HESingleton<Answer>.Instance.StopPlayAnswer();
                Singleton<LevelManager>.Instance.LoadLevel(Singleton<LevelManager>.Instance.GetCurrentLevelIndex());
                HESingleton<Answer>.Instance.PlayAnswer(Singleton<LevelManager>.Instance.GetCurrentLevelIndex());
                break;
        }
    }

    public void SetScrollbarProgress(int count, float timer = 0)
    {
        // timer acts only as a switch: 0 starts the easing in LateUpdate, and any other value
        // stops it and empties the slider. m_TimerCount is recomputed in both cases.
        if (timer == 0)
        {
            m_Playing = true;
        }
        else
        {
            m_Playing = false;
            m_Slider.value = 0f;
        }

        // The factor is 2.3/5 - 0.5/5 = 0.36, so a count of 5 gives 1.8.
        m_TimerCount = count * (2.3f / 5 - 0.5f / 5); //The aniamtion length
    }

    void PlayAnswerModel()
    {
            // Records that the current level's answer was watched, swaps the video button for the
            // panel, then restarts playback, reloading the level first when IsMoveCube is set.
            Singleton<GameDataManager>.Instance.SetAnswerPlayed(Singleton<LevelManager>.Instance.GetCurrentLevelIndex(), true);
            CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.Default);
            getFree.gameObject.SetActive(false);
            panel.gameObject.SetActive(true);
            animator.Play("ShowSlider", -1, 0f);
            HESingleton<Answer>.Instance.StopPlayAnswer();

            if (Singleton<LevelManager>.Instance.IsMoveCube)
            {
                Singleton<LevelManager>.Instance.LoadLevel(Singleton<LevelManager>.Instance.GetCurrentLevelIndex());
            }
            HESingleton<Answer>.Instance.PlayAnswer(Singleton<LevelManager>.Instance.GetCurrentLevelIndex());


    }
}
