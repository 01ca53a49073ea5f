/*
 * Coin store dialog. Awake binds the back button and four buy buttons. Items 1 to 3 start a
 * purchase through PayLogic.BuyCharge, whose callback passes the coin amount in data. Item 4 plays
 * a rewarded video, with this object as the MadEventHandler. A successful purchase or reward adds
 * coins to the bank, rewrites the label tagged TxtCoinCount and destroys the object tagged
 * DialogStore.
 */
using UnityEngine;

public class EventListen2DialogStore : MonoBehaviour, MadEventHandler
{
	public GameObject btnBack;
	public GameObject btnBuyItem01;
	public GameObject btnBuyItem02;
	public GameObject btnBuyItem03;
	public GameObject btnBuyItem04;

	public UISprite bigBagIcon;
	public UILabel[] txtCoinCount;
	public UILabel[] txtDiscount;
	public UILabel[] txtMoney;

	private GameObject uiRoot;
	
	void Awake ()
	{
		if (btnBack) {
			UIEventListener.Get (btnBack).onClick = Back;
		}
		
		if (btnBuyItem01) {
			UIEventListener.Get (btnBuyItem01).onClick = Charge01;
		}
		
		if (btnBuyItem02) {
			UIEventListener.Get (btnBuyItem02).onClick = Charge02;
		}
		
		if (btnBuyItem03) {
			UIEventListener.Get (btnBuyItem03).onClick = Charge03;
		}

		if (btnBuyItem04) {
			UIEventListener.Get (btnBuyItem04).onClick = Charge04;
		}
		
		uiRoot = GameObject.FindGameObjectWithTag ("UIRoot");
	}
	
	void Start ()
	{
		for (int i = 0; i < txtCoinCount.Length; i++) {
			UILabel lable = txtCoinCount [i];
			// Label i shows charges[i], so charges needs at least as many entries as there are
			// labels; N0 adds digit grouping without decimals.
			lable.text = string.Format("x {0:N0}", PayConstant.charges [i].coins);
		}
		for (int i = 0; i < txtMoney.Length; i++) {
			UILabel lable = txtMoney [i];
			// The price is appended to the label's existing text, which serves as its prefix.
			lable.text = lable.text + PayConstant.charges [i].rmb;
		}
		Constant.CheckFirstStoreView ();
	}
	
	private void Charge01 (GameObject button)
	{
		PayLogic.BuyCharge (1, ChargeCallback);
	}
	
	private void Charge02 (GameObject button)
	{
		PayLogic.BuyCharge (2, ChargeCallback);
	}
	
	private void Charge03 (GameObject button)
	{
		PayLogic.BuyCharge (3, ChargeCallback);
	}

	private void Charge04 (GameObject button)
	{
		// Without a ready video, only a toast is shown.
		if (Mad.Instance.HasVideo ()) {
			Mad.Instance.ShowVideo (this);
		} else {
			MemoryCString.showAsToast ("No Video Ads, Try later!", null);
		}
	}

	public void OnAdClosed ()
	{
		Debug.Log ("OnAdClosed ===== ");
	}

	public void OnAdRewarded ()
	{
		Debug.Log ("OnAdRewarded ===== ");
		PayConstant.AddCoin2Bank (Mad.REWARDED_COINS_COUNT);
		this.UpdateDialogStore (PayConstant.CoinBank);
		MemoryCString.showAsToast (string.Format("{0} coins rewarded!", Mad.REWARDED_COINS_COUNT), null);
	}

	private void UpdateDialogStore (int coinRemain)
	{
		GameObject coinBank = GameObject.FindGameObjectWithTag ("TxtCoinCount");
		if (null != coinBank) {
			coinBank.GetComponent<UILabel> ().text = coinRemain.ToString ();
		}
		GameObject dialogStore = GameObject.FindGameObjectWithTag ("DialogStore");
		if (null != dialogStore) {
			DestroyImmediate (dialogStore);
		}
	}

	private void ChargeCallback (bool state, int code, int data)
	{
		if (state) {
			// data is the coin amount to bank, and AddCoin2Bank's return value is what the coin
			// label then shows.
			int coins = PayConstant.AddCoin2Bank (data);
			UpdateDialogStore (coins);
		}
	}

	private void ChargeBigCallback (bool state, int code, int data)
	{
		Debug.Log ("ChargeBigCallback:" + state + " ,coins:" + data);
		if (!state) {
			return;
		}
		int coins = PayConstant.AddCoin2Bank (data);
		UpdateDialogStore (coins);
	}

	private void Back (GameObject button)
	{
		DestroyImmediate (this.gameObject);
	}
}
