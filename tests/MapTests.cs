/*
 * Drives the main menu into the map-selection scene and checks the level cards, the saved level
 * index, buying locked levels with coins or a billing pack, and the level tables the loader fills.
 * Each test starts MainScene and waits a second so the level data is loaded. It then writes
 * PlayerPrefs keys such as level_rank_*, level_index_* or coin_count before opening the map, so
 * the scene reads the values planted for it. The later tests call RaceConfig directly for the
 * lookups the scenes rely on: the next level index, the rule text and the locks set at load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	/// <summary>The main menu with its data loaded, the saved game then open to the test.</summary>
	void Menu ()
	{
		Start ("MainScene");
		Run ("wait 1");
	}

	/// <summary>
	/// Reads the names on the racer items under PanPlayers in child order, so a test can compare
	/// the whole lineup, rivals first and the device-model hero last.
	/// </summary>
	static string[] Racers ()
	{
		return Find ("PanPlayers").GetComponentsInChildren<EventListen2ItemPlayer> ().Select (p => p.txtName.text).ToArray ();
	}

	/// <summary>
	/// Shown is true when Find returns an object for the name; the tests use it on buttons and
	/// medal panels that the scene leaves out.
	/// </summary>
	static bool Shown (string name)
	{
		return Find (name) != null;
	}

	[Fact]
	public void StoryModeShowsTheCurrentLevelAndNextMovesOneCard ()
	{
		Menu ();
		// The rank and record are planted after the menu has loaded but before the map opens, so
		// the first card reads them: rank 2 shows as "No.2", and 65.25 seconds shows as
		// "01:05.25", one minute and 5.25 seconds.
		PlayerPrefs.SetInt ("level_rank_C01", 2);
		PlayerPrefs.SetFloat ("level_record_C01", 65.25f);
		Run ("click btnStoryMode", "wait 1");
		Assert.Equal ("MapSelScene", Application.loadedLevelName);
		// The first career level's medal conditions are places, with coin rewards of 800, 500 and
		// 300 for gold, silver and copper.
		Assert.Equal (new[] { "No.1", "No.2", "No.3", "800", "500", "300" },
			new[] { "txtConditionGold", "txtConditionSilver", "txtConditionCopper", "txtCoinGold", "txtCoinSilver", "txtCoinCopper" }.Select (Text));
		Assert.Equal ("No.2", Text ("txtRank"));
		Assert.Equal ("01:05.25", Text ("txtRecord"));
		Assert.Equal ("HongKong（positive、1lap）", Text ("txtMapName"));
		Assert.Equal ("Ranking Race（ago3）", Text ("txtRule"));
		Assert.Equal ("carrecommend：Mitsubishi Lancer EVO III", Text ("txtCar"));
		Assert.Equal (new[] { "Jack", "Lily", AndroidJavaObject.DeviceModel }, Racers ());
		Assert.Equal ("Continue", Text ("Label"));
		Assert.False (Shown ("btnMapSelPre") || Shown ("btnSelPre"));
		Assert.True (Shown ("btnMapSelNext") && Shown ("btnSelNext"));

		// At 0.2 s the scroll is still moving, so Continue is disabled and the next button gone;
		// 0.5 s later the view stands at x -480, one card further, and shows the second level's
		// time condition, no rank and an empty record.
		Run ("click btnMapSelNext", "wait 0.2");
		Assert.False (Find ("btnContinue").GetComponent<UIButton> ().isEnabled);
		Assert.False (Shown ("btnMapSelNext"));
		Run ("wait 0.5");
		Assert.Equal (-480f, Find ("viewScroll").transform.localPosition.x);
		Assert.Equal ("01:30.00", Text ("txtConditionGold"));
		Assert.Equal ("no", Text ("txtRank"));
		Assert.Equal ("--:--.--", Text ("txtRecord"));
		Assert.Equal ("Time Race（02:30.00reach）", Text ("txtRule"));
		Assert.Equal (new[] { "Max", AndroidJavaObject.DeviceModel }, Racers ());
		Assert.True (Shown ("btnMapSelPre") && Shown ("btnMapSelNext"));
		// Moving one card also saves the new index, 1, under level_index_career.
		Assert.Equal (1, PlayerPrefs.GetInt ("level_index_career"));

		Run ("click btnBack", "wait 0.1");
		Assert.Equal ("MainScene", Application.loadedLevelName);
		NoErrors ();
	}

	[Fact]
	public void QuickRaceOpensOnTheSavedLevelKeptWithinTheList ()
	{
		Menu ();
		// Index 9 lies past the end of the quick list, so the map opens on the last quick level,
		// index 3, shows no next button and saves 3 back in place of 9.
		PlayerPrefs.SetInt ("level_index_quick", 9);
		Run ("click btnQuickRace", "wait 1");
		Assert.Equal ("HongKong（negative、2lap）", Text ("txtMapName"));
		Assert.False (Shown ("btnMapSelNext") || Shown ("btnSelNext"));
		Assert.Equal (3, PlayerPrefs.GetInt ("level_index_quick"));

		// Q03 has a gold condition only: the other medals hide and the cup panel moves to centre it.
		Run ("click btnSelPre", "wait 1");
		Assert.Equal ("Shanghai（negative、2lap）", Text ("txtMapName"));
		Assert.False (Shown ("panCupSilver") || Shown ("panCupCopper") || Shown ("txtCoinSilver"));
		Assert.Equal ("1500", Text ("txtCoinGold"));
		// With only a gold medal the reward is 1500 coins, the cup panel sits at local x 80, and
		// the rival list holds one name.
		Assert.Equal (80f, Find ("panCup").transform.localPosition.x);
		Assert.Equal (new[] { "Sam", AndroidJavaObject.DeviceModel }, Racers ());
		Assert.True (Shown ("btnSelPre") && Shown ("btnSelNext"));
		NoErrors ();
	}

	[Fact]
	public void TooFewCoinsOfferAPackThatBillingAnswersUnpaid ()
	{
		Menu ();
		// Index 1 is C02, which is locked and costs 200000 coins, more than the 2000 of a new
		// saved game, so the button reads Unlock.
		PlayerPrefs.SetInt ("level_index_career", 1);
		Run ("click btnStoryMode", "wait 1");
		Assert.Equal ("Unlock", Text ("Label"));
		Assert.Equal ("200000 unlock", Text ("coinCount"));
		Run ("click btnContinue");
		Assert.Equal ("Unlock pay [ffee64]200000 coins[-]，Do you want to buy？", Text ("txtMsg"));
		// Escape closes the unlock alert without buying anything and leaves the map scene open.
		Run ("key Escape");
		Assert.Null (GameObject.FindGameObjectWithTag ("DialogAlert"));
		Assert.Equal ("MapSelScene", Application.loadedLevelName);

		// Confirming with too few coins opens a second alert offering the 200000-coin pack.
		// Confirming that calls billing, which answers unpaid here, so the bank stays at 2000 and
		// C02 stays locked.
		Run ("click btnContinue", "click btnConfirm");
		Assert.Equal ("Coins is not enough，get [ffee64]200000 coins[-] to complete operation？", Text ("txtMsg"));
		Run ("click btnConfirm", "wait 0.1");
		Assert.Contains ("PayManager.pay(\"com.fast.racing.car.traffic.city.speed.coins2\"", Output.ToString ());
		Assert.Contains ("PayWithCoinResultCallback:False", Output.ToString ());
		Assert.Equal (2000, PlayerPrefs.GetInt ("coin_count"));
		Assert.Equal ("Unlock", Text ("Label"));
		Assert.False (PlayerPrefs.HasKey ("level_locked_C02"));
		NoErrors ();
	}

	[Fact]
	public void APaidPackBuysTheLevelAtOnce ()
	{
		// With billing answering paid, the same clicks buy the pack and spend it on the unlock at
		// once: 2000 + 200000 - 200000 leaves 2000, and C02 is saved as unlocked.
		AndroidJavaObject.PayAnswersPaid = true;
		Menu ();
		PlayerPrefs.SetInt ("level_index_career", 1);
		Run ("click btnStoryMode", "wait 1", "click btnContinue", "click btnConfirm", "click btnConfirm", "wait 0.1");
		Assert.Equal (2000, PlayerPrefs.GetInt ("coin_count"));
		Assert.Equal ("Continue", Text ("Label"));
		Assert.Equal (1, PlayerPrefs.GetInt ("level_locked_C02"));
		NoErrors ();
	}

	[Fact]
	public void ALevelBoughtWithCoinsOpensAndStaysOpenAfterARestart ()
	{
		Menu ();
		// Index 3 is a locked level with a car limit. 250000 coins covers its unlock, and buying
		// it leaves 50000, so the price is 200000.
		PlayerPrefs.SetInt ("coin_count", 250000);
		PlayerPrefs.SetInt ("level_index_career", 3);
		Run ("click btnStoryMode", "wait 1");
		Assert.Equal ("carlimit：Audi R8", Text ("txtCar"));
		Assert.Equal ("ico_carRestrict", Find ("iconCar").GetComponent<UISprite> ().spriteName);
		Run ("click btnContinue", "click btnConfirm", "wait 0.1");
		Assert.Equal ("Continue", Text ("Label"));
		Assert.Equal ("50000", Text ("txtCoinCount"));
		Assert.Equal (50000, PlayerPrefs.GetInt ("coin_count"));
		Assert.All (GameObject.FindGameObjectsWithTag ("ItemInstance"), c => Assert.True (c.GetComponent<EventListen2ItemInstance> ().panLock == null));

		// A second Start on the same prefs file restarts the game and keeps the saved game: the
		// level still reads Continue, and no career level reads Locked.
		Start ("MainScene");
		Run ("wait 1", "click btnStoryMode", "wait 1");
		Assert.Equal ("carlimit：Audi R8", Text ("txtCar"));
		Assert.Equal ("Continue", Text ("Label"));
		Assert.DoesNotContain (RaceConfig.LevelDictory2Career.Values, l => l.Locked);
		NoErrors ();
	}

	[Fact]
	public void ContinueGoesThroughTheLoadingScreenToTheCarSelect ()
	{
		Menu ();
		Run ("click btnStoryMode", "wait 1", "click btnContinue", "wait 1");
		Assert.Equal ("LoadingScene", Application.loadedLevelName);
		// The tip label holds a fixed prefix and then one entry of RaceConfig.TipList; midway
		// through the load the progress shows a whole percent from 1 to 99.
		Assert.Contains (Text ("txtTip").Substring ("point：".Length), RaceConfig.TipList);
		Assert.InRange (int.Parse (Text ("txtProgress").TrimEnd ('%')), 1, 99);
		Run ("wait 1");
		Assert.Equal ("CarSelScene", Application.loadedLevelName);
		// SceneNameLast records that the car select was reached from the map scene.
		Assert.Equal ("MapSelScene", Constant.SceneNameLast);
		NoErrors ();
	}

	[Fact]
	public void AnUnknownModeHasNoLevel ()
	{
		Menu ();
		// A mode without a level list gives no level info.
		Assert.Null (RaceConfig.GetLevelInfo (0, "drift"));
	}

	[Theory]
	[InlineData (0, "career", 1)]
	[InlineData (7, "career", 7)]
	[InlineData (2, "quick", 3)]
	[InlineData (3, "quick", 3)]
	[InlineData (5, "drift", 5)]
	public void NextLevelIndexStopsAtTheLastLevel (int index, string mode, int next)
	{
		Menu ();
		// Career indexes stop at 7 and quick ones at 3. An index in a mode without a list comes
		// back unchanged: drift 5 gives 5.
		Assert.Equal (next, RaceConfig.GetNextLevelIndex (index, mode));
	}

	[Theory]
	[InlineData ("C01", 3, "Ranking Race（ago3）", "No.1")]
	[InlineData ("C02", 150, "Time Race（02:30.00reach）", "01:30.00")]
	[InlineData ("C03", 1, "Ranking Race（ago1）", "No.1")]
	public void TheRuleNamesTheEasiestCondition (string id, int pass, string rule, string gold)
	{
		Menu ();
		// ConditionPass is the loosest medal condition, and Condition is formatted from it: C01
		// passes on third place, C02 on 150 seconds, shown as 02:30.00, and C03, which has gold
		// only, on first place. GetConditionShow writes places as "No.n" and times as mm:ss.ff, so
		// 90 seconds becomes 01:30.00.
		LevelInfo info = RaceConfig.GetLevelInfo (id, "career");
		Assert.Equal (pass, info.ConditionPass);
		Assert.Equal (rule, info.Condition);
		Assert.Equal (gold, info.GetConditionShow (info.ConditionGold));
	}

	[Fact]
	public void TheLoaderOpensTheFirstCareerLevelAndEveryQuickLevel ()
	{
		// The C03 unlock is written before the first wait, so the loader keeps it. The loader
		// itself unlocks C01 and map S04 but writes no key for C02, and the remaining career
		// levels stay locked.
		Start ("MainScene");
		PlayerPrefs.SetInt ("level_locked_C03", 1);
		Run ("wait 1");
		Assert.Equal (1, PlayerPrefs.GetInt ("level_locked_C01"));
		Assert.Equal (1, PlayerPrefs.GetInt ("map_locked_S04"));
		Assert.False (PlayerPrefs.HasKey ("level_locked_C02"));
		Assert.Equal (new[] { "C02", "C04", "C05", "C06", "C07", "C08" },
			RaceConfig.LevelDictory2Career.Values.Where (l => l.Locked).Select (l => l.Id));
		// C02 is unlocked with coins, at 200000, while quick level Q04 is open and has no unlock.
		LevelInfo career = RaceConfig.GetLevelInfo ("C02", "career"), quick = RaceConfig.GetLevelInfo ("Q04", "quick");
		Assert.True (career.LockLink && career.MoneyCoin == 200000);
		Assert.False (quick.Locked || quick.LockLink);
	}
}
