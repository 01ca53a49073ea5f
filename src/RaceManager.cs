using UnityEngine;

/// <summary>
/// Runs a race. The statics carry the level from the car screen (or the test scene) to the road
/// scene; there RaceResource makes the raceManager prefab and calls Setup, and the RaceStatusItem
/// classes take the race through Preview, Ready, Racing (Paused) and Stoped.
/// </summary>
public class RaceManager : MonoBehaviour
{
	public static RaceManager instance;

	public static RaceConfig levelConfig;

	public static RaceConfig.VehicleInfo heroVehicle;

	/// <summary>
	/// The hero's index in cars, which is its slot on the grid.
	/// </summary>
	public static int heroPosition;

	/// <summary>
	/// The HUD, part of the raceManager prefab.
	/// </summary>
	public RaceUIBase raceUI;

	[HideInInspector]
	public WMCar[] cars;

	[HideInInspector]
	public WMCar racer;

	[HideInInspector]
	public CarCamera carCamera;

	[HideInInspector]
	public SoundController sound;

	private RaceResource resource;

	private Transform startPoint;

	private RaceStatus status = RaceStatus.Preview;

	// indexed by RaceStatus
	private RaceStatusItem[] statusItems;

	private RaceStatusItem statusCurrent;

	private const float STANDINGS_INTERVAL = 0.2f;

	private float standingsTime;

	public static void InitializeSystem()
	{
		RaceConfig.IntializeLevels();
	}

	public static void StartLevel(RaceConfig config, RaceConfig.VehicleInfo hero, int position)
	{
		InitializeSystem();
		StartLevelInternal(config, hero, position);
	}

	/// <summary>
	/// Keeps the level and the hero, then loads the road scene through the loading scene: the
	/// config's roadName, else ROAD_NAMES by its roadId.
	/// </summary>
	public static void StartLevelInternal(RaceConfig config, RaceConfig.VehicleInfo hero, int position)
	{
		levelConfig = config;
		heroVehicle = hero;
		heroPosition = position;
		string road = string.IsNullOrEmpty(config.roadName) ? RaceConfig.ROAD_NAMES[(int)config.roadId] : config.roadName;
		Constant.LoadLevelByLoading(Application.loadedLevelName, road);
	}

	/// <summary>
	/// The AIs and the hero.
	/// </summary>
	public static int GetPlayerCount()
	{
		return levelConfig.GetAICount() + 1;
	}

	public int PlayerCount
	{
		get
		{
			return GetPlayerCount();
		}
	}

	public RaceResource Resource
	{
		get
		{
			return this.resource;
		}
	}

	public RaceStatus Status
	{
		get
		{
			return this.status;
		}
	}

	public Transform StartPoint
	{
		get
		{
			return this.startPoint;
		}
	}

	/// <summary>
	/// The road's width at the start: the first waypoint's two sides.
	/// </summary>
	public float RoadWidth
	{
		get
		{
			WayPointItem first = this.resource.waypointContainer.GetComponentInChildren<WayPointItem>();
			return (first != null) ? first.LeftWide + first.RightWide : 0;
		}
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Called by RaceResource with the track and the sound controller it made. The race camera
	/// (tagged MainCamera) is already up.
	/// </summary>
	public void Setup(RaceResource res, SoundController sound)
	{
		instance = this;
		this.resource = res;
		this.sound = sound;
		StartPointItem start = res.GetComponentInChildren<StartPointItem>();
		this.startPoint = (start != null) ? start.transform : res.transform;
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		if (camera != null)
		{
			this.carCamera = camera.GetComponent<CarCamera>();
			this.carCamera.Setup(res);
		}
		// race behaviour: race issue (build the cars from CarFacotry with
		// MaterialFactory.SetupForRace, a WMCar and RaceRegister each, the hero at heroPosition;
		// sound.car, raceUI.Setup, then the status items and SwitchStatus (RaceStatus.Preview))
	}

	/// <summary>
	/// Leaves the current status and enters the next; from is passed to Enter.
	/// </summary>
	public void SwitchStatus(RaceStatus to)
	{
		RaceStatus from = this.status;
		if (this.statusCurrent != null)
		{
			this.statusCurrent.Leave(to);
		}
		this.status = to;
		this.statusCurrent = (this.statusItems != null) ? this.statusItems[(int)to] : null;
		if (this.statusCurrent != null)
		{
			this.statusCurrent.Enter(from);
		}
	}

	void Update()
	{
		if (this.statusCurrent != null)
		{
			this.statusCurrent.Update();
		}
	}

	public void StopTheTime()
	{
		Time.timeScale = 0;
	}

	public void ResumeTheTime()
	{
		Time.timeScale = 1;
	}

	public void ScreenNeverSleep()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void RestoreSleepMode()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	public void SetCameraView(bool third)
	{
		this.carCamera.SetView(third);
	}

	/// <summary>
	/// Ranks the cars: a car's standing is the number of cars it is behind. Unforced updates come
	/// at most every STANDINGS_INTERVAL seconds.
	/// </summary>
	public void UpdateStandings(bool force)
	{
		if (this.cars == null || (!force && Time.time - this.standingsTime < STANDINGS_INTERVAL))
		{
			return;
		}
		this.standingsTime = Time.time;
		for (int i = 0; i < this.cars.Length; i++)
		{
			RaceRegister reg = this.cars[i].register;
			reg.standing = 0;
			for (int j = 0; j < this.cars.Length; j++)
			{
				// Equal places go to the lower index, so no two cars share a standing.
				if (j != i && (reg.Behind(this.cars[j].register) || (j < i && !this.cars[j].register.Behind(reg))))
				{
					reg.standing++;
				}
			}
		}
	}

	/// <summary>
	/// Counts the cars' crossings of the lap plane.
	/// </summary>
	public void UpdateLapPlane()
	{
		// race behaviour: race issue (RaceRegister.CheckFinished, raceUI.NewLap, Resource.NewLap,
		// the hero's finish stops the race and ForceFinished for the others)
	}

	/// <summary>
	/// The registers in finishing order.
	/// </summary>
	public RaceRegister[] GetRegistersByStanding()
	{
		RaceRegister[] registers = new RaceRegister[this.cars.Length];
		int[] standings = new int[this.cars.Length];
		for (int i = 0; i < this.cars.Length; i++)
		{
			registers[i] = this.cars[i].register;
			standings[i] = registers[i].standing;
		}
		System.Array.Sort(standings, registers);
		return registers;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
