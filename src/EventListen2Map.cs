/*
 * Drives the map-selection screen, where the player scrolls a horizontal strip of level cards,
 * sees the selected level's medal conditions, best result, car rule and opponents, and then
 * continues to car selection or buys an unlock. Start runs the Init coroutine, which builds one
 * card per level and scrolls to the saved level. Each Update then watches the strip's x position
 * over three frames to tell scrolling from snapping. On a snap it stores the new index and calls
 * UpdateLevelInfo to refill the panels. The arrow buttons only set the fields of a 0.5-second
 * linear ease that Update plays. Purchases come back through BuyLevelCallback, and rewarded-video
 * events arrive through the MadEventHandler methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventListen2Map : MonoBehaviour, MadEventHandler {

	/// <summary>
	/// Strip x position from two frames ago, one frame ago and this frame, truncated to int and
	/// shifted along once per Update.
	/// </summary>
	private int p0, p1, p2;

	private string sceneNameCurrent;
	
	private int levelIndex;
	
	private List<string> levelShowList = new List<string>();

	private GameObject soundBackground;

	/// <summary>
	/// Spacing in local units between adjacent level cards; scroll offsets and the index derived
	/// from the scroll position all use it.
	/// </summary>
	private int itemWidth = 480;
	
	/// <summary>
	/// Set once a scene load has started, so delayed Continue clicks cannot start a second load.
	/// </summary>
	private bool isEntrying = false;
	
	public GameObject btnPersonal;

	public GameObject btnCharge;

	public GameObject btnContinue;

	public GameObject btnMapSelPre;

	public GameObject btnMapSelNext;
	
	public GameObject btnSelPre;

	public GameObject btnSelNext;
	
	public GameObject btnBack;

	public GameObject btnFreeCoin;

	public UISprite picIconName;

	public UILabel txtHeroName;

	public UILabel txtInstanceCount;

	public UILabel txtCoinCount;
	
	public GameObject panCup;

	public GameObject panCupGold;

	public GameObject panCupSilver;

	public GameObject panCupCopper;
	
	public UILabel txtConditionGold;

	public UILabel txtConditionSilver;

	public UILabel txtConditionCopper;
	
	public UILabel txtCoinGold;

	public UILabel txtCoinSilver;

	public UILabel txtCoinCopper;

	public GameObject imgLoading;
	
	public GameObject viewScroll;

	public GameObject mapGrid;

	public GameObject panResult;

	public UILabel txtRank;

	public UILabel txtRecord;

	public UILabel txtNewRecord;

	public GameObject panInfo;

	public UILabel txtMapName;

	public UILabel txtRule;

	public UISprite iconCar;

	public UILabel txtCar;
	
	public GameObject panPlayers;

	public TweenAlpha bgLight;
	
	public GameObject ItemLevelPrefab;

	public GameObject ItemInstancePrefab;
	
	public GameObject itemPlayerPrefab;

	public GameObject dialogStorePrefab;
	
	public GameObject viewPersonalPrefab;
	
	public GameObject panLock;
	
	/// <summary>
	/// Start values and offsets of the arrow-button ease; position and clip range move by opposite
	/// amounts, which keeps the clip window still on screen while the cards slide under it.
	/// </summary>
	private Vector3 sourceViewScrollPos;
	
	private Vector4 sourceViewScrollClipRange;
	
	private Vector3 deltaViewScrollPos;

	private Vector4 deltaViewScrollClipRange;
	
	/// <summary>
	/// A value of 0 means no ease is running; a value above 0 is the total ease time in seconds.
	/// </summary>
	private float duration2ViewScroll = 0;
	
	private float elapsed2ViewScroll;

	/// <summary>
	/// Hooks click handlers onto whichever buttons are assigned. Both pairs of arrow buttons share
	/// the same previous and next handlers.
	/// </summary>
	void Awake() {
		if(btnPersonal) {
			UIEventListener.Get(btnPersonal).onClick = ShowPersonal;
		}
		if(btnCharge) {
			UIEventListener.Get(btnCharge).onClick = ShowStore;
		}
		if(btnContinue) {
			UIEventListener.Get(btnContinue).onClick = ShowNext;
		}
		if(btnMapSelPre) {
			UIEventListener.Get(btnMapSelPre).onClick = SelMapPre;
		}
		if(btnMapSelNext) {
			UIEventListener.Get(btnMapSelNext).onClick = SelMapNext;
		}
		if(btnSelPre) {
			UIEventListener.Get(btnSelPre).onClick = SelMapPre;
		}
		if(btnSelNext) {
			UIEventListener.Get(btnSelNext).onClick = SelMapNext;
		}
		if(btnBack) {
			UIEventListener.Get(btnBack).onClick = Back;
		}
		if(btnFreeCoin) {
			UIEventListener.Get(btnFreeCoin).onClick = FreeCoins;
		}
	}
	
	void Start() {
		sceneNameCurrent = Application.loadedLevelName;
		
		// Sets the time scale back to 1, because the ease in Update advances by Time.deltaTime.
		Time.timeScale = 1;
		
		Constant.CheckFirstIntoMap();

		StartCoroutine(Init());
	}
	
	IEnumerator Init() {
		//background music
		soundBackground = GameObject.FindGameObjectWithTag("SoundBackground");
		if(null != soundBackground) {
			// Value 1 starts the tagged background music if it is silent and 0 stops it; any other
			// value leaves playback as it is.
			switch (GameSettings.MusicSwitch) {
			  case 1:
			  	if (!soundBackground.audio.isPlaying) {
					soundBackground.audio.Play();
				}
				break;
			  case 0:
			  	if (soundBackground.audio.isPlaying) {
			       soundBackground.audio.Stop();
				}
				break;
			}
		}
		
		//update info
		txtHeroName.text = PlayerPrefs.GetString("hero_name", "Hero");
		picIconName.spriteName = PlayerPrefs.GetString("hero_icon", "head_u_02");
		txtInstanceCount.text = PlayerPrefs.GetInt("pass_level_count", 0) + " / " + RaceConfig.LevelShowList2Career.Count;
		int coinCount = PayConstant.CoinBank;
		txtCoinCount.text = coinCount.ToString();
		
		// Yields here and below split the setup across frames: the header labels first, then the
		// cards, then the initial selection.
		yield return 0;
		
		//the level list to show
		if(RaceConfig.raceMode.Equals("career")) {
			levelShowList = RaceConfig.LevelShowList2Career;
		} else if(RaceConfig.raceMode.Equals("quick")) {
			levelShowList = RaceConfig.LevelShowList2Quick;
		}
		
		//map list
		for (int i = 0; i < levelShowList.Count; i++) {
			LevelInfo info = RaceConfig.GetLevelInfo(i, RaceConfig.raceMode);
			
			GameObject itemLevel = (GameObject)Instantiate(ItemInstancePrefab);
			itemLevel.transform.parent = viewScroll.GetComponentInChildren<UICenterOnChild>().transform;
			itemLevel.transform.localPosition = new Vector3(itemWidth * i, -10, 0);
			itemLevel.transform.localScale = new Vector3(1, 1, 1);
			itemLevel.GetComponent<EventListen2ItemInstance>().ShowInfo(info);
		}
		
		Destroy(imgLoading);
		
		yield return 0;
		
		//select default map
		p0 = p1 = p2 = (int)viewScroll.transform.localPosition.x;
		levelIndex = PayLogic.GetCurrentLevelIndex(RaceConfig.raceMode);
		if (levelIndex < 0) {
			levelIndex = 0;
		}
		// Clamps the saved index to a valid card. For example, a saved index of 7 with 5 levels
		// becomes 4.
		if (levelIndex > levelShowList.Count - 1) {
			levelIndex = levelShowList.Count - 1;
		}
		// Shifts the strip left by 480 per index and the clip range right by the same amount. With
		// index 2 the strip moves by -960 and the clip by +960, so card 2 fills the view.
		viewScroll.transform.localPosition += new Vector3(-itemWidth * levelIndex, 0, 0);
		viewScroll.GetComponent<UIPanel>().clipRange += new Vector4(itemWidth * levelIndex, 0, 0, 0);
		UpdateLevelInfo();

		yield return 0;
	}

	void Update() {
		
		//android back key pressed
		if(Input.GetKeyUp(KeyCode.Escape)) {
			GameObject dialogMarking = GameObject.FindGameObjectWithTag("DialogAlert");
			if(null != dialogMarking) {
				dialogMarking.GetComponent<EventListen2DialogAlert>().OnDialogCanceled(null);
			} else {
				GameObject dialogStore = GameObject.FindGameObjectWithTag("DialogStore");
				if(null != dialogStore) {
					DestroyImmediate(dialogStore);
				} else {
					GameObject viewPersonal = GameObject.FindGameObjectWithTag("ViewPersonal");
					if(null != viewPersonal) {
						viewPersonal.GetComponent<EventListen2ViewPersonal>().Back(null);
					} else {
						Back(null);
					}
				}
			}
		}
		
		p0 = p1;
		p1 = p2;
		p2 = (int)viewScroll.transform.localPosition.x;
		
		//scroll mapped
		if (p0 != p1 && p1 == p2 && Mathf.Abs(p2 % itemWidth) <= 20) {
			levelIndex = -p2 / itemWidth;
			PayLogic.SetCurrentLevelIndex(RaceConfig.raceMode, levelIndex);
			panCup.transform.localPosition = new Vector3(0, 0, 0);
			panResult.transform.localPosition = new Vector3(0, 0, 0);
			panInfo.transform.localPosition = new Vector3(0, 0, 0);
			panPlayers.transform.localPosition = new Vector3(0, 0, 0);
			UpdateLevelInfo();
		} else if (p0 == p1 && p1 == p2) {
			//scroll stopped
		} else if (p0 != p1 && p1 != p2 && Mathf.Abs(p2 % itemWidth) > 20) {
			//scroll started
			btnContinue.GetComponent<UIButton>().enabled = false;
			btnContinue.GetComponent<UIButtonScale>().enabled = false;
			bgLight.enabled = false;
			btnMapSelPre.SetActive(false);
			btnSelPre.SetActive(false);
			btnMapSelNext.SetActive(false);
			btnSelNext.SetActive(false);
			panCup.transform.localPosition = new Vector3(0, 300, 0);
			panResult.transform.localPosition = new Vector3(0, -300, 0);
			panInfo.transform.localPosition = new Vector3(0, -300, 0);
			panPlayers.transform.localPosition = new Vector3(0, -300, 0);
		}
		
		//update player's alpha
		float alpha = panPlayers.GetComponent<UIPanel>().alpha;
		UIPanel[] panelPlayers = panPlayers.GetComponentsInChildren<UIPanel>();
		foreach(UIPanel item in panelPlayers) {
			if(!item.name.Equals("PanPlayers")) {
				item.alpha = alpha;
			}
		}
		
		//  scroll ease	
		if(duration2ViewScroll > 0) {
			elapsed2ViewScroll += Time.deltaTime;
			// Linear interpolation from source to source + delta over the duration, applied to
			// both the position and the clip range. The snap detection above then picks up the new
			// index once the strip stops.
			if(elapsed2ViewScroll < duration2ViewScroll) {
				Vector3 viewScrollPos = new Vector3();
				float elapsed = elapsed2ViewScroll;
				viewScrollPos.x = Easing.Linear(elapsed, sourceViewScrollPos.x, deltaViewScrollPos.x, duration2ViewScroll);
				viewScrollPos.y = Easing.Linear(elapsed, sourceViewScrollPos.y, deltaViewScrollPos.y, duration2ViewScroll);
				viewScrollPos.z = Easing.Linear(elapsed, sourceViewScrollPos.z, deltaViewScrollPos.z, duration2ViewScroll);
				viewScroll.transform.localPosition = viewScrollPos;
				Vector4 viewClipRange = new Vector4();
				viewClipRange.x = Easing.Linear(elapsed, sourceViewScrollClipRange.x, deltaViewScrollClipRange.x, duration2ViewScroll);
				viewClipRange.y = Easing.Linear(elapsed, sourceViewScrollClipRange.y, deltaViewScrollClipRange.y, duration2ViewScroll);
				viewClipRange.z = Easing.Linear(elapsed, sourceViewScrollClipRange.z, deltaViewScrollClipRange.z, duration2ViewScroll);
				viewClipRange.w = Easing.Linear(elapsed, sourceViewScrollClipRange.w, deltaViewScrollClipRange.w, duration2ViewScroll);
				viewScroll.GetComponent<UIPanel>().clipRange = viewClipRange;
			} else {
				// Lands exactly on the end values, clears the ease state and re-enables the
				// centering component on mapGrid.
				elapsed2ViewScroll = 0;
				duration2ViewScroll = 0;
				viewScroll.transform.localPosition = sourceViewScrollPos + deltaViewScrollPos;
				viewScroll.GetComponent<UIPanel>().clipRange = sourceViewScrollClipRange + deltaViewScrollClipRange;
				mapGrid.GetComponent<UICenterOnChild>().enabled = true;
			}
		}
		
		//mad FreeCoins button
		if(Mad.Instance.HasVideo()) {
			btnFreeCoin.SetActive(true);
		} else {
			btnFreeCoin.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Refreshes every panel for the level at levelIndex. It is called from Init and on each snap.
	/// </summary>
	private void UpdateLevelInfo() {
		LevelInfo info = RaceConfig.GetLevelInfo(levelIndex, RaceConfig.raceMode);
		
		//show map-select-button
		if(levelIndex <= 0) {
			btnMapSelPre.SetActive(false);
			btnSelPre.SetActive(false);
		} else {
			btnMapSelPre.SetActive(true);
			btnSelPre.SetActive(true);
		}
		
		//show map-select-button
		if(levelIndex >= levelShowList.Count - 1) {
			btnMapSelNext.SetActive(false);
			btnSelNext.SetActive(false);
		} else {
			btnMapSelNext.SetActive(true);
			btnSelNext.SetActive(true);
		}

		//show continue
		bool isLocked = info.Locked;
		btnContinue.GetComponent<UIButton>().enabled = true;
		btnContinue.GetComponent<UIButtonScale>().enabled = true;
		bgLight.enabled = true;
		// Locked levels relabel Continue as "Unlock" and route its click to the purchase flow
		// instead of ShowNext.
		if(isLocked) {
			btnContinue.GetComponentInChildren<UILabel>().text = "Unlock";
			
			UIEventListener.Get(btnContinue).onClick = ShowDialog;
		} else {
			btnContinue.GetComponentInChildren<UILabel>().text = "Continue";
			
			UIEventListener.Get(btnContinue).onClick = ShowNext;
		}
		
		//show info of condition
		//show cup of medal
		panCup.SetActiveRecursively(true);
		panCup.transform.localPosition = new Vector3(0, 0, 0);
		
		int conditionGold = info.ConditionGold;
		int rewardCount = 0;
		// A condition of 0 or less means there is no medal of that tier. Rewards for gold, silver
		// and copper are read from positions 0, 1 and 2.
		if(conditionGold > 0) {
			txtConditionGold.text = info.GetConditionShow(conditionGold);
			txtCoinGold.text = info.Reward2ResultArray[0].ToString();
			rewardCount++;
		} else {
			panCupGold.SetActiveRecursively(false);
		}
		
		int conditionSilver = info.ConditionSilver;
		if(conditionSilver > 0) {
			txtConditionSilver.text = info.GetConditionShow(conditionSilver);
			txtCoinSilver.text = info.Reward2ResultArray[1].ToString();
			rewardCount++;
		} else {
			panCupSilver.SetActiveRecursively(false);
		}

		int conditionCopper = info.ConditionCopper;
		if(conditionCopper > 0) {
			txtConditionCopper.text = info.GetConditionShow(conditionCopper);
			txtCoinCopper.text = info.Reward2ResultArray[2].ToString();
			rewardCount++;
		} else {
			panCupCopper.SetActiveRecursively(false);
		}
		// Shifts the cup row right when some tiers are missing: 80 with one cup and 40 with two.
		if(rewardCount < 3) {
			panCup.transform.localPosition = new Vector3(80 / rewardCount, 0, 0);
		}
				
		//show info of result
		int rank = PlayerPrefs.GetInt(Constant.GetKeyLevelRank(info.Id), -1);
		string rankStr = "no";
		if(rank > 0) {
			rankStr = "No." + rank + "";
		}
		txtRank.text = rankStr;
		float record = PlayerPrefs.GetFloat(Constant.GetKeyLevelRecord(info.Id), -1.0f);
		string recordStr = "--:--.--";
		if(record >= 0.0f) {
			recordStr = Utils.convertTime2String(record);
		}
		txtRecord.text = recordStr;
		txtNewRecord.text = info.Reward2NewRecord.ToString();
		
		txtMapName.text = info.MapNameFull;
		txtRule.text = info.Condition;
		bool isCarRestrict = info.IsCarLimit;
		CarInfo carInfo = RaceConfig.CarDictionary[info.CarId];
		iconCar.spriteName = isCarRestrict ? "ico_carRestrict" : "ico_carRecommend";
		txtCar.text = "car" + (isCarRestrict ? "limit：" : "recommend：") + carInfo.NameCN + " " + carInfo.NameEN;
		
		//show players
		//clear all players
		UIPanel[] panelPlayers = panPlayers.GetComponentsInChildren<UIPanel>();
		foreach(UIPanel item in panelPlayers) {
			if(!item.name.Equals("PanPlayers")) {
				Destroy(item.gameObject);
			}
		}
		List<RaceConfig.VehicleInfo> playerList = info.PlayerList;
		for(int i = 0; i < playerList.Count; i++) {
			RaceConfig.VehicleInfo itemInfo = playerList[i];
			GameObject playerItem = (GameObject)Instantiate(itemPlayerPrefab);
			playerItem.transform.parent = panPlayers.transform;
			// Players fill two columns, at x = -20 for even i and x = 100 for odd i, with rows 25
			// units apart starting at y = -195. For example, i = 3 is placed at (100, -220).
			if(i % 2 == 0) {
				playerItem.transform.localPosition = new Vector3(-20, -195 - 25 * (i / 2), 0);
			} else {
				playerItem.transform.localPosition = new Vector3(100, -195 - 25 * (i / 2), 0);
			}
			playerItem.transform.localScale = new Vector3(1, 1, 1);
			playerItem.GetComponent<EventListen2ItemPlayer>().ShowInfo(itemInfo);
		}
		
		//hero
		GameObject heroItem = (GameObject)Instantiate(itemPlayerPrefab);
		heroItem.transform.parent = panPlayers.transform;
		int playerCount = playerList.Count;
		if(playerCount % 2 == 0) {
			heroItem.transform.localPosition = new Vector3(-20, -195 - 25 * (playerCount / 2), 0);
		} else {
			heroItem.transform.localPosition = new Vector3(100, -195 - 25 * (playerCount / 2), 0);
		}
		heroItem.transform.localScale = new Vector3(1, 1, 1);
		heroItem.GetComponent<EventListen2ItemPlayer>().ShowHeroInfo();
	}

	/// <summary>
	/// Opens the personal view only if none is tagged in the scene, and does not parent it.
	/// </summary>
	private void ShowPersonal(GameObject button) {
		GameObject viewPersonal = GameObject.FindGameObjectWithTag("ViewPersonal");
		if(null == viewPersonal) {
			viewPersonal = (GameObject)Instantiate(viewPersonalPrefab);
		}
	}
	
	/// <summary>
	/// Creates at most one store dialog, parents it to this object's child camera and resets its
	/// local transform.
	/// </summary>
	public void ShowStore(GameObject button) {
		GameObject dialogStore = GameObject.FindGameObjectWithTag("DialogStore");
		if(null == dialogStore) {
			dialogStore = (GameObject) GameObject.Instantiate(dialogStorePrefab);
			dialogStore.transform.parent = GetComponentInChildren<Camera>().transform;
			dialogStore.transform.localPosition = new Vector3(0, 0, 0);
			dialogStore.transform.localRotation = new Quaternion(0, 0, 0, 1);
			dialogStore.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	/// <summary>
	/// Does nothing while the button is disabled, for example during scrolling. The click sound is
	/// turned off before the 0.5-second delayed load.
	/// </summary>
	public void ShowNext(GameObject button) {
		if(button.GetComponent<UIButton>().isEnabled) {
			button.GetComponent<UIPlaySound>().enabled = false;
			//Delay for animation
			Invoke("LoadCarSelect", 0.5f);
		}
	}

	public void LoadCarSelect() {
		if(isEntrying) {
			return;
		}
		
		isEntrying = true;
		
		Constant.CheckFirstClickCar();
		
		Constant.LoadLevelByLoading(sceneNameCurrent, "CarSelScene");
	}

	public void SelMapPre(GameObject button) {
		if (viewScroll) {
			sourceViewScrollPos = viewScroll.transform.localPosition;
			sourceViewScrollClipRange = viewScroll.GetComponent<UIPanel>().clipRange;
			deltaViewScrollPos = new Vector3(itemWidth, 0, 0);
			deltaViewScrollClipRange = new Vector4(-itemWidth, 0, 0, 0);
			duration2ViewScroll = 0.5f;
		}
	}
	
	public void SelMapNext(GameObject button) {
		if (viewScroll) {
			sourceViewScrollPos = viewScroll.transform.localPosition;
			sourceViewScrollClipRange = viewScroll.GetComponent<UIPanel>().clipRange;
			deltaViewScrollPos = new Vector3(-itemWidth, 0, 0);
			deltaViewScrollClipRange = new Vector4(itemWidth, 0, 0, 0);
			duration2ViewScroll = 0.5f;
		}
	}

	private void Back(GameObject button) {
		Application.LoadLevel("MainScene");
	}

	private void ShowDialog(GameObject button) {
		if(button.GetComponent<UIButton>().isEnabled) {
			ShowPayDialog();
		}
	}
	/// <summary>
	/// Starts a purchase for the currently selected level; the result arrives in BuyLevelCallback.
	/// </summary>
	public void ShowPayDialog() {
		LevelInfo info = RaceConfig.GetLevelInfo(levelIndex, RaceConfig.raceMode);
		PayLogic.BuyLevel(info, BuyLevelCallback);
	}
	
	/// <summary>
	/// A failed payment returns without changing anything. On success the coin label is refreshed
	/// only when the bank is 0 or more, and Continue switches back to ShowNext.
	/// </summary>
	private void BuyLevelCallback(bool state, int code, int data) {
		Debug.Log("BuyLevelCallback:" + state + "," + code);
		
		//pay failed
		if(!state) {
			return;
		}
		
		int coinBank = PayConstant.CoinBank;
		if(coinBank >= 0) {
			txtCoinCount.text = coinBank.ToString();
		}
		
		btnContinue.GetComponentInChildren<UILabel>().text = "Continue";
		UIEventListener.Get(btnContinue).onClick = ShowNext;
		
		LevelInfo info = RaceConfig.GetLevelInfo(levelIndex, RaceConfig.raceMode);
		// LockLink unlocks every level in both modes and every card. Otherwise only this level is
		// unlocked, in memory, in PlayerPrefs and on the card whose Id matches.
		if(info.LockLink) {
			BuyLevelUpdateConfig();
			GameObject[] itemsInstance = GameObject.FindGameObjectsWithTag("ItemInstance");
			foreach(GameObject item in itemsInstance) {
				item.GetComponent<EventListen2ItemInstance>().Unlock();
			}
		} else {
			info.Locked = false;
			PlayerPrefs.SetInt(Constant.GetKeyLevelLocked(info.Id), 1);
			GameObject[] itemsInstance = GameObject.FindGameObjectsWithTag("ItemInstance");
			foreach(GameObject item in itemsInstance) {
				item.GetComponent<EventListen2ItemInstance>().Unlock(info.Id);
			}
		}
	}
	
	/// <summary>
	/// Clears Locked on every level in both dictionaries and writes 1 under each level's lock key.
	/// </summary>
	public static void BuyLevelUpdateConfig() {
		foreach(string key in RaceConfig.LevelDictory2Career.Keys) {
			RaceConfig.LevelDictory2Career[key].Locked = false;
			PlayerPrefs.SetInt(Constant.GetKeyLevelLocked(key), 1);
		}
		foreach(string key in RaceConfig.LevelDictory2Quick.Keys) {
			RaceConfig.LevelDictory2Quick[key].Locked = false;
			PlayerPrefs.SetInt(Constant.GetKeyLevelLocked(key), 1);
		}
	}

#region mad ads
	
	/// <summary>
	/// Passes this object as the handler, so OnAdClosed and OnAdRewarded are called back here.
	/// </summary>
	private void FreeCoins(GameObject button) {
		if(Mad.Instance.HasVideo()) {
			Mad.Instance.ShowVideo(this);
		} else {
			MemoryCString.showAsToast("No Video Ads, Try later!", null);
		}
	}
	
	public void OnAdClosed(){
		Debug.Log("OnAdClosed ===== ");
	}
	
	/// <summary>
	/// Credits the fixed reward to the bank, writes the new total into any label tagged
	/// TxtCoinCount, and then shows a toast.
	/// </summary>
	public void OnAdRewarded(){
		Debug.Log("OnAdRewarded ===== ");
		
		PayConstant.AddCoin2Bank(Mad.REWARDED_COINS_COUNT);
		UpdateDialogStore(PayConstant.CoinBank);
		
		MemoryCString.showAsToast(string.Format("{0} coins rewarded!", Mad.REWARDED_COINS_COUNT), null);
	}
	
	/// <summary>
	/// The local variable hides the field of the same name, and the search is by tag. Nothing
	/// happens when no object carries the tag.
	/// </summary>
	private void UpdateDialogStore(int coinRemain){
		GameObject txtCoinCount = GameObject.FindGameObjectWithTag("TxtCoinCount");
		if(null != txtCoinCount) {
			txtCoinCount.GetComponent<UILabel>().text = coinRemain.ToString();
		}
	}
	
#endregion
	
}
