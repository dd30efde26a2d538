/*
 * Loads stored move sequences for every level and replays one on demand as timed cube rolls. Start
 * splits the "answer" text asset into per-level token lists and, on the first run only, records
 * each level's best step count. PlayAnswer fills a stack in play order. LateUpdate pops one move
 * every 0.2 seconds while input is unlocked and CameraController.IsInAbbreviatedWorld is false,
 * and StopPlayAnswer empties the stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Answer : HESingleton<Answer>
{
    private Stack<string> m_AnswerList;

    private string[] lineArray;

    private string[][] Array;

    private bool m_PlayAnswer;

    private float m_AnswerStepCount = 0;

    private float m_Timer = 0.2f;
    void Start()
    {
        TextAsset binAsset = Resources.Load("answer", typeof(TextAsset)) as TextAsset;
        // Levels are separated by '#' and the moves inside a level by ';', so level n sits in
        // Array[n-1].
        lineArray = binAsset.text.Split('#');
        Array = new string[lineArray.Length][];
        for (int i = 0; i < lineArray.Length; i++)
        {
            //区分每个关卡
            Array[i] = lineArray[i].Split(";"[0]);
            //判断是否填充过？
            if (!Singleton<GameDataManager>.Instance.StoreAnswer)
            {
                // The best step is the token count minus one. A level text of "U;R;D;" splits into
                // four tokens, including a trailing empty one, giving 3.
                Singleton<GameDataManager>.Instance.SetBestStep(i + 1, Array[i].Length - 1);
                // StoreAnswer is set only after the last level, so later launches skip the whole
                // prefill.
                if (i == lineArray.Length - 1)
                {
                    Singleton<GameDataManager>.Instance.StoreAnswer = true;
                }
            }

            // m_AnswerList must exist before PlayAnswer or StopPlayAnswer call Clear on it, so
            // both depend on Start having run.
            m_AnswerList = new Stack<string>();
        }
    }

    void LateUpdate()
    {
        //播放答案
        if (m_PlayAnswer)
        {
            //是否禁用输入
            if (HESingleton<InputManager>.Instance.IsLockControls())
            {
                return;
            }

            //正在转变!
            if (CameraController.Instance.IsInAbbreviatedWorld)
            {
                return;
            }

            // The timer counts down only after the input and camera checks pass, so a pause delays
            // the next move instead of skipping it.
            m_Timer -= Time.deltaTime;

            //定时器
            if (m_Timer > 0)
            {
                return;
            }

            // An empty stack ends playback, and the timer is still reset to 0.2.
            if (m_AnswerList.Count == 0)
            {
                m_PlayAnswer = false;
            }
            else
            {
                DoRoll(m_AnswerList.Pop());
                HESingleton<UIManager>.Instance.SetScrollbarProgress(m_AnswerList.Count, 0);
            }
            m_Timer = 0.2f;
        }
    }

    public void PlayAnswer(int levelId)
    {
        m_AnswerList.Clear();

        // Pushing from the last token backward leaves the first move on top, so Pop yields moves
        // in file order. Any other token, such as a trailing empty one, is dropped.
        for (int i = Array[levelId - 1].Length - 1; i >= 0; i--)
        {
            string tmp = Array[levelId - 1][i];
            if (tmp == "U" || tmp == "D" || tmp == "L" || tmp == "R" || tmp == "#")
            {
                m_AnswerList.Push(Array[levelId - 1][i]);
            }
        }

        HESingleton<UIManager>.Instance.SetScrollbarProgress(m_AnswerList.Count, m_Timer);

        m_PlayAnswer = true;

        GameManager.Instance.IsPlayAnswer = true;

    }

    public void StopPlayAnswer()
    {
        m_PlayAnswer = false;
        m_AnswerList.Clear();
        GameManager.Instance.IsPlayAnswer = false;
    }

    /// <summary>
    /// U and D roll along +z and -z, and L and R along -x and +x. "#" is accepted as a no-op, and
    /// any other string only logs an error.
    /// </summary>
    void DoRoll(string direction)
    {
        if (direction == "U")
        {
            CubeManager.Instance.RollCube(new Vector3(0, 0, 1));
        }
        else if (direction == "D")
        {
            CubeManager.Instance.RollCube(new Vector3(0, 0, -1));
        }
        else if (direction == "L")
        {
            CubeManager.Instance.RollCube(new Vector3(-1, 0, 0));
        }
        else if (direction == "R")
        {
            CubeManager.Instance.RollCube(new Vector3(1, 0, 0));
        }
        else if (direction != "#")
        {
            Debug.Log("Answer Error");
        }
    }
}
