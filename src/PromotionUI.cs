/*
 * Shows a pop-up that promotes another app. SettingUI passes in a bundle id, a link and a button
 * sprite through ShowUI, which scales the panel in and locks input. Clicking the ad records the
 * bundle with GameDataManager before it opens the link. Both buttons end with UIManager hiding the
 * panel, which then scales out and closes after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromotionUI : BaseUI
{
	public GameObject m_BtnAdForPromotion;

	private string m_PromotionLinkUrl;
	private string m_Bundle;

	public override void DidInitUI()
	{
		// The panel starts at zero scale, so it stays invisible until ShowUI tweens it up.
		transform.localScale = Vector3.zero;
	}

	public override void DidShowUI()
	{

	}

	public override void DidHideUI()
	{
		Tweener.ScaleTo(gameObject, new Vector3(1.0f, 1.0f, 1.0f), Vector3.zero, 0.3f, 0.0f, Tweener.TweenerEaseType.EaseInBack, null );
		// The one-second delay outlasts the 0.3-second shrink, so the panel closes only after it
		// has vanished.
		Invoke ("CloseActivity", 1.0f);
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
		case "BtnCloseAdForPromotion":
			m_CanTouch = false;
			HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.PromotionUI);
			break;
		case "BtnAdForPromotion":
			// SettingUI calls GetBundleId for the same id and drops a loaded promotion when that
			// call returns true.
			Singleton<GameDataManager>.Instance.SetBundleId (m_Bundle, true);
			Application.OpenURL (m_PromotionLinkUrl);
			HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.PromotionUI);
			break;
		default :
			Debug.Log ("undefine name:" + sender);
			break;
		}
	}

	public void ShowUI(string bundleId, string promotionLinkUrl, Sprite sprite)
	{
		if(!m_SelfShowed)
		{
			// Inside this branch the flag always becomes true, so repeated calls while the panel
			// is shown do nothing.
			m_SelfShowed = !m_SelfShowed;
			HESingleton<InputManager>.Instance.LockUIShowed();
			InitSuper();
			gameObject.SetActive(true);
			Tweener.ScaleTo(gameObject, Vector3.zero, new Vector3(1.0f, 1.0f, 1.0f), 0.3f, 0.0f, Tweener.TweenerEaseType.EaseInBack, null );
			m_PromotionLinkUrl = promotionLinkUrl;
			m_Bundle = bundleId;
			m_BtnAdForPromotion.GetComponent<Button>().image.sprite = sprite;
			HESingleton<DCManager>.Instance.ShowPromotionGame();
		}
	}
}
