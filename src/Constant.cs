using System;
using UnityEngine;

/// <summary>
/// Scene changes, the PlayerPrefs key builders, the demo-expiry check and the first-time analytics
/// steps.
/// </summary>
public class Constant
{
	public const string SCENE_LOADING = "LoadingScene";

	/// <summary>
	/// The scene the last change came from; the car screen reads it to know where it was opened.
	/// </summary>
	public static string SceneNameLast;

	/// <summary>
	/// The scene the loading screen goes on to.
	/// </summary>
	public static string SceneName2Load;

	/// <summary>
	/// Set by the result dialog when the car screen should open on the level's car; used once.
	/// </summary>
	public static bool needShowCommendCar = false;

	/// <summary>
	/// True when an online demo date is set; that date ends the demo.
	/// </summary>
	public static bool isDemo = false;

	private static DateTime demoTime;

	public static void LoadLevel(string from, string to)
	{
		SceneNameLast = from;
		Application.LoadLevel(to);
	}

	/// <summary>
	/// Goes through the loading scene, whose Init4Loading loads SceneName2Load.
	/// </summary>
	public static void LoadLevelByLoading(string from, string to)
	{
		SceneNameLast = from;
		SceneName2Load = to;
		Application.LoadLevel(SCENE_LOADING);
	}

	public static string GetKeyCarLocked(string carId)
	{
		return "car_locked_" + carId;
	}

	public static string GetKeyCarPaintIndex(string carId)
	{
		return "car_paint_" + carId;
	}

	public static string GetKeyCarPaintLocked(string paintId)
	{
		return "paint_locked_" + paintId;
	}

	public static string GetKeyMaxSpeedLevel(string carId)
	{
		return "car_speed_level_" + carId;
	}

	public static string GetKeyAccelerationLevel(string carId)
	{
		return "car_acceleration_level_" + carId;
	}

	public static string GetKeyControllabilityLevel(string carId)
	{
		return "car_control_level_" + carId;
	}

	public static string GetKeyLevelIndex(string raceMode)
	{
		return "level_index_" + raceMode;
	}

	public static string GetKeyLevelLocked(string levelId)
	{
		return "level_locked_" + levelId;
	}

	public static string GetKeyMapLocked(string mapId)
	{
		return "map_locked_" + mapId;
	}

	public static string GetKeyLevelPass(string levelId)
	{
		return "level_pass_" + levelId;
	}

	public static string GetKeyLevelRank(string levelId)
	{
		return "level_rank_" + levelId;
	}

	public static string GetKeyLevelRecord(string levelId)
	{
		return "level_record_" + levelId;
	}

	public static string GetKeyLevelFirstPass(string levelId)
	{
		return "level_first_pass_" + levelId;
	}

	public static string GetKeyLevelFirstFPS(string levelId)
	{
		return "level_first_fps_" + levelId;
	}

	public static string GetKeyLevelPlayCount(string levelId)
	{
		return "level_play_count_" + levelId;
	}

	public static bool IsSuggestPackageShowed
	{
		get
		{
			return PlayerPrefs.GetInt("suggest_package_showed", 0) > 0;
		}
		set
		{
			PlayerPrefs.SetInt("suggest_package_showed", value ? 1 : 0);
		}
	}

	public static bool IsUnlockPaintAll
	{
		get
		{
			return PlayerPrefs.GetInt("unlock_paint_all", 0) > 0;
		}
		set
		{
			PlayerPrefs.SetInt("unlock_paint_all", value ? 1 : 0);
		}
	}

	/// <summary>
	/// Reads the online demo date ("switch_demo", year_month_day); none means the full game.
	/// </summary>
	public static void CheckDemoTime()
	{
		DateTime? time = UMengConstant.GetOnlineDemoTime();
		isDemo = time.HasValue;
		if (isDemo)
		{
			demoTime = time.Value;
		}
	}

	public static bool IsDeadTime()
	{
		return isDemo && Utils.IsTimeArrived(demoTime);
	}

	/// <summary>
	/// Sends the event only the first time this key is seen; the key is kept in PlayerPrefs.
	/// </summary>
	private static bool SendFirst(string key, string eventId, string label)
	{
		key = "first_" + key;
		if (PlayerPrefs.GetInt(key, 0) > 0)
		{
			return false;
		}
		PlayerPrefs.SetInt(key, 1);
		UMengConstant.onEvent(eventId, label);
		return true;
	}

	private static void FirstStep(string step)
	{
		SendFirst(step, UMengConstant.EVENT_ID_STEP, step);
	}

	/// <summary>
	/// A step, then its time bucket: whole seconds since the game started, e.g. "04-Into_Scene_37".
	/// </summary>
	private static void FirstStepTimed(string step, string stepTime)
	{
		if (SendFirst(step, UMengConstant.EVENT_ID_STEP, step))
		{
			UMengConstant.onEvent(UMengConstant.EVENT_ID_STEP, stepTime + (int)Time.realtimeSinceStartup);
		}
	}

	private static void FirstVisit(string visit)
	{
		SendFirst("visit_" + visit, UMengConstant.EVENT_ID_VISIT, visit);
	}

	public static void CheckFirstLaunch()
	{
		FirstStep(UMengConstant.VAL_STEP_START);
	}

	public static void CheckFirstMainView()
	{
		FirstStep(UMengConstant.VAL_STEP_IDLE);
	}

	public static void CheckFirstClickMap()
	{
		FirstStep(UMengConstant.VAL_STEP_CLICK_SCENE);
	}

	public static void CheckFirstIntoMap()
	{
		FirstStepTimed(UMengConstant.VAL_STEP_INTO_SCENE, UMengConstant.VAL_STEP_INTO_SCENE_TIME);
	}

	public static void CheckFirstClickCar()
	{
		FirstStep(UMengConstant.VAL_STEP_CLICK_CAR);
	}

	public static void CheckFirstIntoCar()
	{
		FirstStepTimed(UMengConstant.VAL_STEP_INTO_CAR, UMengConstant.VAL_STEP_INTO_CAR_TIME);
	}

	public static void CheckFirstClickCarUp()
	{
		FirstStep(UMengConstant.VAL_STEP_CLICK_CAR_UP);
	}

	public static void CheckFirstIntoCarUp()
	{
		FirstStep(UMengConstant.VAL_STEP_INTO_CAR_UP);
	}

	public static void CheckFirstClickStart()
	{
		FirstStep(UMengConstant.VAL_STEP_CLICK_START);
	}

	public static void CheckFirstIntoRaceAfterAnim()
	{
		FirstStep(UMengConstant.VAL_STEP_INTO_RACE);
	}

	public static void CheckFirstClickGuide()
	{
		FirstStep(UMengConstant.VAL_STEP_CLICK_GUIDE);
	}

	public static void CheckFirstEndGuide()
	{
		FirstStep(UMengConstant.VAL_STEP_END_GUIDE);
	}

	public static void CheckFirstEndRace()
	{
		FirstStep(UMengConstant.VAL_STEP_END_RACE);
	}

	public static void CheckFirstAboutView()
	{
		FirstVisit(UMengConstant.VAL_VISIT_ABOUT);
	}

	public static void CheckFirstHelpView()
	{
		FirstVisit(UMengConstant.VAL_VISIT_HELP);
	}

	public static void CheckFirstExitView()
	{
		FirstVisit(UMengConstant.VAL_VISIT_EXIT);
	}

	public static void CheckFirstSettingView()
	{
		FirstVisit(UMengConstant.VAL_VISIT_SETUP);
	}

	public static void CheckFirstGarageView()
	{
		FirstVisit(UMengConstant.VAL_VISIT_GARAGE);
	}

	public static void CheckFirstPersonalView()
	{
		FirstVisit(UMengConstant.VAL_VISIT_PERSON);
	}

	public static void CheckFirstStoreView()
	{
		FirstVisit(UMengConstant.VAL_VISIT_SHOP);
	}

	public static void CheckFirstColor()
	{
		FirstVisit(UMengConstant.VAL_VISIT_COLOR);
	}

	/// <summary>
	/// Compares the saved name and icon with those the personal view opened with.
	/// </summary>
	public static void CheckFirstPersonalChange(string nameOriginal, string headOriginal)
	{
		if (nameOriginal != PlayerPrefs.GetString("hero_name", "Hero"))
		{
			FirstVisit(UMengConstant.VAL_VISIT_NAME);
		}
		if (headOriginal != PlayerPrefs.GetString("hero_icon", "head_u_02"))
		{
			FirstVisit(UMengConstant.VAL_VISIT_HEAD);
		}
	}

	/// <summary>
	/// The first pass of a level: its cup and the attempts it took. It also marks the level passed,
	/// which stops the attempt count.
	/// </summary>
	public static void CheckFirstPassRace(LevelInfo info, string passWay)
	{
		if (PlayerPrefs.GetInt(GetKeyLevelFirstPass(info.Id), -1) > 0)
		{
			return;
		}
		PlayerPrefs.SetInt(GetKeyLevelFirstPass(info.Id), 1);
		int playCount = PlayerPrefs.GetInt(GetKeyLevelPlayCount(info.Id), 0);
		UMengConstant.onEvent(UMengConstant.EVENT_ID_PASS, string.Format("Race_{0}_{1}_{2}", info.Seq, passWay, playCount));
	}

	/// <summary>
	/// Sent once, when the passed count first reaches all career levels.
	/// </summary>
	public static void CheckFirstPassRaceCareerAll(int passCount)
	{
		if (passCount >= RaceConfig.LevelShowList2Career.Count)
		{
			SendFirst("pass_career_all", UMengConstant.EVENT_ID_PASS, "Career_All");
		}
	}

	public static void CheckFirstPassRaceQuickAll(int passCount)
	{
		if (passCount >= RaceConfig.LevelShowList2Quick.Count)
		{
			SendFirst("pass_quick_all", UMengConstant.EVENT_ID_PASS, "Quick_All");
		}
	}
}
