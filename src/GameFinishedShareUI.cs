/*
 * Shows a share panel after some levels. On show it picks a localized message by the current level
 * index, turns the message's semicolon-separated parts into lines and plays the in-clip. DidInitUI
 * caches the Animator and uses IsChina to pick which share button is visible. DidOnClick uses the
 * same check to send the share through HEShareKit or HEPlatform. The base-class m_CanTouch flag
 * gates clicks and is cleared on cancel, so later taps return early while the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFinishedShareUI : BaseUI {

	[SerializeField]
	private GameObject weixin;
	
	[SerializeField]
	private GameObject selfShare;

	[SerializeField]
	private Text ShareContent;

	private Animator animator;

	public override void DidInitUI()
	{
		animator = this.GetComponent<Animator>();
		ButtonStatus();
	}

	public override void DidShowUI()
	{
		this.gameObject.SetActive(true);

		// Levels 18, 50 and 62 and the last level (AppConfig.GameLevelCount) each select a text
		// key. Any other level leaves ShareContent holding the text it already had.
		if(Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == 18)
		{
			BreakUp(HESingleton<Localizatron>.Instance.Translate("kLevelShare1"),ShareContent);
		}
		else if( Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == 50 || Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == 62)
		{
			BreakUp( HESingleton<Localizatron>.Instance.Translate("kLevelShare2"),ShareContent);
		}
		else if(Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == AppConfig.GameLevelCount)
		{		
			BreakUp(HESingleton<Localizatron>.Instance.Translate("kFinishedGameShare"),ShareContent);
		}

		// Layer -1 with normalized time 0 restarts the clip from its beginning on every show.
		animator.Play("GameFinishedShareUIIn", -1, 0);
	}

	public override void DidHideUI()
	{
		animator.Play("GameFinishedShareUIOut", -1, 0);
	}

	public override void DidOnClick(GameObject sender)
	{
		if(m_CanTouch == false)
			return;

        // While the tutorial is unfinished, clicks on level 1 are dropped before the button sound
        // plays.
        if (Singleton<GameDataManager>.Instance.IsTutorialFinished == false &&
            Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == 1)
            return;

		Singleton<SoundManager>.Instance.PlayButtonEffect();

		switch (sender.name)
		{
			case "ButtonCancel":
				m_CanTouch = false;
				HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.GameFinishedShareUI);
				break;
			case "ButtonShare":
				// IsChina returns false, so this switch takes the else branch and calls
				// HEPlatform.Share.
				if(IsChina())
				{
					// The level index is formatted as a string and passed under the "count"
					// argument of the kAppWXShareSNSText translation.
					HEShareKit.WXShareAppContent(HESingleton<Localizatron>.Instance.Translate("kAppName"),
					                             HESingleton<Localizatron>.Instance.Translate("kAppWXShareSNSText","count",string.Format("{0}",Singleton<LevelManager>.Instance.GetCurrentLevelIndex())),
					                             Application.persistentDataPath + "/Icon.png",
					                             "https://play.google.com/store/apps/details?id=com.example.JellyCube");
				}
				else
				{
					HEPlatform.Share(HESingleton<Localizatron>.Instance.Translate("kAppShareSNSText"),Application.persistentDataPath + "/Icon.png","https://play.google.com/store/apps/details?id=com.example.JellyCube");
				}
				// The share hit is reported once either share call returns, whichever branch ran.
				HESingleton<DCManager>.Instance.HitStaticShareBtn();
				break;
			default:
				Debug.Log("undefine name:" + sender);
				break;
		}
	}

	private void ButtonStatus()
	{
		// The two share buttons are kept mutually exclusive. With IsChina false, selfShare is
		// shown and weixin is hidden.
		if(IsChina())
		{
			selfShare.SetActive(false);
			weixin.SetActive(true);
		}
		else
		{
			selfShare.SetActive(true);
			weixin.SetActive(false);
		}
	}

	private bool IsChina()
	{
		return false;
	}

	//停顿处理
	private void BreakUp(string textStr, Text txt)
	{
		// Each ';' becomes a line break, so "A;B;C" yields "A\nB\nC". A string with no ';' gives a
		// one-element array and is copied unchanged. The loop adds a newline after every part but
		// the last, so no trailing break appears.
		string[] str = textStr.Split(';');
		txt.text = string.Empty;
		
		for(int i = 0; i < str.Length -1; i++)
		{
			txt.text += str[i] + '\n';
		}
		
		txt.text += str[(str.Length -1)];
	}
}
