/*
 * Shows tutorial text and direction animations on certain levels. DidShowUI keeps the panel only
 * on levels 1, 5, 6 and 21, and on level 41 when not loading; on other levels it hides the panel.
 * TutorialsWords sets the translated text, and LateUpdate scrolls long text leftward in a loop.
 * PlayAnimation picks a direction clip by step number. Both methods skip a repeat of the last key
 * or step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Experimental.Director;
public class TutorialsUI : BaseUI
{
	public Text m_Words;
	public Image m_DirectionImg;

	private Animator animator;

	private string m_LastKey;
	private int m_LastStep;

	private bool m_WordsMove;
	float posy;

	private void Awake()
	{
		animator = GetComponent<Animator>();
	}

	void LateUpdate()
	{
		if(m_WordsMove)
		{
			// The text moves 3 units left per frame and wraps back to x = 500 once it passes -700,
			// keeping the y value captured in DidInitUI.
			if(m_Words.transform.localPosition.x < -700)
			{
				m_Words.transform.localPosition = new Vector3(500f, posy, 0f);
			}
			else
			{
				m_Words.transform.localPosition -= new Vector3(3f, 0f, 0f);
			}
		}
	}

	public override void DidInitUI()
	{
		// Saved once so that TutorialsWords and the scroll keep the text's original height. Both
		// depend on DidInitUI having run.
		posy = m_Words.transform.localPosition.y;
	}

	public override void DidShowUI()
	{
		gameObject.SetActive(true);
		HESingleton<UIManager>.Instance.LockUI = false;
		HESingleton<InputManager>.Instance.UnlockUIShowed();

		int levelIndex = Singleton<LevelManager>.Instance.GetCurrentLevelIndex();
		if(levelIndex == 1
		   || levelIndex == 5
		   || levelIndex == 6
		   || levelIndex == 21
		   || (levelIndex == 41 && !GameManager.Instance.IsLoading))
		{
			gameObject.SetActive(true);
			HESingleton<UIManager>.Instance.LockUI = false;
			HESingleton<InputManager>.Instance.UnlockUIShowed();
		}
		else
		{
			HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.TutorialsUI);
		}
	}

	public override void DidHideUI()
	{
		m_DirectionImg.transform.localScale = new Vector3(0, 0, 0);
		CloseActivity();
	}

	public override void DidOnClick(GameObject sender)
	{

	}

	/// <summary>
	/// 显示指引文字
	/// </summary>
	public void TutorialsWords(string key)
	{
		if(m_LastKey == key)
		{
			return;
		}
		m_LastKey = key;
		string words = HESingleton<Localizatron>.Instance.Translate(key);
		m_Words.text = words;
		// Korean text of 27 or more characters, or Japanese text of 22 or more, scrolls from x =
		// 600; other text scrolls at 45 or more. So Korean text of 30 characters scrolls, while
		// Korean text of 25 falls through to the 45 check and stays still.
		if((Application.systemLanguage == SystemLanguage.Korean && words.Length >= 27)
		   || (Application.systemLanguage == SystemLanguage.Japanese && words.Length >= 22))
		{
			m_WordsMove = true;
			m_Words.transform.localPosition = new Vector3(600f, posy, 0f);
		}
		else if(words.Length >= 45)
		{
			m_WordsMove = true;
			m_Words.transform.localPosition = new Vector3(600f, posy, 0f);
		}
		else
		{
			m_WordsMove = false;
			m_Words.transform.localPosition = new Vector3(0f, posy, 0f);
		}
	}

	/// <summary>
	/// 播放方向动画
	/// </summary>
	public void PlayAnimation(int key)
	{
		if(!m_SelfShowed)
		{
			return;
		}
		// m_LastStep starts at 0, so a first call with key 0 is ignored. Keys up to 2 play the
		// right-direction clip, and larger keys play the up-direction clip.
		if(m_LastStep == key)
		{
			return;
		}
		m_LastStep = key;
		if(key <= 2)
		{
			animator.Play("TutorialsStepRight", -1, 0);
		}
		else
		{
			animator.Play("TutorialsStepUp", -1, 0);
		}
	}

	/// <summary>
	/// 停止播放动画
	/// </summary>
	public void StopAnimation()
	{
		animator.Stop();
	}
}
