/*
 * Runs the settings panel: sound and music toggles stored through GameDataManager and
 * SoundManager, buttons to rate, follow, share and see more games, and a graphics quality cycle.
 * Awake requests promotion data in the background. If the data arrives and is not filtered out,
 * the more-games button opens PromotionUI with it; otherwise it opens the company page. DidInitUI
 * loads the saved audio flags into the toggles and registers PaymentComplete with HEGspKit.
 * DidShowUI refreshes the quality label each time the panel opens. The rate, follow, share and
 * more-games buttons also report analytics events through DCManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SettingUI : BaseUI
{
	[SerializeField]
	private GameObject muteImg;
	[SerializeField]
	private GameObject soundImg;
	[SerializeField]
	private GameObject musicOn;
	[SerializeField]
	private GameObject musicOff;
	[SerializeField]
	private GameObject facebook;
	[SerializeField]
	private GameObject weibo;
	[SerializeField]
	private GameObject weixin;

	[SerializeField]
	private GameObject selfShare;
	[SerializeField]
	private GameObject recover;
	[SerializeField]
	private GameObject quality;

	private bool m_Sound;
	private bool m_Music;

	private Transform m_Transform;

	private Animator animator;

	private bool m_IsLoadSuccess;

	private string m_PromotionLinkUrl;

	private Sprite m_Sprite;

	private string m_BundleId;

	void Awake()
	{
		m_Transform = transform;
		// The callback stores the bundle id, link and sprite only when the result is "success" and
		// GameDataManager.GetBundleId returns false for that id. PromotionUI calls SetBundleId for
		// a bundle once its ad is clicked. Until something is stored, m_IsLoadSuccess stays false
		// and ButtonMore falls back to the company page.
		HESingleton<HEADPromotion>.Instance.GetAppConfig(delegate(string result, string bundleId, string linkUrl, Texture2D texture)
		{
			if(result == "success")
			{
				if(Singleton<GameDataManager>.Instance.GetBundleId(bundleId))
				{
				 	return;
				}
				m_IsLoadSuccess = true;
				m_BundleId = bundleId;
				m_PromotionLinkUrl = linkUrl;
				// Wraps the whole texture in a sprite with a centred pivot, for use as the
				// promotion button image.
				m_Sprite = Sprite.Create(texture, new Rect(0,0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}
		});
	}

	public void PaymentComplete(object sender, HEGameLibEventArgs e)
	{
		Debug.Log("LayerShop message is :" + e.Message);
		Singleton<SoundManager>.Instance.PlayPause(true);

		// The message is split on commas as productId,result. On success, product iap003 unlocks
		// all levels and iap002 sets IsInfinity; any other id changes nothing.
		string[] idWithResult = e.Message.Split(',');
		string productId = idWithResult[0];
		string result = idWithResult[1];
		if (result == "Success")
		{
			if (productId == "jellycube_iap003")
			{
				Singleton<GameDataManager>.Instance.UnLockAllLevel = true;
			}
			if (productId == "jellycube_iap002")
			{
				Singleton<GameDataManager>.Instance.IsInfinity = true;
			}
		}
	}

	public override void DidInitUI()
	{
		animator = GetComponent<Animator>();
		m_Sound = Singleton<GameDataManager>.Instance.IsSound;
		m_Music = Singleton<GameDataManager>.Instance.IsMusic;
		// The social buttons are chosen once here, not each time the panel is shown.
		ButtonStatus();
		SoundStatus(m_Sound);
		MusicStatus(m_Music);
		// This assignment replaces any handler PurchaseUI set, so payment results reach whichever
		// panel initialised last.
		HEGspKit.PaymentComplete = PaymentComplete;
		SoundStatus(m_Sound);
	}

	public override void DidShowUI()
	{
		gameObject.SetActive(true);
		ChangeRecoverFunction();
		HESingleton<DCManager>.Instance.HitSettingsBtn();
	}

	public override void DidHideUI()
	{
		animator.Play("SettingUIShut", -1, 0);
	}

	public override void DidOnClick(GameObject sender)
	{
		if(!m_CanTouch)
		{
			return;
		}
		// While the tutorial is unfinished and the current level is 1, every button is blocked,
		// including close.
		if (!Singleton<GameDataManager>.Instance.IsTutorialFinished && Singleton<LevelManager>.Instance.GetCurrentLevelIndex () == 1)
		{
			return;
		}
		Singleton<SoundManager>.Instance.PlayButtonEffect();
		switch(sender.name)
		{
		case "ButtonCancel":
			m_CanTouch = false;
			HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.SettingUI);
			break;
		case "ButtonSound":
			// The toggle goes through SoundStatus, so the new value is saved at once.
			m_Sound = !m_Sound;
			SoundStatus(m_Sound);
			break;
		case "ButtonMusic":
			m_Music = !m_Music;
			MusicStatus(m_Music);
			break;
		case "ButtonHelp":
			HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.HelpUI);
			break;
		case "ButtonRateUs":
			HEPlatform.OpenAppWithIdentifier(AppConfig.AppIdentifier, false);
			Singleton<GameDataManager>.Instance.Evaluate = true;
			HESingleton<DCManager>.Instance.HitStaticReviews ();
			break;
		case "ButtonLikeUs":
			if(IsChina())
			{
				Application.OpenURL("http://weibo.com/u/0000000000");
			}
			else
			{
				Application.OpenURL("https://www.facebook.com/gallania/?pnref=story");
			}
			HESingleton<DCManager>.Instance.HitFollowBtn ();
			break;
		case "ButtonShare":
			if(IsChina())
			{
				// The translated text gets the current level index in place of its count
				// placeholder. Both share paths attach Icon.png from persistentDataPath.
				HEShareKit.WXShareAppContent(HESingleton<Localizatron>.Instance.Translate("kAppName"), HESingleton<Localizatron>.Instance.Translate("kAppWXShareSNSText", "count", string.Format("{0}",Singleton<LevelManager>.Instance.GetCurrentLevelIndex())), Application.persistentDataPath + "/Icon.png", AppConfig.AppUrl, 0);
			}
			else
			{
				HEPlatform.Share(HESingleton<Localizatron>.Instance.Translate("kAppShareSNSText"), Application.persistentDataPath + "/Icon.png", AppConfig.AppUrl);
			}
			HESingleton<DCManager>.Instance.HitStaticShareBtn ();
			break;
		case "ButtonMore":
			if(m_IsLoadSuccess)
			{
				HESingleton<UIManager>.Instance.PromotionUIShowUI(m_BundleId, m_PromotionLinkUrl,m_Sprite);
			}
			else
			{
				Application.OpenURL(AppConfig.CompanyHome);
			}
			HESingleton<DCManager>.Instance.HitBeltedorMini ();
			break;
		case "ButtonRecover":
			ChangeQualitySettings();
			break;
		default :
			Debug.Log("undefine name:" + sender);
			break;
		}
	}

	private void SoundStatus(bool status)
	{
		if(status)
		{
			soundImg.gameObject.SetActive(true);
			muteImg.gameObject.SetActive(false);
		}
		else
		{
			soundImg.gameObject.SetActive(false);
			muteImg.gameObject.SetActive(true);
		}
		// Because the value is saved here, the first call from DidInitUI writes back the value it
		// just read.
		Singleton<GameDataManager>.Instance.IsSound = status;
	}

	private void MusicStatus(bool status)
	{
		if(status)
		{
			musicOn.gameObject.SetActive(true);
			musicOff.gameObject.SetActive(false);
		}
		else
		{
			musicOn.gameObject.SetActive(false);
			musicOff.gameObject.SetActive(true);
		}
		// Music state is not stored in this class; it is handed to SoundManager.PlayStatus.
		Singleton<SoundManager>.Instance.PlayStatus(status);
	}

	private void ButtonStatus()
	{
		if(IsChina())
		{
			facebook.SetActive(false);
			selfShare.SetActive(false);
			weibo.SetActive(true);
			weixin.SetActive(true);
		}
		else
		{
			facebook.SetActive(true);
			selfShare.SetActive(true);
			weibo.SetActive(false);
			weixin.SetActive(false);
		}
	}

	private bool IsChina()
	{
		// Returns a constant false, so every caller takes its non-China branch.
		return false;
	}

	private void ChangeQualitySettings()
	{
		// Cycles through the quality bands by level index. Below 3 jumps to 3 (medium), 3 or 4
		// jumps to 5 (high), and 5 or above wraps to 1 (low). For example, index 0 becomes 3 and
		// index 5 becomes 1, and the label then names the new band.
		int qualitySttings = QualitySettings.GetQualityLevel();
		if(qualitySttings < 3)
		{
			QualitySettings.SetQualityLevel(3);
			quality.GetComponentInChildren<Text>().text = HESingleton<Localizatron>.Instance.Translate("kMediumQuality");
		}
		else if(qualitySttings < 5)
		{
			QualitySettings.SetQualityLevel(5);
			quality.GetComponentInChildren<Text>().text = HESingleton<Localizatron>.Instance.Translate("kHighQuality");
		}
		else
		{
			QualitySettings.SetQualityLevel(1);
			quality.GetComponentInChildren<Text>().text = HESingleton<Localizatron>.Instance.Translate("kLowQuality");
		}
	}

	private void ChangeRecoverFunction()
	{
		// Replaces the recover button with the quality button. The label uses the same bands as
		// ChangeQualitySettings, so it matches the current level before the first click.
		recover.gameObject.SetActive(false);
		quality.gameObject.SetActive(true);

		int qualitySttings = QualitySettings.GetQualityLevel();
		if(qualitySttings < 3)
		{
			quality.GetComponentInChildren<Text>().text = HESingleton<Localizatron>.Instance.Translate("kLowQuality");
		}
		else if(qualitySttings < 5)
		{
			quality.GetComponentInChildren<Text>().text = HESingleton<Localizatron>.Instance.Translate("kMediumQuality");
		}
		else
		{
			quality.GetComponentInChildren<Text>().text = HESingleton<Localizatron>.Instance.Translate("kHighQuality");
		}
	}
}
