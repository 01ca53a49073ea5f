/*
 * Drives the game through scripted steps (waits and clicks) and checks the loaded scene, UI
 * labels, PlayerPrefs values and tagged objects. It covers the splash leading into MainScene, the
 * daily sign-in reward, and the demo-date switch read from AndroidJavaObject.UMengConfigParams.
 * Within one test, values written before a second Start call are still read after it. This is how
 * sign-in tests prove that a claim persists across restarts.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashLeadsToTheMainMenuWithTheFirstStartGrant ()
	{
		Start ();
		// Six seconds is long enough for the splash to finish and load MainScene.
		Run ("wait 6");
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Assert.Equal ("2000", Text ("txtCoinCount"));
		Assert.Equal (AndroidJavaObject.DeviceModel, Text ("txtHeroName"));
		// The counter starts at zero against the size of LevelShowList2Career.
		Assert.Equal ("0 / " + RaceConfig.LevelShowList2Career.Count, Text ("txtInstanceCount"));
		Assert.True (GameObject.FindGameObjectWithTag ("SoundBackground").audio.isPlaying);
		NoErrors ();
	}

	[Fact]
	public void SplashShowsItsPercentageWhileNoAdIsReady ()
	{
		Start ();
		Run ("wait 1");
		Assert.StartsWith ("Loading .... ", Text ("labelLoading"));
		Run ("wait 5");
		Assert.Equal ("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void SignInClaimsTodaysSlotOnceAndKeepsTheStreak ()
	{
		Start ("MainScene");
		Run ("wait 1");
		Assert.Equal ("X300", Text ("Coin1"));
		// Day1 is clicked twice, yet the balance rises by a single 300 grant (2000 + 300 = 2300),
		// so a repeat click pays nothing.
		Run ("click Day1", "click Day1", "wait 1");
		Assert.Equal ("2300", Text ("txtCoinCount"));
		Assert.Equal (2300, PlayerPrefs.GetInt ("coin_count"));
		Assert.Null (GameObject.FindGameObjectWithTag ("ViewSingIn"));
		Assert.Equal (1, PlayerPrefs.GetInt ("signin_count_continue"));

		// Restarting on the same day must neither reopen sign-in nor pay again.
		Start ("MainScene");
		Run ("wait 1");
		Assert.Null (GameObject.FindGameObjectWithTag ("ViewSingIn"));
		Assert.Equal ("2300", Text ("txtCoinCount"));
	}

	[Fact]
	public void SignInOnTheNextDayTakesTheNextSlot ()
	{
		Start ("MainScene");
		Run ("wait 1", "click Day1", "wait 1");
		// Seconds since year one for a moment 25 hours ago, saved as the last sign-in so the next
		// start sees a new day.
		double yesterday = new TimeSpan (DateTime.Now.AddDays (-1).AddHours (-1).Ticks).TotalSeconds;
		PlayerPrefs.SetString ("signin_date_time", yesterday.ToString ());
		Start ("MainScene");
		Run ("wait 1");
		// The already-claimed slot has its collider disabled and its mark shown.
		Assert.False (Find ("Day1").GetComponent<BoxCollider> ().enabled);
		Assert.True (Find ("Mark1").activeSelf);
		Run ("click Day2", "wait 1");
		// Day2 adds 600 on top of the 2300 from the first day.
		Assert.Equal (2300 + 600, PlayerPrefs.GetInt ("coin_count"));
		Assert.Equal (2, PlayerPrefs.GetInt ("signin_count_continue"));
	}

	[Fact]
	public void AnExpiredDemoShowsTheUnauthorisedDialogAndWiresNoButton ()
	{
		AndroidJavaObject.UMengConfigParams ["switch_demo#"] = "2020_1_1";
		Start ("MainScene");
		Run ("wait 1");
		Assert.NotNull (GameObject.FindGameObjectWithTag ("DialogAlert"));
		// With the demo expired, btnExit gets no listener, while btnConfirm still quits.
		Assert.Null (Find ("btnExit").GetComponent<UIEventListener> ());
		Assert.Null (GameObject.FindGameObjectWithTag ("ViewSingIn"));
		Run ("click btnConfirm");
		Assert.True (Engine.QuitRequested);
	}

	[Fact]
	public void ADemoBeforeItsDateRuns ()
	{
		// A date one year ahead, in the same underscore format, keeps the demo running.
		AndroidJavaObject.UMengConfigParams ["switch_demo#"] = DateTime.Now.AddYears (1).ToString ("yyyy_M_d");
		Start ("MainScene");
		Run ("wait 1");
		Assert.Null (GameObject.FindGameObjectWithTag ("DialogAlert"));
		Assert.NotNull (Find ("btnExit").GetComponent<UIEventListener> ());
	}
}
