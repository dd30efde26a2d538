/*
 * Builds and runs the level-select map. DidInitUI parses the Level text asset into one LevelInfo
 * per '\r'-separated line. It then schedules InitLevelCellPosition two seconds later to spawn the
 * track pieces and one ListCell per level, keyed by level id. Each show refreshes the record icons
 * and skip count, scrolls the map to the current level and shortly afterwards works out the unlock
 * bounds for every cell. A cell tap either returns to the current level, opens the purchase panel,
 * spends a skip on a locked level, or reloads the chosen level.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChooseLevelUI : BaseUI
{
    private string[] m_Level;
    private List<LevelInfo> m_LevelInfo;
    private Dictionary<int, ListCell> m_ListCell;
    /// <summary>
    /// Multiplies horizontalDistance1 for cells placed beside or after a branch; nothing here
    /// changes it from 1.0.
    /// </summary>
    private float m_Index = 1.0f;

    [SerializeField]
    private GameObject recordOn;
    [SerializeField]
    private GameObject recordOff;
    [SerializeField]
    private Vector3 postionZero;
    [SerializeField]
    private float horizontalDistance1 = 160f;
    [SerializeField]
    private float horizontalDistance2 = 140f;
    [SerializeField]
    private float verticalDistance = 160f;
    [SerializeField]
    private Transform LevelCell;
    [SerializeField]
    private Transform branch1;
    [SerializeField]
    private Transform branch2;
    [SerializeField]
    private Transform branch3;
    [SerializeField]
    private Transform ButtonRecord;
    [SerializeField]
    private Transform content;
    private Vector3 m_DefaultLocalPos;
    private Vector3 m_DefaultPos;
    private Vector3 m_CurrentPos;
    
    private int m_Lastlevel;    //上次进入level时的等级
    private int m_Locklevel;    //当前解锁等级
    private bool m_HaveShowed = false;

    /// <summary>
    /// Adds two per main-line level and one per branch level; CreateBranchs uses it to size the
    /// track.
    /// </summary>
    private int m_BranchsCount = 0;
    /// <summary>
    /// Level chosen for a skip, held through the key-shake delay until SkipLevel reads it.
    /// </summary>
    private int m_ClickedId;

    [SerializeField]
    private Text skipNumber;
    private Animator animator;

    /// <summary>
    /// One parsed line of the Level asset. Placement reads LastLevel[0], so every line needs at
    /// least one predecessor id.
    /// </summary>
    internal class LevelInfo
    {
        public int LevelId;
        public bool IsBranch;
        public List<int> LastLevel;   //上节卡片编号
        public List<int> NextLevel;   //下节卡片编号
        public int RelateLevel;      //关联岔道编号

        public LevelInfo()
        {
            LastLevel = new List<int>();
            NextLevel = new List<int>();
        }
    }

    public override void DidInitUI()
    {
        animator = this.GetComponent<Animator>();
        m_BranchsCount = 0;
        m_Lastlevel = Singleton<GameDataManager>.Instance.LastLevel;

        m_DefaultLocalPos = content.transform.localPosition;
        m_DefaultPos = content.transform.position;
        // Drops the map 600 units below its saved spot. AdjustContent later rebuilds localPosition
        // from m_DefaultLocalPos, which restores the y.
        content.position -= new Vector3(0, 600, 0);

        m_LevelInfo = new List<LevelInfo>();
        m_ListCell = new Dictionary<int, ListCell>();
        
        TextAsset m_LevelAsset = Resources.Load("Level",typeof(TextAsset)) as TextAsset;
        // Splitting on '\r' alone leaves a leading '\n' on later lines, which int.Parse skips as
        // leading white space. Each line reads id;flag;previous ids;next ids;related id, with the
        // ids comma separated.
        m_Level = m_LevelAsset.text.Split(new char[]{'\r'});

        for (int i = 0; i < m_Level.Length; i++)
        {
            LevelInfo m_LevelInfoTemp = new LevelInfo();

            string[] levelTemp = m_Level[i].Split(';');

            m_LevelInfoTemp.LevelId = int.Parse(levelTemp[0]);
            m_LevelInfoTemp.IsBranch = StringToBool(levelTemp[1]);
            if (m_LevelInfoTemp.IsBranch == true)
            {
                m_BranchsCount++;
            }
            else
            {
                m_BranchsCount += 2;
            }

            string[] lastLevelTemp = levelTemp[2].Split(',');
            for (int j = 0; j < lastLevelTemp.Length; j++)
            {
                m_LevelInfoTemp.LastLevel.Add(int.Parse(lastLevelTemp[j]));
            }

            string[] nextLevelTemp = levelTemp[3].Split(',');
            for (int j = 0; j < nextLevelTemp.Length; j++)
            {
                m_LevelInfoTemp.NextLevel.Add(int.Parse(nextLevelTemp[j]));
            }

            m_LevelInfoTemp.RelateLevel = int.Parse(levelTemp[4]);

            m_LevelInfo.Add(m_LevelInfoTemp);
        }

        // The cells exist only after this delayed call, and ListCellStatus, AdjustContent and the
        // lock checks all look cells up in m_ListCell.
        Invoke("InitLevelCellPosition", 2f);
    }

    public override void DidShowUI()
    {
        gameObject.SetActive(true);
        transform.localScale = new Vector3(1, 1, 1);
        RecordStatus();
        SetSkipCount();
        AdjustContent();

        HESingleton<UIManager>.Instance.m_ChooseLevel = true;
        
        Invoke("ListCellStatus", 0.01f);
    }

    public override void DidHideUI()
    {
        animator.Play("ChooseLevelOut", -1, 0f);
        // The 0.6 second delay lets the out animation play before CloseActivity deactivates the
        // object.
        Invoke("CloseActivity", 0.6f);
    }

    /// <summary>
    /// Hides BaseUI.CloseActivity, so closing also clears the UIManager choose-level flag that
    /// DidShowUI set.
    /// </summary>
    public void CloseActivity()
    {
        m_SelfShowed = false;
        HESingleton<UIManager>.Instance.m_ChooseLevel = false;
        gameObject.SetActive(false);
    }

    public override void DidOnClick(GameObject sender)
    {
        // BaseUI.Update re-enables touch two seconds after any branch below clears it.
        if (m_CanTouch == false)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlayButtonEffect();

        switch (sender.name)
        {
            case "ButtonCancel":
                m_CanTouch = false;
                HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.ChooseLevelUI);
                // The camera switch runs 0.2 seconds after the hide request.
                Invoke("SwitchAbbreviatedWorld", 0.2f);
                break;
            case "ButtonRecord":
                Singleton<GameDataManager>.Instance.IsRecord = !Singleton<GameDataManager>.Instance.IsRecord;
                RecordStatus();
                break;
            case "ButtonSetting":
                m_CanTouch = false;
                HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.SettingUI);
                break;
            case "ButtonLock":
                m_CanTouch = false;
                HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.PurchaseUI);
                break;
            default:
                break;
        }   
    }

    private void ListCellStatus()
    {
        m_Lastlevel = Singleton<GameDataManager>.Instance.LastLevel;

        // Starts one past the last level played and never goes below 15; with LastLevel 3 the lock
        // level becomes 15.
        m_Locklevel = m_Lastlevel + 1;
        if (m_Locklevel < 15)
        {
            m_Locklevel = 15;
        }

        // On the final level, the lock level is set to the last level itself, replacing the floor
        // of 15.
        if (m_Lastlevel == AppConfig.GameLevelCount)
        {
            m_Locklevel = m_Lastlevel;
        }
        else
        {
            // Any successor of the last level whose cell sits below local y 250 and has a higher
            // id raises the lock level. Entries are read at id - 1, so ids are treated as 1-based
            // positions in m_LevelInfo.
            for (int i = 0; i < m_LevelInfo[m_Lastlevel - 1].NextLevel.Count; i++)
            {
                if ((m_ListCell[m_LevelInfo[m_Lastlevel - 1].NextLevel[i]].transform.localPosition.y < 250) && ( m_LevelInfo[m_Lastlevel - 1].NextLevel[i] > m_Locklevel) )
                {
                    m_Locklevel = m_LevelInfo[m_Lastlevel - 1].NextLevel[i];
                }
            }
        }

        int m_NextNextLevel = m_Locklevel + 1;      //为显示相邻两关情况,m_NextNextLevel为下一关的最大值;
        // m_NextNextLevel becomes the largest of lock + 1 and every successor of the lock level.
        // With lock 15 and successors 16 and 18, it is 18.
        for (int j = 0; j < m_LevelInfo[m_Locklevel - 1].NextLevel.Count; j++)
        {
            if (m_NextNextLevel < m_LevelInfo[m_Locklevel - 1].NextLevel[j])
            {
                m_NextNextLevel = m_LevelInfo[m_Locklevel - 1].NextLevel[j];
            }
        }

        foreach (KeyValuePair<int, ListCell> m_ListCellTemp in m_ListCell)
        {
            // Every cell receives the same two bounds.
            m_ListCellTemp.Value.InitCellStatus(m_Locklevel, m_NextNextLevel);
        }
    }

    #region 创建地图

    /// <summary>
    /// Only the exact text N means a main-line level; any other text marks a branch.
    /// </summary>
    private bool StringToBool(string s)
    {
        if (s == "N")
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private void InitLevelCellPosition()
    {
        // Track pieces are placed from postionZero alone, so their position does not depend on the
        // cells.
        CreateBranchs();

        for (int i = 0; i < m_LevelInfo.Count; i++)
        {
            LevelInfo m_LevelInfoTemp = m_LevelInfo[i];
            Transform m_LevelCell = Instantiate(LevelCell, Vector3.zero, Quaternion.identity) as Transform;
            ListCell m_Cell = m_LevelCell.GetComponent<ListCell>();
            m_Cell.SetButtonTitle(m_LevelInfoTemp.LevelId);
            m_Cell.cellButton.onClick.AddListener(delegate ()
            {
                this.DidCellClicked(m_Cell.cellIndex);
            });
            m_Cell.transform.parent = content;
            m_Cell.transform.localScale = new Vector3(1, 1, 1);

            m_ListCell.Add(m_LevelInfoTemp.LevelId, m_Cell);
            
            if (m_LevelInfoTemp.IsBranch == true)
            {
                // Placement is relative to the first predecessor, which must appear earlier in the
                // asset so that its cell is already in m_ListCell.
                ListCell m_LastLevel = m_ListCell[m_LevelInfoTemp.LastLevel[0]];
                // The predecessor's LevelInfo is read at cellIndex - 1, treating cellIndex as a
                // 1-based position in m_LevelInfo.
                if (m_LevelInfo[m_LastLevel.cellIndex - 1].IsBranch == true)   //如果上一节点为岔道
                {
                    // A branch after a branch stays on the same row, horizontalDistance2 further
                    // right.
                    m_Cell.transform.localPosition = m_LastLevel.transform.localPosition + new Vector3(horizontalDistance2, 0, 0);
                }
                else
                {
                    // A branch cell more than one index past its main-line predecessor goes one
                    // row down; otherwise it goes one row up. For predecessor 5, cell 6 goes up
                    // and cell 7 goes down.
                    if (m_Cell.cellIndex > m_LastLevel.cellIndex + 1)
                    {
                        m_Cell.transform.localPosition = m_LastLevel.transform.localPosition + new Vector3(horizontalDistance1 * m_Index, -verticalDistance, 0);
                    }
                    else
                    {
                        m_Cell.transform.localPosition = m_LastLevel.transform.localPosition + new Vector3(horizontalDistance1 * m_Index, verticalDistance, 0);
                    }
                }
            }
            else
            {
                // A predecessor id of 0 marks the start of the map, which is placed at
                // postionZero.
                if (m_LevelInfoTemp.LastLevel[0] == 0)
                {
                    m_Cell.transform.localPosition = postionZero;
                }
                else
                {
                    ListCell m_LastLevel = m_ListCell[m_LevelInfoTemp.LastLevel[0]];
                    if (m_LevelInfo[m_LastLevel.cellIndex - 1].IsBranch == true)   //如果上一节点为岔道
                    {
                        // A main-line cell after a branch steps right and one row down.
                        m_Cell.transform.localPosition = m_LastLevel.transform.localPosition + new Vector3(horizontalDistance1 * m_Index, -verticalDistance, 0);

                    }
                    else
                    {
                        // A main-line cell after a main-line cell steps horizontalDistance1 right
                        // on the same row.
                        m_Cell.transform.localPosition = m_LastLevel.transform.localPosition + new Vector3(horizontalDistance1, 0, 0);
                    }
                }
            }
        }
    }

    private void CreateBranchs()
    {
        // Creates one piece fewer than half of m_BranchsCount, 180 units apart, starting 90 right
        // of postionZero. With four main-line levels the count is 8, giving three pieces at +90,
        // +270 and +450, using branch1, branch2 and branch3 in that order.
        for (int i = 0; i < m_BranchsCount / 2 - 1 ; i++)
        {
            Transform m_Branch;
            // When only one piece is made, the i == 0 test is checked first, so it uses branch1.
            if (i == 0)
            {
                m_Branch = branch1;
            }
            else if (i == m_BranchsCount / 2 - 2 )
            {
                m_Branch = branch3;
            }
            else
            {
                m_Branch = branch2;
            }
            Vector3 m_Position = postionZero + new Vector3(180 * i + 90, 0, 0);
            Transform m_BranchTemp = Instantiate(m_Branch, Vector3.zero, Quaternion.identity) as Transform;
            m_BranchTemp.parent = content;
            m_BranchTemp.localPosition = m_Position;
            m_BranchTemp.localScale = new Vector3(1, 1, 1);
        }
    }

    private void AdjustContent()
    {
        int currentLevel = Singleton<LevelManager>.Instance.GetCurrentLevelIndex();
        // Clamps the focus level to between 4 and GameLevelCount - 4. With 40 levels, level 2
        // centres on cell 4 and level 39 on cell 36.
        if (currentLevel < 4 )
        {
            currentLevel = 4;
        }
        if (currentLevel > AppConfig.GameLevelCount - 4 )
        {
            currentLevel = AppConfig.GameLevelCount - 4;
        }
        Vector3 tmpPos = m_ListCell[currentLevel].transform.localPosition;

        // Shifting left by the cell's local x brings that cell to where the map origin was; y and
        // z come from the saved default.
        content.localPosition = m_DefaultLocalPos - new Vector3(tmpPos.x, 0, 0);
        animator.Play("ChooseLevelIn", -1, 0);
    }

    #endregion


    private void DidCellClicked(int clickedCellIndex)
    {
        // Taps are ignored while controls are locked.
        if (Singleton<GameDataManager>.Instance.LockControls)
        {
            return;
        }
        // 如果点的是当前关卡,直接隐藏界面
        if (clickedCellIndex == Singleton<LevelManager>.Instance.GetCurrentLevelIndex())
        {
            HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.ChooseLevelUI);
            Invoke("SwitchAbbreviatedWorld", 0.4f);
            return;
        }

        //判断是否为锁关
        if (FindLockedCell(clickedCellIndex) == true && Singleton<GameDataManager>.Instance.UnLockAllLevel == false)
        {
            // With no skips left, the purchase panel opens. Otherwise the id is kept, the
            // key-shake animation plays, and SkipLevel spends a skip one second later.
            if (Singleton<GameDataManager>.Instance.SkipCount == 0)
            {
                HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.PurchaseUI);
            }
            else
            {
                m_ClickedId = clickedCellIndex;
                animator.Play("KeyShake", -1, 0);
                Invoke("SkipLevel", 1);
            }
            
        }
        else
        {
            // An unlocked level plays the button sound, moves the camera, hides this panel and
            // reloads at once.
            Singleton<SoundManager>.Instance.PlayButtonEffect();
            CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.Default);
            HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.ChooseLevelUI);
            GameManager.Instance.ReloadLevel(clickedCellIndex);
        }
    }

    /// <summary>
    /// Only direct successors of the lock level count as locked. Any id at or below the lock level,
    /// or further ahead of it, returns false.
    /// </summary>
    private bool FindLockedCell(int clickedCellIndex)
    {
        if (clickedCellIndex <= m_Locklevel)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < m_LevelInfo[m_Locklevel - 1].NextLevel.Count; i++)
            {
                if (clickedCellIndex == m_LevelInfo[m_Locklevel - 1].NextLevel[i])
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void SkipLevel()
    {
        // Returns early when no tap is pending, since m_ClickedId is cleared after each skip.
        if (m_ClickedId <= 0 )
        {
            return;
        }

        Singleton<GameDataManager>.Instance.SkipCount = Singleton<GameDataManager>.Instance.SkipCount - 1;
        // Stores the lock level as the last level, so the next ListCellStatus starts one past it.
        Singleton<GameDataManager>.Instance.LastLevel = m_Locklevel;
        CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.Default);
        HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.ChooseLevelUI);
        GameManager.Instance.ReloadLevel(m_ClickedId);
        // Cleared so that a second tap during the key shake, which invoked SkipLevel again, skips nothing.
        m_ClickedId = 0;
        Singleton<SoundManager>.Instance.PlayMagicSkip();
    }

    private void RecordStatus()
    {
        // The record controls are hidden only when both checks fail.
        if (Statistices.Instance.IsSupported() == false && Singleton<GameDataManager>.Instance.IsRecordingAvailable == false)
        {
            ButtonRecord.gameObject.SetActive(false);
            recordOn.SetActive(false);
            recordOff.SetActive(false);
            return;
        }

        // Recording follows IsRecord on every refresh: it is started when on, and stopped when off
        // only if it is running.
        if (Singleton<GameDataManager>.Instance.IsRecord == true)
        {
            recordOn.SetActive(true);
            recordOff.SetActive(false);
            Statistices.Instance.StartRecordingVideo();
        }
        else
        {
            recordOn.SetActive(false);
            recordOff.SetActive(true);
            if (Statistices.Instance.IsRecording() == true)
            {
                Statistices.Instance.StopRecordingVideo();
            }
        }
    }
    private void SwitchAbbreviatedWorld()
    {
        CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.Default);
    }

    private void SetSkipCount()
    {
        if (Singleton<GameDataManager>.Instance.SkipCount > 0)
        {
            // Shows, for example, x3 for three skips, or + when none remain.
            skipNumber.text = "x" + string.Format("{0}", Singleton<GameDataManager>.Instance.SkipCount);
        }
        else
        {
            skipNumber.text = "+";
        }
    }

}
