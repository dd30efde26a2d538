/*
 * Manages UI screens as a stack with deferred transitions. ShowUI hides every self-showed screen
 * in the stack, pushes the target and sets m_NeedShowUI, and Update shows it only once no stacked
 * screen reports m_SelfShowed. HideUI starts hiding the top screen, and Update pops it and shows
 * the new top once it no longer reports m_SelfShowed. LateUpdate maps the Escape key to a quit
 * dialog or to closing the top screen, and a one-second cooldown in Update blocks repeated
 * presses. The remaining public methods forward calls to specific screens found through uiInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;
using HEGamePlatformKit;

public class UIManager : HESingleton<UIManager>
{
    public enum UIType
    {
        MenuUI,
        ChooseLevelUI,
        SettingUI,
        HelpUI,
        PurchaseUI,
        BackSpaceUI,
        CongratulationUI,
        GameFinishedUI,//ResetGame
        GameFinishedShareUI,
        ShareUI,
        TutorialsUI,
        Begining,
        PromotionUI,
        AnswerUI,
        LevelUI,
    }


    public enum AniType
    {
        MenuShow,
        MenuHide,
        AnswerIn,
        AnswerOut,
        ButtonsOut,
        ButtonsIn,
    }

    [Serializable]
    public struct UIInfo
    {
        public UIType type;
        public BaseUI ui;
    }

    [SerializeField]
    UIInfo[] uiInfo;

    bool m_NeedShowUI;
    bool m_NeedHideUI;

    [HideInInspector]
    public bool m_ChooseLevel;

    bool m_lockUI;

    BaseUI m_CurrentUI;
    [SerializeField]
    Stack<BaseUI> m_UIStack;
    [SerializeField]
    BeginingUI m_BeginingUI;
    bool m_CanQuit = true;

    bool m_CanTouch = true;
    /// <summary>
    /// Seconds left before Escape is accepted again after a press.
    /// </summary>
    float m_Timer = 1f;

    void Awake()
    {
        m_UIStack = new Stack<BaseUI>();
    }

    void Start()
    {
        foreach (UIInfo i in uiInfo)
        {
            // Only the menu is shown at start; the level chooser stays active but scaled to zero,
            // and every other screen is deactivated.
            if (i.type == UIType.MenuUI)
            {
                ShowUI(i.type);
            }
            else if (i.type == UIType.ChooseLevelUI)
            {
                i.ui.gameObject.SetActive(true);
                i.ui.transform.localScale = Vector3.zero;
            }
            else
            {
                i.ui.gameObject.SetActive(false);
            }
        }

        // 5.19 新增动画
       Singleton<SoundManager>.Instance.PlayAnimation();
        StartAnimation();

    }

    void StartAnimation()
    {
        m_BeginingUI.transform.parent.gameObject.SetActive(true);
    }




    void LateUpdate()
    {
        if (m_CanTouch == false) { return; }
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            m_CanTouch = false;

            // With only the base screen stacked, or with the menu, level or tutorial screen on
            // top, Escape offers to quit, and option 1 quits.
            if (m_UIStack.Count <= 1)
            {
                HEPlatform.ShowDialog(delegate(int selectedIndex)
                {
                    if (selectedIndex == 1)
                    {
                        Application.Quit();
                    }

                }, HESingleton<Localizatron>.Instance.Translate("kDialogTitle"), HESingleton<Localizatron>.Instance.Translate("kDialogMessage"), HESingleton<Localizatron>.Instance.Translate("kDialogCancel"), HESingleton<Localizatron>.Instance.Translate("kDialogDetermine"), string.Empty);
            }
            else
            {


                BaseUI currentUI = m_UIStack.Peek();
                if (GetType(currentUI) == UIType.MenuUI || GetType(currentUI) == UIType.LevelUI || GetType(currentUI) == UIType.TutorialsUI)
                {
                    HEPlatform.ShowDialog(delegate(int selectedIndex)
                    {
                        if (selectedIndex == 1)
                        {
                            Application.Quit();
                        }

                    }, HESingleton<Localizatron>.Instance.Translate("kDialogTitle"), HESingleton<Localizatron>.Instance.Translate("kDialogMessage"), HESingleton<Localizatron>.Instance.Translate("kDialogCancel"), HESingleton<Localizatron>.Instance.Translate("kDialogDetermine"), string.Empty);

                }
                else if (GetType(currentUI) == UIType.CongratulationUI)
                {
                    // Closing the congratulation screen also reloads through GameManager with
                    // index 0.
                    HideUI(GetType(currentUI));
                    GameManager.Instance.ReloadLevel(0);
                }
                else if (GetType(currentUI) == UIType.ChooseLevelUI)
                {
                    HideUI(GetType(currentUI));
                    // The camera returns to its default view 0.8 s after the level chooser starts
                    // closing.
                    Invoke("SwitchAbbreviatedWorld", 0.8f);
                }
                else
                {
                    HideUI(GetType(currentUI));
                }


            }

        }

    }

    void Update()
    {
        if (m_NeedShowUI)
        {
            // Showing waits while any stacked screen still reports m_SelfShowed.
            foreach (BaseUI ui in m_UIStack)
            {
                if (ui.m_SelfShowed)
                {
                    return;
                }
            }

            m_CurrentUI.ShowUI();
            m_NeedShowUI = false;
        }

        if (m_NeedHideUI)
        {
            // The pop waits until the top screen no longer reports m_SelfShowed, so the next
            // screen shows only after it has hidden.
            if (m_UIStack.Peek().m_SelfShowed)
            {
                return;
            }

            PopUI();
            m_CurrentUI.ShowUI();
            m_NeedHideUI = false;
        }

        // Counts down the cooldown set by Escape and re-enables it after about one second.
        if (m_CanTouch == false)
        {
            m_Timer -= Time.deltaTime;
            if (m_Timer > 0)
            {
                return;
            }
            m_Timer = 1f;
            m_CanTouch = true;
        }
    }

    UIType GetType(BaseUI ui)
    {
        foreach (UIInfo i in uiInfo)
        {
            if (i.ui == ui)
            {
                return i.type;
            }
        }
        // A screen missing from uiInfo is treated as the menu, which makes Escape offer to quit.
        return UIType.MenuUI;
    }

    BaseUI GetUI(UIType type)
    {
        foreach (UIInfo info in uiInfo)
        {
            if (info.type == type)
            {
                return info.ui;
            }
        }
        return null;
    }

    public bool LockUI
    {
        set { m_lockUI = value; }
        get { return m_lockUI; }
    }

    public void ShowUI(UIType type)
    {
        // Asking for the current screen again does nothing.
        if (GetUI(type) == m_CurrentUI) { return; }

        LockUI = true;

        // Tutorial and level screens leave LockUI off; every other screen turns it on.
        if (type == UIType.TutorialsUI || type == UIType.LevelUI)
        {
            LockUI = false;
        }


        foreach (BaseUI ui in m_UIStack)
        {
            if (ui.m_SelfShowed)
            {
                ui.HideUI();
            }
        }

        if (type == UIType.CongratulationUI)
        {
            // A tutorial on top is removed first, so hiding the congratulation screen returns to
            // the screen beneath it.
            if (m_UIStack.Peek() == GetUI(UIType.TutorialsUI))
            {
                PopUI();
            }
        }


        PushUI(GetUI(type));
        m_NeedShowUI = true;
    }

    public void HideUI(UIType type)
    {
        // Only the current screen can be hidden; any other request is logged and ignored.
        if (m_CurrentUI == GetUI(type))
        {
            m_CurrentUI.HideUI();
            m_NeedHideUI = true;
        }
        else
        {
            Debug.Log("stack top error! ");
        }
    }

    public void PushUI(BaseUI ui)
    {
        m_UIStack.Push(ui);//将UI压入堆栈
        m_CurrentUI = ui;
    }

    public void PopUI()
    {
        // The base screen is never popped, and nothing is popped unless the current screen is the
        // top.
        if (m_UIStack.Count > 1 && m_CurrentUI == m_UIStack.Peek())
        {
            m_UIStack.Pop();
            m_CurrentUI = m_UIStack.Peek();//让栈顶元素为当前UI
        }
    }

    public void MenuAnimation(AniType type)
    {
        MenuUI ui = GetUI(UIType.MenuUI) as MenuUI;
        ui.PlayAnimation(type);
    }

    public void SetScrollbarProgress(int count, float timer = 0)
    {
        // These forwarders assume the uiInfo entry for each type holds the matching subclass.
        AnswerUI ui = GetUI(UIType.AnswerUI) as AnswerUI;
        ui.SetScrollbarProgress(count, timer);

    }

    public bool IsPointerOverGameObject(Vector3 pos)
    {
        MenuUI ui = GetUI(UIType.MenuUI) as MenuUI;
        return ui.IsPointerOverGameObject(pos);
    }

    public void TutorialsWords(string key){
        TutorialsUI ui = GetUI(UIType.TutorialsUI) as TutorialsUI;
        ui.TutorialsWords(key);
    }

    public void TutorialsPlayAnimation(int step){

        TutorialsUI ui = GetUI(UIType.TutorialsUI) as TutorialsUI;
        ui.PlayAnimation(step);

    }

    public void PromotionUIShowUI(string m_BundleId, string m_PromotionLinkUrl, Sprite m_Sprite)
    {
        // Unlike ShowUI, this pushes and shows at once, without hiding stacked screens or waiting
        // in Update.
        LockUI = true;

        PromotionUI ui = GetUI(UIType.PromotionUI) as PromotionUI;
        PushUI(GetUI(UIType.PromotionUI));
        ui.ShowUI(m_BundleId, m_PromotionLinkUrl, m_Sprite);
    }


    void SwitchAbbreviatedWorld()
    {
        CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.Default);
    }

    public bool CanQuit
    {
        set { m_CanQuit = value; }
        get { return m_CanQuit; }
    }
}
