/*
 * Displays a level's star rating as a row of star objects built from three prefabs. ShowStar
 * destroys the previous stars, then creates one full star per two rating points, a half star for
 * an odd remainder and empty stars up to five. It tweens these stars and the difficulty label up
 * from zero scale. HideStar tweens them back to zero without destroying them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowLevelStar : MonoBehaviour
{
	[SerializeField]
	private Transform starC;
	[SerializeField]
	private Transform starH;
	[SerializeField]
	private Transform starA;
	[SerializeField]
	private Transform difficulty;

	private Transform m_Transform;

	private List<Transform> m_StarList;

	void Start ()
	{
		m_Transform = transform;
		// ShowStar needs this list, so it must not be called before Start has run.
		m_StarList = new List<Transform>();
	}

	private void Update ()
	{

	}

	public void ShowStar()
	{
		foreach (Transform tem in m_StarList)
		{
			// DestroyImmediate removes the old objects at once, before the new ones are parented
			// to the same transform.
			DestroyImmediate(tem.gameObject);
		}
		m_StarList.Clear();

		int count = Singleton<GameDataManager>.Instance.CurrentLevelStar;
		// A rating of 7 gives 3 full stars, 1 half star and 1 empty star. A rating above 10 gives
		// more than five stars and no empty ones.
		for (int i = 0; i < count / 2; i++)
		{
			Transform tem = Instantiate(starC, m_Transform.position, Quaternion.identity) as Transform;
			tem.parent = m_Transform;
			m_StarList.Add(tem);
			tem.transform.localScale = Vector3.zero;
		}
		if (count % 2 == 1)
		{
			Transform tem = Instantiate(starH, m_Transform.position, Quaternion.identity) as Transform;
			tem.parent = m_Transform;
			m_StarList.Add(tem);
			tem.transform.localScale = Vector3.zero;
		}
		if (m_StarList.Count < 5)
		{
			int temp = m_StarList.Count;
			for (int j = 0; j < (5 - temp); j++)
			{
				Transform tem = Instantiate(starA, m_Transform.position, Quaternion.identity) as Transform;
				tem.parent = m_Transform;
				m_StarList.Add(tem);
				tem.transform.localScale = Vector3.zero;
			}
		}

		foreach (Transform tem in m_StarList)
		{
			Tweener.ScaleTo(tem.gameObject, Vector3.zero, new Vector3(1.0f, 1.0f, 1.0f), 0.3f, 0f, Tweener.TweenerEaseType.EaseInBack, null );
			Tweener.ScaleTo(difficulty.gameObject, Vector3.zero, new Vector3(1.0f, 1.0f, 1.0f), 0.3f, 0f, Tweener.TweenerEaseType.EaseInBack, null );
		}
	}

	public void HideStar()
	{
		foreach (Transform tem in m_StarList)
		{
			Tweener.ScaleTo(tem.gameObject, tem.localScale, Vector3.zero, 0.3f, 0f, Tweener.TweenerEaseType.EaseInBack, null );
		}
		Tweener.ScaleTo(difficulty.gameObject, difficulty.localScale, Vector3.zero, 0.3f, 0f, Tweener.TweenerEaseType.EaseInBack, null );
	}
}
