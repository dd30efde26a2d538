/*
 * Drives the horizontal level picker. Start numbers every ListCell under the scroll content from
 * 1, wires its click and then deactivates the picker. ShowUI and HideUI fill m_CellStack with the
 * cells around the scroll position and set a flag. LateUpdate then pops one cell per tick and
 * rotates it in or out on the Y axis. A click either reloads the chosen level or, for the one
 * skip-gated cell, spends a skip or opens the purchase screen; the stars are then hidden and shown
 * again two seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelListUI : MonoBehaviour {
	//ui
	ScrollRect m_ScrollRect;
	Transform m_Content;
	ListCell[] cells;
	
	//logic
	Stack<ListCell> m_CellStack;
	/// <summary>
	/// Delay before the next cell is popped. It starts at 0.15 s and is set to 0.07 s after each
	/// step, so later runs use 0.07 s from the start.
	/// </summary>
	float m_AnimationTimer = 0.15f;
	bool m_IsAnimationShow = false;
	bool m_IsAnimationHide = false;
	
	[SerializeField]
	private Transform levelStar;
	
	void Start()
	{
		m_ScrollRect = this.GetComponent<ScrollRect>();
		m_Content = m_ScrollRect.content;
		m_CellStack = new Stack<ListCell>();
		
		InitLevelCells();
		
		this.gameObject.SetActive(false);
	}
	
	void LateUpdate()
	{
		if(m_IsAnimationShow || m_IsAnimationHide)
		{
			m_AnimationTimer -= Time.deltaTime;
			if(m_AnimationTimer > 0)
				return;
			
			m_AnimationTimer = 0.07f;
			
			if(m_CellStack.Count == 0)
			{
				// When the stack is empty, a show run snaps every cell back to zero rotation,
				// including off-screen cells that were never tweened. A hide run deactivates the
				// whole list instead.
				if(m_IsAnimationShow)
				{
					foreach(ListCell cell in cells)
					{
						cell.transform.localEulerAngles = Vector3.zero;
					}
				}
				if(m_IsAnimationHide)
				{
					this.gameObject.SetActive(false);
				}
				
				m_IsAnimationHide = false;
				m_IsAnimationShow = false;
			}
			else
			{
				// Each pop starts a 0.1 s rotation: from 90° to 0 for show, or from the current
				// angle to 90° for hide.
				ListCell cell = m_CellStack.Pop();
				if(m_IsAnimationShow)
				{
					Tweener.RotateTo(cell.gameObject, new Vector3(0, 90, 0), Vector3.zero, 0.1f);
				}
				if(m_IsAnimationHide)
				{
					Tweener.RotateTo(cell.gameObject, cell.transform.localEulerAngles, new Vector3(0, 90, 0), 0.1f);
				}
			}
		}
	}
	
	void InitLevelCells()
	{
		cells = m_Content.GetComponentsInChildren<ListCell>();
		
		int index = 1;
		foreach (var item in cells) {
			ListCell cell = item;
			cell.SetButtonTitle(index);
			cell.cellIndex = index;
			// The closure reads cell.cellIndex when the click fires, not when the listener is
			// added.
			cell.cellButton.onClick.AddListener(()=>{
				DidCellClicked(cell.cellIndex);
			});
			index++;
		}
	}
	
	void DidCellClicked(int clickedCellIndex)
	{
        int lastLevel = Singleton<GameDataManager>.Instance.LastLevel;
        // LastLevel is raised to at least 14, so the gated cell is never below 16. With LastLevel
        // 5 the check targets cell 16; with LastLevel 20 it targets cell 22.
        if (lastLevel < 14)
        {
            lastLevel = 14;
        }
		// A click is dropped while LockControls is set; otherwise the flag is set here before any
		// reload starts.
		if(Singleton<GameDataManager>.Instance.LockControls == true)
			return;
		
		HESingleton<Answer>.Instance.StopPlayAnswer();
		
		Singleton<GameDataManager>.Instance.LockControls = true;

        // Only cell lastLevel + 2 takes the skip path, and only when not all levels are unlocked.
        // Every other clicked cell reloads directly.
        if (clickedCellIndex == lastLevel + 2 && !Singleton<GameDataManager>.Instance.UnLockAllLevel)
        {
			// A pending IsPrompt consumes this click: the flag is cleared and the method returns
			// before the skip and the star refresh.
			if(Singleton<GameDataManager>.Instance.IsPrompt == true)
			{
				Singleton<GameDataManager>.Instance.IsPrompt = false;
				return;
			}
			
            if (Singleton<GameDataManager>.Instance.SkipCount == 0)
            {
                HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.PurchaseUI);
            }
            else
            {
                Singleton<GameDataManager>.Instance.SkipCount--;
                // The statistics call receives clickedCellIndex - 1, which is one less than the
                // level passed to ReloadLevel.
                Statistices.Instance.StatisticesSkipMatch(AppConfig.SkipLevel, clickedCellIndex - 1);
                GameManager.Instance.ReloadLevel(clickedCellIndex);
                Singleton<SoundManager>.Instance.PlayMagicSkip();
            }
        }
        else
        {
				Singleton<SoundManager>.Instance.PlayButtonEffect();
				Statistices.Instance.StopRecordingVideo();
				GameManager.Instance.ReloadLevel(clickedCellIndex);
        }
		
		levelStar.GetComponent<ShowLevelStar>().HideStar();	
		// Invoke looks ShowStar up by name, so renaming that method breaks this delayed re-show.
		Invoke("ShowStar",2);
	}
	
	void ShowStar()
	{
		levelStar.GetComponent<ShowLevelStar>().ShowStar();
	}
	
	#region logic
	void FindShowedCell()
	{
		//先清空栈
		m_CellStack.Clear();
		
		int index = GetCenterAlignPosition();
		// Pushing from low to high leaves the highest index on top, so a hide run pops from the
		// right end leftward.
		for (int i = index - 4; i <= index + 4; i++)
		{
			if(i < 0 || i >= cells.Length)
				continue;
			
			m_CellStack.Push(cells[i]);
		}
	}
	
	void FindShowedCellInversion()
	{
		//先清空栈
		m_CellStack.Clear();
		
		int index = GetCenterAlignPosition();
		// Pushing from high to low leaves index - 4 on top, so a show run pops from the left end
		// rightward.
		for (int i = index + 4; i >= index - 4; i--)
		{
			if(i < 0 || i >= cells.Length)
				continue;
			
			m_CellStack.Push(cells[i]);
		}
		
		foreach(ListCell cell in cells)
		{
			cell.ShowLockImageBg();
		}
	}
	
	int GetCenterAlignPosition()
	{
		// The content's x position is divided by 100, truncated toward zero and made positive. For
		// example, x = -730 gives -7.3, then -7, then 7. The callers then take cells from index -
		// 4 to index + 4, clipped to the array.
		int count = (int)(m_Content.transform.localPosition.x / 100);
		return Mathf.Abs(count);
	}
	#endregion
	
	#region Button Callback
	public void ShowUI()
	{
		this.gameObject.SetActive(true);
		m_Content.GetComponent<Alignment>().CurrentLevelPosition();
		
		foreach(ListCell cell in cells)
		{
			// Every cell starts edge-on at 90°, so cells the stack never reaches stay hidden until
			// the run ends and resets them.
			cell.transform.localEulerAngles = new Vector3(0, 90, 0);
		}
		
		FindShowedCellInversion();
		m_IsAnimationShow = true;		
		ShowStar();
	}
	
	public void HideUI()
	{
		foreach(ListCell cell in cells)
		{
			// All cells are first laid flat so that each popped cell's hide tween starts from 0°.
			cell.transform.localEulerAngles = Vector3.zero;
		}
		FindShowedCell();
		m_IsAnimationHide = true;
	}
	#endregion
}
