/*
 * Checks the main menu's overlays and the payment paths behind them: settings, the personal view,
 * the coin store, free-coin videos, the quit dialog and Escape handling, and the PayConstant and
 * Payment calls under coin purchases. Each test starts MainScene, waits a second, and drives it
 * with click, key, tilt, type and toggle commands. It then checks labels, PlayerPrefs, the coin
 * bank and the captured console output. The billing answer is chosen with
 * AndroidJavaObject.PayAnswersPaid, and video failure with AdNetworks.FailAll; both are set before
 * Menu starts the game.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Looks the overlay up by tag, so any open object carrying that tag in the scene counts as
	/// open.
	/// </summary>
	static bool Open (string tag)
	{
		return GameObject.FindGameObjectWithTag (tag) != null;
	}

	static bool MusicPlaying ()
	{
		// Music counts as playing when the AudioSource on the SoundBackground object is playing.
		return GameObject.FindGameObjectWithTag ("SoundBackground").audio.isPlaying;
	}

	/// <summary>The main menu after its first frame: 2000 coins, the sign-in view up.</summary>
	void Menu ()
	{
		Start ("MainScene");
		Run ("wait 1");
	}

	[Fact]
	public void SettingsApplyAtOnceSurviveARestartAndOfferTiltOnceSeen ()
	{
		Menu ();
		Run ("click btnSetting");
		// Before any tilt reading, tilt control shows as "nonsupport" and choosing it leaves key
		// control active.
		Assert.Equal ("nonsupport", Text ("txtGravity"));
		Run ("click btnSelectGravity", "click btnSelectKey");
		Assert.Equal ("Active", Text ("txtKey"));
		// One click each turns music and sound off (sound volume 0), switches the view to "over",
		// and sets quality off, which is quality level 2. A second click on the music switch
		// resumes it, and a third turns it off again.
		Run ("click btnSwitchMusic", "click btnSwitchSound", "click btnSwitchView", "click btnQuality");
		Assert.False (MusicPlaying ());
		Assert.Equal (0f, NGUITools.soundVolume);
		Assert.Equal (new[] { "off", "off", "over", "off" }, new[] { Text ("txtMusic"), Text ("txtSound"), Text ("txtView"), Text ("txtQuality") });
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Run ("click btnSwitchMusic", "click btnSwitchView");
		Assert.True (MusicPlaying ());
		Assert.Equal ("behind", Text ("txtView"));
		Run ("click btnSwitchMusic", "click btnBack");
		Assert.False (Open ("DialogSetting"));

		// Once a tilt has been read, choosing tilt takes effect: key control shows Unselected, and
		// control_way saves 0.
		Run ("tilt 0.3", "click btnSetting", "click btnSelectGravity");
		Assert.Equal ("Active", Text ("txtGravity"));
		Assert.Equal ("Unselected", Text ("txtKey"));
		Assert.Equal (0, PlayerPrefs.GetInt ("control_way"));

		// After a restart on the same saved game, music stays off and the view stays behind, so
		// each setting was saved when it changed.
		Start ("MainScene");
		Run ("wait 1", "click btnSetting");
		Assert.False (MusicPlaying ());
		Assert.Equal (new[] { "off", "off", "behind", "off" }, new[] { Text ("txtMusic"), Text ("txtSound"), Text ("txtView"), Text ("txtQuality") });
		NoErrors ();
	}

	[Fact]
	public void PersonalViewSavesAStrippedCutNameAndTheIconAndShowsThemOnTheMenu ()
	{
		Menu ();
		Run ("click btnPersonal");
		Assert.Equal (AndroidJavaObject.DeviceModel, Find ("inputName").GetComponent<UIInput> ().value);
		// The typed name loses its markup tags and is cut to 8 characters: "SpeedyRacer99" becomes
		// "SpeedyRa". A name made only of tags, empty once stripped, is refused, and both the
		// field and the save keep "SpeedyRa".
		Run ("type inputName [ff0000]Speedy[-]Racer99");
		Assert.Equal ("SpeedyRa", PlayerPrefs.GetString ("hero_name"));
		Run ("type inputName [b][/b]");
		Assert.Equal ("SpeedyRa", Find ("inputName").GetComponent<UIInput> ().value);
		Assert.Equal ("SpeedyRa", PlayerPrefs.GetString ("hero_name"));
		// The icons form one toggle group, so choosing Icon4 turns Icon2 off; the choice is saved
		// as head_u_04 and shows on the menu after Back.
		Run ("toggle Icon4");
		Assert.False (Find ("Icon2").GetComponent<UIToggle> ().value);
		Run ("click btnBack");
		Assert.False (Open ("ViewPersonal"));
		Assert.Equal ("SpeedyRa", Text ("txtHeroName"));
		Assert.Equal ("head_u_04", Find ("picIconName").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("head_u_04", PlayerPrefs.GetString ("hero_icon"));
		NoErrors ();
	}

	[Fact]
	public void StorePacksGoToBillingWhichAnswersUnpaidAndTheVideoItemAddsCoins ()
	{
		Menu ();
		Run ("click btnCharge");
		Assert.Equal (new[] { "x 50,000", "x 200,000", "x 500,000" }, new[] { Text ("Coins1"), Text ("Coins2"), Text ("Coins3") });
		Assert.Equal ("$9.99", Text ("Price1"));
		// Pack 1's confirm sends a pay call to billing. The unpaid answer leaves 2000 coins, no
		// pay pending and the store open, while item 4, the video item, adds 500 coins and closes
		// the store.
		Run ("click btnBuyItem01");
		Assert.Contains ("50000", Text ("txtMsg"));
		Run ("click btnConfirm", "wait 1");
		Assert.Contains ("pay(\"com.fast.racing.car.traffic.city.speed.coins1\"", Output.ToString ());
		Assert.False (Payment.IsPaying ());
		Assert.True (Open ("DialogStore"));
		Assert.Equal (2000, PayConstant.CoinBank);
		Run ("click btnBuyItem04", "wait 1");
		Assert.False (Open ("DialogStore"));
		Assert.Equal ("2500", Text ("txtCoinCount"));
		NoErrors ();
	}

	[Fact]
	public void APaidPackAddsItsCoinsAndClosesTheStore ()
	{
		AndroidJavaObject.PayAnswersPaid = true;
		Menu ();
		// A paid answer adds pack 2's 200000 coins to the 2000 already held and closes the store.
		Run ("click btnCharge", "click btnBuyItem02", "click btnConfirm", "wait 1");
		Assert.Equal (202000, PayConstant.CoinBank);
		Assert.Equal ("202000", Text ("txtCoinCount"));
		Assert.False (Open ("DialogStore"));
		NoErrors ();
	}

	[Fact]
	public void WithoutVideoAdsTheFreeCoinButtonHidesAndTheStoreSaysSo ()
	{
		// With every ad network failing, the menu has no free-coin button, and the store's video
		// item only prints a toast, keeping the bank and the store.
		AdNetworks.FailAll = true;
		Menu ();
		Assert.Null (Find ("btnFreeCoin"));
		Run ("click btnCharge", "click btnBuyItem04", "wait 1");
		Assert.Contains ("[Toast] No Video Ads, Try later!", Output.ToString ());
		Assert.Equal (2000, PayConstant.CoinBank);
		Assert.True (Open ("DialogStore"));
	}

	/// <summary>Mad starts its video rotation at the network of index frame % 4: Chartboost, Unity Ads, AdMob, Vungle.</summary>
	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	public void FreeCoinsByVideoFromEachNetworkAndRateUs (int network)
	{
		Menu ();
		Run ("wait 1.5");
		// Single frames are stepped until the frame count modulo 4 equals the case's index, so
		// each case starts the video rotation on a different network; each still grants 500 coins.
		while (Time.frameCount % 4 != network) {
			Shell.Frames (1);
		}
		Run ("click btnFreeCoin", "wait 1");
		Assert.Equal ("2500", Text ("txtCoinCount"));
		Assert.Contains ("[Toast] 500 coins rewarded!", Output.ToString ());
		// Rate us only opens the store page, which shows up in the console output.
		Run ("click btnRate");
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.", Output.ToString ());
		NoErrors ();
	}

	[Fact]
	public void ExitDialogClosesOrQuitsAndHelpOpensAndCloses ()
	{
		Menu ();
		Run ("key Escape");
		Assert.True (Open ("DialogQuit"));
		Run ("click btnCancel");
		Assert.False (Open ("DialogQuit"));
		Run ("click btnExit", "click btnClose");
		Assert.False (Open ("DialogQuit"));
		Run ("click btnHelp");
		Assert.True (Open ("ViewHelp"));
		Run ("click btnBack");
		Assert.False (Open ("ViewHelp"));
		// Confirming the quit dialog saves normal_quit as 1 and asks the engine to quit.
		Run ("click btnExit", "click btnConfirm");
		Assert.Equal (1, PlayerPrefs.GetInt ("normal_quit"));
		Assert.True (Engine.QuitRequested);
		NoErrors ();
	}

	[Theory]
	[InlineData ("btnSetting", "DialogSetting")]
	[InlineData ("btnHelp", "ViewHelp")]
	[InlineData ("btnCharge", "DialogStore")]
	[InlineData ("btnExit", "DialogQuit")]
	public void EscapeClosesTheOpenOverlayBeforeOfferingToQuit (string button, string tag)
	{
		Menu ();
		// The first Escape closes whatever the button opened, without offering to quit; only a
		// second Escape opens the quit dialog. For btnExit, the first Escape closes the quit
		// dialog itself.
		Run ("click " + button, "key Escape");
		Assert.False (Open (tag));
		Assert.False (Open ("DialogQuit"));
		Run ("key Escape");
		Assert.True (Open ("DialogQuit"));
		NoErrors ();
	}

	/// <summary>
	/// Each test instance gets its own list; Record appends "success code data" once per callback,
	/// so an assertion sees both the answers and how many came.
	/// </summary>
	List<string> results = new List<string> ();

	void Record (bool success, int code, int data)
	{
		results.Add (success + " " + code + " " + data);
	}

	[Theory]
	[InlineData ("btnConfirm", "True 0 7", 1500)]
	[InlineData ("btnCancel", "False 0 7", 2000)]
	public void CoinPaymentAsksThenTakesTheCoins (string answer, string result, int bank)
	{
		Menu ();
		// Confirming takes the 500 coins from 2000 and calls back with true, code 0 and the data 7
		// passed in; cancelling calls back with false and keeps the bank.
		PayConstant.PayWithCoin ("Buy it?", 500, Record, 7);
		Assert.Equal ("Buy it?", Text ("txtMsg"));
		Run ("click " + answer);
		Assert.Equal (new[] { result }, results);
		Assert.Equal (bank, PayConstant.CoinBank);
	}

	/// <summary>A shortfall offers the smallest pack that covers it (the largest if none does) and pays again once bought.</summary>
	[Theory]
	[InlineData (60000, "200000", true, 142000)]
	[InlineData (60000, "200000", false, 2000)]
	[InlineData (9000000, "500000", false, 2000)]
	public void ACoinShortfallOffersAPackThroughBilling (int cost, string pack, bool paid, int bank)
	{
		AndroidJavaObject.PayAnswersPaid = paid;
		Menu ();
		// With 2000 held, a cost of 60000 is 58000 short: the 50000 pack doesn't cover it, so the
		// 200000 pack is offered. Nine million exceeds every pack, so the largest, 500000, is
		// offered. Paid billing adds the pack and then pays: 2000 + 200000 - 60000 = 142000, with
		// one callback. Unpaid billing gives no callback and keeps the bank.
		PayConstant.PayWithCoin (null, cost, Record, 0);
		Assert.Contains ("get [ffee64]" + pack + " coins[-]", Text ("txtMsg"));
		Run ("click btnConfirm", "wait 1");
		Assert.Equal (paid ? new[] { "True 0 0" } : new string[0], results);
		Assert.Equal (bank, PayConstant.CoinBank);
		Assert.False (Open ("DialogAlert"));
		NoErrors ();
	}

	[Fact]
	public void CancelPayIsRefusedInTheFiveSecondsAfterAPayThenFailsThePendingPay ()
	{
		List<string> got = new List<string> ();
		Menu ();
		// The menu first runs 5 s. Right after Pay, CancelPay is refused and the pay stays
		// pending. Five seconds later it is accepted and fails the pending callback once with
		// -100000000. A later cancel with nothing pending returns true and calls nothing.
		Run ("wait 5");
		Payment.Pay (1, (ok, code) => got.Add (ok + " " + code), 0);
		Assert.False (Payment.CancelPay ());
		Assert.True (Payment.IsPaying ());
		Run ("wait 5");
		Assert.True (Payment.CancelPay ());
		Assert.Equal (new[] { "False -100000000" }, got);
		Assert.False (Payment.IsPaying ());
		Assert.True (Payment.CancelPay ());
		Assert.Single (got);
	}

	[Theory]
	[InlineData ("success#120", "True 120")]
	[InlineData ("success", "True 0")]
	[InlineData ("fail#-3", "False -3")]
	// the pay plugin reads the failure code: a code that is no number is 0
	[InlineData ("fail#cancel", "False 0")]
	public void PayScriptPassesTheJavaSidesAnswerToThePendingPay (string answer, string result)
	{
		List<string> got = new List<string> ();
		Menu ();
		Payment.Pay (1, (ok, code) => got.Add (ok + " " + code), 0);
		// The ObjPay prefab takes the Java side's answer as "success" or "fail", optionally
		// followed by '#' and a code, with 0 when no code is given. Any answer ends the pending
		// pay.
		GameObject objPay = (GameObject)Object.Instantiate (Resources.Load ("Prefabs/UI/ObjPay"));
		objPay.SendMessage ("onPayResult", answer);
		Assert.Equal (new[] { result }, got);
		Assert.False (Payment.IsPaying ());
	}
}
