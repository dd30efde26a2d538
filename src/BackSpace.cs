/*
 * Implements a limited undo shared by all registered cubes. Cubes register themselves, and AddStep
 * counts player moves. BackSpaceOneStep pops every cube's m_Direction history back to the previous
 * recorded move, calls DoResume on each cube, and spends one unit of the undo budget unless
 * GameDataManager.IsInfinity is set. The resume Text shows "x" and the count, "∞" when undo is
 * unlimited, or "+" when the budget is spent. ClearAllData resets the cube list, the budget and
 * the step count.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class BackSpace : HESingleton<BackSpace>
{

    private List<CubeController> m_Cube;

    private int m_ResumeCount;

    /// <summary>
    /// The starting budget is copied into m_ResumeCount in Awake and again on every ClearAllData.
    /// </summary>
    public int resumeCount = 100;

    private bool m_ResumeMoreStep = true;

    [SerializeField]
    private Text resume;

    private int m_StepCount;

    /// <summary>
    /// Counts the passes of the pop loop within one undo. It is reset to zero at the start of each
    /// undo.
    /// </summary>
    private int m_CircleCount;

    private bool m_UnlimitResume = false;

    private bool m_VideoIsOk = false;


    void Awake()
    {
        m_Cube = new List<CubeController>();
        m_ResumeCount = resumeCount;
        if (Singleton<GameDataManager>.Instance.IsInfinity)
        {
            resume.GetComponent<Text>().text = string.Format("∞");
        }
        else
        {
            resume.GetComponent<Text>().text = "x" + string.Format("{0}", m_ResumeCount);
        }
        m_StepCount = 0;

        m_CircleCount = 0;
    }

    public void RegisterCube(CubeController controller)
    {
        m_Cube.Add(controller);
    }

    void LateUpdate()
    {
        // The flags make each label change happen once rather than on every frame.
        if (m_UnlimitResume == false && Singleton<GameDataManager>.Instance.IsInfinity)
        {
            resume.GetComponent<Text>().text = "∞";
            m_UnlimitResume = true;
        }
        if (m_VideoIsOk == false && InChina() && AdManager.Instance.IsVideoReady())
        {
            resume.GetComponent<Text>().text = "+";
            m_VideoIsOk = true;
        }
    }

    private bool InChina()
    {
        //国内不提供获得视频机会
        return false;
    }
    //回退一步
    public void BackSpaceOneStep()
    {
        //是否禁用输入
        if (HESingleton<InputManager>.Instance.IsLockControls())
        {
            return;
        }

        // Needs budget (or unlimited undo) and at least one recorded step. With budget but no
        // steps, the press does nothing.
        if ((m_ResumeCount > 0 || Singleton<GameDataManager>.Instance.IsInfinity) && m_StepCount > 0)
        {
            m_CircleCount = 0;

            m_ResumeMoreStep = true; //是否继续回退

            // The first pass pops nothing and only checks whether every cube's top entry is
            // Vector3.zero. Each later pass pops one entry from every cube that still has history.
            // The loop ends after any pass in which some cube has no history or shows a non-zero
            // top. For example, if every stack reads zero, zero, R from the top down, passes 1 and
            // 2 each pop once and the loop stops with R on top.
            while (m_ResumeMoreStep)
            {
                // Once per popped round, plus once more after the loop.
                bool tempMark = true;
                foreach (CubeController tmp in m_Cube)
                {
                    if (tmp.m_Direction.Count > 0)
                    {
                        if (m_CircleCount > 0)
                        {
                            if (tempMark)
                            {
                                HESingleton<OperationToExcel>.Instance.ResumeOneStep();
                                tempMark = false;
                            }
                            tmp.m_Direction.Pop();
                        }  //第一次不会移除

                        if (tmp.m_Direction.Count == 0 || tmp.m_Direction.Peek() != Vector3.zero)
                        {
                            m_ResumeMoreStep = false;
                        }
                    }
                    else
                    {
                        m_ResumeMoreStep = false;
                    }
                }
                m_CircleCount++;
            }
            HESingleton<OperationToExcel>.Instance.ResumeOneStep();
            foreach (CubeController tmp in m_Cube)
            {
                tmp.DoResume();
            }
            // The budget is spent only when undo is limited, but the step count drops either way.
            if (Singleton<GameDataManager>.Instance.IsInfinity == false)
                m_ResumeCount--;
            m_StepCount--;
            // Zero left shows "+" unless undo is unlimited. The next press then opens BackSpaceUI
            // instead of undoing.
            if (m_ResumeCount == 0 && Singleton<GameDataManager>.Instance.IsInfinity == false)
            {
                resume.GetComponent<Text>().text = "+";
            }
            else if (Singleton<GameDataManager>.Instance.IsInfinity)
            {
                resume.GetComponent<Text>().text = string.Format("∞");
            }
            else
            {
                resume.GetComponent<Text>().text = "x" + string.Format("{0}", m_ResumeCount);
            }
        }
        else if (m_ResumeCount <= 0)
        {
            // Reached when the budget is spent, or when undo is unlimited but no step is recorded.
            // In the second case the press returns without doing anything.
            if (Singleton<GameDataManager>.Instance.IsInfinity == true)
            {
                return;
            }
            HESingleton<UIManager>.Instance.ShowUI(UIManager.UIType.BackSpaceUI);
            CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.MoveLeft);
        }
    }

    //清空所有数据
    public void ClearAllData()
    {
        // The registered cubes are dropped here, so cubes must register again before the next undo
        // can reach them.
        m_Cube.Clear();
        m_ResumeCount = resumeCount;
        m_StepCount = 0;
        if (Singleton<GameDataManager>.Instance.IsInfinity)
        {
            resume.GetComponent<Text>().text = string.Format("∞");
        }
        else
        {
            resume.GetComponent<Text>().text = "x" + string.Format("{0}", m_ResumeCount);
        }
    }

    public void AddResumeCount(int count)
    {
        // There is no upper bound on the budget, and the label is refreshed the same way as in
        // Awake.
        m_ResumeCount += count;
        if (Singleton<GameDataManager>.Instance.IsInfinity)
        {
            resume.GetComponent<Text>().text = string.Format("∞");
        }
        else
        {
            resume.GetComponent<Text>().text = "x" + string.Format("{0}", m_ResumeCount);
        }
    }

    public int GetResumeCount()
    {
        return m_ResumeCount;
    }

    public void AddStep()
    {
        // BackSpaceOneStep undoes only while this count is above zero, and each undo lowers it by
        // one.
        m_StepCount++;
    }

    public int GetStep()
    {
        return m_StepCount;
    }
}
