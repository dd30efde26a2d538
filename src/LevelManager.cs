/*
 * Chooses the starting level from saved progress and loads levels in timed stages. LoadLevel sets
 * the loading and lock flags and builds the background. FadeAway runs one second later to destroy
 * every registered level object and clear cube and backspace data. Create runs 0.1 s after that to
 * instantiate the level prefab, taken from a lazy cache or from Resources. m_CurrentLevelId is the
 * state these stages share, so a second LoadLevel inside that window changes which level Create
 * builds. After the first Create, a rating dialog may be offered once per session.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HEGamePlatformKit;

public class LevelManager : Singleton<LevelManager>
{
    public int levelCount;

    /// <summary>
    /// Cache of level prefabs, indexed by level id minus one and filled by LoadGameLevel on first
    /// use.
    /// </summary>
    Transform[] m_LevelList; 
    List<GameLevel> m_GameLevel; 

    Transform m_CurrentLevel;
    int m_CurrentLevelId;

    bool m_IsFirstTime;
    bool m_IsMoveCube;
    bool m_InChina;
    bool m_ShouldShowDialog = true;

    public bool IsMoveCube
    {
        set
        {
            m_IsMoveCube = value;
        }
        get
        {
            return m_IsMoveCube;
        }
    }

    void Awake()
    {
        m_LevelList = new Transform[levelCount];

        // Any Chinese system language selects the first of the two external pages offered by
        // option 1 in ShowDialog.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese)
        {
            m_InChina = true;
        }
    }

    void Start()
    {
        // A saved LastLevel of 0 starts at level 1. Below AppConfig.GameLevelCount it starts at
        // the next level, so 7 of 100 gives 8. Otherwise it stays on the last level, so 100 gives
        // 100.
        if (Singleton<GameDataManager>.Instance.LastLevel == 0)
        {
            m_CurrentLevelId = 1;
        }
        else if (Singleton<GameDataManager>.Instance.LastLevel < AppConfig.GameLevelCount)
        {
            m_CurrentLevelId = Singleton<GameDataManager>.Instance.LastLevel + 1;
        }
        else
        {
            m_CurrentLevelId = Singleton<GameDataManager>.Instance.LastLevel;
        }


        m_IsFirstTime = true;
        m_GameLevel = new List<GameLevel>();

        Invoke("StartLoadLevel", 2.8f);
    }

    void ShowDialog()
    {
        int tempLevelId = Singleton<GameDataManager>.Instance.CancelEvaluateLevel;
        // The prompt appears only more than ten levels past the last refusal, and never once
        // Evaluate is set; with CancelEvaluateLevel 5 it appears from level 16.
        if (m_CurrentLevelId > tempLevelId + 10 && Singleton<GameDataManager>.Instance.Evaluate == false)
        {

            // Quitting is disabled while the dialog is open and re-enabled in its callback.
            HESingleton<UIManager>.Instance.CanQuit = false;
            HEPlatform.ShowDialog(delegate(int selectedIndex)
                {
                    HESingleton<UIManager>.Instance.CanQuit = true;
                    if (selectedIndex == 0)
                    {
                        // Index 0 records the current level as refused, pushing the next prompt
                        // ten levels further. Indices 1 and 2 open an external page and set
                        // Evaluate, so the prompt does not return.
                        Singleton<GameDataManager>.Instance.CancelEvaluateLevel = m_CurrentLevelId;
                    }
                    else if (selectedIndex == 1)
                    {
                        if (m_InChina)
                        {
                            Application.OpenURL("https://social-cn.example/jellycube");
                            Singleton<GameDataManager>.Instance.Evaluate = true;
                        }
                        else
                        {
                            Application.OpenURL("https://social.example/jellycube");
                            Singleton<GameDataManager>.Instance.Evaluate = true;
                        }

                        HESingleton<DCManager>.Instance.HitDynamicFollowBtn();                       
                    }
                    else if (selectedIndex == 2)
                    {
                        HEPlatform.OpenAppWithIdentifier("com.example.JellyCube", false);
                        Singleton<GameDataManager>.Instance.Evaluate = true;
                        HESingleton<DCManager>.Instance.HitDynamicReviews();                    
                    }
                    else
                    {
                        Debug.Log("Error,No message return");
                    }
                }, HESingleton<Localizatron>.Instance.Translate("kDialogTitle"),
                    HESingleton<Localizatron>.Instance.Translate("kEvaluateTitle"),
                    HESingleton<Localizatron>.Instance.Translate("kEvaluateNo"),
                    HESingleton<Localizatron>.Instance.Translate("kEvaluateSuggestions"),
                    HESingleton<Localizatron>.Instance.Translate("kEvaluateYes")
                    );
        }
    }

    void StartLoadLevel()
    {
        LoadLevel(m_CurrentLevelId);
        Singleton<SoundManager>.Instance.PlayMusic();
    }

    public void LoadLevel(int levelIndex)
    {
        GameManager.Instance.IsLoading = true;  
        Singleton<GameDataManager>.Instance.LockControls = true;

        m_CurrentLevelId = levelIndex;

        HESingleton<DCManager>.Instance.ApplyLevelEnter(levelIndex);
        Singleton<GroundManager>.Instance.CreateBackGround(levelIndex);


        // The first load skips hiding the ground, locking input and hiding the tutorial.
        if (!m_IsFirstTime)
        {
            Singleton<GroundManager>.Instance.HideGroundAllScale();          
            HESingleton<InputManager>.Instance.LockControls();
            HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.TutorialsUI);

        }


        m_IsFirstTime = false;

        Invoke("FadeAway", 1f);
    }

    void FadeAway()
    {
        RemoveCurrentTransform();
        Invoke("Create", 0.1f);
    }

    void Create()
    {
        // Ids past the cache length are only logged and m_CurrentLevel stays unchanged; the reload
        // index below is still set.
        if (m_CurrentLevelId <= m_LevelList.Length)
        {
            m_CurrentLevel = Instantiate(m_LevelList[m_CurrentLevelId - 1] == null ? LoadGameLevel(m_CurrentLevelId) : m_LevelList[m_CurrentLevelId - 1], Vector3.zero, Quaternion.identity) as Transform;
        }
        else
        {
            Debug.Log("加载关卡ID超过了已有关卡数");
        }

        GameManager.Instance.m_ReloadLevelIndex = m_CurrentLevelId;

        // m_ShouldShowDialog starts true and is cleared here, so ShowDialog runs after the first
        // Create only.
        if (m_ShouldShowDialog)
        {
            ShowDialog();
            m_ShouldShowDialog = false;
        }
    }

    public int GetCurrentLevelIndex()
    {
        // Zero means no level has been chosen yet; it is logged but still returned.
        if (m_CurrentLevelId == 0)
        {
            Debug.Log("current level index is wrong");
        }

        return m_CurrentLevelId;
    }

    public void RegisterCurrentTransform(GameLevel gl)
    {
        // Each registration clears IsMoveCube. The first registration is stored. A later one equal
        // to the last stored entry has that component destroyed, and any other is neither stored
        // nor destroyed.
        IsMoveCube = false;

        if (m_GameLevel.Count == 0)
        {
            m_GameLevel.Add(gl);
        }

        else if (gl == m_GameLevel[m_GameLevel.Count - 1])
        {
            DestroyImmediate(gl);
        }

    }

    void RemoveCurrentTransform()
    {
        // Cube and backspace data are cleared only when at least one level was registered.
        if (m_GameLevel!= null && m_GameLevel.Count > 0)
        {
            foreach (GameLevel gl in m_GameLevel)
            {
               DestroyImmediate(gl.transform.gameObject);
            }

            m_GameLevel.Clear();
            CubeManager.Instance.ClearData();
            HESingleton<BackSpace>.Instance.ClearAllData();
        }
    }

    Transform LoadGameLevel(int index)
    {
        if (index < 0 || index > levelCount)
        {
            return null;
        }

        // Loads GameLevels/GameLevel_<index>; index 3 loads GameLevel_3 and caches it at
        // m_LevelList[2].
        Transform t = Resources.Load("GameLevels/GameLevel_" + index, typeof(Transform)) as Transform;
        if (!t)
        {
            Debug.Log("Resources Don't have GameLevel_" + index);
            return null;
        }


        m_LevelList[index - 1] = t;
        return t;
    }

    /// <summary>
    /// In-place quicksort by the number parsed from each name, with the first element as pivot.
    /// Elements move into the hole from the right, then from the left, until the cursors meet. The
    /// pivot is placed there before each side is sorted.
    /// </summary>
    void QSort(Transform[] a, int low, int high)
    {
        if (low >= high)
        {
            return;
        }

        int first = low;
        int last = high;
        Transform key = a[first];

        while (first < last)
        {
            while (first < last && NameToInt(a[last]) >= NameToInt(key))
            {
                --last;
            }

            a[first] = a[last];

            while (first < last && NameToInt(a[first]) <= NameToInt(key))
            {
                ++first;
            }

            a[last] = a[first];

        }

        a[first] = key;
        QSort(a, low, first - 1);
        QSort(a, first + 1, high);
    }

    int NameToInt(Transform t)
    {

        // The text after the first underscore, up to the next one, is parsed, so "GameLevel_12"
        // gives 12. A name with no underscore or no number there throws.
        string[] result = t.name.Split(new char[1] { '_' });
        return int.Parse(result[1]);
    }

}
