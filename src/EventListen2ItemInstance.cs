/*
 * One level card in a horizontally scrolled list. ShowInfo fills it from a LevelInfo and starts it
 * hidden. Update then shows it only within 500 units of the list's scroll position and rebinds its
 * click. The centered card opens the pay dialog while locked or loads the level, and side cards
 * step the list. Dialogs and stepping go through EventListen2Map on the object tagged UIRoot;
 * Unlock removes the lock panel.
 */
using UnityEngine;
using System;

public class EventListen2ItemInstance : MonoBehaviour
{
	public GameObject btnLocked;
	public GameObject btnUnlock;
	
	public UIWidget barMask;
	public UILabel title;
	public UILabel txtCost;
	public UISprite imgMap;
	public UISprite imgRoad;
	public GameObject panCup;
	public UISprite imgCup;
	public GameObject panStar;
	public GameObject itemInstance;
	public GameObject panLock;

	public GameObject bgMask;
	public GameObject iconCoin;
	public UILabel coinCount;
	public GameObject background;

	private GameObject uiRoot;
	private string levelId;

	void Awake ()
	{
		if (btnLocked) {
			UIEventListener.Get (btnLocked).onClick = ShowDialog;
		}

		if (btnUnlock) {
			UIEventListener.Get (btnUnlock).onClick = ShowDialog;
		}
	}
	
	void Start ()
	{
		uiRoot = GameObject.FindGameObjectWithTag ("UIRoot");
	}
	
	public void ShowInfo (LevelInfo info)
	{
		this.levelId = info.Id;
		string name = info.NameLevel;
		int cost = info.WagerCoin;
		string map = info.MapImg;
		string road = info.RoadImg;
		int pass = PlayerPrefs.GetInt (Constant.GetKeyLevelPass(info.Id), -1);
		int diff = info.Difficulty;
		bool locked = info.Locked;

		int coin = info.MoneyCoin;
		float rmb = info.MoneyRMB;
		
		barMask.color = info.BgColor;
		title.text = name;
		txtCost.text = cost.ToString ();
		imgMap.spriteName = map;
		imgRoad.spriteName = road;
		
		// A stored pass level of 1 to 3 picks the cup sprite, so 2 gives ico_cup2Big; with none,
		// the cup panel is removed.
		if (pass < 0) {
			Destroy (panCup);
		} else {
			imgCup.spriteName = "ico_cup" + pass + "Big";
		}
		
		UISprite[] stars = panStar.GetComponentsInChildren<UISprite> ();
		for (int i = 0; i < stars.Length; i++) {
			// The first Difficulty stars are filled: difficulty 3 with five star sprites gives
			// three filled and two empty.
			if (i < diff) {
				stars [i].spriteName = "ico_star";
			} else {
				stars [i].spriteName = "ico_star_bg";
			}
		}
		
		if (locked) {
			// Locked levels show a coin price when MoneyCoin is positive, otherwise a money price
			// with two decimals.
			if (coin > 0) {
				coinCount.text = string.Format ("{0}", coin) + " unlock";
			} else {
				Destroy (iconCoin);
				coinCount.text = "$" + string.Format ("{0:N2}", rmb) + " Unlock ";
			}
		} else {
			Destroy (panLock);
		}
		
		HideItem ();
	}

	void Update ()
	{
		// The grandparent's negated x is the scroll position: at x -1200 the card is shown from
		// 700 to 1700 and counts as centered from 1180 to 1220.
		float pos = -transform.parent.parent.transform.localPosition.x;
		float left = pos - 500;
		float right = pos + 500;
		float value = this.transform.localPosition.x;

		if (value >= left && value <= right) {
			ShowItem ();
			if (value >= pos - 20 && value <= pos + 20) {
				itemInstance.GetComponent<BoxCollider> ().size = new Vector3 (400, 310, 1);
				// panLock tests false once destroyed, so an unlocked centered card drops its mask
				// and loads the level on click.
				if (panLock) {
					if (itemInstance) {
						UIEventListener.Get (itemInstance).onClick = ShowDialog;
					}
				} else {
					bgMask.SetActive (false);
					if (itemInstance) {
						UIEventListener.Get (itemInstance).onClick = ShowNext;
					}
				}
			} else if (value < pos) {
				itemInstance.GetComponent<BoxCollider> ().size = new Vector3 (560, 310, 1);
				if (itemInstance) {
					UIEventListener.Get (itemInstance).onClick = SelPre;
				}
			} else if (value > pos) {
				itemInstance.GetComponent<BoxCollider> ().size = new Vector3 (560, 310, 1);
				if (itemInstance) {
					UIEventListener.Get (itemInstance).onClick = SelNext;
				}
			}
		} else {
			HideItem ();
		}
	}

	private void ShowItem ()
	{
		this.gameObject.SetActiveRecursively (true);
	}

	private void HideItem ()
	{
		this.gameObject.SetActiveRecursively (false);
		// Children are hidden but the root stays active, so Update keeps checking the scroll
		// position.
		this.gameObject.active = true;
	}
	
	private void ShowDialog (GameObject button)
	{
		uiRoot.GetComponent<EventListen2Map> ().ShowPayDialog ();
	}

	private void ShowNext (GameObject button)
	{
		Constant.CheckFirstClickCar ();
		// Waits half a second before loading the scene.
		Invoke ("LoadLevel", .5f);
	}
	
	public void LoadLevel ()
	{
		Constant.LoadLevelByLoading ("MapSelScene", "CarSelScene");
	}

	public void Unlock ()
	{
		Destroy (panLock);
	}

	/// <summary>
	/// Removes the lock only when the id matches this card's level.
	/// </summary>
	public void Unlock (string levelId)
	{
		if (levelId.Equals (this.levelId)) {
			Destroy (panLock);
		}
	}

	private void SelPre (GameObject button)
	{
		// Acts only on a single touch while centering is on, and turns centering off before
		// EventListen2Map moves the list.
		if (Input.touchCount == 1 && transform.parent.GetComponent<UICenterOnChild> ().enabled) {
			transform.parent.GetComponent<UICenterOnChild> ().enabled = false;
			uiRoot.GetComponent<EventListen2Map> ().SelMapPre (button);
		}
	}

	private void SelNext (GameObject button)
	{
		if (Input.touchCount == 1 && transform.parent.GetComponent<UICenterOnChild> ().enabled) {
			transform.parent.GetComponent<UICenterOnChild> ().enabled = false;
			uiRoot.GetComponent<EventListen2Map> ().SelMapNext (button);
		}
	}
}
