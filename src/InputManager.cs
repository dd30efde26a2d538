using UnityEngine;

/// <summary>
/// Turns a swipe into a roll of the jellies, unless controls are locked, a modal panel is up, an answer
/// is replaying, or the press began over the side menu.
/// </summary>
public class InputManager : HESingleton<InputManager>
{
    private bool m_UIShowed;
    private bool m_LockControls;
    private bool m_IsPlayAnswer;
    private bool m_Pressed;
    private Vector3 m_TouchBegan;
    private float m_SwipeDistance = 20f;

    public bool IsPlayAnswer
    {
        set { m_IsPlayAnswer = value; }
        get { return m_IsPlayAnswer; }
    }

    void Update()
    {
        // The tutorial panel shows the direction of the current step once it is up.
        if (!Singleton<GameDataManager>.Instance.IsTutorialFinished && Singleton<LevelManager>.Instance.GetCurrentLevelIndex() == 1)
        {
            HESingleton<UIManager>.Instance.TutorialsPlayAnimation(Singleton<GameDataManager>.Instance.Step);
        }

        if (Input.GetMouseButtonDown(0))
        {
            m_TouchBegan = Input.mousePosition;
            m_Pressed = !HESingleton<UIManager>.Instance.IsPointerOverGameObject(m_TouchBegan);
        }
        else if (Input.GetMouseButtonUp(0) && m_Pressed)
        {
            m_Pressed = false;
            if (m_LockControls || m_UIShowed || m_IsPlayAnswer)
            {
                return;
            }
            Vector3 delta = Input.mousePosition - m_TouchBegan;
            if (Mathf.Abs(delta.x) < m_SwipeDistance && Mathf.Abs(delta.y) < m_SwipeDistance)
            {
                return;
            }
            // Screen right rolls along +x and screen up along +z.
            if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
            {
                CubeManager.Instance.RollCube(new Vector3(delta.x > 0 ? 1 : -1, 0, 0));
            }
            else
            {
                CubeManager.Instance.RollCube(new Vector3(0, 0, delta.y > 0 ? 1 : -1));
            }
        }
    }

    public void LockUIShowed()
    {
        m_UIShowed = true;
    }

    public void UnlockUIShowed()
    {
        m_UIShowed = false;
    }

    public void LockControls()
    {
        m_LockControls = true;
    }

    public void UnlockControls()
    {
        m_LockControls = false;
    }

    public bool IsLockControls()
    {
        return m_LockControls;
    }
}
