/*
 * Stages how a level appears and disappears. RegisterCube lifts each cube 30 units and pushes it
 * onto a stack. Static cubes and check points are shrunk to zero scale, and trails are only
 * collected. ShowCube starts a LateUpdate loop: every 0.1 s it pops one cube, adds it to
 * m_CubeList and drops it back down, keeping controls locked meanwhile. Once the stack is empty,
 * UI input unlocks after 0.5 s, and game input unlocks after 1 s, which starts level timing and
 * tutorial hints. HideCube scales everything away, destroys trails and clears the lists, so
 * registration is repeated for each level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CubeShowUpManager : MonoBehaviour
{
    public static CubeShowUpManager Instance;
    private Stack<CubeController> m_CubeShowUp;
    private List<CubeController> m_CubeList;
    private List<CheckPoint> m_pointShowUp;
    private List<JellyDecal> m_TrailList;
    private List<CubeController> m_StaticCube;
    private bool m_ShowUp = false;
    private float m_Interval = 0.1f;
    void Awake()
    {
        // The latest Awake wins; no duplicate check is made.
        Instance = this;
        m_CubeShowUp = new Stack<CubeController>();
        m_pointShowUp = new List<CheckPoint>();
        m_CubeList = new List<CubeController>();
        m_TrailList = new List<JellyDecal>();
        m_StaticCube = new List<CubeController>();
    }
    void LateUpdate()
    {
        if(m_ShowUp)
        {
            // One cube drops per 0.1 s of game time. At 60 fps (deltaTime about 0.0167) that is
            // about 6 frames per cube, so 10 cubes take about 1 s.
            m_Interval = m_Interval - Time.deltaTime;
            if (m_Interval > 0)
                return;
            // The empty check runs on the tick after the last pop, so unlocking begins one
            // interval after the final cube starts falling.
            if (m_CubeShowUp.Count == 0)
            {
                // Invoke looks methods up by name string, so renaming UnLockInput or UnLockUIInput
                // silently stops these calls.
                Invoke("UnLockInput", 1.0f);
                Invoke("UnLockUIInput", 0.5F);
                //关卡进入DC
                HESingleton<DCManager>.Instance.LevelEnter(LevelManager.Instance.GetCurrentLevelIndex());
                m_ShowUp = false;
            }
            else
            {
                HESingleton<InputManager>.Instance.LockControls();
                // Stack order means the last cube registered is the first to fall.
                CubeController cube = m_CubeShowUp.Pop();
                // Only cubes that have fallen enter m_CubeList, so HideGameLevel and ShowGameLevel
                // affect only these; static cubes have their own list.
                m_CubeList.Add(cube);
                CubeFall(cube);
            }
            m_Interval = 0.1f;
        }
        
    }
    public void RegisterCube(CubeController controller)
    {
        //自身Y位置提升
        controller.transform.position += new Vector3(0, 30, 0);
        m_CubeShowUp.Push(controller);
    }
    public void RegisterStaticCube(CubeController controller)
    {
        // Static cubes stay invisible until ShowStaticCube tweens them to full scale.
        controller.transform.localScale = Vector3.zero;
        m_StaticCube.Add(controller);
    }
    public void RegisterPoint(CheckPoint point)
    {
        // Points start at zero scale because ShowPoint always tweens them from zero.
        point.transform.localScale = Vector3.zero;
        m_pointShowUp.Add(point);
    }

    public void RegisterTrail(JellyDecal jd)
    {
       
        m_TrailList.Add(jd);
    }
    //隐藏所有游戏物体
    public void HideCube()
    {
        // Order matters: HideGameLevel walks the lists before ResetData clears them; swapped,
        // nothing would be hidden or destroyed.
        HideGameLevel();
        ResetData();
    }
    public void HideGameLevel()
    {
        foreach (CubeController i in m_CubeList)
        {
            // While UIManager's m_ChooseLevel is set, items snap to zero at once instead of
            // tweening over 0.4 s.
            if(!HESingleton<UIManager>.Instance.m_ChooseLevel)
            {
                Tweener.ScaleTo(i.gameObject, i.transform.localScale, Vector3.zero, 0.4f, 0, Tweener.TweenerEaseType.EaseInOutQuad);
            }
            else
            {
                i.transform.localScale = Vector3.zero;
            }
        }
        foreach (CheckPoint i in m_pointShowUp)
        {
            if(!HESingleton<UIManager>.Instance.m_ChooseLevel)
            {
                Tweener.ScaleTo(i.gameObject, i.transform.localScale, Vector3.zero, 0.4f, 0, Tweener.TweenerEaseType.EaseInOutQuad);
            }
            else
            {
                i.transform.localScale = Vector3.zero;
            }
        }
        HideStaticCube();
        foreach (JellyDecal i in m_TrailList)
        {
            // Unity's bool conversion is false for destroyed objects, so trails already destroyed
            // elsewhere are skipped.
            if(i)
            {
                Object.Destroy(i.gameObject);
            }
        }
    }

    public void ShowGameLevel()
    {
        foreach (CubeController i in m_CubeList)
        {
            // Tweens from the current scale to 1 over 1 s; static cubes are not included and need
            // ShowStaticCube.
            Tweener.ScaleTo(i.gameObject, i.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), 1, 0, Tweener.TweenerEaseType.EaseInOutQuad);
        }
        foreach (CheckPoint i in m_pointShowUp)
        {
            Tweener.ScaleTo(i.gameObject, i.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), 1, 0, Tweener.TweenerEaseType.EaseInOutQuad);

        }
    }


    public void HideStaticCube()
    {
        foreach (CubeController i in m_StaticCube)
        {
            if(!HESingleton<UIManager>.Instance.m_ChooseLevel)
            {
                Tweener.ScaleTo(i.gameObject, i.transform.localScale, Vector3.zero, 0.4f, 0, Tweener.TweenerEaseType.EaseInOutQuad);
            }
            else
            {
                i.transform.localScale = Vector3.zero;
            }
        }
    }

    public void ShowStaticCube()
    {
        foreach (CubeController i in m_StaticCube)
        {
            Tweener.ScaleTo(i.gameObject, i.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), 1, 0, Tweener.TweenerEaseType.EaseInOutQuad);
        }
    }

    //重置保存的数据
    public void ResetData()
    {
        m_pointShowUp.Clear();
        m_TrailList.Clear();
        m_CubeList.Clear();
        m_StaticCube.Clear();
    }

    public void ShowCube()
    {
        // Only arms the LateUpdate loop. m_Interval still holds what is left from the previous run
        // (normally 0.1), so the first cube drops about 0.1 s later.
        m_ShowUp = true;

    }

    public void ShowPoint()
    {
        Vector3 end = new Vector3(1.0f, 1.0f, 1.0f);
        foreach(CheckPoint i in m_pointShowUp)
        {
            // Starts from zero whatever the current scale is, so a visible point pops to nothing
            // before it grows.
            Tweener.ScaleTo(i.gameObject, Vector3.zero, end, 0.5f, 0, Tweener.TweenerEaseType.EaseInOutQuad);
        }
    }

    private void UnLockUIInput()
    {
        // Released 0.5 s before game input, which UnLockInput unlocks at 1 s.
        Singleton<GameDataManager>.Instance.LockControls = false;
    }
    private void UnLockInput()
    {
        // Timing and recording start only after every cube has landed, so drop time is not counted
        // as play time.
        Statistices.Instance.StatisticesBeganTime();
        HESingleton<InputManager>.Instance.UnlockControls();
        ShowTutorialWords();
    }

    private void ShowTutorialWords()
    {
        // Until level 1 is cleared, each start of it begins the swipe tutorial at step 1.
        if (!Singleton<GameDataManager>.Instance.IsTutorialFinished && LevelManager.Instance.GetCurrentLevelIndex() == 1)
        {
            // The step is reset on each start, so a replay of level 1 restarts the tutorial from
            // its first step.
            Singleton<GameDataManager>.Instance.Step = 1;
            HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.TutorialsUI);
            HESingleton<UIManager>.Instance.TutorialsWords("kTutorialsSwipe");
        }
        //教程没有记录过时，按关卡显示提示
        if (!Singleton<GameDataManager>.Instance.IsJellyCubeIntroduced)
        {
            // Hints show at levels 5, 6, 21 and 41. Only level 41 sets IsJellyCubeIntroduced, so
            // the hints for 5, 6 and 21 show again each time those levels start until level 41 is
            // reached.
            if (LevelManager.Instance.GetCurrentLevelIndex() == 5)
            {
                HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.TutorialsUI);
                HESingleton<UIManager>.Instance.TutorialsWords("kTutorialsJellyWhite");
            }
            else if(LevelManager.Instance.GetCurrentLevelIndex() == 6)
            {
                HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.TutorialsUI);
                HESingleton<UIManager>.Instance.TutorialsWords("kTutorialsJellyRed");
            }
            else if(LevelManager.Instance.GetCurrentLevelIndex()== 21)
            {
                HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.TutorialsUI);
                HESingleton<UIManager>.Instance.TutorialsWords("kTutorialsJellyBlue");
            }
            else if (LevelManager.Instance.GetCurrentLevelIndex() == 41)
            {
                HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.TutorialsUI);
                HESingleton<UIManager>.Instance.TutorialsWords("kTutorialsJellyYellow");
                //记录教程已展示
                Singleton<GameDataManager>.Instance.IsJellyCubeIntroduced = true;
            }
        }
    }

    //播放音效
    private void PlayEffect()
    {
        Singleton<SoundManager>.Instance.PlayJellyFall();
    } 

    //方块往下落
    private void CubeFall(CubeController controller)
    {
        if(controller!= null)
        {
            // The end point is measured from the current position, which undoes the 30-unit lift
            // from RegisterCube.
            Vector3 end = controller.transform.position - new Vector3(0, 30, 0);
            // The tween and the delayed PlayEffect both last 0.4 s, so the fall sound plays as the
            // cube lands.
            Tweener.MoveTo(controller.gameObject, controller.transform.position, end, 0.4f, 0, Tweener.TweenerEaseType.EaseOutSine);
            //落下要播放音效
            Invoke("PlayEffect", 0.4f);
        }
        
    }
}
