/*
 * Builds a share card with the player's achievement title, finished level count and a percentage,
 * then captures that part of the screen and shares it. DidShowUI fills in the texts and starts a
 * coroutine. The coroutine waits for rendering to finish, reads a 9:16 region centred on the
 * screen into a PNG file, and one second later passes the file to HEShareKit and hides the panel.
 * SetPanelSize must run first, in DidInitUI, because it computes that region and the background
 * scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShareUI : BaseUI
{
	public RectTransform BackGround;

	public Text achievement;
	public Text score;
	public Text percentage;

	private float m_Width;
	private float m_Height;
	private float m_Scale;

	private Rect m_Rect;

	public override void DidInitUI()
	{
		SetPanelSize();
		HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.ShareUI);
	}

	public override void DidShowUI()
	{
		gameObject.SetActive(true);
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		BackGround.localScale = new Vector3(m_Scale, m_Scale, m_Scale);
		GetAchievement();
		score.text = string.Format("{0}", Singleton<GameDataManager>.Instance.LastLevel);
		percentage.text = GetPercentage();
		StartCoroutine(Screenshot());
	}

	public override void DidHideUI()
	{
		transform.localScale = new Vector3(0f, 0f, 0f);
		Invoke("CloseActivity", 1f);
	}

	public override void DidOnClick(GameObject sender)
	{

	}

	private void SetPanelSize()
	{
		m_Height = Screen.height;
		// Sizes the background as a 9:16 portrait box as tall as the screen. A screen 1920 pixels
		// high gives a width of 1080.
		m_Width = m_Height * 9.0f / 16.0f;
		BackGround.sizeDelta = new Vector2(m_Width, m_Height);
		m_Rect = new Rect();
		Vector3[] corners = new Vector3[4]; 
		BackGround.GetWorldCorners(corners);
		m_Rect.width = corners[2].x - corners[0].x;
		m_Rect.height = corners[2].y - corners[0].y;
		// The ratio of canvas size to world-space width. DidShowUI applies it as the background's
		// scale.
		m_Scale = BackGround.sizeDelta.x / m_Rect.width;
		m_Rect.width = BackGround.sizeDelta.x;
		m_Rect.height = BackGround.sizeDelta.y;
		// Centres the capture rect in screen pixels. On a 1080x1920 screen, x and y both come out
		// as 0.
		m_Rect.x = Screen.width * 0.5f - m_Rect.width / 2f;
		m_Rect.y = Screen.height * 0.5f - m_Rect.height / 2f;
	}

	private int GetFinishLevelCount()
	{
		int total = Singleton<GameDataManager>.Instance.LastLevel;
		int skip = 0;
		// Counts the levels from 1 to LastLevel whose skip flag is 1 and subtracts them, so
		// skipped levels do not count as finished.
		for (int i = 1; i <= total; i++)
		{
			if (Singleton<GameDataManager>.Instance.GetGameLevelSkip(i) == 1)
			{
				skip++;
			}
		}
		return total - skip;
	}

	private string GetPercentage()
	{
		int result = 0;
		float tem = 0.0f;
		// A logarithmic curve scaled so that 120 finished levels give log10(51)/log10(51) = 100.
		// One is added and the result is clamped to 8..100. For example, 12 levels give
		// log10(6)/log10(51)*100 ≈ 45.6, shown as 46, and 0 levels give 1, which is raised to 8.
		tem = Mathf.Log10(GetFinishLevelCount() * 5.0f / 12.0f + 1.0f) / Mathf.Log10(51.0f) * 100.0f;
		result = (int)(tem) + 1;
		if (result < 8)
		{
			result = 8;
		}
		if (result > 100)
		{
			result = 100;
		}
		return string.Format("{0}",result);
	}

	private void GetAchievement()
	{
		int tem = 0;
		if (GetFinishLevelCount() <= 5)
		{
			tem = 1;
		}
		else if (GetFinishLevelCount() <= 10)
		{
			tem = 2;
		}
		else if (GetFinishLevelCount() <= 20)
		{
			tem = 3;
		}
		else if (GetFinishLevelCount() <= 30)
		{
			tem = 4;
		}
		else if (GetFinishLevelCount() <= 40)
		{
			tem = 5;
		}
		else if (GetFinishLevelCount() <= 50)
		{
			tem = 6;
		}
		else if (GetFinishLevelCount() <= 60)
		{
			tem = 7;
		}
		else if (GetFinishLevelCount() <= 80)
		{
			tem = 8;
		}
		else if (GetFinishLevelCount() <= 100)
		{
			tem = 9;
		}
		else if (GetFinishLevelCount() <= AppConfig.GameLevelCount)
		{
			tem = 10;
		}
		// A count above GameLevelCount matches no tier and leaves tem at 0, so the key
		// kAchievement_0 is requested.
		achievement.text = HESingleton<Localizatron>.Instance.Translate("kAchievement_" + tem);
	}

	IEnumerator Screenshot()
	{
		// ReadPixels has to run after rendering completes; otherwise it copies an unfinished
		// frame.
		yield return new WaitForEndOfFrame();
		Debug.Log("rect" + m_Rect);
		Texture2D screenShot = new Texture2D((int)m_Rect.width, (int)m_Rect.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(m_Rect, 0, 0);
		screenShot.Apply();
		//创建一个byte类型的battey数组，然后把图片的转成PG格式，再赋值给bytes数组
		byte[] bytes = screenShot.EncodeToPNG();
		Destroy(screenShot);
		// 格式指定为PNG
		string filename = Application.persistentDataPath + "/Screenshot1.png";
		System.IO.File.WriteAllBytes(filename, bytes);
		Invoke("Share", 1f);
	}

	private void Share()
	{
		HEShareKit.WXShareImage (Application.persistentDataPath + "/Screenshot1.png", 1);
		HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.ShareUI);
	}
}
