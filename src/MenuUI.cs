/*
 * Runs the in-level menu: a side panel that slides out via ButtonOut, with actions for level
 * select, retry, BackSpaceOneStep and the answer. Update keeps buttonOut's visibility in step with
 * UIManager.LockUI. It also counts down m_ButtonsHideTimer, which asks UIManager to slide the
 * panel back in after 5 seconds; retry, resume and opening the panel restart that timer.
 * PlayAnimation runs the animator clips, and m_ButtonsOut and m_AnswerShowed make repeated
 * requests for the current state do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuUI : BaseUI {

	private Transform m_Transform;
	/// <summary>
	/// Starts true, so the first ButtonsIn request, such as the first timer expiry, actually plays
	/// its clip.
	/// </summary>
	private bool m_ButtonsOut = true;
	private bool m_AnswerShowed = false;
	private float m_ButtonsHideTimer = 5.0f;

	private Animator animator;

	[SerializeField]
	private RectTransform buttons;

	[SerializeField]
	private Image buttonImage;

	[SerializeField]
	private Button buttonOut;

	[SerializeField]
	private Button buttonAnswer;
	[SerializeField]
	private Image buttonAnswerImage;

	[SerializeField]
	private Text buttonRetryText;

	private float m_ButtonsWidth;

	void Update()
	{
		// These two checks mirror buttonOut to LockUI every frame: buttonOut is re-enabled once
		// LockUI clears and disabled while LockUI is set.
		if(buttonOut.IsActive() == false && !HESingleton<UIManager>.Instance.LockUI)
		{
			buttonOut.gameObject.SetActive(true);

			if(!Singleton<GameDataManager>.Instance.IsTutorialFinished)
			{
				// During the tutorial, the image is made fully transparent at once instead of
				// fading in.
				buttonImage.GetComponent<Image>().CrossFadeAlpha(0f, 0f, false);
			}
			else
			{
				buttonImage.GetComponent<Image>().CrossFadeAlpha(1f, 0.15f, false);
			}
		}

		if(buttonOut.IsActive() == true && HESingleton<UIManager>.Instance.LockUI)
		{
			buttonOut.gameObject.SetActive(false);
		}

		//揭晓动画倒计时
		if(m_ButtonsHideTimer > 0)
		{
			m_ButtonsHideTimer -= Time.deltaTime;
			// The timer only counts while positive, so ButtonsIn is requested once, 5 s after the
			// last restart.
			if(m_ButtonsHideTimer <= 0)
			{
				HESingleton<UIManager>.Instance.MenuAnimation(UIManager.AniType.ButtonsIn);
			}
		}
	}

	public override void DidInitUI()
	{
		m_Transform = this.transform;
		animator = this.GetComponent<Animator>();
		m_ButtonsWidth = buttons.rect.width;
	}

	public override void DidShowUI()
	{
		HESingleton<UIManager>.Instance.LockUI = false;
		buttonImage.GetComponent<Image>().CrossFadeAlpha(1f, 0.15f, false);
		HESingleton<InputManager>.Instance.UnlockUIShowed();
	}

	public override void DidHideUI()
	{
		// If the panel is out, it is slid in first, and CloseActivity waits 0.5 s so the clip can
		// play.
		if(m_ButtonsOut)
		{
			HESingleton<UIManager>.Instance.MenuAnimation(UIManager.AniType.ButtonsIn);
			Invoke("CloseActivity", 0.5f);
		}
		else
		{
			CloseActivity();	
		}
	}

	public void CloseActivity()
	{
		m_SelfShowed = false;

		if(!Singleton<GameDataManager>.Instance.IsTutorialFinished)
		{
			buttonImage.GetComponent<Image>().CrossFadeAlpha(0f, 0.15f, false);
		}
		else if(HESingleton<UIManager>.Instance.LockUI)
		{
			buttonImage.GetComponent<Image>().CrossFadeAlpha(0f, 0.15f, false);
			Invoke("CloseButtonActivity", 0.15f);
		}
		else
		{
			buttonImage.GetComponent<Image>().CrossFadeAlpha(1f, 0.15f, false);
		}
	}

	void CloseButtonActivity()
	{
		buttonOut.gameObject.SetActive(false);
	}

	public override void DidOnClick(GameObject sender)
	{
		// While the tutorial is unfinished, every menu click on level 1 is ignored before any
		// sound plays.
		if(!Singleton<GameDataManager>.Instance.IsTutorialFinished && Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == 1)
			return;

		Singleton<SoundManager>.Instance.PlayButtonEffect();

		switch (sender.name)
		{
			case "ButtonMenu":
				if(Singleton<GameDataManager>.Instance.LockControls == true)
					return;

				CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.MoveUp);
				HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.ChooseLevelUI);

				break;
			case "ButtonRetry":
				//揭晓动画倒计时
				m_ButtonsHideTimer = 5.0f;
				if(Singleton<GameDataManager>.Instance.LockControls == true)
					return;

				Statistices.Instance.StatisticesLevelData();
				GameManager.Instance.ReloadLevel();
				Statistices.Instance.StopRecordingVideo();
				break;
			case "ButtonResume":
				//揭晓动画倒计时
				m_ButtonsHideTimer = 5.0f;

				HESingleton<BackSpace>.Instance.BackSpaceOneStep();
				break;
			case "ButtonAnswer":
				HESingleton<UIManager>.Instance.MenuAnimation(UIManager.AniType.MenuHide);

				// LevelAnswer is reported, with the level's replay count, only while
				// GetAnswerPlayed is false for the current level.
				if(!Singleton<GameDataManager>.Instance.GetAnswerPlayed(Singleton<LevelManager>.Instance.GetCurrentLevelIndex()))
				{
					int currentLevel = Singleton<LevelManager>.Instance.GetCurrentLevelIndex();
					HESingleton<DCManager>.Instance.LevelAnswer(currentLevel, Singleton<GameDataManager>.Instance.GetReplayCount(currentLevel));
				}

				HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.AnswerUI);
				break;
			case "ButtonOut":
				m_ButtonsHideTimer = 5.0f;
				HESingleton<UIManager>.Instance.MenuAnimation(UIManager.AniType.ButtonsOut);

				break;
			default:
				Debug.Log("undefine name:" + sender);
				break;
		}
	}
	
	public void PlayAnimation(UIManager.AniType type)
	{
		//显示菜单动画
		if(type == UIManager.AniType.MenuShow)
		{
			animator.Play("MenuShow", -1, 0);
		}
		//隐藏菜单动画
		else if(type == UIManager.AniType.MenuHide)
		{
			animator.Play("MenuHide", -1, 0);
		}
		//显示Answer动画
		else if(type == UIManager.AniType.AnswerIn)
		{
			// AnswerIn runs once until AnswerOut, and only when AdManager reports a video ready.
			// Otherwise the request is dropped with no state change.
			if(m_AnswerShowed == false)
            {
				if(!AdManager.Instance.IsVideoReady())
					return;

                animator.Play("AnswerIn", -1, 0);
                m_AnswerShowed = true;
            }
		}
		//隐藏Answer动画
		else if(type == UIManager.AniType.AnswerOut)
        {
			if(m_AnswerShowed == true)
            {
                animator.Play("AnswerOut", -1, 0);
                m_AnswerShowed = false;
            }
		}
		//边按钮消失动画
		else if(type == UIManager.AniType.ButtonsOut)
		{
			if(m_ButtonsOut == false && !HESingleton<UIManager>.Instance.LockUI)
			{
				// The answer button is enabled and opaque only when GetAnswerExpect is above -10
				// and a video is ready. Otherwise it is disabled and drawn at 30% alpha.
				if(Singleton<GameDataManager>.Instance.GetAnswerExpect(Singleton<LevelManager>.Instance.GetCurrentLevelIndex()) > -10f)
				{
					if(AdManager.Instance.IsVideoReady())
					{
						buttonAnswer.enabled = true;
						buttonAnswerImage.color = new Color(1f, 1f, 1f, 1f);
					}
					else
					{
						buttonAnswer.enabled = false;
						buttonAnswerImage.color = new Color(1f, 1f, 1f, 0.3f);
					}
				} else {
					buttonAnswer.enabled = false;
					buttonAnswerImage.color = new Color(1f, 1f, 1f, 0.3f);
				}
				
				animator.Play("ButtonsOut", -1, 0);

				// French and German devices get a 14-point retry label.
				if(HEPlatform.CurrentDeviceLanguage() == SystemLanguage.French || HEPlatform.CurrentDeviceLanguage() == SystemLanguage.German)
				{
					buttonRetryText.fontSize = 14;
				}

				m_ButtonsOut = true;
				// The base-class m_SelfShowed flag is set when the panel slides out and cleared in
				// CloseActivity.
				m_SelfShowed = true;
			}
		}
		//边按钮出现动画
		else if(type == UIManager.AniType.ButtonsIn)
		{
			if(m_ButtonsOut)
			{
				animator.Play("ButtonsIn", -1, 0);
				m_ButtonsOut = false;
			}

		}
		else
		{
			Debug.Log("Play Animation Error!!!");
		}
	}

	public bool IsPointerOverGameObject(Vector3 touchPos)
	{
		// Only x is tested: a touch within 1.3 panel widths of x = 0 counts as over the menu. For
		// example, a width of 100 covers x below 130.
		if(touchPos.x < m_ButtonsWidth * 1.3f)
			return true;

		return false;
	}

	public void ShakeAnswer()
	{
		// Replays AnswerIn whenever a video is ready, without checking or changing m_AnswerShowed.
		if(AdManager.Instance.IsVideoReady())
		{
			animator.Play("AnswerIn", -1, 0);
		}
	}
}
