/*
 * Builds the about screen: Awake binds the buttons, and Start fills in the labels before the
 * screen is shown. Unless the channel check hides the information panel, each label gets a value
 * appended to its prefab text, so that text serves as the caption. The two time fields and the
 * click counter form a tap timer on the logo. Back destroys the whole screen object.
 */
using UnityEngine;

public class EventListen2About : MonoBehaviour
{
    /// <summary>
    /// Millisecond timestamps of the previous and current logo tap; because the first one starts at
    /// zero, the first tap always counts as a gap.
    /// </summary>
    double time01 = 0;
    double time02 = 0;
    int clickCount = 0;

    public GameObject btnBack;
    public GameObject btnFeedback;
    public GameObject imgLogo;
    public UILabel labelTitle;
    public GameObject panelInformation;
    public UILabel txtVer;
    public UILabel txtQQGroup;
    public UILabel txtWeChat;
    public UILabel txtSinaWeibo;
    public UILabel txtTXWeibo;
    public UILabel txtContact;
    public UILabel txtHomepage;

    void Awake()
    {
        // A listener is attached only if its reference is set, so a layout without this button
        // still loads.
        if (btnBack)
        {
            UIEventListener.Get(btnBack).onClick = Back;
        }
        if (btnFeedback)
        {
            UIEventListener.Get(btnFeedback).onClick = Feedback;
        }
        if (imgLogo)
        {
            UIEventListener.Get(imgLogo).onClick = ShowHint;
        }
        if (txtHomepage)
        {
            UIEventListener.Get(txtHomepage.gameObject).onClick = OpenURL;
        }
    }

    void Start()
    {
        if (Constant.isDemo)
        {
            labelTitle.text = "Try play";
        }
        if (txtVer != null)
        {
            txtVer.text = UMengConstant.GetVersionName();
        }
        if (PlatformUtil.IsUCChannel())
        {
            panelInformation.SetActive(false);
        }
        else
        {
            if (txtQQGroup != null)
            {
                txtQQGroup.text = txtQQGroup.text + "100000001";
            }
            if (txtWeChat != null)
            {
                txtWeChat.text = txtWeChat.text + "@syrizo game";
            }
            if (txtSinaWeibo != null)
            {
                txtSinaWeibo.text = txtSinaWeibo.text + "@syrizo game";
            }
            if (txtTXWeibo != null)
            {
                txtTXWeibo.text = txtTXWeibo.text + "@syrizo game";
            }
            if (txtContact != null)
            {
                txtContact.text = txtContact.text + "100000002";
            }
            if (txtHomepage != null)
            {
                // The appended text is wrapped in NGUI color markup, so only this part is drawn in
                // its own color.
                txtHomepage.text = txtHomepage.text + "[ffee64]www.aldelix.com[-]";
            }
        }
        Constant.CheckFirstAboutView();
    }

    private void Feedback(GameObject button)
    {
        UMengConstant.FeedBack();
    }

    private void ShowHint(GameObject button)
    {
        System.DateTime before = System.DateTime.Now;
        time02 = new System.TimeSpan(before.Ticks).TotalMilliseconds;
        // Example: the first tap, or any tap more than 500 ms after the last, resets the count to
        // 0; ten further taps, each within 500 ms, raise it to 10, so eleven rapid taps reveal the
        // pay channel.
        if (time02 - time01 < 500)
        {
            clickCount++;
        }
        else
        {
            clickCount = 0;
        }
        if (clickCount >= 10)
        {
            txtVer.text = PayConstant.GetPayChannel();
        }
        time01 = time02;
    }

    private void OpenURL(GameObject button)
    {
    }

    private void Back(GameObject button)
    {
        // DestroyImmediate removes the screen in the same frame, before any later code in this
        // click runs.
        DestroyImmediate(this.gameObject);
    }
}
