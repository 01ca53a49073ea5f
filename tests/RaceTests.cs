/*
 * Plays races in their road scene and checks the race manager, the HUD, the result screen and the
 * race bookkeeping classes. A race is reached either through the car select as the map opens it
 * (FromCarSelect) or straight through RaceManager.StartLevel with a hero in the EVO3 (Enter); both
 * then wait for the loading scene and the scene it loads. Tests follow the race through Preview,
 * Ready, Racing, Paused and Stoped, drive the hero with touch, tilt and key commands, and read
 * RaceManager.instance and its racer throughout. The later tests set register fields by hand to
 * check results, lap counting, ranking and the level config without playing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// Read on every use, so after a restart Mgr and Hero follow the new manager and its racer.
	/// </summary>
	static RaceManager Mgr { get { return RaceManager.instance; } }

	static WMCar Hero { get { return RaceManager.instance.racer; } }

	void Menu ()
	{
		Start ("MainScene");
		Run ("wait 1");
	}

	/// <summary>The car screen as the map opens it, then its start (the level's car, not upgraded).</summary>
	void FromCarSelect (int level, string mode = "career")
	{
		Menu ();
		// The mode and the saved level index are set as the map sets them, before the car select
		// loads through the loading scene.
		RaceConfig.raceMode = mode;
		PayLogic.SetCurrentLevelIndex (mode, level);
		Constant.LoadLevelByLoading ("MapSelScene", "CarSelScene");
		Loading ();
		Run ("click btnStart", "click btnStart");
		Loading ();
	}

	/// <summary>Enters a race as the car screen's start does: the level's config and the hero at its slot (or the one given).</summary>
	void Enter (int level, string mode = "career", bool tilt = false, int slot = -1)
	{
		Menu ();
		// A tilt reading makes tilt control selectable later, as the settings do; setting it back
		// to 0 keeps it from steering at the start.
		if (tilt) {
			Run ("tilt 0.2", "tilt 0");
		}
		RaceConfig.raceMode = mode;
		PayLogic.SetCurrentLevelIndex (mode, level);
		LevelInfo info = RaceConfig.GetLevelInfo (level, mode);
		RaceConfig.VehicleInfo hero = new RaceConfig.VehicleInfo (true, "Hero", "head_u_02", RaceConfig.CarDictionary ["EVO3"]);
		// A negative slot means the level's own start position for the hero.
		RaceManager.StartLevel (RaceConfig.GetLevelConfig (info), hero, slot < 0 ? info.PositionHero : slot);
		Loading ();
	}

	/// <summary>Waits for the game's own load: its loading scene, then the scene that one loads.</summary>
	void Loading ()
	{
		// Allows 3 s for the loading scene to appear, then 30 s for the scene named in
		// SceneName2Load.
		Until (() => Application.loadedLevelName == Constant.SCENE_LOADING, 3);
		Until (() => Application.loadedLevelName == Constant.SceneName2Load, 30);
	}

	/// <summary>The engine's sound plays.</summary>
	static bool EngineSounds ()
	{
		// True when any AudioSource on the sound object has the engine clip and is playing.
		return Mgr.sound.GetComponents<AudioSource> ().Any (a => a.clip == Mgr.sound.engineSound && a.isPlaying);
	}

	static string Sprite (string name)
	{
		return Find (name).GetComponent<UISprite> ().spriteName;
	}

	static string Row (int rank, string field)
	{
		// Reads one label under the result row "Rank" plus the place, where places start at 1.
		return Find ("Rank" + rank).transform.Find (field).GetComponent<UILabel> ().text;
	}

	[Fact]
	public void AWholeRaceFromTheCarSelectToTheResult ()
	{
		// Level 0 is C01 on road S02. In Preview the HUD is missing and time scale is 0, yet the
		// camera moves. Within 7 s the race is Ready, and the lights count 3, 2, 1 at one-second
		// steps before Racing shows go.
		FromCarSelect (0);
		Assert.Equal ("S02", Application.loadedLevelName);
		Assert.Equal (RaceStatus.Preview, Mgr.Status);
		Assert.Null (Find ("RaceUI"));
		Vector3 camera = Camera.main.transform.position;
		Run ("wait 1");
		Assert.Equal (0, Time.timeScale);
		Assert.NotEqual (camera, Camera.main.transform.position);
		Until (() => Mgr.Status == RaceStatus.Ready, 7);
		Run ("wait 0.5");
		Assert.Equal ("ico_light_3", Sprite ("spriteCountDown"));
		Run ("wait 1");
		Assert.Equal ("ico_light_2", Sprite ("spriteCountDown"));
		Run ("wait 1");
		Assert.Equal ("ico_light_1", Sprite ("spriteCountDown"));
		Until (() => Mgr.Status == RaceStatus.Racing, 1);
		Assert.Equal ("ico_light_go", Sprite ("spriteCountDown"));
		Assert.Equal ("1  lap", Text ("labelLapTotal"));
		Assert.Equal ("3  ", Text ("labelPositionTotal"));
		Assert.Equal ("RANK RACE", Text ("labelRaceMode"));
		Assert.True (EngineSounds ());
		Run ("wait 1");
		// the rivals are near: the minimap shows them
		Assert.Equal (2, Engine.SceneObjects.Count (g => g.name == "AIMarker(Clone)" && g.activeInHierarchy));
		// labelDistance holds the distance left; after five seconds more of driving it has dropped
		// by over 100.
		int left = int.Parse (Text ("labelDistance"));
		Run ("wait 5");
		Assert.Null (Find ("spriteCountDown"));
		Assert.Equal ("num_speed_1", Sprite ("spriteSpeedNum1"));
		Assert.True (Find ("sliderSpeed").GetComponent<UISlider> ().value > 0.5f);
		Assert.True (Find ("sliderNitro").GetComponent<UISlider> ().value > 0.15f);
		Assert.StartsWith ("1  00:0", Text ("labelTime1"));
		Assert.True (int.Parse (Text ("labelDistance")) < left - 100);
		Assert.Equal ("1 /", Text ("labelLap"));
		// the rivals race too, each with its MatchData stats
		Assert.Equal (new[] { 170f, 175f, 180f }, Mgr.cars.Select (c => c.topSpeed));
		Assert.All (Mgr.cars, c => Assert.True (c.carSpeedKM > 100));
		Run ("wait 3");
		Assert.Equal ("1", Text ("labelPosition"));

		// The hero wins ahead of Lily and Jack. The reward is 800 for first place, 200 for the
		// record and 5 picked-up coins, 1005 in all, added to 2000. Rank 1 and the race time are
		// saved, C02 unlocks, and Continue goes back to the map with the index moved to 1.
		Until (() => Mgr.Status == RaceStatus.Stoped);
		Assert.All (Mgr.cars, c => Assert.True (c.register.finished));
		string hero = PlayerPrefs.GetString ("hero_name");
		Assert.Equal (new[] { hero, "Lily", "Jack" }, new[] { 1, 2, 3 }.Select (i => Row (i, "TxtName")));
		Assert.StartsWith ("00:", Row (1, "TxtTime"));
		Assert.Null (Find ("Rank4"));
		Assert.Equal ("No.1 ", Text ("txtMain"));
		Assert.Equal ("ico_cup1Big", Sprite ("cup"));
		Assert.Equal (new[] { "800", "200", "5", "1005" }, new[] { "txtCoinReward", "txtCoinRecord", "txtCoinPickUp", "txtCoinTotal" }.Select (Text));
		Assert.Equal (2000 + 1005, PlayerPrefs.GetInt ("coin_count"));
		Assert.Equal (1, PlayerPrefs.GetInt ("level_rank_C01"));
		Assert.Equal (Hero.register.totalTime, PlayerPrefs.GetFloat ("level_record_C01"), 3);
		Assert.Equal (1, PlayerPrefs.GetInt ("level_locked_C02"));
		Assert.Equal (1, PlayerPrefs.GetInt ("pass_level_count"));
		Run ("click btnContinue");
		Assert.Equal ("MapSelScene", Constant.SceneName2Load);
		Assert.Equal (1, PayLogic.GetCurrentLevelIndex ("career"));
		NoErrors ();
	}

	[Fact]
	public void TheHeroSteersBrakesFiresNitroSwitchesInputAndViewAndIsPutBack ()
	{
		// Tilt is read at entry so the input switch below can choose tilt.
		Enter (0, "career", true);
		Until (() => Mgr.Status == RaceStatus.Racing, 10);
		// the nitro bottle on the hero's lane fills the store
		Until (() => Find ("objNitroFull") != null, 8);
		// The top-middle touch fires the full nitro with a radial blur; it ends within 3 s, having
		// pushed the speed past the car's top speed, and is counted once.
		Run ("touch 480 80 0.1");
		Assert.True (Hero.carNitro);
		Assert.True (Camera.main.GetComponent<RadialBlur> ().enabled);
		Run ("wait 3");
		Assert.False (Hero.carNitro);
		Assert.Equal (1, Hero.register.nitroFireCount);
		Assert.True (Hero.carSpeedKM > Hero.topSpeed);

		// The right-hand touch switches to the first-person view. Half-second holds at the left
		// and right edges move the hero more than one lane each way, and a one-second hold at x
		// 260 brakes by more than 40 km/h.
		Run ("touch 840 500 0.1");
		Assert.False (Mgr.carCamera.IsThirdView);
		float lane = Hero.lane;
		Run ("touch 60 100 0.5");
		Assert.True (Hero.lane < lane - 1);
		lane = Hero.lane;
		Run ("touch 900 100 0.5");
		Assert.True (Hero.lane > lane + 1);
		float speed = Hero.carSpeedKM;
		Run ("touch 260 100 1");
		Assert.True (Hero.carSpeedKM < speed - 40);

		// This touch switches input to tilt (ControlWay 0), which removes the turn buttons; a
		// half-second tilt of 0.5 moves the hero more than one lane.
		Run ("touch 760 500 0.1");
		Assert.Equal (0, GameSettings.ControlWay);
		Assert.Equal ("btn_key", Sprite ("btnSwitchInput"));
		Assert.Null (Find ("btnTurnLeft"));
		lane = Hero.lane;
		Run ("tilt 0.5", "wait 0.5", "tilt 0");
		Assert.True (Hero.lane > lane + 1);
		// held against the road's edge the car slows to a crawl; after two seconds it can be put back
		Run ("tilt -1");
		// The reset button is still missing 1.5 s after NeedReset turns true and present by 2.1 s.
		// Pressing it puts the car in lane 0 without gaining distance, and a second later the
		// button is gone and the car is past 20 km/h.
		Until (() => Hero.NeedReset (), 5);
		Run ("wait 1.5");
		Assert.Null (Find ("btnResetCar"));
		Run ("wait 0.6", "tilt 0");
		Assert.NotNull (Find ("btnResetCar"));
		float distance = Hero.register.passDistance;
		Run ("touch 480 290 0.1");
		Assert.Equal (0, Hero.lane);
		Assert.True (Hero.register.passDistance <= distance);
		Run ("wait 1");
		Assert.Null (Find ("btnResetCar"));
		Assert.True (Hero.carSpeedKM > 20);
		// Touching the switch again returns to key input, ControlWay 1.
		Run ("touch 760 500 0.1");
		Assert.Equal (1, GameSettings.ControlWay);
		NoErrors ();
	}

	[Theory]
	[InlineData (4, "career", RaceConfig.RoadDirection.Positive)]
	[InlineData (3, "quick", RaceConfig.RoadDirection.Reverse)]
	public void LapsCountAtTheLapPlaneAndThePickupsComeBack (int level, string mode, RaceConfig.RoadDirection direction)
	{
		Enter (level, mode);
		Assert.Equal (direction, RaceManager.levelConfig.direction);
		Assert.Equal (2, RaceManager.levelConfig.circles);
		// Only the lap plane for the road's direction is active.
		Assert.False ((direction == RaceConfig.RoadDirection.Positive ? Mgr.Resource.lapPlaneReverse : Mgr.Resource.lapPlane).activeSelf);
		Until (() => Mgr.Status == RaceStatus.Racing, 10);
		Until (() => Hero.register.currentLap == 1);
		// Five coins are picked up on each lap, so the total goes from 5 after the first lap to 10
		// at the finish, and the lap times add up to the total time.
		Assert.Equal (5, Hero.register.coins);
		Assert.Equal ("2 /", Text ("labelLap"));
		// the place of N in a rank race, the time left in a time race
		Assert.Equal (RaceManager.levelConfig.mode == RaceConfig.RaceMode.TimeAttack, Text ("labelPosition").Contains (":"));
		Assert.Equal (Color.white, Find ("labelTime1").GetComponent<UILabel> ().color);
		Assert.StartsWith ("2  00:00.", Text ("labelTime2"));
		// a nitro bottle eaten comes back after a few seconds
		Until (() => !Mgr.Resource.nitroPointContainer.transform.Cast<Transform> ().All (t => t.gameObject.activeSelf), 25);
		Run ("wait 4");
		Assert.True (Mgr.Resource.nitroPointContainer.transform.Cast<Transform> ().All (t => t.gameObject.activeSelf));
		Until (() => Mgr.Status == RaceStatus.Stoped);
		Assert.Equal (10, Hero.register.coins);
		Assert.Equal (Hero.register.timeRecords [0] + Hero.register.timeRecords [1], Hero.register.totalTime, 3);
		Assert.Equal ("10", Text ("txtCoinPickUp"));
		NoErrors ();
	}

	[Fact]
	public void PauseContinuesRestartsChangesSettingsAndQuits ()
	{
		Enter (0, "career", true);
		Until (() => Mgr.Status == RaceStatus.Racing, 10);
		// While paused the HUD is gone, the engine is silent and the hero covers no distance;
		// Continue resumes, and after one second the hero has covered more than 10 units.
		Run ("wait 2", "key Escape");
		Assert.Equal (RaceStatus.Paused, Mgr.Status);
		Assert.Null (Find ("RaceUI"));
		Assert.False (EngineSounds ());
		float distance = Hero.register.passDistance;
		Run ("wait 1");
		Assert.Equal (distance, Hero.register.passDistance);
		Run ("click btnContinue");
		Assert.Equal (RaceStatus.Racing, Mgr.Status);
		Assert.Null (Find ("btnContinue"));
		Run ("wait 1");
		Assert.True (Hero.register.passDistance > distance + 10);

		// the pause button, then Escape on the dialog goes on
		Run ("touch 920 500 0.1");
		Assert.Equal (RaceStatus.Paused, Mgr.Status);
		Run ("key Escape");
		Assert.Equal (RaceStatus.Racing, Mgr.Status);

		// While the settings are open over the pause, Continue is gone. The view, music and tilt
		// changes apply to the running race and show after Continue, with the input switch on key
		// and no background music.
		Run ("key Escape", "click btnSetting");
		Assert.Null (Find ("btnContinue"));
		Run ("wait 0.1", "click btnSwitchView", "click btnSwitchMusic", "click btnSelectGravity");
		Assert.False (Mgr.carCamera.IsThirdView);
		Assert.Equal (0, GameSettings.ControlWay);
		Run ("click btnBack");
		Assert.NotNull (Find ("btnContinue"));
		Run ("click btnContinue");
		Assert.Equal ("btn_key", Sprite ("btnSwitchInput"));
		Assert.False (Mgr.sound.GetComponents<AudioSource> ().Any (a => a.isPlaying && a.clip != null && a.clip == Mgr.Resource.BackgroundMusic));

		// restart builds the race anew on the same road
		RaceManager race = Mgr;
		Assert.Equal ("S02", Application.loadedLevelName);
		// Restart prints startLevel for C01 and reloads S02 with a new manager back in Preview;
		// Quit prints failLevel and returns to MainScene with time scale 1.
		Run ("key Escape", "click btnRestart");
		Assert.Contains ("startLevel(\"C01\")", Output.ToString ());
		Loading ();
		Assert.Equal ("S02", Application.loadedLevelName);
		Assert.NotSame (race, Mgr);
		Assert.Equal (RaceStatus.Preview, Mgr.Status);
		Until (() => Mgr.Status == RaceStatus.Racing, 10);
		Run ("wait 1", "key Escape", "click btnQuit");
		Assert.Contains ("failLevel(\"C01\")", Output.ToString ());
		Loading ();
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
		NoErrors ();
	}

	[Fact]
	public void AHeroThatStartsLastIsShownInLastPlace ()
	{
		// Slot 0 is the last grid place, so the position label shows 3 once racing starts.
		Enter (0, "career", false, 0);
		Until (() => Mgr.Status == RaceStatus.Racing, 10);
		Assert.Equal ("3", Text ("labelPosition"));
	}

	[Theory]
	// rank race C01: copper for third
	[InlineData (0, 3, 30, "ico_cup3Big", 300 + 200, true)]
	// C03 has only gold: second place loses, the general reward only
	[InlineData (2, 2, 30, null, 150, false)]
	// time race C02: gold within 90 s, silver 120, copper 150
	[InlineData (1, 2, 100, "ico_cup2Big", 600 + 200, true)]
	[InlineData (1, 1, 160, null, 100, false)]
	// a time race the hero has not finished (no time) is lost and keeps no record
	[InlineData (1, 1, 0, null, 100, false)]
	// C05, the fifth career level: the rate prompt once passed
	[InlineData (4, 1, 170, "ico_cup1Big", 1800 + 400, true)]
	public void TheResultGivesTheCupRewardsAndUnlocksByRankOrTime (int level, int place, float seconds, string cup, int coins, bool pass)
	{
		Enter (level);
		RaceRegister[] regs = Mgr.cars.Select (c => c.register).ToArray ();
		// The hero gets standing place - 1, and the others fill the remaining standings in order.
		// For place 2 of 3, the hero takes 1 and the others take 0 and 2. Each time is the given
		// seconds plus the standing, so the hero in C02 at 100 s finishes in 101, within silver's
		// 120. Zero seconds leaves every car unfinished.
		Hero.register.standing = place - 1;
		for (int i = 0, other = 0; i < regs.Length; i++) {
			if (regs [i] != Hero.register) {
				other += other == place - 1 ? 1 : 0;
				regs [i].standing = other++;
			}
			regs [i].timeRecords [0] = seconds + regs [i].standing;
			regs [i].finished = seconds > 0;
		}
		int bank = PayConstant.CoinBank;
		// The result window is opened straight away, without driving the race.
		Mgr.raceUI.ShowFinishedWindow ();
		Run ("wait 0.1");
		// A win shows ico_win behind the cup; any other background counts as a loss.
		Assert.Equal (cup ?? "ico_lose", Sprite ("cupBg") == "ico_win" ? Sprite ("cup") : "ico_lose");
		Assert.Equal (coins.ToString (), Text ("txtCoinTotal"));
		Assert.Equal (bank + coins, PayConstant.CoinBank);
		Assert.Equal (place, PlayerPrefs.GetInt ("level_rank_" + RaceConfig.GetLevelInfo (level, "career").Id));
		// With -1 as the default, a saved record of 0 or more means a record was kept.
		Assert.Equal (seconds > 0, PlayerPrefs.GetFloat ("level_record_" + RaceConfig.GetLevelInfo (level, "career").Id, -1) >= 0);
		// The next career level unlocks only when the result passes.
		Assert.Equal (pass, PlayerPrefs.GetInt ("level_locked_" + RaceConfig.GetLevelInfo (level + 1, "career").Id) == 1);
		// Only the fifth career level, C05, brings up the rate prompt alert.
		Assert.Equal (level == 4, GameObject.FindGameObjectWithTag ("DialogAlert") != null);
		Run ("click btnRestart");
		Assert.Equal ("CarSelScene", Constant.SceneName2Load);
		NoErrors ();
	}

	[Fact]
	public void TheRegisterCountsLapsOnlyForwardFinishesAndRanks ()
	{
		// A two-lap circuit config is set before the registers are built.
		RaceManager.levelConfig = new RaceConfig (RaceConfig.RaceMode.Circuit, 2, 3, "S02", RaceConfig.RoadDirection.Positive, null);
		RaceRegister a = new RaceRegister (null), b = new RaceRegister (null);
		a.Reset ();
		// the first crossing is the start
		Assert.Equal (RaceRegister.LapStatus.Racing, a.CheckFinished (1));
		// back over the line and forward again is no lap
		Assert.Equal (RaceRegister.LapStatus.Racing, a.CheckFinished (-1));
		Assert.Equal (RaceRegister.LapStatus.Racing, a.CheckFinished (1));
		a.timeRecords [0] = 20;
		// With 20 s recorded, the next forward crossing completes lap 1; a further crossing with
		// 22 s finishes the race, giving a total of 20 + 22 = 42.
		Assert.Equal (RaceRegister.LapStatus.NewLap, a.CheckFinished (1));
		Assert.Equal (1, a.currentLap);
		a.timeRecords [1] = 22;
		Assert.Equal (RaceRegister.LapStatus.Finished, a.CheckFinished (1));
		Assert.Equal (42, a.totalTime);

		// unfinished cars rank by the distance left
		b.Reset ();
		RaceRegister c = new RaceRegister (null);
		c.leftDistance = 1000;
		b.leftDistance = 1200;
		// An unfinished car with more distance left, 1200 against 1000, ranks behind.
		Assert.True (b.Behind (c));
		Assert.False (c.Behind (b));
		// a car still racing is finished at its pace: half a lap in 15 s is 30 s a lap
		b.timeRecords [0] = 15;
		b.currentDistance = 400;
		b.leftDistance = 1200;
		Assert.True (b.Behind (a));
		Assert.False (a.Behind (b));
		// ForceFinished takes the hero's pace: 400 units in 15 s over an 800-unit lap gives 30 s
		// for each of the two laps, 60 in all, behind a's 42. Lowering the total to 40 puts a
		// behind.
		b.ForceFinished (800);
		Assert.Equal (new[] { 30f, 30f, 0f }, b.timeRecords);
		Assert.Equal (60, b.totalTime);
		Assert.True (b.Behind (a));
		b.totalTime = 40;
		Assert.True (a.Behind (b));

		// a car just over the line keeps its last lap's time for the laps left
		RaceRegister d = new RaceRegister (null);
		d.Reset ();
		d.currentLap = 1;
		d.timeRecords [0] = 25;
		d.ForceFinished (800);
		// Lap 1 is filled with lap 0's 25 s, giving 50.
		Assert.Equal (50, d.totalTime);
	}

	[Theory]
	[InlineData (0, RaceConfig.RaceMode.Circuit, 3, "S02", RaceConfig.RoadDirection.Positive, 2)]
	[InlineData (1, RaceConfig.RaceMode.TimeAttack, 150, "S02", RaceConfig.RoadDirection.Reverse, 1)]
	public void TheLevelConfigComesFromTheLevel (int level, RaceConfig.RaceMode mode, int limit, string road, RaceConfig.RoadDirection direction, int rivals)
	{
		Menu ();
		LevelInfo info = RaceConfig.GetLevelInfo (level, "career");
		// The hero is added to PlayerList as the car screen does; the config carries the level's
		// mode, limit, road, direction and laps, and counts only the other players as AIs.
		info.PlayerList.Add (new RaceConfig.VehicleInfo (true, "Hero", "head_u_02", RaceConfig.CarDictionary ["EVO3"]));
		RaceConfig config = RaceConfig.GetLevelConfig (info);
		Assert.Equal (new object[] { mode, limit, road, direction, rivals, info.Round }, new object[] { config.mode, config.timeLimitation, config.roadName, config.direction, config.GetAICount (), config.circles });
		Assert.DoesNotContain (config.AIs, v => v.isHero);
	}
}
