/*
 * Holds the visuals of one level button: lock image, lock background, number text, current marker,
 * background and crown. SetButtonTitle sets the cell's index and number text, sizing the font by
 * digit count. InitCellStatus sets visibility from the unlock-all flag and the thresholds passed
 * in. lastLevel is cached from GameDataManager in Awake and again in InitCellStatus, and
 * SetButtonTitle and ShowLockImageBg read that cached copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListCell : MonoBehaviour {

    public GameObject button;
    public GameObject lockImgBg;
    public GameObject lockImg;
    public GameObject levelId;
    public GameObject current;
    public GameObject background;
	public GameObject crown;

    [HideInInspector]
    public int cellIndex;

    [HideInInspector]
    public Button cellButton;

	private Text m_Text;
	private Color m_LockTextColor = new Color(161.0f / 255.0f,161.0f / 255.0f,161.0f / 255.0f,70.0f / 255.0f);
	
	private int lastLevel = 0;
	private int lockLevel = 0;
	private bool UnLockAllLevel;

	void Awake()
	{
		cellButton = button.GetComponent<Button>();
		m_Text = levelId.GetComponent<Text>();
		lockImgBg.SetActive(true);
		lastLevel = Singleton<GameDataManager>.Instance.LastLevel;
	}

	public void InitCellStatus(int lockLevels, int buttonLock)
	{	
	    lastLevel = Singleton<GameDataManager>.Instance.LastLevel;

        current.SetActive(this.cellIndex == Singleton<LevelManager>.Instance.GetCurrentLevelIndex());
		ShowLockImageBg();
		crown.SetActive(Singleton<GameDataManager>.Instance.GetGameLevelCrown(cellIndex));

        if (Singleton<GameDataManager>.Instance.UnLockAllLevel == true)
        {
			button.SetActive(true);
			lockImg.SetActive(false);
			background.SetActive(true);
			// In the unlock-all case, every cell shows its button and background, and only the
			// current level's cell hides its number.
			m_Text.gameObject.SetActive(!(this.cellIndex == Singleton<LevelManager>.Instance.GetCurrentLevelIndex()));
			// The number turns white for levels whose skip value is 1 and black otherwise.
			m_Text.color = Singleton<GameDataManager>.Instance.GetGameLevelSkip(cellIndex) == 1 ? Color.white : Color.black;
        }
		else
		{
			lockLevel = lockLevels;
			// The thresholds have floors of 15 and 16. With lockLevels 10 and buttonLock 12, cells
			// 1–15 show text and background, and cell 16 keeps its button under the lock image.
			// Cells 17 and up lose the button.
			if(lockLevel < 15)
				lockLevel = 15;

			if(buttonLock < 16)
				buttonLock = 16;

			button.SetActive(cellIndex <= buttonLock);

			lockImg.SetActive(cellIndex >= lockLevel + 1);
			m_Text.gameObject.SetActive(cellIndex < lockLevel + 1 && !(this.cellIndex == Singleton<LevelManager>.Instance.GetCurrentLevelIndex()));
			background.SetActive(cellIndex <= lockLevel);
			m_Text.color = Singleton<GameDataManager>.Instance.GetGameLevelSkip(cellIndex) == 1 ? Color.white : Color.black;		
		}
	}

	public void ShowLockImageBg()
	{
        // Cells up to LastLevel show the background only when skipped. Later cells compare against
        // the cached lastLevel, which lags LastLevel if it changed since the last cache.
        if (cellIndex <= Singleton<GameDataManager>.Instance.LastLevel)
        {
            lockImgBg.SetActive(Singleton<GameDataManager>.Instance.GetGameLevelSkip(cellIndex) == 1);
        }
        else
        {
            lockImgBg.SetActive(cellIndex > lastLevel);
        }

	}

    public bool GetLockEnable()
    {
        return lockImg.activeSelf;
    }

	public void SetButtonTitle(int title)
	{
		cellIndex = title;
		
		if(title <= 9)
        {
            // Cells past lastLevel use a smaller font: 50 instead of 60 for one digit, and 45
            // instead of 50 for two. Three digits always use 45, and titles above 999 keep their
            // current size.
            m_Text.fontSize = cellIndex > lastLevel ? 50 : 60;
        }
		else if(title <= 99)
        {
            m_Text.fontSize = cellIndex > lastLevel ? 45 : 50;
        }
		else if(title <= 999)
        {
            m_Text.fontSize = 45;
        }

		m_Text.text = string.Format("{0}", title);
	}
}
