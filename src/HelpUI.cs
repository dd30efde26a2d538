/*
 * Help panel that resizes its description texts by system language on each show and routes its
 * close button through UIManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HelpUI : BaseUI {

	private Animator animator;

	[SerializeField]
	private List<Text> describe;

	public override void DidInitUI()
	{
		animator = this.GetComponent<Animator>();
	}

	public override void DidShowUI()
	{
		this.gameObject.SetActive(true);
		// BigFont is false for German and French, so those languages get font size 15 and every
		// other language gets 25. The size is reapplied on every show, so a language change takes
		// effect the next time the panel opens.
		if(BigFont())
        {
            foreach (Text text in describe)
            {
                text.GetComponent<Text>().fontSize = 25;
            }
        }
        else
        {
            foreach (Text text in describe)
            {
                text.GetComponent<Text>().fontSize = 15;
            }
        }
	}

	public override void DidHideUI()
	{
		animator.Play("HelpOut", -1, 0);
	}

	public override void DidOnClick(GameObject sender)
	{
		if(m_CanTouch == false)
			return;

		Singleton<SoundManager>.Instance.PlayButtonEffect();

		switch (sender.name)
		{
			case "ButtonCancel":
				// Clearing m_CanTouch before HideUI makes any further taps return at the guard
				// while the panel closes.
				m_CanTouch = false;
				HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.HelpUI);
				break;
			default:
				break;
		}
	}

	private bool BigFont()
	{
		Debug.Log("Application.systemLanguage: " + Application.systemLanguage);
        if (Application.systemLanguage == SystemLanguage.German || Application.systemLanguage == SystemLanguage.French)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
}
