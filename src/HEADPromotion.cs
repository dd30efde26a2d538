/*
 * Fetches a promotion config for the app identifier and language, then hands a promo image to the
 * callback stored by GetAppConfig. LoadRemoteConfig parses the JSON reply and derives a cache file
 * name from the MD5 of the image URL. It then either loads the cached PNG or starts
 * LoadRemoteImage to download, cache and return the image. Each outcome calls the stored delegate,
 * with "failed" and nulls or with "success", bundle id, link and texture.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class HEADPromotion : HESingleton<HEADPromotion>
{
	/// <summary>
	/// Only one callback is kept; a second GetAppConfig call replaces it, so any pending load
	/// reports to the newer caller.
	/// </summary>
	private Action<string, string, string, Texture2D> m_Delegate;

	public void GetAppConfig(Action<string, string, string, Texture2D> callback)
	{
		m_Delegate = callback;
		StartCoroutine(LoadRemoteConfig());
	}

	private IEnumerator LoadRemoteConfig()
	{
		// Every language other than Traditional Chinese falls back to en-US.
		string lan = "en-US";
		if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			lan = "zh-TW";
		}
		string platform = "ios";
		platform = "android";
		WWW www = new WWW("http://promotion.example/promotion.php?bundleId=" + AppConfig.AppIdentifier + "_" + lan + "&platform=" + platform);
		Debug.Log("http://promotion.example/promotion.php?bundleId=" + AppConfig.AppIdentifier + "_" + lan + "&platform=" + platform);
		yield return www;
		if (!www.isDone)
		{
			Debug.Log("LoadRemoteConfig--->download failed");
			m_Delegate("failed", null, null, null);
		}
		else if (www.text.Trim().Length <= 0)
		{
			m_Delegate("failed", null, null, null);
		}
		else
		{
			Hashtable data = MiniJSON.jsonDecode(www.text) as Hashtable;
			// Only ImageUrl must be a string; LinkUrl and bundleId may be missing and are then
			// passed on as null.
			if (data == null || !(data["ImageUrl"] is string))
			{
				m_Delegate("failed", null, null, null);
				yield break;
			}
			string linkUrl = data["LinkUrl"] as string;
			string imageUrl = data["ImageUrl"] as string;
			string bundleId = data["bundleId"] as string;
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] bs = md5.ComputeHash(Encoding.UTF8.GetBytes(imageUrl));
			string fileMD5 = string.Empty;
			foreach (byte b in bs)
			{
				// Each byte becomes hex without zero padding, so 0x0A adds "a" and 0xAB adds "ab".
				fileMD5 += Convert.ToString(b, 16);
			}
			string filePath = System.IO.Path.Combine(Application.persistentDataPath, fileMD5 + ".png");
			Debug.Log("LoadRemoteConfig--->filePath is" + filePath);
			Debug.Log("LoadRemoteConfig--->linkUrl is " + linkUrl + " imageUrl is " + imageUrl + " bundleId is " + bundleId);
			if (System.IO.File.Exists(filePath))
			{
				Debug.Log("LoadRemoteConfig--->System.IO.File.Exists ");
				byte[] fileData = System.IO.File.ReadAllBytes(filePath);
				// LoadImage resizes the 0x0 texture to the stored image's size.
				Texture2D texture = new Texture2D(0, 0);
				texture.LoadImage(fileData);
				m_Delegate("success", bundleId, linkUrl, texture);
			}
			else
			{
				StartCoroutine(LoadRemoteImage(imageUrl, bundleId, linkUrl, filePath));
			}
		}
	}

	private IEnumerator LoadRemoteImage(string imageUrl, string bundleId, string linkUrl, string filePath)
	{
		Debug.Log("LoadRemoteImage--->begin download");
		WWW www = new WWW(imageUrl);
		yield return www;
		// A failed download or an answer that is no image leaves LoadImage false.
		Texture2D texture = new Texture2D(0, 0);
		if (!www.isDone || !texture.LoadImage(www.bytes))
		{
			Debug.Log("LoadRemoteImage--->download failed");
			m_Delegate("failed", null, null, null);
		}
		else
		{
			// Re-encoding to PNG makes the cached file match its .png name whatever format was
			// downloaded.
			byte[] pngData = texture.EncodeToPNG();
			System.IO.File.WriteAllBytes(filePath, pngData);
			m_Delegate("success", bundleId, linkUrl, texture);
		}
	}
}
