/*
 * Checks the car selection screen end to end. Each test starts the game from the main menu with a
 * set coin balance, drives it with button clicks and waits, and then checks labels, locks, the
 * coin balance and saved PlayerPrefs values. Tests that pay real money set
 * AndroidJavaObject.PayAnswersPaid to choose whether billing reports a payment, and they find the
 * PayManager.pay call in the captured output. Restart clears RaceConfig's car and paint tables so
 * that they are rebuilt from saved values, which shows whether a purchase or upgrade was kept.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests : GameTest
{
	/// <summary>The menu first (it loads the tables), then the car screen as the map opens it.</summary>
	void FromMap (string mode, int level, int coins = 2000)
	{
		Menu (coins);
		// The mode and level index are set before the load, so the car screen opens on that level;
		// naming MapSelScene as the scene left lets btnBack return there.
		RaceConfig.raceMode = mode;
		PayLogic.SetCurrentLevelIndex (mode, level);
		Constant.LoadLevelByLoading ("MapSelScene", "CarSelScene");
		Run ("wait 1.5");
	}

	void Garage (int coins = 2000)
	{
		Menu (coins);
		Run ("click btnGarage", "wait 1.5");
	}

	void Menu (int coins)
	{
		Start ("MainScene");
		Run ("wait 1");
		// Menu always overwrites coin_count, so a caller that wants to keep the current balance
		// must pass it in, as Restart does with PayConstant.CoinBank.
		PlayerPrefs.SetInt ("coin_count", coins);
	}

	/// <summary>A new process: the tables are read again from the saved game.</summary>
	void Restart ()
	{
		RaceConfig.CarDictionary = null;
		RaceConfig.CarPaintDictionary = null;
		// Passing PayConstant.CoinBank keeps the balance from before the restart, where Garage's
		// default would reset it to 2000.
		Garage (PayConstant.CoinBank);
	}

	/// <summary>Waits for the scene to load, then for its first frames.</summary>
	void Loaded (string scene)
	{
		Until (() => Application.loadedLevelName == scene);
		Run ("wait 0.5");
	}

	static bool Active (string name)
	{
		return Find (name) != null;
	}

	static string Label (string button)
	{
		// Reads the first UILabel under the button, which holds the button's caption.
		return Find (button).GetComponentInChildren<UILabel> ().text;
	}

	static string Material (int slot)
	{
		// The paint tests read slot 2 for the colour and slot 3 for the decal of the car on show.
		return EventListen2Car.Instance.showCar.transform.Find ("Body").renderer.sharedMaterials [slot].name;
	}

	static string Unlock (int coins)
	{
		// N0 adds group separators for the current culture, so 30000 gives "30,000 unlock" under a
		// culture that uses commas.
		return string.Format ("{0:N0}", coins) + " unlock";
	}

	[Fact]
	public void FromTheMapTheCarsGoRoundWithTheirStatsAndLocks ()
	{
		FromMap ("career", 0);
		Assert.Equal ("Lancer EVO III", Text ("carNameEN"));
		Assert.Equal (new[] { "180", "20", "60" }, new[] { Text ("ValMaxVelocity"), Text ("ValAcceleration"), Text ("ValControl") });
		// 180 shows on the slider as 0.36, compared to three decimal places.
		Assert.Equal (0.36f, Find ("SliderMaxVelocity").GetComponent<UISlider> ().value, 3);
		Assert.Equal ("Map：HongKong（positive、1lap）", Text ("texSelLevel"));
		Assert.Equal ("continue", Label ("btnStart"));
		Assert.False (Active ("panLock"));
		// Going back from the first car shows the Veyron, which is priced in money, offers buy
		// instead of continue and has no upgrade button.
		Run ("click btnCarSelPre");
		Assert.Equal ("Veyron", Text ("carNameEN"));
		Assert.Equal ("$19.99 unlock", Text ("txtMoneyNeed"));
		Assert.Equal ("buy", Label ("btnStart"));
		Assert.False (Active ("btnUpgrade"));
		Run ("click btnCarSelNext", "click btnCarSelNext");
		Assert.Equal ("R8", Text ("carNameEN"));
		Assert.Equal ("210", Text ("ValMaxVelocity"));
		Assert.Equal (Unlock (30000), Text ("txtMoneyNeed"));
		// The saved car_index follows the car on show, here 1 for the R8.
		Assert.Equal (1, PlayerPrefs.GetInt ("car_index"));
		Run ("click btnBack");
		Assert.Equal ("MapSelScene", Constant.SceneName2Load);
		NoErrors ();
	}

	[Fact]
	public void InTheGarageACarBoughtWithCoinsStaysBoughtAfterARestart ()
	{
		// 40000 coins less the R8's 30000 leaves the 10000 that is checked both before and after
		// the restart.
		Garage (40000);
		Assert.False (Active ("panLevel"));
		Assert.Equal ("upgrade", Label ("btnStart"));
		Run ("click btnCarSelNext", "click btnUnlock");
		Assert.Contains ("30000 coins", Text ("txtMsg"));
		Run ("click btnConfirm");
		Assert.False (Active ("panLock"));
		Assert.Equal ("10000", Text ("txtCoinCount"));
		Assert.Equal ("Upgrade", Label ("btnStart"));
		Restart ();
		Assert.Equal ("R8", Text ("carNameEN"));
		Assert.False (Active ("panLock"));
		Assert.Equal ("10000", Text ("txtCoinCount"));
		Run ("click btnBack");
		Assert.Equal ("MainScene", Constant.SceneName2Load);
		NoErrors ();
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void ACarAtAMoneyPriceGoesToBillingAndUnlocksOnlyWhenPaid (bool paid)
	{
		// Set before the game starts, so billing gives this answer for the whole run; the pay call
		// is logged either way, and only a paid answer clears the car's lock.
		AndroidJavaObject.PayAnswersPaid = paid;
		Garage ();
		Run ("click btnCarSelNext", "click btnCarSelNext");
		Assert.Equal ("$9.99 unlock", Text ("txtMoneyNeed"));
		Run ("click btnUnlock", "wait 1");
		Assert.Contains ("PayManager.pay(\"com.racing.car.traffic.city.speed.lp570\"", Output.ToString ());
		Assert.Equal (!paid, Active ("panLock"));
		Assert.Equal (paid ? 1 : 0, PlayerPrefs.GetInt ("car_locked_LAMBORGHINI"));
		NoErrors ();
	}

	[Fact]
	public void ACarLimitedLevelAsksToBuyItsLockedCarAtOnceAndKeepsIt ()
	{
		// Level 3 is limited to the R8, so the car list is hidden and an alert offers the car;
		// confirming takes 30000 of the 40000 coins.
		FromMap ("career", 3, 40000);
		Assert.False (Active ("panSelCar"));
		Assert.Contains ("Level Limited to\n [ffee64]Audi R8[-]\n Only [ffee64]30000Coin", Text ("txtMsg"));
		Run ("click btnConfirm");
		Assert.False (Active ("panLock"));
		Assert.Equal ("continue", Label ("btnStart"));
		Assert.Equal ("10000", Text ("txtCoinCount"));
		// Reopening with fresh tables must not show the alert again, because the R8 is saved as
		// bought, and the balance must stay at 10000.
		RaceConfig.CarDictionary = null;
		RaceConfig.CarPaintDictionary = null;
		FromMap ("career", 3, PayConstant.CoinBank);
		Assert.Null (GameObject.FindGameObjectWithTag ("DialogAlert"));
		Assert.Equal (10000, PayConstant.CoinBank);
		NoErrors ();
	}

	[Fact]
	public void ARestartAfterALossShowsTheLockedRecommendedCarToBuyNotToRace ()
	{
		FromMap ("career", 2, 5000);
		Loaded ("CarSelScene");
		// The first Start opens the upgrade view and the second one starts the race, as the wager
		// test shows.
		Run ("click btnStart", "click btnStart");
		Loaded ("S03");
		Run ("touch 260 100 60");
		Until (() => Active ("btnRestart"), 60);
		// Finishing fourth is a loss, so the restart sends the player back to the car screen with
		// the locked, recommended R8.
		Assert.Equal ("No.4 ", Text ("txtMain"));
		Run ("click btnRestart");
		Loaded ("CarSelScene");
		Assert.Equal ("R8", Text ("carNameEN"));
		Assert.True (Active ("panLock"));
		Assert.Equal ("buy", Label ("btnStart"));
		Run ("click btnStart", "wait 2");
		// With only 5000 coins the buy offer appears, but the scene and the hero car, still the
		// EVO3, do not change.
		Assert.Contains ("30000 coins", Text ("txtMsg"));
		Assert.Equal ("CarSelScene", Application.loadedLevelName);
		Assert.Equal ("EVO3", RaceManager.heroVehicle.carId);
		NoErrors ();
	}

	[Fact]
	public void AMoneyLimitedLevelBillsItsCarAtItsPayPoint ()
	{
		FromMap ("career", 6);
		Loaded ("CarSelScene");
		Assert.Contains ("Only [ffee64]9.99$", Text ("txtMsg"));
		// Confirming the money-priced car sends it to billing, and the lock stays shown
		// afterwards.
		Run ("click btnConfirm", "wait 1");
		Assert.Contains ("PayManager.pay(\"com.racing.car.traffic.city.speed.lp570\"", Output.ToString ());
		Assert.True (Active ("panLock"));
		NoErrors ();
	}

	[Fact]
	public void PaintsPreviewAndAreKeptBoughtOrOfferedForSale ()
	{
		Garage ();
		Run ("click btnChangePaint");
		// EVO3 has three paints. The second one costs 2000 coins, the whole default balance, which
		// leaves 0. The third one costs $1, and cancelling that offer returns the preview to the
		// white of the worn EVO3_1.
		UIToggle[] items = Find ("panPaints").GetComponentsInChildren<UIToggle> ();
		Assert.Equal (3, items.Length);
		Assert.True (items [0].value);
		Assert.True (Active ("btnPaintAll1"));
		Pick (items [1]);
		Assert.Equal ("View_Color_Red", Material (2));
		Assert.Equal ("View_Img_Stripe", Material (3));
		Assert.Equal ("2000 unlock", Label ("btnBuyPaint"));
		Run ("click btnBuyPaint", "click btnConfirm");
		Assert.Equal (0, PayConstant.CoinBank);
		Assert.Equal ("EVO3_2", PlayerPrefs.GetString ("car_paint_EVO3"));
		Assert.False (Active ("btnBuyPaint"));
		Pick (items [0]);
		Assert.Equal ("EVO3_1", PlayerPrefs.GetString ("car_paint_EVO3"));
		Pick (items [2]);
		Assert.Equal ("$1 unlock", Label ("btnBuyPaint"));
		Run ("click btnCollider");
		Assert.Equal ("Do you want to buy?", Text ("txtMsg"));
		Run ("click btnCancel");
		Assert.Equal ("View_Color_White", Material (2));
		Assert.Null (Find ("ItemCarPaint(Clone)"));
		Assert.True (Active ("btnUpgrade"));
		NoErrors ();
	}

	void Pick (UIToggle item)
	{
		// Sets the toggle itself rather than clicking a named button, then waits briefly so the
		// screen can react.
		item.value = true;
		Run ("wait 0.1");
	}

	[Theory]
	[InlineData (false, "EVO3_1")]
	[InlineData (true, "EVO3_3")]
	public void APaintAtAMoneyPriceIsKeptOnlyWhenPaid (bool paid, string kept)
	{
		AndroidJavaObject.PayAnswersPaid = paid;
		Garage ();
		Run ("click btnChangePaint");
		Pick (Find ("panPaints").GetComponentsInChildren<UIToggle> () [2]);
		Run ("click btnBuyPaint");
		Assert.Equal ("Purchase to pay [ffee64]1$[-]，click OK  to continue", Text ("txtMsg"));
		Run ("click btnConfirm", "wait 1");
		// Unpaid, the car goes back to its worn EVO3_1; paid, it keeps EVO3_3 and the paint's lock
		// flag is saved as 1.
		Assert.Equal (kept, RaceConfig.CarDictionary ["EVO3"].CarPaint);
		Assert.Equal (paid ? 1 : 0, PlayerPrefs.GetInt ("paint_locked_EVO3_3"));
		Assert.Equal (!paid, Active ("btnBuyPaint"));
		NoErrors ();
	}

	[Fact]
	public void UnlockingAllPaintsGoesToBillingAndUnpaidLeavesThemLocked ()
	{
		Garage ();
		Run ("click btnChangePaint", "click btnPaintAll1", "wait 1");
		// Unlocking all paints bills the product id NA; the flag stays false and the EVO3_2 paint
		// stays locked.
		Assert.Contains ("PayManager.pay(\"NA\"", Output.ToString ());
		Assert.False (Constant.IsUnlockPaintAll);
		Assert.True (RaceConfig.CarPaintDictionary ["EVO3_2"].Locked);
		NoErrors ();
	}

	[Fact]
	public void UpgradesCostTheirPriceRaiseTheStatStopAtMaxAndAreKept ()
	{
		Garage (100000);
		Run ("click btnUpgrade");
		Assert.Equal ("180 km/h → [ffcc00]190 km/h[-]", Text ("txtDataMaxVelocity"));
		Assert.Equal (string.Format ("{0:N0} Upgrade", 1000), Find ("btnUpMaxVelocity").GetComponentInChildren<UILabel> ().text);
		// The progress bar shows one texture per level, 2 at the start and 6 at MAX.
		Assert.Equal (2, Find ("panProgressMaxVelocity").GetComponentsInChildren<UITexture> ().Length);
		Run ("click btnUpMaxVelocity", "click btnUpMaxVelocity", "click btnUpMaxVelocity", "click btnUpMaxVelocity", "click btnUpMaxVelocity");
		Assert.Equal ("220  MAX", Text ("ValMaxVelocity"));
		// The speed clicks leave 85000 of 100000, and one acceleration click and one control click
		// cost 2000 more, leaving 83000.
		Assert.Equal ("85000", Text ("txtCoinCount"));
		Assert.False (Active ("btnUpMaxVelocity"));
		Assert.True (Active ("labelMaxMaxVelocity"));
		Assert.Equal (6, Find ("panProgressMaxVelocity").GetComponentsInChildren<UITexture> ().Length);
		Run ("click btnUpAcceleration", "click btnUpControl");
		Assert.Equal (new[] { "22", "64" }, new[] { Text ("ValAcceleration"), Text ("ValControl") });
		Assert.Equal (83000, PayConstant.CoinBank);
		Run ("click btnBack", "wait 1");
		Assert.Null (GameObject.FindGameObjectWithTag ("ViewUpgrade"));
		// After the restart all three stats must come back at their upgraded values.
		Restart ();
		Assert.Equal (new[] { "220  MAX", "22", "64" }, new[] { Text ("ValMaxVelocity"), Text ("ValAcceleration"), Text ("ValControl") });
		NoErrors ();
	}

	[Theory]
	[InlineData (false, 500, 0)]
	[InlineData (true, 49500, 1)]
	public void AControlUpgradeShortOfCoinsOffersAPackAndUpgradesOnceItIsBought (bool buy, int coins, int level)
	{
		AndroidJavaObject.PayAnswersPaid = buy;
		Garage (500);
		Run ("click btnUpgrade", "click btnUpControl");
		Assert.Contains ("50000 coins", Text ("txtMsg"));
		Run (buy ? "click btnConfirm" : "click btnCancel", "wait 1");
		// Buying takes the balance from 500 to 50500, and the control upgrade that follows leaves
		// 49500, so it cost 1000 and raised the level to 1. Cancelling leaves 500 coins and level
		// 0.
		Assert.Equal (coins, PayConstant.CoinBank);
		Assert.Equal (level, PlayerPrefs.GetInt ("car_control_level_EVO3"));
		Assert.Equal (buy ? "64" : "60", Text ("ValControl"));
		NoErrors ();
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void StartPaysTheWagerAndTheCoinAnimationEntersTheRace (bool maxed)
	{
		if (maxed) {
			Start ("MainScene");
			foreach (string key in new[] { "car_speed_level_EVO3", "car_acceleration_level_EVO3", "car_control_level_EVO3" }) {
				// With all three stats at level 4, Start shows start and skips the upgrade view.
				PlayerPrefs.SetInt (key, 4);
			}
		}
		FromMap ("career", 1);
		Assert.Equal (maxed ? "start" : "continue", Label ("btnStart"));
		if (!maxed) {
			Run ("click btnStart");
			Assert.NotNull (GameObject.FindGameObjectWithTag ("ViewUpgrade"));
		}
		Assert.Equal ("100", Text ("txtPay"));
		Run ("click btnStart");
		// The 100-coin wager is paid on Start: 2000 less 100 leaves 1900.
		Assert.Equal (1900, PayConstant.CoinBank);
		Run ("wait 0.6");
		// After 0.6 seconds the coin animation is running while the scene is still CarSelScene; a
		// second later the race scene S02 is queued, with CarSelScene as the scene left.
		Assert.True (Find ("lightbeams").renderer.enabled);
		Assert.Equal ("CarSelScene", Constant.SceneName2Load);
		Run ("wait 1");
		Assert.Equal ("S02", Constant.SceneName2Load);
		Assert.Equal ("CarSelScene", Constant.SceneNameLast);
		Assert.Equal ("EVO3", RaceManager.heroVehicle.carId);
		Assert.Equal (maxed ? 220 : 180, RaceManager.heroVehicle.topSpeed);
		Assert.Equal (1, RaceManager.levelConfig.circles);
		// Starting level index 1 saves max_level_start as 2.
		Assert.Equal (2, PlayerPrefs.GetInt ("max_level_start"));
		NoErrors ();
	}

	[Theory]
	[InlineData ("", "EVO3_1")]
	[InlineData ("EVO3_3", "EVO3_3")]
	public void ACarWearsItsSavedPaintElseItsFirst (string saved, string paint)
	{
		Start ("MainScene");
		PlayerPrefs.SetString ("car_paint_EVO3", saved);
		Run ("wait 1");
		// An empty saved paint falls back to the car's first paint, EVO3_1.
		Assert.Equal (paint, RaceConfig.CarDictionary ["EVO3"].CarPaint);
	}

	[Theory]
	[InlineData ("Stripe", 4)]
	[InlineData ("None", 3)]
	public void ARaceCarWithoutADecalKeepsThreeMaterialSlots (string decal, int slots)
	{
		Start ("MainScene");
		GameObject car = CarFacotry.CreateCar ("R8", Vector3.zero, Quaternion.identity);
		Renderer body = car.transform.Find ("Body").renderer;
		Material glass = body.sharedMaterials [1];
		// A decal of None leaves three material slots, where Stripe adds a fourth; the glass in
		// slot 1 must stay the same object.
		MaterialFactory.SetupForRace (car, "Red", null, decal);
		Assert.Equal (new[] { "R8_Base", "R8_Glass", "View_Color_Red", "View_Img_" + decal }.Take (slots), body.sharedMaterials.Select (m => m.name));
		Assert.Same (glass, body.sharedMaterials [1]);
	}
}
