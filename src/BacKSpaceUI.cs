/*
 * Offers more resumes for the backspace feature. A rewarded video adds
 * AppConfig.GetFreeResumeProps resumes and refreshes the counter. A purchase pauses the music, and
 * when the payment callback reports success, resumes become infinite and the UI closes. DidInitUI
 * registers that callback, so it has to run before a purchase completes for the result to reach
 * this class.
 */
using UnityEngine;
using UnityEngine.UI;
using HEGamePlatformKit;
using UnityEngine.Advertisements;


public class BacKSpaceUI : BaseUI
{
    [SerializeField]
    Button GetFree;
    [SerializeField]
    Button ButtonMoney;
    [SerializeField]
    Text resumeCount;
    Animator animator;
    /// <summary>
    /// The message is split on commas and its second field is the status, so it needs at least two
    /// fields. Music resumes whatever the status, undoing the pause made when the payment was
    /// requested.
    /// </summary>
    public void PaymentComplete(object sender, HEGameLibEventArgs e)
    {

        Debug.Log("LayerShop message is :" + e.Message);
        Singleton<SoundManager>.Instance.PlayPause(true);
        string[] values = e.Message.Split(new char[] { ',' });

        string str = values[1];
        if (str == "Success")
        {
            resumeCount.text = string.Format("∞");
            Singleton<GameDataManager>.Instance.IsInfinity = true;
            HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.BackSpaceUI);
        }

    }

    Vector3 m_DefaultPos = Vector3.zero;

    public override void DidInitUI()
    {
        m_DefaultPos = GetFree.transform.position;
        animator = GetComponent<Animator>();
        // This assignment replaces any payment handler set earlier on the kit.
        HEGspKit.PaymentComplete = PaymentComplete;

    }

    public override void DidShowUI()
    {
        gameObject.SetActive(true);

            // Unlike the answer screen, this screen hides the video button when no video is ready.
            if (AdManager.Instance.IsVideoReady())
            {
                GetFree.gameObject.SetActive(true);
                HESingleton<DCManager>.Instance.ShowVideoAdsBtn();
            }
            else
            {
                GetFree.gameObject.SetActive(false);
            }
     
        resumeCount.text = string.Format("{0}", HESingleton<BackSpace>.Instance.GetResumeCount());
        animator.Play("BaseSpaceIUIn", -1, 0f);
    }

    public override void DidHideUI()
    {
        animator.Play("BaseSpaceIUOut", -1, 0f);
    }

    public override void DidOnClick(GameObject sender)
    {
        if (m_CanTouch == false)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlayButtonEffect();
        switch (sender.name)
        {
            case "ButtonCancel":
                m_CanTouch = false;
                HESingleton<UIManager>.Instance.HideUI(UIManager.UIType.BackSpaceUI);
                break;
            case "GetFree":
                HESingleton<DCManager>.Instance.HitVideoAdsBtn();
                if (AdManager.Instance.IsVideoReady())
                {
                    // Only a finished video grants resumes and updates the counter; other results
                    // change nothing.
                    var options = new ShowOptions { resultCallback = delegate(ShowResult result) {
                            if (result == ShowResult.Finished) {
                                HESingleton<BackSpace>.Instance.AddResumeCount(AppConfig.GetFreeResumeProps);
                                resumeCount.text = string.Format("{0}", HESingleton<BackSpace>.Instance.GetResumeCount());
                            }
                        }
                    };

                    AdManager.Instance.ShowAdVideo(options);
                }
                break;
            case "ButtonMoney":
                HEGspKit.RequestPayment("jellycube_iap002");
                Singleton<SoundManager>.Instance.PlayPause(false); //在弹出支付界面的时候 暂停音乐
                HESingleton<DCManager>.Instance.PayForResume();

                break;

            default: Debug.Log("undefine name:" + sender.name); break;
        }
    }

    public void SwitchAbbreviatedWorld()
    {
        CameraController.Instance.SwitchAbbreviatedWorld(CameraController.MoveType.Default);
    }
}
