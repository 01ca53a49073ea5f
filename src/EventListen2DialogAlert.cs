/*
 * Shows one shared message dialog with a confirm and a cancel action. The static ShowDialog reuses
 * the object tagged as the dialog if one exists; otherwise it loads the prefab, attaches it under
 * the UI root's camera and gives it the root's layer. It then passes the text and callbacks to
 * that instance. Either button destroys the dialog first and only then runs the stored callback.
 * Since the static dialogAlert field is shared, a second call while a dialog is open replaces its
 * message and callbacks.
 */
using UnityEngine;

public class EventListen2DialogAlert : MonoBehaviour
{

    private static string PREFAB_PATH = "Prefabs/UI/DialogAlert";
    public GameObject btnConfirm;
    public GameObject btnCancel;
    public GameObject btnClose;
    public UILabel txtMsg;
    public UILabel txtBtn1;
    public UILabel txtBtn2;
    /// <summary>
    /// Callbacks from the latest ShowDialog call; they are cleared when the dialog closes.
    /// </summary>
    private UIEventListener.VoidDelegate onComfirm;
    private UIEventListener.VoidDelegate onCancel;
    private static GameObject uiRoot;
    private static GameObject dialogAlert = null;


    void Awake()
    {
        if (btnConfirm)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnConfirm);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.OnDialogConfirmed);
        }
        if (btnCancel)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnCancel);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.OnDialogCanceled);
        }
        if (btnClose)
        {
            UIEventListener uiEventListener = UIEventListener.Get(btnClose);
            uiEventListener.onClick = new UIEventListener.VoidDelegate(this.OnDialogCanceled);
        }
        // Awake runs during Instantiate, before SetupDialog, so this reset does not wipe the
        // callbacks about to be set.
        onCancel = null;
        onComfirm = null;
        uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
    }

    public static void ShowDialog(string msg, UIEventListener.VoidDelegate onConfirm,
                        UIEventListener.VoidDelegate onCancel)
    {
        // Null button captions keep the prefab's own labels.
        ShowDialog(msg, null, onConfirm, null, onCancel);
    }

    public static void ShowDialog(string msg, string btn1, UIEventListener.VoidDelegate onConfirm,
                                string btn2, UIEventListener.VoidDelegate onCancel)
    {
        uiRoot = GameObject.FindGameObjectWithTag("UIRoot");
        GameObject prefab = Resources.Load(PREFAB_PATH, typeof(GameObject)) as GameObject;
        dialogAlert = GameObject.FindGameObjectWithTag("DialogAlert");
        if (null == dialogAlert)
        {
            dialogAlert = (GameObject)Instantiate(prefab);
            dialogAlert.transform.parent = uiRoot.GetComponentInChildren<Camera>().transform;
            dialogAlert.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            dialogAlert.transform.localScale = new Vector3(1f, 1f, 1f);
            dialogAlert.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
            // Every child gets the root's layer so that the UI camera renders and raycasts the new
            // dialog.
            foreach (Transform t in dialogAlert.GetComponentsInChildren<Transform>())
            {
                t.gameObject.layer = uiRoot.layer;
            }
        }
        dialogAlert.GetComponent<EventListen2DialogAlert>().SetupDialog(msg, btn1, onConfirm, btn2, onCancel);
    }

    void CloseDialog()
    {
        DestroyImmediate(this.gameObject);
        dialogAlert = null;
        onCancel = null;
        onComfirm = null;
    }

    public void OnDialogCanceled(GameObject button)
    {
        // The callback is copied first because CloseDialog clears the field; the callback then
        // runs after the dialog is gone, so it may open a new dialog.
        UIEventListener.VoidDelegate cancel = onCancel;
        CloseDialog();
        if (null != cancel)
        {
            cancel.Invoke(null);
        }
    }

    private void OnDialogConfirmed(GameObject button)
    {
        UIEventListener.VoidDelegate comfirm = onComfirm;
        CloseDialog();
        if (null != comfirm)
        {
            comfirm.Invoke(null);
        }
    }

    private void SetupDialog(string msg, string btn1, UIEventListener.VoidDelegate confirm,
                                string btn2, UIEventListener.VoidDelegate cancel)
    {
        txtMsg.text = msg;
        // A null caption leaves the existing label text, so reused dialogs keep captions from an
        // earlier call.
        if (btn1 != null)
        {
            txtBtn1.text = btn1;
        }
        if (btn2 != null)
        {
            txtBtn2.text = btn2;
        }
        onComfirm = confirm;
        onCancel = cancel;
    }

    public static void ShowDialog2Warning(string msg)
    {
        // With no callbacks, both buttons only close the dialog.
        ShowDialog(msg, null, null);
    }

    public static void ShowDeadDialog()
    {
        string hint = "您使用的版本未经授权，请下载官方正式版获得更好的体验。\nwww.aldelix.com";
        // Confirm quits the application; the second button runs ShowAbout.
        ShowDialog(hint, "Exit", QuitGame, "info", ShowAbout);
    }

    static private void QuitGame(GameObject button)
    {
        Application.Quit();
    }

    static private void ShowAbout(GameObject button)
    {
    }
}
