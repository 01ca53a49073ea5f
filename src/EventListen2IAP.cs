/*
 * Drives a purchase dialog made of three panels (waiting, result, success), and each of Pay,
 * Restore, ShowResult and ShowSuccess leaves exactly one of them active. Pay remembers the product
 * id so OnRetry can repeat it, and Pay or Restore sets the flag that decides whether OnCancel
 * destroys or only hides the object.
 */
using UnityEngine;

public class EventListen2IAP : MonoBehaviour {
	public GameObject dlgWaiting;
	public GameObject dlgResult;
	public GameObject dlgSuccess;
	
	public UILabel waitingMsg;
	public UILabel resultMsg;
	public UILabel successMsg;
	
	private string productId;
	private bool shouldDestory;
	
	public void Pay(string productId) {
		this.productId = productId;
		
		dlgResult.SetActive(false);
		dlgWaiting.SetActive(true);
		dlgSuccess.SetActive(false);
		
		callBilling();
		
		this.shouldDestory = true;
	}
	
	public void Restore() {
		dlgResult.SetActive(false);
		dlgWaiting.SetActive(true);
		dlgSuccess.SetActive(false);

        waitingMsg.text = "恢复我的购买，处理中...";
		this.shouldDestory = false;
	}
	
	public void ShowResult(string msg) {
		dlgWaiting.SetActive(false);
		dlgSuccess.SetActive(false);
		dlgResult.SetActive(true);
		
		resultMsg.text = msg;
	}
	
	public void ShowSuccess(string msg) {
		dlgResult.SetActive(false);
		dlgWaiting.SetActive(false);
		dlgSuccess.SetActive(true);
		
		successMsg.text = msg;
	}
	
	
	private void callBilling() {
	}
	
	public void OnRetry() {
        Pay(productId);
	}
	
	public void OnCancel() {
        // True after Pay and false after Restore; before either call it is false, so cancelling
        // only hides the object.
        if (shouldDestory) {
            Object.Destroy(gameObject);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
	}
}
