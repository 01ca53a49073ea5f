/*
 * Two NGUI dialog controllers whose state lives in PlayerPrefs. The sign-in dialog marks past
 * slots, highlights the slot at signInCount, and on click adds that slot's reward to coin_count,
 * saves the sign-in time and counts, reports the event and closes itself half a second later. The
 * upgrade dialog shows a car's three stats, each with a per-car level; a click charges
 * Coin2Level[level] coins, raises the level and the stat, writes the car back to
 * RaceConfig.CarDictionary and redraws that stat. In the upgrade dialog ShowInfo must run before
 * any click or UploadChange, because those read info and the level snapshot it sets.
 */
using UnityEngine;
using System;

/// <summary>
/// Slot lists are indexed by sign-in position: backgroundList, borderList and btnList need at least
/// signInCount + 1 entries, markList at least signInCount, and coinList may not be longer than
/// PayConstant.SIGN_IN_COIN_ARRAY.
/// </summary>
[AddComponentMenu("NGUI/Examples/Play Animation Group")]
public class EventListen2ViewSignIn : MonoBehaviour
{
		public GameObject btnSignIn;
		public UILabel[] coinList;
	
		public GameObject[] markList;
		public UIWidget[] backgroundList;
		public GameObject[] borderList;
		public GameObject[] btnList;

		private GameObject uiRoot;
		private int signInCount;//当前连签次数
		private int signInCountContinue = 0;
		private double signInTime = 0;
	
		void Awake()
		{
				if (btnSignIn) {
						UIEventListener.Get (btnSignIn).onClick = SignIn;
				}
		}

	
		void Start ()
		{
				for (int i = 0; i < coinList.Length; i++) {
						// Each label shows X followed by the slot's reward, e.g. a reward of 100
						// gives "X100".
						coinList [i].text = "X" + PayConstant.SIGN_IN_COIN_ARRAY [i];
				}
		}

		/// <summary>
		/// Parameters shadow the fields, hence the this-prefixed copies. E.g. signInCount 2 turns
		/// on the marks and greys the backgrounds of slots 0 and 1, then paints slot 2 red with its
		/// border and wires its button to SignIn.
		/// </summary>
		public void ShowInfo (double signInTime, int signInCount, int signInCountContinue)
		{
				this.signInCount = signInCount;//默认当前签到天数位置为第几个(从0开始)
				this.signInCountContinue = signInCountContinue;
				this.signInTime = signInTime;

				for (int i = 0; i < signInCount; i++) {
						markList [i].SetActive (true);
						backgroundList [i].color = new Color (0.59f, 0.59f, 0.59f);
				}

				backgroundList [signInCount].color = new Color (1, 0, 0);
				borderList [signInCount].SetActive (true);

				//btnList 比signInCount次数多一
				GameObject btn = btnList [signInCount];
				btn.GetComponent<UIButton> ().defaultColor = new Color (1, 0, 0);
				btn.GetComponent<UIButton> ().disabledColor = new Color (1, 0, 0);
				// Enabling the collider lets NGUI deliver clicks to this slot's button.
				btn.GetComponent<BoxCollider> ().enabled = true;

				if (btn) {
						UIEventListener.Get (btn).onClick = SignIn;
				}
		}
	
		private void SignIn (GameObject button)
		{
				if (button.GetComponent<UIButton>().isEnabled) {//只执行一次
						//1、保存金币
						//2、存储并保存日期，再次登录不再弹出窗口
						//3、存储签到时间，连续签到次数
						int signInCoin = PayConstant.SIGN_IN_COIN_ARRAY [signInCount];
						// The reward is added to the stored balance, which defaults to 0 when none
						// is saved; e.g. 500 stored plus a reward of 100 saves 600.
						int coinCount = PlayerPrefs.GetInt ("coin_count", 0);
						coinCount = signInCoin + coinCount;
						PlayerPrefs.SetInt ("coin_count",coinCount );
						// Refreshes the tagged coin label from PayConstant.CoinBank.
						this.UpdateDialogStore (PayConstant.CoinBank);

						// PlayerPrefs has no double setter, so the time is stored as a string.
						PlayerPrefs.SetString ("signin_date_time", signInTime.ToString ());
						PlayerPrefs.SetInt ("signin_count",signInCount);
						PlayerPrefs.SetInt ("signin_count_continue", signInCountContinue);

						// The clamp runs after signin_count_continue was saved, so it only limits
						// the reported value; e.g. 1500 is sent as "999".
						if (signInCountContinue > 999) {
								signInCountContinue = 999;
						}
						UMengConstant.onEvent ("CheckIn", signInCountContinue.ToString ());

						// Invoke finds Close by its name string, so renaming Close stops the
						// dialog from closing without any compile error.
						Invoke ("Close", 0.5f);
						button.GetComponent<UIButton> ().enabled = false;
				}
		}
	
		public void Close ()
		{
				// Destroys the whole dialog object, this component included.
				DestroyImmediate (this.gameObject);

		}

		/// <summary>
		/// The argument is the number displayed; nothing happens when no object is tagged
		/// TxtCoinCount.
		/// </summary>
		private void UpdateDialogStore (int coinRemain)
		{
				GameObject coinObj = GameObject.FindGameObjectWithTag ("TxtCoinCount");
				if (null != coinObj) {
						coinObj.GetComponent<UILabel> ().text = coinRemain.ToString ();
				}
		}
}

/// <summary>
/// Upgrade dialog for one car's max speed, acceleration and control. Each level is read from
/// PlayerPrefs under a per-car key, starts at 0 and counts as maxed at 4 or more, and
/// Coin2Level[level] is the price of the next step.
/// </summary>
[AddComponentMenu("NGUI/Examples/Play Animation Group")]
public class EventListen2ViewUpgrade : MonoBehaviour
{
		public GameObject btnUpMaxVelocity;
		public GameObject btnUpAcceleration;
		public GameObject btnUpControl;

		public GameObject panDataMaxVelocity;
		
		public UILabel txtDataMaxVelocity;
		
		public GameObject panDataAcceleration;
		
		public UILabel txtDataAcceleration;
		
		public GameObject panDataControl;
		
		public UILabel txtDataControl;
		
		public GameObject panProgressMaxVelocity;
		
		public GameObject panProgressAcceleration;
		
		public GameObject panProgressControl;
		
		public GameObject labelMaxMaxVelocity;

		public GameObject labelMaxAcceleration;

		public GameObject labelMaxControl;

		public GameObject dialogAlertPrefab;
	
		/// <summary>
		/// The car being shown; click handlers change its stats in place and store it back in
		/// RaceConfig.CarDictionary.
		/// </summary>
		private CarInfo info;
		/// <summary>
		/// One-based levels (stored level + 1) as of the last ShowInfo or UploadChange;
		/// UploadChange compares against them.
		/// </summary>
		private int level2MaxVelocityOld;
		private int level2AccelerationOld;
		private int level2ControlOld;

		void Awake ()
		{
				if (btnUpMaxVelocity) {
						UIEventListener.Get (btnUpMaxVelocity).onClick = UpMaxVelocity;
				}

				if (btnUpAcceleration) {
						UIEventListener.Get (btnUpAcceleration).onClick = UpAcceleration;
				}

				if (btnUpControl) {
						UIEventListener.Get (btnUpControl).onClick = UpControl;
				}
		}
	
		/// <summary>
		/// Takes the level snapshot for UploadChange, e.g. a stored level of 0 is recorded as 1,
		/// then draws all three stats.
		/// </summary>
		public void ShowInfo (CarInfo info)
		{
				Constant.CheckFirstIntoCarUp();
				this.info = info;
				this.level2MaxVelocityOld = PlayerPrefs.GetInt (Constant.GetKeyMaxSpeedLevel (info.NameObj), 0) + 1;
				this.level2AccelerationOld = PlayerPrefs.GetInt (Constant.GetKeyAccelerationLevel (info.NameObj), 0) + 1;
				this.level2ControlOld = PlayerPrefs.GetInt (Constant.GetKeyControllabilityLevel (info.NameObj), 0) + 1;
				this.ShowInfo2MaxVelocity (info);
				this.ShowInfo2Acceleration (info);
				this.ShowInfo2Control (info);
		}
		
		#region ShowInfo		
		/// <summary>
		/// The text shows the current value and, below max, the next value; level + 2 progress pips
		/// are shown; the slider shows speed out of 500, and the ForegroundNew sprite previews the
		/// next value as a width out of 120 px.
		/// </summary>
		private void ShowInfo2MaxVelocity (CarInfo info)
		{
				float curVelocity = info.MaxSpeed;
				
				float targetVelocity = curVelocity + info.MaxSpeedStep;
				
				int level = PlayerPrefs.GetInt (Constant.GetKeyMaxSpeedLevel (info.NameObj), 0);
				// At level 4 or more the upgrade button is hidden, so Coin2Level is not indexed at
				// that level here.
				bool isMax = (level >= 4) ? true : false;
				string text = curVelocity + " km/h";
				
				if (!isMax) {
						// [ffcc00]...[-] is NGUI colour markup; e.g. speed 200 with step 20 reads
						// "200 km/h → 220 km/h" with the second part tinted.
						text += " → [ffcc00]" + targetVelocity + " km/h[-]";
				}
				txtDataMaxVelocity.text = text;
				
				// Activating the panel first matters because GetComponentsInChildren skips
				// inactive children by default.
				panProgressMaxVelocity.SetActiveRecursively (true);
				
				UITexture[] textures = panProgressMaxVelocity.GetComponentsInChildren<UITexture> ();
				
				for (int i = 0; i < textures.Length; i++) {
						UITexture texture = textures [i];
						texture.gameObject.SetActive (false);
						
						// Indices 0 through level + 1 stay on: level 0 shows two pips, level 4
						// shows six if the panel has that many.
						if (i <= level + 1) {
								texture.gameObject.SetActive (true);
						}
				}
				
				if (!isMax) {
						// {0:N0} adds group separators and drops decimals, e.g. 12000 becomes
						// "12,000" under an English culture.
						btnUpMaxVelocity.GetComponentInChildren<UILabel> ().text = string.Format ("{0:N0}", info.Coin2Level [level]) + " Upgrade";
				} else {
						btnUpMaxVelocity.SetActive (false);
						labelMaxMaxVelocity.SetActive (true);
				}
				
				GameObject gameObj = GameObject.FindGameObjectWithTag ("SliderMaxVelocity");
				
				if (null != gameObj) {
						UISprite spFor = null;
						// The slider needs a child sprite named ForegroundNew, because spFor's
						// width is set below.
						foreach (UISprite sp in gameObj.GetComponentsInChildren<UISprite>()) {
								if (sp.name.Equals ("ForegroundNew")) {
										spFor = sp;
										break;
								}
						}
						
						// UISlider values run from 0 to 1, so speed is measured against 500: 250
						// km/h gives 0.5.
						gameObj.GetComponent<UISlider> ().value = curVelocity / 500f;
						
						if (!isMax) {
								// Width is target / 500 × 120, e.g. a target of 300 gives 0.6 ×
								// 120 = 72 px; at max it is 0, so no preview shows.
								spFor.width = (int)(targetVelocity / 500f * 120);
						} else {
								spFor.width = 0;
						}
				}
				
				gameObj = GameObject.FindGameObjectWithTag ("ValMaxVelocity");
				
				if (null != gameObj) {
						if (!isMax) {
								// Math.Round rounds halves to even by default, so 182.5 shows as
								// 182 and 183.5 as 184.
								gameObj.GetComponent<UILabel> ().text =  Math.Round(curVelocity, 0).ToString ();
						} else {
								gameObj.GetComponent<UILabel> ().text = Math.Round(curVelocity, 0).ToString () + "  MAX";
						}
				}
		}
		
		/// <summary>
		/// Same layout as the speed stat, with km/s units and 50 as the slider scale: acceleration
		/// 20 gives 0.4, and a target of 25 gives a 60 px preview.
		/// </summary>
		private void ShowInfo2Acceleration (CarInfo info)
		{
				float curAcceleration = info.Acceleration;
				
				float targetAcceleration = curAcceleration + info.AccelerationStep;
				
				int level = PlayerPrefs.GetInt (Constant.GetKeyAccelerationLevel (info.NameObj), 0);
				bool isMax = (level >= 4) ? true : false;
				string text = curAcceleration + " km/s";
				
				if (!isMax) {
						text += " → [ffcc00]" + targetAcceleration + " km/s[-]";
				}
				txtDataAcceleration.text = text;
				
				panProgressAcceleration.SetActiveRecursively (true);
				
				UITexture[] textures = panProgressAcceleration.GetComponentsInChildren<UITexture> ();
				
				for (int i = 0; i < textures.Length; i++) {
						UITexture texture = textures [i];
						texture.gameObject.SetActive (false);
						
						if (i <= level + 1) {
								texture.gameObject.SetActive (true);
						}
				}
				
				if (!isMax) {
						btnUpAcceleration.GetComponentInChildren<UILabel> ().text = string.Format ("{0:N0}", info.Coin2Level [level]) + " Upgrade";
				} else {
						btnUpAcceleration.SetActive (false);
						labelMaxAcceleration.SetActive (true);
				}
				
				GameObject gameObj = GameObject.FindGameObjectWithTag ("SliderAcceleration");
				
				if (null != gameObj) {
						UISprite spFor = null;
						foreach (UISprite sp in gameObj.GetComponentsInChildren<UISprite>()) {
								if (sp.name.Equals ("ForegroundNew")) {
										spFor = sp;
										break;
								}
						}
						
						gameObj.GetComponent<UISlider> ().value = curAcceleration / 50f;

						if (!isMax) {
								spFor.width = (int)(targetAcceleration / 50f * 120);
						} else {
								spFor.width = 0;
						}
				}
				
				gameObj = GameObject.FindGameObjectWithTag ("ValAcceleration");
				
				if (null != gameObj) {
						if (!isMax) {
								gameObj.GetComponent<UILabel> ().text =  Math.Round(curAcceleration, 0).ToString ();
						} else {
								gameObj.GetComponent<UILabel> ().text =  Math.Round(curAcceleration, 0).ToString () + "  MAX";
						}
				}
		}
		
		/// <summary>
		/// Same layout again without units and with a scale of 100: control 70 gives a slider value
		/// of 0.7, and a target of 80 gives 96 px.
		/// </summary>
		private void ShowInfo2Control (CarInfo info)
		{
				float curControl = info.Controllability;
				
				float targetControl = curControl + info.ControllabilityStep;
				
				int level = PlayerPrefs.GetInt (Constant.GetKeyControllabilityLevel (info.NameObj), 0);
				bool isMax = (level >= 4) ? true : false;
				string text = curControl.ToString ();
				
				if (!isMax) {
						text += " → [ffcc00]" + targetControl + "[-]";
				}
				txtDataControl.text = text;
				
				panProgressControl.SetActiveRecursively (true);
				
				UITexture[] textures = panProgressControl.GetComponentsInChildren<UITexture> ();
				
				for (int i = 0; i < textures.Length; i++) {
						UITexture texture = textures [i];
						texture.gameObject.SetActive (false);
						
						if (i <= level + 1) {
								texture.gameObject.SetActive (true);
						}
				}
				
				if (!isMax) {
						btnUpControl.GetComponentInChildren<UILabel> ().text = string.Format ("{0:N0}", info.Coin2Level [level]) + " Upgrade";
				} else {
						btnUpControl.SetActive (false);
						labelMaxControl.SetActive (true);
				}
				
				GameObject gameObj = GameObject.FindGameObjectWithTag ("SliderControl");
				
				if (null != gameObj) {
						UISprite spFor = null;
						foreach (UISprite sp in gameObj.GetComponentsInChildren<UISprite>()) {
								if (sp.name.Equals ("ForegroundNew")) {
										spFor = sp;
										break;
								}
						}

						gameObj.GetComponent<UISlider> ().value = curControl / 100f;
						
						if (!isMax) {
								spFor.width = (int)(targetControl / 100f * 120);
						} else {
								spFor.width = 0;
						}
				}
				
				gameObj = GameObject.FindGameObjectWithTag ("ValControl");
				
				if (null != gameObj) {
						if (!isMax) {
								gameObj.GetComponent<UILabel> ().text =  Math.Round(curControl, 0).ToString ();
						} else {
								gameObj.GetComponent<UILabel> ().text =  Math.Round(curControl, 0).ToString () + "  MAX";
						}
				}
		}
		#endregion
	
	
		#region OnClick
		/// <summary>
		/// The balance is saved, then the tagged coin label is set to it, e.g. 1000 minus 300 shows
		/// 700. Each caller checks coinCount &gt;= coin2Pay before calling, so the saved balance
		/// does not go below zero on those paths.
		/// </summary>
		private void PayCoin (int coinCount, int coin2Pay)
		{
				int newCount = coinCount - coin2Pay;
				PlayerPrefs.SetInt ("coin_count", newCount);
			
				GameObject coinGO = GameObject.FindGameObjectWithTag ("TxtCoinCount");
		
				if (null != coinGO) {
						coinGO.GetComponent<UILabel> ().text = newCount.ToString ();
				}
		}
	
		private void ShowChargeDialog ()
		{
				//NOP
		}
	
		/// <summary>
		/// Reads the level from PlayerPrefs rather than the snapshot, charges Coin2Level[level],
		/// stores level + 1, adds the step to the stat and stores info back in the car dictionary.
		/// The purchase id uses the new one-based level, e.g. stored 0 becomes 1 and the id ends in
		/// "_Velocity_2".
		/// </summary>
		private void UpMaxVelocity (GameObject button)
		{
				int level = PlayerPrefs.GetInt (Constant.GetKeyMaxSpeedLevel (info.NameObj), 0);
				int coin2Pay = info.Coin2Level [level];
				int coinCount = PlayerPrefs.GetInt ("coin_count", 0);
			
				if (coinCount >= coin2Pay) {
						this.PayCoin (coinCount, coin2Pay);
				
						int savedLevel = level + 1;
						PlayerPrefs.SetInt (Constant.GetKeyMaxSpeedLevel (info.NameObj), savedLevel);
						info.MaxSpeed += info.MaxSpeedStep;
			
						RaceConfig.CarDictionary [info.NameObj] = info;

						this.ShowInfo2MaxVelocity (info);

						UMengConstant.Buy (info.NameObj + "_Velocity_" + (savedLevel + 1), 1, double.Parse (coin2Pay.ToString ()));
				} else {
						this.ShowChargeDialog ();
				}
		}
	
		/// <summary>
		/// Same flow as the speed upgrade; the level is read again after paying, which gives the
		/// same value because PayCoin writes only coin_count.
		/// </summary>
		private void UpAcceleration (GameObject button)
		{
				int level = PlayerPrefs.GetInt (Constant.GetKeyAccelerationLevel (info.NameObj), 0);
				int coin2Pay = info.Coin2Level [level];
				int coinCount = PlayerPrefs.GetInt ("coin_count", 0);
			
				if (coinCount >= coin2Pay) {
						this.PayCoin (coinCount, coin2Pay);
				
						int savedLevel = PlayerPrefs.GetInt (Constant.GetKeyAccelerationLevel (info.NameObj), 0) + 1;
						PlayerPrefs.SetInt (Constant.GetKeyAccelerationLevel (info.NameObj), savedLevel);
						info.Acceleration += info.AccelerationStep;
				
						RaceConfig.CarDictionary [info.NameObj] = info;

						this.ShowInfo2Acceleration (info);

						UMengConstant.Buy (info.NameObj + "_Acc_" + (savedLevel + 1), 1, double.Parse (coin2Pay.ToString ()));
				} else {
						this.ShowChargeDialog ();
				}
		}
	
		/// <summary>
		/// Same flow as the other upgrades, with "_Control_" in the purchase id.
		/// </summary>
		private void UpControl (GameObject button)
		{
				int level = PlayerPrefs.GetInt (Constant.GetKeyControllabilityLevel (info.NameObj), 0);
				int coin2Pay = info.Coin2Level [level];
				int coinCount = PlayerPrefs.GetInt ("coin_count", 0);
			
				if (coinCount >= coin2Pay) {
						this.PayCoin (coinCount, coin2Pay);
				
						int savedLevel = PlayerPrefs.GetInt (Constant.GetKeyControllabilityLevel (info.NameObj), 0) + 1;
						PlayerPrefs.SetInt (Constant.GetKeyControllabilityLevel (info.NameObj), savedLevel);
						info.Controllability += info.ControllabilityStep;
				
						RaceConfig.CarDictionary [info.NameObj] = info;

						this.ShowInfo2Control (info);

						UMengConstant.Buy (info.NameObj + "_Control_" + (savedLevel + 1), 1, double.Parse (coin2Pay.ToString ()));
				} else {
						// Unlike the other two upgrades, a shortfall here goes to
						// PayConstant.PayWithCoin instead of ShowChargeDialog.
						// After a bought pack, the price PayWithCoin took is put back and the upgrade
						// runs again, paying it itself.
						PayConstant.PayWithCoin (null, coin2Pay, (paid, code, data) => { if (paid) { PayConstant.AddCoin2Bank (coin2Pay); UpControl (button); } }, 0);					
				}
		}
	
		#region UploadChange
		/// <summary>
		/// Compares each stat's current one-based level with the snapshot and sends one CarUp event
		/// per changed stat, e.g. "&lt;car&gt;_Max_1_3" after two speed upgrades. It then updates
		/// the snapshot, so a repeat call with no new upgrades sends nothing.
		/// </summary>
		public void UploadChange ()
		{
				int level2MaxVelocity = PlayerPrefs.GetInt (Constant.GetKeyMaxSpeedLevel (info.NameObj), 0) + 1;

				int level2Acceleration = PlayerPrefs.GetInt (Constant.GetKeyAccelerationLevel (info.NameObj), 0) + 1;
				
				int level2Control = PlayerPrefs.GetInt (Constant.GetKeyControllabilityLevel (info.NameObj), 0) + 1;

				//车辆的最高速度级别发生改变后
				if (this.level2MaxVelocityOld != level2MaxVelocity) {
						UMengConstant.onEvent ("CarUp", info.NameObj + "_Max_" + this.level2MaxVelocityOld + "_" + level2MaxVelocity);
						this.level2MaxVelocityOld = level2MaxVelocity;
				}
		
				//车辆的加速度级别发生改变后
				if (this.level2AccelerationOld != level2Acceleration) {
						UMengConstant.onEvent ("CarUp", info.NameObj + "_Acc_" + this.level2AccelerationOld + "_" + level2Acceleration);
						this.level2AccelerationOld = level2Acceleration;
				}
				
				//车辆的操控性级别发生改变后
				if (this.level2ControlOld != level2Control) {
						UMengConstant.onEvent ("CarUp", info.NameObj + "_Con_" + this.level2ControlOld + "_" + level2Control);
						this.level2ControlOld = level2Control;
				}
		}
		#endregion
		#endregion
}
