/*
 * Shows the current level's stars. DidInitUI creates five starC copies and one starH under
 * levelStar, all hidden at zero scale. While the panel is shown, LateUpdate schedules ShowStar
 * once when the star count or level differs from what was last displayed. m_Showed stops further
 * scheduling until CloseActivity clears it. ShowStar records the count and level it displayed, and
 * DidHideUI plays StarOut on each star before closing the panel 0.2 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelUI : BaseUI {

	[SerializeField]
	private Transform starC;

	[SerializeField]
	private Transform starH;

	[SerializeField]
	private Transform levelStar;

	private Animator animator;

	private List<Transform> m_StarList;
    private int m_CurrentLevelStar = 0;
    private int m_CurrentLevelId = 0;
	private bool m_Showed = false;

	public override void DidInitUI()
	{
		animator = this.GetComponent<Animator>();
		m_StarList = new List<Transform>();

        // Seeding this from m_ReloadLevelIndex keeps LateUpdate's level-change branch from firing
        // right after init.
        m_CurrentLevelId = GameManager.Instance.m_ReloadLevelIndex;

		InitStar();
	}

	public override void DidShowUI()
	{
		this.gameObject.SetActive(true);

		HESingleton<UIManager>.Instance.LockUI = false;
		HESingleton<InputManager>.Instance.UnlockUIShowed();
	}

	public override void DidHideUI()
	{
		foreach(Transform star in m_StarList)
		{
			star.GetComponent<Animator>().Play("StarOut", -1, 0);
		}

		// Invoke calls CloseActivity by name after 0.2 s, which leaves time for StarOut to play.
		Invoke("CloseActivity", 0.2f);
	}

	public override void DidOnClick(GameObject sender)
	{
	}

	public void CloseActivity()
	{
		foreach(Transform star in m_StarList)
		{
			if(star.gameObject.activeSelf == true)
			{
				star.transform.localScale = Vector3.zero;
				star.gameObject.SetActive(false);
			}
		}

		// Clearing both flags stops scheduling until the next show, then lets LateUpdate schedule
		// ShowStar again.
		m_SelfShowed = false;
		m_Showed = false;
		this.gameObject.SetActive(false);
	}

  void LateUpdate()
  {
		// The branches wait 0.4 s for a changed star count and 1.5 s for a changed reload index.
		// When nothing changed, they wait 0.3 s, except on level 1. The last branch compares
		// against LevelManager's index rather than m_ReloadLevelIndex.
		if(m_SelfShowed == true && m_CurrentLevelStar != Singleton<GameDataManager>.Instance.CurrentLevelStar && m_Showed == false)
		{
			m_Showed = true;
			Invoke("ShowStar", 0.4f);
		}
        else if (m_SelfShowed == true && m_CurrentLevelId != GameManager.Instance.m_ReloadLevelIndex && m_Showed == false)
        {
			m_Showed = true;
			Invoke("ShowStar", 1.5f);
        }
        else if (m_SelfShowed == true && m_CurrentLevelStar == Singleton<GameDataManager>.Instance.CurrentLevelStar && m_CurrentLevelId == Singleton<LevelManager>.Instance.GetCurrentLevelIndex() && m_CurrentLevelId != 1 && m_Showed == false)
        {
        	Invoke("ShowStar", 0.3f);
			m_Showed = true;
        }
  }

  void ShowStar()
  {
  	  foreach(Transform star in m_StarList)
	  {
		if(star.gameObject.activeSelf == true)
		{
			// Stars shown earlier are reset to zero scale and hidden first, so none remain from
			// the previous count.
			star.transform.localScale = Vector3.zero;
			star.gameObject.SetActive(false);
		}
	  }

      int starCount = Singleton<GameDataManager>.Instance.CurrentLevelStar;

      // Each pair of points lights one starC, and an odd remainder lights the starH at index 5.
      // For example, a count of 7 lights indices 0, 1, 2 and 5. m_StarList has six entries, so a
      // starCount / 2 above 6 indexes past the list.
      for (int i = 0; i < starCount / 2; i++)
      {
          m_StarList[i].gameObject.SetActive(true);
      }

      if (starCount % 2 == 1)
      {
          m_StarList[5].gameObject.SetActive(true);
      }

      m_CurrentLevelStar = Singleton<GameDataManager>.Instance.CurrentLevelStar;
      m_CurrentLevelId = GameManager.Instance.m_ReloadLevelIndex;
  }

  void InitStar()
  {
  	for(int index = 0; index < 5; index ++)
  	{
  		Transform star = Instantiate(starC, levelStar.transform.position, Quaternion.identity) as Transform;
  		star.parent = levelStar.transform;
  		star.localScale = new Vector3(0f ,0f, 0f);
  		star.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
  		m_StarList.Add(star);
  		star.gameObject.SetActive(false);
  	}
  		Transform star1 = Instantiate(starH, levelStar.transform.position, Quaternion.identity) as Transform;
  		star1.parent = levelStar.transform;
  		star1.localScale = new Vector3(0f ,0f, 0f);
  		star1.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
  		m_StarList.Add(star1);
  		star1.gameObject.SetActive(false);
  }
}
