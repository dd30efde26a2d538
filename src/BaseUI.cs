/*
 * Base class for panels that a manager shows and hides. It wires every child Button to DidOnClick
 * once, calls the subclass hooks on show and hide, and pairs them with InputManager lock and
 * unlock calls. After a subclass clears m_CanTouch, Update restores it two seconds later. ShowUI
 * and HideUI both run InitSuper first, so a panel shown before its Start is still set up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class BaseUI : MonoBehaviour
{
	[HideInInspector]
	public bool 	m_SelfShowed = false;
    [HideInInspector]
    public bool m_CanTouch = true;
    private float m_Timer = 2.0f;
    private bool m_Inited;

    public abstract void DidInitUI();
    public abstract void DidShowUI();
    public abstract void DidHideUI();
    public abstract void DidOnClick(GameObject sender);

    void Start()
    {
        InitSuper();
    }

    void Update()
    {
        // Counts down only while touch is blocked; with the starting 2.0 it reopens about two
        // seconds after the click that blocked it.
        if (m_CanTouch == false)
        {
            m_Timer -= Time.deltaTime;
            if (m_Timer <= 0)
            {
                m_Timer = 2.0f;
                m_CanTouch = true;
            }
            else
            {
                return;
            }
        }
    }

    public void InitSuper()
	{
        if (m_Inited == true)
        {
            return;
        }
        m_Inited = true;

        gameObject.SetActive(true);

		Button[] s_Buttons = GetComponentsInChildren<Button>();
		foreach(Button btn in s_Buttons)
        {
            Button tmp = btn;
            btn.onClick.AddListener(delegate()
            {
                DidOnClick(tmp.gameObject);
            });
        }

        DidInitUI();
    }
    
    public void ShowUI()
	{
        if (m_SelfShowed == false)
        {
            m_SelfShowed = !m_SelfShowed;
            m_CanTouch = true;
			HESingleton<InputManager>.Instance.LockUIShowed();

            InitSuper();
            DidShowUI();
        }
    }
	
    public void HideUI()
	{
        // m_SelfShowed stays true here; only CloseActivity clears it, so a second HideUI before
        // that repeats the hook and the unlock.
        if (m_SelfShowed == true)
        {
			InitSuper();
            DidHideUI();
			HESingleton<InputManager>.Instance.UnlockUIShowed();
        }
    }

    public void CloseActivity()
    {
        m_SelfShowed = false;
        gameObject.SetActive(false);
    }
    
    
}
