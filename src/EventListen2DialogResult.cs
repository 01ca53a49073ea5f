/*
 * Shows the end-of-race results panel and settles the hero's rewards. The public
 * ShowResult(registers) sends analytics, counts attempts and stores the registers, then calls the
 * private ShowResult. That pass fills one rank row per register. For the hero's register it picks
 * a cup, pays coins, saves best rank, time and pass level to PlayerPrefs, and unlocks the
 * following levels. It also sets levelCurrent, heroCar, indexLevelPlay and isPass, which
 * ShowSuggest, the car switch and Continue read afterwards, so it must run first. Continue and
 * Restart load the next scenes, and Escape triggers Continue once settling is done.
 */
using UnityEngine;
using System;

public class EventListen2DialogResult : MonoBehaviour
{
	public GameObject btnContinue;
	public GameObject btnRestart;
	public GameObject panResult;

	public UILabel txtMain;
	public UILabel txtSub;

	public UISprite cup;
	public UISprite cupBg;
	public GameObject txtBreak;
	public UILabel labelCoinReward;
	public UILabel txtCoinReward;
	public UILabel txtCoinRecord;
	public UILabel txtCoinPickUp;
	public UILabel txtCoinTotal;

	public GameObject panInfo;
	public GameObject panRank;
	public GameObject objPayPrefab;

	/// <summary>
	/// Set true at the end of the private ShowResult; until then Escape is ignored and ShowSuggest
	/// returns early.
	/// </summary>
	private bool isSettleDone;
	private bool needShowRegister;

	/// <summary>
	/// Treated as finishing order: register i fills rank row i, and i + 1 is its placing.
	/// </summary>
	private RaceRegister[] registers;
	private bool isPass;
	private string heroCar;
	private LevelInfo levelCurrent;

	private bool needShowCommendCar;
	private int indexLevelPlay;
	/// <summary>
	/// Position of the level's car in RaceConfig.CarShowList, set in ShowResult(registers); it is
	/// -1 when that car is not listed.
	/// </summary>
	private int indexCommend = -1;
	
	void Awake ()
	{
		if (btnContinue) {
			UIEventListener.Get (btnContinue).onClick = Continue;
		}
		
		if (btnRestart) {
			UIEventListener.Get (btnRestart).onClick = Restart;
		}

		this.isSettleDone = false;
	}
	
	void Start ()
	{

	}
	
	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			// Escape acts as Continue only after settling; passing null skips the button-enabled
			// check in Continue.
			if (this.isSettleDone || this.needShowRegister) {
				Continue (null);
			}
		}
	}

	public void ShowResult (RaceRegister[] registers)
	{
		Constant.CheckFirstEndRace ();

		//UMENG
		int currentLevelIndex = PayLogic.GetCurrentLevelIndex (RaceConfig.raceMode);
		LevelInfo currentLevel = RaceConfig.GetLevelInfo (currentLevelIndex, RaceConfig.raceMode);
		int ctrlWay = GameSettings.ControlWay;
		// Control way 0 reports a GS event and 1 a TS event; any other value reports nothing.
		switch (ctrlWay) {
		case 0:
			UMengConstant.onEvent ("Drive", string.Format ("Race_{0}_GS", currentLevel.Seq));
			break;
		case 1:
			UMengConstant.onEvent ("Drive", string.Format ("Race_{0}_TS", currentLevel.Seq));
			break;
		}

		// The FPS event is sent once per level: the key defaults to 1 and is set to -1 after the
		// first report.
		if (PlayerPrefs.GetInt(Constant.GetKeyLevelFirstFPS(currentLevel.Id), 1) > 0) {
			PlayerPrefs.SetInt(Constant.GetKeyLevelFirstFPS(currentLevel.Id), -1);
			float averageFPS = FPSCounter2.averageFPS;
			float minimumFPS = FPSCounter2.minimumFPS;
			// Buckets FPS into tens, capped at 4: an average of 37.5 gives (int)36.5 = 36 and 36 /
			// 10 = 3, while 60 gives 59 / 10 = 5, capped to 4.
			int averageFPSAdjust = (int)(averageFPS - 1) / 10;
			averageFPSAdjust = averageFPSAdjust > 4 ? 4 : averageFPSAdjust;
			int minimumFPSAdjust = (int)(minimumFPS - 1) / 10;
			minimumFPSAdjust = minimumFPSAdjust > 4 ? 4 : minimumFPSAdjust;
			UMengConstant.onEvent("FPS", string.Format("Race_{0}_FPS_{1}_{2}", currentLevel.Seq, minimumFPSAdjust, averageFPSAdjust));
		}
		int playCount = 0;
		// Attempts are counted only while the level has no first-pass flag; the count runs 1 to
		// 25, and a 26th attempt wraps to 0 and is stored as 0.
		if (PlayerPrefs.GetInt(Constant.GetKeyLevelFirstPass(currentLevel.Id), -1) < 0) {
			playCount = PlayerPrefs.GetInt(Constant.GetKeyLevelPlayCount(currentLevel.Id), 0) + 1;
			if (playCount > 25) {
				playCount = 0;
			}
			PlayerPrefs.SetInt(Constant.GetKeyLevelPlayCount(currentLevel.Id), playCount);
		}

		this.registers = registers;
		// Must run before ShowSuggest and the lines below, because only the hero's register sets
		// levelCurrent, heroCar and isPass.
		ShowResult();
		ShowSuggest(currentLevelIndex, playCount);

		indexCommend = RaceConfig.CarShowList.IndexOf(levelCurrent.CarId);
		int heroIndex = RaceConfig.CarShowList.IndexOf(heroCar);
		
		// After a loss, if the hero's car sits earlier in CarShowList than the level's car, the
		// level's car becomes the current car; with indexCommend at -1 this test is never true.
		if (!isPass && heroIndex < indexCommend) {
			PayLogic.SetCurrentCarIndex(indexCommend);
		}
	}

	private void ShowResult ()
	{
		bool isHero = false;
		for (int i = 0; i < registers.Length; i++) {
			
			RaceRegister reg = registers [i];
			
			float records = 0f;
			// Total race time is the sum of the register's time records; a total that truncates to
			// 0 shows as undone.
			foreach (float f in reg.timeRecords) {
				records += f;
			}
			string time = "";
			if (((int)records) > 0) {
				time = Utils.convertTime2String (records);
			} else {
				time = "undone";
			}

			// Row i of panRank shows register i, so panRank needs at least as many children as
			// there are registers.
			GameObject instance = panRank.transform.GetChild (i).gameObject;

			Component[] lables = instance.GetComponentsInChildren<Component> ();
			// Components under the row are matched by GameObject name. Name labels keep their
			// prefab text when the vehicle's name is empty. The car label is written only when
			// nameVehicle is set, but it shows the CN and EN names.
			foreach (Component obj in lables) {
				if (obj.name.Equals ("TxtTime")) {
					obj.GetComponent<UILabel> ().text = time;
				} else if (obj.name.Equals ("TxtName")) {
					if (!string.IsNullOrEmpty (reg.vehicle.namePlayer)) {
						obj.GetComponent<UILabel> ().text = reg.vehicle.namePlayer;
					}
				} else if (obj.name.Equals ("TxtCarName")) {
					if (!string.IsNullOrEmpty (reg.vehicle.nameVehicle)) {
						obj.GetComponent<UILabel> ().text = reg.vehicle.nameCN + " " + reg.vehicle.nameEN;
					}
				} else if (obj.name.Equals ("Background")) {
					if (reg.vehicle.isHero) {
						obj.GetComponent<UISprite> ().color = new Color (1, 0, 0, 1);
					} else {
						obj.GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
					}
				} else if (obj.name.Equals ("IconHead")) {
					obj.GetComponent<UISprite> ().spriteName = reg.vehicle.imgHead;
				}
			}
			
			// Only the hero's register drives the settlement; the other rows are display only.
			if (reg.vehicle.isHero) {

				heroCar = reg.vehicle.carId;
				isHero = true;

				int totalCoin = 0;

				int currentIndex = PayLogic.GetCurrentLevelIndex (RaceConfig.raceMode);
				indexLevelPlay = currentIndex;
				LevelInfo info = RaceConfig.GetLevelInfo (currentIndex, RaceConfig.raceMode);
				levelCurrent = info;

				// Best placing is kept per level, and lower is better; -1 means none yet. Placing
				// 2 over a stored 3 overwrites it, while placing 4 does not.
				int rank = PlayerPrefs.GetInt (Constant.GetKeyLevelRank(info.Id), -1);
				if (i + 1 < rank || rank < 0) {
					PlayerPrefs.SetInt (Constant.GetKeyLevelRank(info.Id), i + 1);
				}

				// Defaults to the last entry of Reward2ResultArray unless a cup below sets 0, 1 or
				// 2 for gold, silver or copper.
				int resultIndex = info.Reward2ResultArray.Length - 1;

				int gold = info.ConditionGold;
				int silver = info.ConditionSilver;
				int copper = info.ConditionCopper;
				int target = info.ConditionPass;
				
				string passWay = "unpass";
				// Mode 1 judges placing against the thresholds, where 0 disables a cup: with gold
				// 1, silver 3 and copper 0, second place wins silver and resultIndex 1.
				switch (info.PlayModeIndex) {
				
				case 1:
					if (gold > 0 && i + 1 <= gold) {
						resultIndex = 0;
						cupBg.spriteName = "ico_win";
						cup.spriteName = "ico_cup1Big";
						passWay = "gold";
					} else if (silver > 0 && i + 1 <= silver) {
						resultIndex = 1;
						cupBg.spriteName = "ico_win";
						cup.spriteName = "ico_cup2Big";
						passWay = "silver";
					} else if (copper > 0 && i + 1 <= copper) {
						resultIndex = 2;
						cupBg.spriteName = "ico_win";
						cup.spriteName = "ico_cup3Big";
						passWay = "copper";
					} else {
						cupBg.spriteName = "ico_lose";
						Destroy (cup);
						passWay = "unpass";
					}
					txtMain.text = "No." + (i + 1) + " ";
					txtSub.text = "pass:" + (silver > 0 ? "top three" : "No.1");
					break;
				
				// Mode 2 judges total time against the thresholds: with gold 60 and silver 75, a
				// finished 68.4 wins silver. Any other mode leaves the sprites and resultIndex
				// untouched, so the win check below reads whatever cupBg already shows.
				case 2:
					// Only a finished race is judged by its time; an unfinished one loses.
					if (reg.finished && gold > 0 && records <= gold) {
						resultIndex = 0;
						cupBg.spriteName = "ico_win";
						cup.spriteName = "ico_cup1Big";
						passWay = "gold";
					} else if (reg.finished && silver > 0 && records <= silver) {
						resultIndex = 1;
						cupBg.spriteName = "ico_win";
						cup.spriteName = "ico_cup2Big";
						passWay = "silver";
					} else if (reg.finished && copper > 0 && records <= copper) {
						resultIndex = 2;
						cupBg.spriteName = "ico_win";
						cup.spriteName = "ico_cup3Big";
						passWay = "copper";
					} else {
						cupBg.spriteName = "ico_lose";
						Destroy (cup);
						passWay = "unpass";
					}
					txtMain.text = time;
					txtSub.text = "pass conditions" + Utils.convertTime2String (target) + " within";
					break;
				
				default:
					break;
				}

				//处理每次新局（或刷新）的最好成绩奖励
				float record = PlayerPrefs.GetFloat (Constant.GetKeyLevelRecord(info.Id), -1);
				// A new best time earns the record bonus only together with a win; a losing best
				// time of a finished race is still saved but pays nothing.
				if (cupBg.spriteName.Equals ("ico_win") && (records < record || record < 0)) {
					// A lower time is a better record, and a stored -1 means none, so the first
					// winning time pays the bonus.
					txtBreak.SetActive (true);
					txtCoinRecord.text = info.Reward2NewRecord.ToString ();
					totalCoin += info.Reward2NewRecord;
					PlayerPrefs.SetFloat (Constant.GetKeyLevelRecord(info.Id), records);
				} else {
					// Both branches overwrite the stored record, so a later win must beat this
					// time to earn the bonus.
					if (reg.finished && (records < record || record < 0)) {
						PlayerPrefs.SetFloat (Constant.GetKeyLevelRecord(info.Id), records);
						txtBreak.SetActive (true);
						txtCoinRecord.text = "0（No reward）";
					} else {
						txtBreak.SetActive (false);
						txtCoinRecord.text = "0";
					}
				}
				// A win is read from the background sprite, which covers both modes; isPass later
				// drives Continue and the car switch in ShowResult(registers).
				if (cupBg.spriteName.Equals ("ico_win")) {
					UMengConstant.FinishLevel (info.Id);
					Constant.CheckFirstPassRace (info, passWay);
					isPass = true;
				} else {
					UMengConstant.FailLevel (info.Id);
					isPass = false;
				}
				
				// The stored pass level is the best cup so far, from 1 (gold) to 3 (copper), or -1
				// if none; it is read before being updated below.
				int passLevel = PlayerPrefs.GetInt (Constant.GetKeyLevelPass(info.Id), -1);
				switch (RaceConfig.settleWay) {
				// Settle way 0 pays the result reward only on improvement: with a stored 2, a gold
				// (resultIndex 0) gives 1 < 2 and pays, while another silver gives 2 < 2 and pays
				// nothing.
				case 0:
					labelCoinReward.text = " rewards：";
					if (resultIndex + 1 < passLevel || passLevel < 0) {
						txtCoinReward.text = info.Reward2ResultArray [resultIndex].ToString ();
						totalCoin += info.Reward2ResultArray [resultIndex];
					} else {
						if (cupBg.spriteName.Equals ("ico_win")) {
							txtCoinReward.text = "0（Pass reward）";
						} else {
							txtCoinReward.text = "0";
						}
					}
					break;
				
				// Settle way 1 pays the selected result entry every race, including the default
				// last entry.
				case 1:
					labelCoinReward.text = isPass ? "Rewards：" : "Earn rewards：";
					txtCoinReward.text = info.Reward2ResultArray [resultIndex].ToString ();
					totalCoin += info.Reward2ResultArray [resultIndex];
					break;
				
				default:
					break;
				}
				
				// Picked-up coins count one to one; the record bonus, result reward and pickups
				// together are added to the saved coin_count.
				txtCoinPickUp.text = (reg.coins * 1).ToString ();
				totalCoin += reg.coins * 1;
				
				txtCoinTotal.text = totalCoin.ToString ();
				
				PlayerPrefs.SetInt ("coin_count", PlayerPrefs.GetInt ("coin_count", 0) + totalCoin);

				UMengConstant.onEvent ("CarUse", string.Format ("Race_{0}_{1}", info.Seq, reg.vehicle.carId));
				
				// When resultIndex + 1 is at most 3 it becomes passTriggered, which is stored only
				// if it is lower than the saved pass level or none is saved.
				int passTriggered = -1;
				if (passLevel < 0 || passLevel != 1) {
					if (resultIndex + 1 <= 3) {
						//如果获奖，或者通关，则会记录
						passTriggered = resultIndex + 1;
					}
					if (passTriggered > 0) {
						if (passTriggered < passLevel || passLevel < 0) {
							PlayerPrefs.SetInt (Constant.GetKeyLevelPass(info.Id), passTriggered);
						}
					}
				}

				// Only a level's first recorded pass, with no pass level saved before this race,
				// counts toward the career or quick totals, so replays never add twice.
				if (RaceConfig.raceMode.Equals ("career")) {
					if (passLevel < 0 && passTriggered > 0) {
						int currentLevelIndex2 = currentIndex + 1;
						//如果玩过一次的，则不再增加计数
						int levelCount = PlayerPrefs.GetInt ("pass_level_count", 0);
						PlayerPrefs.SetInt ("pass_level_count", levelCount + 1);
						Constant.CheckFirstPassRaceCareerAll (levelCount + 1);

						// Unlocks the next career level, saves its map as unlocked and unlocks
						// each quick level on that map; after the last career level nothing is
						// unlocked.
						if (currentLevelIndex2 < RaceConfig.LevelShowList2Career.Count) {
							PlayerPrefs.SetInt (Constant.GetKeyLevelLocked(
								RaceConfig.LevelShowList2Career [currentLevelIndex2]), 1);
							RaceConfig.LevelDictory2Career [RaceConfig.LevelShowList2Career [currentLevelIndex2]].Locked = false;

							string mapId = RaceConfig.LevelDictory2Career [RaceConfig.LevelShowList2Career [currentLevelIndex2]].MapId;
							PlayerPrefs.SetInt (Constant.GetKeyMapLocked(mapId), 1);

							foreach (string key in RaceConfig.LevelDictory2Quick.Keys) {
								if (RaceConfig.LevelDictory2Quick [key].MapId.Equals (mapId)) {
									RaceConfig.LevelDictory2Quick [key].Locked = false;
								}
							}
						}
					}
				} else {
					if (passLevel < 0 && passTriggered > 0) {
						//如果玩过一次的，则不再增加计数
						int levelCount4Quick = PlayerPrefs.GetInt ("pass_level4quick_count", 0);
						PlayerPrefs.SetInt ("pass_level4quick_count", levelCount4Quick + 1);
						Constant.CheckFirstPassRaceQuickAll (levelCount4Quick + 1);
					}
				}
			}
		}

		// Rank rows beyond the number of registers are hidden.
		for (int i = registers.Length; i < panRank.transform.GetChildCount(); i++) {
			panRank.transform.GetChild (i).gameObject.SetActive (false);
		}

		isSettleDone = true;
	}

	/// <summary>
	/// Rate dialog callback: opens the rating flow and adds the rating reward to the coin bank.
	/// </summary>
	private static void RateUsConfirmed (GameObject btn)
	{
		Mad.RateUS ();
		PayConstant.AddCoin2Bank (Mad.REWARDED_COINS_RATEUS);
	}

	private void ShowSuggest (int levelIndex, int failedCount)
	{
		// Skipped for car-limited levels and before settling; otherwise the rate offer appears at
		// level index 4, guarded by Constant.IsSuggestPackageShowed, which is set once the offer
		// is shown.
		if (levelCurrent.IsCarLimit || !isSettleDone) {
			return;
		}
		Debug.Log ("ShowSuggest ====== " + levelIndex);
		if (levelIndex == 4 && !Constant.IsSuggestPackageShowed) {
			EventListen2DialogAlert.ShowDialog (string.Format ("Rate Us 5 stars to get {0} coins!", Mad.REWARDED_COINS_RATEUS),
				RateUsConfirmed, null);
			Constant.IsSuggestPackageShowed = true;
		}
	}

	/// <summary>
	/// On success unlocks the level's own car and restarts through RestartWithCommend; on failure
	/// it does nothing.
	/// </summary>
	private void SuggestByCarCallback (bool state, int code, int data)
	{
		Debug.Log ("SuggestByCarCallback:" + state);
		if (!state) {
			return;
		}
		CarInfo car = RaceConfig.CarDictionary [levelCurrent.CarId];
		PayLogic.UnlockCar (car);
		RestartWithCommend (null);
	}

	/// <summary>
	/// On success adds 20000 coins to the bank; on failure it does nothing.
	/// </summary>
	private void SuggestByPackageCallback (bool state, int code, int data)
	{
		if (!state) {
			return;
		}
		PayConstant.AddCoin2Bank (20000);
	}
	
	/// <summary>
	/// A null button comes from Escape. On a pass, the mode's current level index moves to the
	/// level after the one just played.
	/// </summary>
	private void Continue (GameObject button)
	{
		if (null == button || button.GetComponent<UIButton> ().isEnabled) {
			if (isPass) {
				PayLogic.SetCurrentLevelIndex (RaceConfig.raceMode, RaceConfig.GetNextLevelIndex (indexLevelPlay, RaceConfig.raceMode));
			}
			Constant.LoadLevelByLoading ("MainScene", "MapSelScene");
		}
	}
	
	/// <summary>
	/// Reloads the race scene; clicks on a disabled button are ignored.
	/// </summary>
	public void Restart (GameObject button)
	{
		if (null == button || button.GetComponent<UIButton> ().isEnabled) {
			Constant.LoadLevelByLoading ("RaceScene", "CarSelScene");
		}
	}

	/// <summary>
	/// Works like Restart, but when needShowCommendCar is set it also flags the recommended car and
	/// makes indexCommend the current car.
	/// </summary>
	public void RestartWithCommend (GameObject button)
	{
		if (null == button || button.GetComponent<UIButton> ().isEnabled) {
			if (needShowCommendCar) {
				Constant.needShowCommendCar = true;
				PayLogic.SetCurrentCarIndex (indexCommend);
			}

			Constant.LoadLevelByLoading ("RaceScene", "CarSelScene");
		}
	}
}
