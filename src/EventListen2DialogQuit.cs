/*
 * Handles the exit-confirmation dialog: close and cancel both just destroy it, while confirm
 * records a normal exit and quits. Start makes its first-view check once the dialog appears.
 */
using UnityEngine;

public class EventListen2DialogQuit : MonoBehaviour
{
    public GameObject btnClose;
    public GameObject btnConfirm;
    public GameObject btnCancel;

    void Awake()
    {
        if (btnClose)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnClose);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.CloseDialog);
        }
        if (btnConfirm)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnConfirm);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.Confirm);
        }
        if (btnCancel)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnCancel);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.CloseDialog);
        }
    }

    void Start()
    {
        Constant.CheckFirstExitView();
    }

    void CloseDialog(GameObject button)
    {
        DestroyImmediate(this.gameObject);
    }

    void Confirm(GameObject button)
    {
        // The flag is written before Application.Quit, so a later launch can tell this exit was
        // chosen deliberately.
        PlayerPrefs.SetInt("normal_quit", 1);
        Application.Quit();
    }


}
