/*
 * RaceConfig describes one race (mode, lap count, time limit, road, direction and AI opponents)
 * and also holds static, game-wide tables loaded from comma-separated text assets in Resources.
 * LoadResourceData fills the tables in a fixed order: tips, then cars matched against the given
 * prefabs, then opponents built from those cars, then levels that take their opponent lists. Each
 * loader skips its work when its table is already non-null, so later calls reuse the first load.
 * GetLevelConfig turns a loaded LevelInfo into a race instance by taking the hero out of the
 * player list and choosing Circuit or TimeAttack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RaceConfig
{
	public const int MAX_PLAYERS = 6;

	public const int MAX_CIRCLES = 3;

	public const float DESIGN_SCREEN_WIDTH = 960f;

	public const float DESIGN_SCREEN_HEIGHT = 540f;

	public const float DEFAULT_NITRO_RESTARTTIME = 1f;

	public const float DEFAULT_NITRO_FIREBEGIN = 5f;

	public const float DEFAULT_NITRO_FULLTIME = 30f;

	public const float DEFAULT_NITRO_TIME = 3f;

	public const float DEFAULT_NITRO_POWER = 20f;

	public const float DEFAULT_NITRO_SPEED = 30f;

	/// <summary>
	/// Static tables shared by all instances; a null value means the table has not been loaded yet,
	/// and each loader treats non-null as already loaded.
	/// </summary>
	private static List<string> tipList;

	private static Dictionary<string, CarInfo> carDictionary = null;

	private static List<string> carShowList;

	private static Dictionary<string, CarPaintInfo> carPaintDictionary = null;

	/// <summary>
	/// Keyed by level id from the first column of MatchData; each list holds that level's opponents
	/// in file order.
	/// </summary>
	private static Dictionary<string, List<RaceConfig.VehicleInfo>> playerDictionary = null;

	/// <summary>
	/// Keyed by level id; the matching show list holds the same ids in file order, so index-based
	/// lookups follow the order of the data file.
	/// </summary>
	private static Dictionary<string, LevelInfo> levelDictory2Career = null;

	private static Dictionary<string, LevelInfo> levelDictory2Quick = null;

	private static List<string> levelShowList2Career = null;

	private static List<string> levelShowList2Quick = null;

	public RaceConfig.RaceMode mode;

	public int timeLimitation;

	public int circles;

	/// <summary>
	/// The first constructor sets only roadId and the second sets only roadName, so the other field
	/// keeps its default.
	/// </summary>
	public RaceConfig.RoadID roadId;

	public string roadName;

	public RaceConfig.RoadDirection direction;

	public RaceConfig.VehicleInfo[] AIs;

	public static string raceMode = "career";

	public static int settleWay = 1;

	public static string[] ROAD_NAMES = new string[]
	{
		"S02",
		"S04",
		"S03"
	};

	/// <summary>
	/// Stays null until IntializeLevels runs; that method also uses it as its run-once guard.
	/// </summary>
	public static RaceConfig[] LEVELS = null;

	public static List<string> TipList
	{
		get
		{
			return RaceConfig.tipList;
		}
		set
		{
			RaceConfig.tipList = value;
		}
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the index runs from 0 to Count-1; an
	/// empty list still yields index 0 and throws, and a null list throws before GetTipData has
	/// run.
	/// </summary>
	public static string GetRandomTip()
	{
		return RaceConfig.TipList[UnityEngine.Random.Range(0, RaceConfig.TipList.Count)];
	}

	public static Dictionary<string, CarInfo> CarDictionary
	{
		get
		{
			return RaceConfig.carDictionary;
		}
		set
		{
			RaceConfig.carDictionary = value;
		}
	}

	public static List<string> CarShowList
	{
		get
		{
			return RaceConfig.carShowList;
		}
		set
		{
			RaceConfig.carShowList = value;
		}
	}

	public static Dictionary<string, CarPaintInfo> CarPaintDictionary
	{
		get
		{
			return RaceConfig.carPaintDictionary;
		}
		set
		{
			RaceConfig.carPaintDictionary = value;
		}
	}

	public static Dictionary<string, List<RaceConfig.VehicleInfo>> PlayerDictionary
	{
		get
		{
			return RaceConfig.playerDictionary;
		}
		set
		{
			RaceConfig.playerDictionary = value;
		}
	}

	public static Dictionary<string, LevelInfo> LevelDictory2Career
	{
		get
		{
			return RaceConfig.levelDictory2Career;
		}
		set
		{
			RaceConfig.levelDictory2Career = value;
		}
	}

	public static Dictionary<string, LevelInfo> LevelDictory2Quick
	{
		get
		{
			return RaceConfig.levelDictory2Quick;
		}
		set
		{
			RaceConfig.levelDictory2Quick = value;
		}
	}

	/// <summary>
	/// The mode string must match "career" or "quick" exactly, case included; any other mode
	/// returns null, and an id missing from the chosen table throws KeyNotFoundException.
	/// </summary>
	public static LevelInfo GetLevelInfo(string levelId, string raceMode)
	{
		if (raceMode.Equals("career"))
		{
			return RaceConfig.LevelDictory2Career[levelId];
		}
		if (raceMode.Equals("quick"))
		{
			return RaceConfig.LevelDictory2Quick[levelId];
		}
		return null;
	}

	/// <summary>
	/// The index goes through the show list, so index 0 is the first level of that mode in file
	/// order.
	/// </summary>
	public static LevelInfo GetLevelInfo(int index, string raceMode)
	{
		if (raceMode.Equals("career"))
		{
			return RaceConfig.LevelDictory2Career[RaceConfig.LevelShowList2Career[index]];
		}
		if (raceMode.Equals("quick"))
		{
			return RaceConfig.LevelDictory2Quick[RaceConfig.LevelShowList2Quick[index]];
		}
		return null;
	}

	/// <summary>
	/// Advances by one and clamps at the last index: with 10 career levels, index 9 becomes 10 and
	/// is clamped back to 9. An unknown mode returns the index unchanged, and an empty list gives
	/// -1.
	/// </summary>
	public static int GetNextLevelIndex(int index, string raceMode)
	{
		if (raceMode.Equals("career"))
		{
			index++;
			if (index >= RaceConfig.levelShowList2Career.Count)
			{
				index = RaceConfig.levelShowList2Career.Count - 1;
			}
			return index;
		}
		if (raceMode.Equals("quick"))
		{
			index++;
			if (index >= RaceConfig.levelShowList2Quick.Count)
			{
				index = RaceConfig.levelShowList2Quick.Count - 1;
			}
			return index;
		}
		return index;
	}

	public static List<string> LevelShowList2Career
	{
		get
		{
			return RaceConfig.levelShowList2Career;
		}
		set
		{
			RaceConfig.levelShowList2Career = value;
		}
	}

	public static List<string> LevelShowList2Quick
	{
		get
		{
			return RaceConfig.levelShowList2Quick;
		}
		set
		{
			RaceConfig.levelShowList2Quick = value;
		}
	}

	public RaceConfig(RaceConfig.RaceMode mode, int circles, int timeLimit, RaceConfig.RoadID road, RaceConfig.RoadDirection direction, RaceConfig.VehicleInfo[] ais)
	{
		this.mode = mode;
		this.timeLimitation = timeLimit;
		this.circles = circles;
		this.roadId = road;
		this.direction = direction;
		this.AIs = ais;
	}

	public RaceConfig(RaceConfig.RaceMode mode, int circles, int timeLimit, string roadName, RaceConfig.RoadDirection direction, RaceConfig.VehicleInfo[] ais)
	{
		this.mode = mode;
		this.timeLimitation = timeLimit;
		this.circles = circles;
		this.roadName = roadName;
		this.direction = direction;
		this.AIs = ais;
	}

	/// <summary>
	/// Returns 0 when AIs is null, so callers need no null check of their own.
	/// </summary>
	public int GetAICount()
	{
		if (this.AIs == null)
		{
			return 0;
		}
		return this.AIs.Length;
	}

	/// <summary>
	/// Builds six built-in levels once, stored in the order Hong Kong, Autumn, Shanghai, each as a
	/// forward race then a reverse race. The two levels of each pair share one ais array object, so
	/// editing an element through one level also changes the other.
	/// </summary>
	public static void IntializeLevels()
	{
		if (RaceConfig.LEVELS != null)
		{
			return;
		}
		RaceConfig.VehicleInfo[] ais = new RaceConfig.VehicleInfo[1];
		ais[0] = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.R8, "R8", 0, 400, 5f, 80);
		RaceConfig item = new RaceConfig(RaceConfig.RaceMode.Circuit, 1, 0, RaceConfig.RoadID.SHANGHAI, RaceConfig.RoadDirection.Positive, ais);
		RaceConfig item2 = new RaceConfig(RaceConfig.RaceMode.Circuit, 3, 0, RaceConfig.RoadID.SHANGHAI, RaceConfig.RoadDirection.Reverse, ais);
		ais = new RaceConfig.VehicleInfo[1];
		ais[0] = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.R8, "R8", 0, 400, 5f, 80);
		RaceConfig item3 = new RaceConfig(RaceConfig.RaceMode.Circuit, 1, 0, RaceConfig.RoadID.HONGKONG, RaceConfig.RoadDirection.Positive, ais);
		RaceConfig item4 = new RaceConfig(RaceConfig.RaceMode.Circuit, 3, 0, RaceConfig.RoadID.HONGKONG, RaceConfig.RoadDirection.Reverse, ais);
		ais = new RaceConfig.VehicleInfo[1];
		ais[0] = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.R8, "R8", 0, 400, 5f, 80);
		RaceConfig item5 = new RaceConfig(RaceConfig.RaceMode.Circuit, 3, 0, RaceConfig.RoadID.AUTUMN, RaceConfig.RoadDirection.Positive, ais);
		RaceConfig item6 = new RaceConfig(RaceConfig.RaceMode.Circuit, 3, 0, RaceConfig.RoadID.AUTUMN, RaceConfig.RoadDirection.Reverse, ais);
		RaceConfig.LEVELS = new RaceConfig[]
		{
			item3,
			item4,
			item5,
			item6,
			item,
			item2
		};
	}

	/// <summary>
	/// Fixed test setup: ten laps of Shanghai against one R8 opponent with topSpeed 300.
	/// </summary>
	public static RaceConfig GetLevelConfig()
	{
		RaceConfig.VehicleInfo[] ais = new RaceConfig.VehicleInfo[1];
		ais[0] = new RaceConfig.VehicleInfo(RaceConfig.VehicleID.R8, "R8", 0, 300, 5f, 80);
		return new RaceConfig(RaceConfig.RaceMode.Circuit, 10, 0, RaceConfig.RoadID.SHANGHAI, RaceConfig.RoadDirection.Positive, ais);
	}

	/// <summary>
	/// The loop removes only the first entry flagged isHero. RemoveAt acts on the list that
	/// info.PlayerList returns, not on a copy made here; the rest of the list becomes the AI array.
	/// </summary>
	public static RaceConfig GetLevelConfig(LevelInfo info)
	{
		List<RaceConfig.VehicleInfo> playerList = info.PlayerList;
		int num = -1;
		for (int i = 0; i < playerList.Count; i++)
		{
			if (playerList[i].isHero)
			{
				num = i;
				break;
			}
		}
		if (num >= 0)
		{
			playerList.RemoveAt(num);
		}
		RaceConfig.VehicleInfo[] ais = playerList.ToArray();
		RaceConfig.RoadDirection direction;
		if (info.IsDirectionPositive)
		{
			direction = RaceConfig.RoadDirection.Positive;
		}
		else
		{
			direction = RaceConfig.RoadDirection.Reverse;
		}
		// Mode index 1 builds a Circuit race whose time limit is 3 when ConditionCopper is
		// positive and 1 otherwise (ConditionCopper 5 gives 3, 0 gives 1). Any other index builds
		// a TimeAttack race that uses ConditionPass as its time limit.
		if (info.PlayModeIndex == 1)
		{
			return new RaceConfig(RaceConfig.RaceMode.Circuit, info.Round, (info.ConditionCopper <= 0) ? 1 : 3, info.MapId, direction, ais);
		}
		return new RaceConfig(RaceConfig.RaceMode.TimeAttack, info.Round, info.ConditionPass, info.MapId, direction, ais);
	}

	/// <summary>
	/// The order matters: GetPlayerData reads CarDictionary, and GetLevelData reads
	/// PlayerDictionary. The elapsed load time is written to the log.
	/// </summary>
	public static void LoadResourceData(GameObject[] carPrefabList)
	{
		DateTime now = DateTime.Now;
		RaceConfig.GetTipData();
		RaceConfig.GetCarData(carPrefabList);
		RaceConfig.GetPlayerData();
		RaceConfig.GetLevelData();
		GameSettings.LoadData();
		DateTime now2 = DateTime.Now;
		Debug.Log(now2 - now);
	}

	/// <summary>
	/// Each loader splits the asset on '\r' into rows and each row on ',' into columns. It strips
	/// '\n' from the first column only, which removes the line-feed half of a CRLF ending. A
	/// trailing line break leaves a last row that becomes an empty tip here.
	/// </summary>
	private static void GetTipData()
	{
		if (RaceConfig.TipList != null)
		{
			return;
		}
		List<string> list = new List<string>();
		TextAsset textAsset = (TextAsset)Resources.Load("TipData");
		string[] array = textAsset.text.Split(new char[]
		{
			"\r"[0]
		});
		for (int i = 0; i < array.Length; i++)
		{
			string[] array2 = array[i].Split(new char[]
			{
				char.Parse(",")
			});
			string text = array2[0];
			text = text.Replace("\n", string.Empty);
			list.Add(text);
		}
		RaceConfig.TipList = list;
	}

	/// <summary>
	/// Keeps only rows whose converted name equals the name of a prefab in carPrefabList. The first
	/// matching prefab wins, and a repeated car id throws on Dictionary.Add. CarShowList keeps the
	/// file order of the kept rows.
	/// </summary>
	private static void GetCarData(GameObject[] carPrefabList)
	{
		if (RaceConfig.CarDictionary != null)
		{
			return;
		}
		Dictionary<string, CarInfo> dictionary = new Dictionary<string, CarInfo>();
		List<string> list = new List<string>();
		TextAsset textAsset = (TextAsset)Resources.Load("CarData");
		string[] array = textAsset.text.Split(new char[]
		{
			"\r"[0]
		});
		for (int i = 0; i < array.Length; i++)
		{
			string[] array2 = array[i].Split(new char[]
			{
				char.Parse(",")
			});
			string text = array2[0];
			text = text.Replace("\n", string.Empty);
			string text2 = CarInfo.GetNameObj2Show(text);
			foreach (GameObject gameObject in carPrefabList)
			{
				if (gameObject.name.Equals(text2))
				{
					string nameCN = array2[1];
					string nameEN = array2[2];
					float minRPM = (float)double.Parse(array2[3]);
					float maxRPM = (float)double.Parse(array2[4]);
					float maxTorque = (float)double.Parse(array2[5]);
					float torqueRPM = (float)double.Parse(array2[6]);
					// Column 7 is scaled by 1000 before it is stored as maxPower, so a value of
					// 250 becomes 250000.
					float maxPower = (float)double.Parse(array2[7]) * 1000f;
					float powerRPM = (float)double.Parse(array2[8]);
					float maxSpeed = (float)double.Parse(array2[9]);
					float acceleration = (float)double.Parse(array2[10]);
					float accelerationBase = (float)double.Parse(array2[11]);
					float controllability = (float)double.Parse(array2[12]);
					float moveBase = (float)double.Parse(array2[13]);
					float moveForce = (float)double.Parse(array2[14]);
					int num = int.Parse(array2[15]);
					int num2 = int.Parse(array2[16]);
					int num3 = int.Parse(array2[17]);
					int num4 = int.Parse(array2[18]);
					// A stored positive value unlocks the car and a negative value locks it. Zero,
					// which is also the default when the key is absent, falls back to the lock
					// flag in column 19.
					int num5 = PlayerPrefs.GetInt(Constant.GetKeyCarLocked(text), 0);
					bool isLocked;
					if (num5 > 0)
					{
						isLocked = false;
					}
					else if (num5 == 0)
					{
						isLocked = bool.Parse(array2[19]);
					}
					else
					{
						isLocked = true;
					}
					int num6 = int.Parse(array2[20]);
					int num7 = int.Parse(array2[21]);
					string illustrateCN = array2[22];
					// The arguments follow the constructor's order, not the column order:
					// controllability, acceleration, moveBase and accelerationBase are swapped
					// relative to columns 10 to 13.
					CarInfo item = new CarInfo(text, gameObject, nameCN, nameEN, minRPM, maxRPM, maxTorque, torqueRPM, maxPower, powerRPM, maxSpeed, controllability, acceleration, moveBase, accelerationBase, moveForce, num, num2, num3, num4, isLocked, num6, num7, illustrateCN);
					list.Add(text);
					dictionary.Add(text, item);
					break;
				}
			}
		}
		RaceConfig.CarShowList = list;
		RaceConfig.CarDictionary = dictionary;
	}

	/// <summary>
	/// Rows whose car key in column 5 is not in CarDictionary are skipped without error. Each
	/// opponent gets its own copy of the car's CarInfo, so overriding speed, acceleration and
	/// control here leaves the shared car entry unchanged.
	/// </summary>
	private static void GetPlayerData()
	{
		if (RaceConfig.PlayerDictionary != null)
		{
			return;
		}
		Dictionary<string, List<RaceConfig.VehicleInfo>> dictionary = new Dictionary<string, List<RaceConfig.VehicleInfo>>();
		TextAsset textAsset = (TextAsset)Resources.Load("MatchData");
		string[] array = textAsset.text.Split(new char[]
		{
			"\r"[0]
		});
		for (int i = 0; i < array.Length; i++)
		{
			string[] array2 = array[i].Split(new char[]
			{
				char.Parse(",")
			});
			string text = array2[0];
			text = text.Replace("\n", string.Empty);
			int image = int.Parse(array2[1]);
			string text2 = array2[2];
			string imgHead = array2[3];
			int intelligent = int.Parse(array2[4]);
			string key = array2[5];
			float maxSpeed = (float)double.Parse(array2[6]);
			float acceleration = (float)double.Parse(array2[7]);
			float controllability = (float)double.Parse(array2[8]);
			if (RaceConfig.CarDictionary.ContainsKey(key))
			{
				CarInfo carInfo = new CarInfo(RaceConfig.CarDictionary[key]);
				carInfo.MaxSpeed = maxSpeed;
				carInfo.Acceleration = acceleration;
				carInfo.Controllability = controllability;
				// This constructor looks up CarPaintDictionary, so that table must be filled
				// before opponents are loaded.
				RaceConfig.VehicleInfo vehicleInfo = new RaceConfig.VehicleInfo(false, text2, imgHead, carInfo);
				vehicleInfo.engineData.intelligent = intelligent;
				if (dictionary.ContainsKey(text))
				{
					dictionary[text].Add(vehicleInfo);
				}
				else
				{
					List<RaceConfig.VehicleInfo> list2 = new List<RaceConfig.VehicleInfo>();
					list2.Add(vehicleInfo);
					dictionary.Add(text, list2);
				}
			}
		}
		RaceConfig.PlayerDictionary = dictionary;
	}

	/// <summary>
	/// Both tables are rebuilt if either one is missing. The pass-count step at the end runs on
	/// every call, even when the tables are already loaded.
	/// </summary>
	private static void GetLevelData()
	{
		if (RaceConfig.LevelDictory2Career == null || RaceConfig.LevelDictory2Quick == null)
		{
			Dictionary<string, LevelInfo> dictionary = new Dictionary<string, LevelInfo>();
			Dictionary<string, LevelInfo> dictionary2 = new Dictionary<string, LevelInfo>();
			List<string> list = new List<string>();
			List<string> list2 = new List<string>();
			TextAsset textAsset = (TextAsset)Resources.Load("LevelData");
			string[] array = textAsset.text.Split(new char[]
			{
				"\r"[0]
			});
			for (int i = 0; i < array.Length; i++)
			{
				string[] array2 = array[i].Split(new char[]
				{
					char.Parse(",")
				});
				string text = array2[0];
				text = text.Replace("\n", string.Empty);
				string text2 = array2[1];
				string title = array2[2];
				string imgCover = array2[3];
				string mapId = array2[4];
				string mapName = array2[5];
				int mode = int.Parse(array2[6]);
				int round = int.Parse(array2[7]);
				int conditionRank = int.Parse(array2[8]);
				int starValue = int.Parse(array2[9]);
				int gold = int.Parse(array2[10]);
				bool isDirectionPositive = bool.Parse(array2[11]);
				int drift = int.Parse(array2[12]);
				bool chase = bool.Parse(array2[13]);
				string mapOpenCondition = array2[14];
				int starValueToMap = int.Parse(array2[15]);
				int conditionCopper = int.Parse(array2[16]);
				int conditionPass = int.Parse(array2[17]);
				int silver = int.Parse(array2[18]);
				int copper = int.Parse(array2[19]);
				int stunt = int.Parse(array2[20]);
				int pgWay = int.Parse(array2[21]);
				string illustrateCN = array2[22];
				// This test stays true for each row until the first career row is added, so those
				// rows get their level key and map key set to 1. Below, that value makes hasNew
				// false.
				if (dictionary.Count == 0)
				{
					PlayerPrefs.SetInt(Constant.GetKeyLevelLocked(text), 1);
					PlayerPrefs.SetInt(Constant.GetKeyMapLocked(mapId), 1);
				}
				int num = -1;
				bool isSuccessive = true;
				int money = 0;
				float time = 0f;
				// Career levels read their per-level key and every other type reads its per-map
				// key. A missing key returns -1, which makes hasNew true. The money values are
				// fixed per type: 200000 for career and 200 otherwise.
				if (text2.Equals("career"))
				{
					num = PlayerPrefs.GetInt(Constant.GetKeyLevelLocked(text), -1);
					isSuccessive = true;
					money = 200000;
					time = 0f;
				}
				else
				{
					num = PlayerPrefs.GetInt(Constant.GetKeyMapLocked(mapId), -1);
					isSuccessive = false;
					money = 200;
					time = 0f;
				}
				bool hasNew;
				if (num > 0)
				{
					hasNew = false;
				}
				else
				{
					hasNew = true;
				}
				// A level with no opponents in MatchData gets a fresh empty list. Otherwise the
				// level receives the list object held in PlayerDictionary itself.
				List<RaceConfig.VehicleInfo> list3 = new List<RaceConfig.VehicleInfo>();
				if (RaceConfig.PlayerDictionary.ContainsKey(text))
				{
					list3 = RaceConfig.PlayerDictionary[text];
				}
				LevelInfo value = new LevelInfo(text, text2, title, imgCover, mapId, mapName, mode, round, conditionRank, starValue, gold, isDirectionPositive, drift, chase, mapOpenCondition, starValueToMap, conditionCopper, conditionPass, silver, copper, stunt, hasNew, isSuccessive, money, time, stunt, list3, pgWay, illustrateCN);
				// Rows whose type is neither "career" nor "quick" are parsed and then dropped.
				if (text2.Equals("career"))
				{
					dictionary.Add(text, value);
					list.Add(text);
				}
				else if (text2.Equals("quick"))
				{
					dictionary2.Add(text, value);
					list2.Add(text);
				}
			}
			RaceConfig.LevelDictory2Career = dictionary;
			RaceConfig.LevelDictory2Quick = dictionary2;
			RaceConfig.LevelShowList2Career = list;
			RaceConfig.LevelShowList2Quick = list2;
		}
		// The pass count is recomputed only when the stored value is zero or below. It counts
		// career levels whose pass key is positive: three passed levels store 3, while none passed
		// stores 0, so the count is redone on the next call.
		int num2 = PlayerPrefs.GetInt("pass_level_count", 0);
		if (num2 <= 0)
		{
			foreach (string key in RaceConfig.LevelDictory2Career.Keys)
			{
				if (PlayerPrefs.GetInt(Constant.GetKeyLevelPass(key), -1) > 0)
				{
					num2++;
				}
			}
			PlayerPrefs.SetInt("pass_level_count", num2);
		}
	}

	public enum RaceMode
	{
		Circuit,
		TimeAttack
	}

	public enum VehicleID
	{
		EVO3,
		R8,
		LAMBORGHINI,
		FERRARI458,
		BUGATTI
	}

	public enum RoadID
	{
		HONGKONG,
		SHANGHAI,
		AUTUMN
	}

	public enum RoadDirection
	{
		Positive = 1,
		Reverse = -1
	}

	/// <summary>
	/// Rank starts at 1, so the remaining values run from 2 to 5.
	/// </summary>
	public enum PlayMode
	{
		Rank = 1,
		Time,
		DieOut,
		Drift,
		Kill
	}

	/// <summary>
	/// The constructors fill different subsets of the fields. The CarInfo constructor is used by
	/// the loaded opponent data, and the VehicleID constructor by the built-in levels; fields a
	/// constructor does not set keep their defaults.
	/// </summary>
	public class VehicleInfo
	{
		public bool isHero;

		public string namePlayer;

		public string nameVehicle;

		public string carId;

		public string nameCN;

		public string nameEN;

		public string imgHead;

		public CarPaintInfo carPaintInfo;

		public WMCar_EngineData engineData;

		public string nameIcon;

		public string name;

		public int image;

		public RaceConfig.VehicleID id;

		public int topSpeed;

		public float accelTime;

		public int control;

		public VehicleInfo(bool isHero, string namePlayer, string imgHead, CarInfo info)
		{
			this.isHero = isHero;
			this.namePlayer = namePlayer;
			this.nameVehicle = CarInfo.GetNameObj2Play(info.NameObj);
			this.carId = info.NameObj;
			this.nameCN = info.NameCN;
			this.nameEN = info.NameEN;
			this.carPaintInfo = RaceConfig.CarPaintDictionary[info.CarPaint];
			this.imgHead = imgHead;
			// The engine's acceleration is the ratio Acceleration / AccelerationBase, so 6 and 3
			// give 2. Float division means an AccelerationBase of 0 gives infinity or NaN rather
			// than an exception.
			this.engineData = new WMCar_EngineData(info.MinRPM, info.MaxRPM, info.MaxTorque, info.TorqueRPM, info.MaxPower, info.PowerRPM, info.Acceleration / info.AccelerationBase, info.MaxSpeed, info.Controllability);
			this.name = info.NameEN;
			// Top speed and control are cut to ints by truncation, so 245.9 becomes 245.
			this.topSpeed = (int)info.MaxSpeed;
			this.accelTime = info.Acceleration;
			this.control = (int)info.Controllability;
			this.image = 0;
		}

		public VehicleInfo(RaceConfig.VehicleID id, string name, int image, int topSpeed, float accelTime, int control)
		{
			this.id = id;
			this.name = name;
			this.image = image;
			this.topSpeed = topSpeed;
			this.accelTime = accelTime;
			this.control = control;
		}

		public VehicleInfo(bool isHero, string namePlayer, string nameVehicle, string name, int image, int topSpeed, float accelTime, int control)
		{
			this.isHero = isHero;
			this.namePlayer = namePlayer;
			this.nameVehicle = nameVehicle;
			this.name = name;
			this.image = image;
			this.topSpeed = topSpeed;
			this.accelTime = accelTime;
			this.control = control;
		}

		public VehicleInfo(bool isHero, string nameIcon, string namePlayer, string nameVehicle, int topSpeed, float accelTime, int control)
		{
			this.isHero = isHero;
			this.nameIcon = nameIcon;
			this.namePlayer = namePlayer;
			this.nameVehicle = nameVehicle;
			this.topSpeed = topSpeed;
			this.accelTime = accelTime;
			this.control = control;
		}
	}
}
