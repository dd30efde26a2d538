/*
 * Shows the end-of-game panel with follow buttons that open external pages. DidInitUI caches the
 * Animator and uses IsChina to show either the facebook and twitter buttons or only webo. Because
 * IsChina returns false, the facebook and twitter pair is shown. Each follow click opens its page
 * and reports HitDynamicFollowBtn. ButtonCancel clears m_CanTouch and asks UIManager to hide the
 * panel.
 */
using UnityEngine;

public class GameFinishedUI : BaseUI {

	public GameObject facebook;

	public GameObject twitter;
	
	public GameObject webo;

	private Animator animator;

	public override void DidInitUI()
	{
		animator = this.GetComponent<Animator>();

		if(IsChina())
		{
			InChina();
		}
		else
		{
			ForeignCountry();
		}
	}

	public override void DidShowUI()
	{
		this.gameObject.SetActive(true);
		animator.Play("GameFinishIn", -1, 0);
	}

	public override void DidHideUI()
	{
		animator.Play("GameFinishOut", -1, 0);
	}

	public override void DidOnClick(GameObject sender)
	{
		if(m_CanTouch == false)
			return;

		Singleton<SoundManager>.Instance.PlayButtonEffect();

		// Buttons are matched by GameObject name, so renaming a button in the scene sends its
		// clicks to the default log branch.
		switch (sender.name)
		{
			case "ButtonFa":
				Application.OpenURL("https://www.facebook.com/examplestudio/");
				HESingleton<DCManager>.Instance.HitDynamicFollowBtn();
				break;
			case "ButtonTwitter":
				Application.OpenURL("https://twitter.com/ExampleStudio");
				HESingleton<DCManager>.Instance.HitDynamicFollowBtn();
				break;
			case "ButtonWebo":
				Application.OpenURL("http://weibo.com/u/1000000000");
				HESingleton<DCManager>.Instance.HitDynamicFollowBtn();
				break;
			case "ButtonCancel":
				// m_CanTouch is cleared before hiding, so taps during the out-clip return at the
				// guard above.
				m_CanTouch = false;
				HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.GameFinishedUI);
				break;
			default:
				Debug.Log("undefine name:" + sender.name);
				break;
		}
	}

	private void InChina()
	{
		facebook.SetActive(false);
		twitter.SetActive(false);
		webo.SetActive(true);
	}

	private void ForeignCountry()
	{
		facebook.SetActive(true);
		twitter.SetActive(true);
		webo.SetActive(false);
	}

	private bool IsChina()
	{
		return false;
	}
}
