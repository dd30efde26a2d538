/*
 * Offers a purchase that skips the current level and unlocks every level. The buy button requests
 * payment and pauses sound. PaymentComplete, which DidInitUI registers with HEGspKit, resumes
 * sound and, on success, skips the level and hides the panel. Because the handler is assigned
 * rather than added, payment results go to whichever of this class and SettingUI ran DidInitUI
 * last.
 */
using UnityEngine;

public class PurchaseUI : BaseUI
{
	private bool m_IsShowed;

	private Animator animator;

	private bool m_SkipScuess;

	[SerializeField]
	private Transform Foreign;
	[SerializeField]
	private Transform China;

	void Awake ()
	{
		m_IsShowed = false;
		animator = GetComponent<Animator>();
	}

	public void PaymentComplete(object sender, HEGameLibEventArgs e)
	{
		Debug.Log("LayerShop message is :" + e.Message);
		Singleton<SoundManager>.Instance.PlayPause(true);

		// Expects a message of the form productId,result. The success branch acts without looking
		// at productId.
		string[] idWithResult = e.Message.Split(',');
		string productId = idWithResult[0];
		string result = idWithResult[1];
		if (result == "Success")
		{
			SkipLevel ();
			Singleton<GameDataManager>.Instance.UnLockAllLevel = true;
		}
	}

	public override void DidInitUI()
	{
		HEGspKit.PaymentComplete = PaymentComplete;
	}

	public override void DidShowUI()
	{
		gameObject.SetActive(true);
		China.gameObject.SetActive(false);
		Foreign.gameObject.SetActive(true);
	}

	public override void DidHideUI()
	{
		animator.Play("BuyNextLevelOut", -1, 0f);
		Invoke("CloseActivity", 1f);
	}

	public override void DidOnClick(GameObject sender)
	{
		if(!m_CanTouch)
		{
			return;
		}
		Singleton<SoundManager>.Instance.PlayButtonEffect();
		switch(sender.name)
		{
		case "ButtonCancel":
			m_CanTouch = false;
			HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.PurchaseUI);
			break;
		case "ButtonMoney":
			HEGspKit.RequestPayment("jellycube_iap003");
			Singleton<SoundManager>.Instance.PlayPause(false);
			HESingleton<DCManager>.Instance.PayForLevel ();
			break;
		default :
			Debug.Log("undefine name:" + sender.name);
			break;
		}
	}

	private void SkipLevel()
	{
		// The level is completed and logged as a skip only when the current level directly follows
		// the last finished one, for example level 8 with LastLevel 7. In any other case only the
		// skip counter goes up.
		if(Singleton<LevelManager>.Instance.GetCurrentLevelIndex () == Singleton<GameDataManager>.Instance.LastLevel + 1)
		{
			Statistices.Instance.StatisticesSkipMatch(AppConfig.SkipLevel, 0);
			GameManager.Instance.LevelComplete();
			Singleton<SoundManager>.Instance.PlayMagicSkip ();
			m_SkipScuess = true;
		}
		else
		{
			Singleton<GameDataManager> .Instance.SkipCount = Singleton<GameDataManager> .Instance.SkipCount + 1;
			m_SkipScuess = false;
		}
		// In both branches the camera returns to its default view before the panel hides.
		CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.Default);
		HideUI();
	}
}
