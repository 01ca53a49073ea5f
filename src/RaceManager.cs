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

	// the grid: the first car this far behind the start point, each next one further, in two lanes
	private const float GRID_FIRST = 4f;

	private const float GRID_SPACE = 5f;

	private const float GRID_LANE = 2.5f;

	private GameObject lapPlane;

	private WMCar.Route route;

	// each car's side of the lap plane at the last count
	private float[] planeSides;

	private float standingsTime;

	/// <summary>
	/// The level configs, and the game's tables when no main menu has loaded them yet (a race
	/// started from the developer test scene): the menu's own loaders read them, by message, on
	/// a loader that is gone before it would start.
	/// </summary>
	public static void InitializeSystem()
	{
		RaceConfig.IntializeLevels();
		if (RaceConfig.TipList == null)
		{
			GameObject loader = new GameObject("TableLoader");
			loader.AddComponent<EventListen2Main>();
			foreach (string load in new string[] { "GetTipData", "GetCarData", "GetCarPaintData", "GetPlayerData", "GetLevelData" })
			{
				loader.SendMessage(load);
			}
			DestroyImmediate(loader);
		}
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
	/// (tagged MainCamera) is already up. The level's direction picks the route and its lap plane,
	/// under which the start point sits; the cars line up behind it by slot, the last in front, the
	/// hero at heroPosition.
	/// </summary>
	public void Setup(RaceResource res, SoundController sound)
	{
		instance = this;
		this.resource = res;
		this.sound = sound;
		bool positive = levelConfig.direction != RaceConfig.RoadDirection.Reverse;
		this.lapPlane = positive ? res.lapPlane : res.lapPlaneReverse;
		GameObject other = positive ? res.lapPlaneReverse : res.lapPlane;
		if (other != null && other != this.lapPlane)
		{
			other.SetActive(false);
		}
		StartPointItem start = res.GetComponentInChildren<StartPointItem>();
		this.startPoint = (start != null) ? start.transform : res.transform;
		GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
		if (camera != null)
		{
			this.carCamera = camera.GetComponent<CarCamera>();
			this.carCamera.Setup(res);
		}
		Transform container = positive ? res.waypointContainer : res.waypointContainerReverse;
		this.route = new WMCar.Route(container.GetComponentsInChildren<WayPointItem>(), this.lapPlane.transform.position);
		// the start point's race distance, within half a lap of the lap plane
		float grid = Mathf.Repeat(this.route.Project(this.startPoint.position) - this.route.start + this.route.length * 1.5f, this.route.length) - this.route.length / 2;
		int count = GetPlayerCount();
		// the result dialog knows the hero by this flag (the test scene's vehicles come without it)
		heroVehicle.isHero = true;
		this.cars = new WMCar[count];
		for (int i = 0, ai = 0; i < count; i++)
		{
			bool hero = i == heroPosition;
			RaceConfig.VehicleInfo vehicle = hero ? heroVehicle : levelConfig.AIs[ai++];
			GameObject go = CarFacotry.CreateCar(string.IsNullOrEmpty(vehicle.nameVehicle) ? vehicle.id.ToString() : vehicle.nameVehicle, this.startPoint.position, this.startPoint.rotation);
			if (vehicle.carPaintInfo != null)
			{
				MaterialFactory.SetupForRace(go, vehicle.carPaintInfo, hero);
			}
			WMCar car = go.AddComponent<WMCar>();
			car.Setup(vehicle, hero);
			// two columns, a car length apart, the last slot in front
			car.Place(this.route, grid - GRID_FIRST - GRID_SPACE * (count - 1 - i), (i % 2 == 0) ? -GRID_LANE : GRID_LANE);
			this.cars[i] = car;
		}
		this.racer = this.cars[heroPosition];
		this.sound.car = this.racer;
		this.raceUI.Setup(this);
		this.raceUI.HideRacingWindow();
		this.statusItems = new RaceStatusItem[5];
		this.statusItems[(int)RaceStatus.Preview] = new RaceStatusPreview(this, RaceStatus.Ready);
		this.statusItems[(int)RaceStatus.Ready] = new RaceStatusCountDown(this, RaceStatus.Racing);
		this.statusItems[(int)RaceStatus.Racing] = new RaceStatusRaceing(this, RaceStatus.Stoped);
		this.statusItems[(int)RaceStatus.Paused] = new RaceStatusPaused(this, RaceStatus.Racing);
		this.statusItems[(int)RaceStatus.Stoped] = new RaceStatusStoped(this, RaceStatus.Stoped);
		this.SwitchStatus(RaceStatus.Preview);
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

	/// <summary>
	/// Time stands (preview, countdown, pause) and the race sounds with it.
	/// </summary>
	public void StopTheTime()
	{
		Time.timeScale = 0;
		this.sound.OnPauseGame();
	}

	/// <summary>
	/// Time runs again and the race sounds (the engine's first of all) play, as the sound setting
	/// allows.
	/// </summary>
	public void ResumeTheTime()
	{
		Time.timeScale = 1;
		this.sound.OnResumeGame();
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
	/// Counts the cars' crossings of the lap plane: forward (along the plane's forward) adds one,
	/// backward takes one away. The first call only notes which side each car is on. A new lap of
	/// the hero goes to the HUD and the track (the coins come back); the hero's finish ends the
	/// race, and the cars still racing are finished by their pace.
	/// </summary>
	public void UpdateLapPlane()
	{
		if (this.cars == null)
		{
			return;
		}
		Transform plane = this.lapPlane.transform;
		bool first = this.planeSides == null;
		if (first)
		{
			this.planeSides = new float[this.cars.Length];
		}
		bool heroFinished = false;
		for (int i = 0; i < this.cars.Length; i++)
		{
			Vector3 d = this.cars[i].carTransform.position - plane.position;
			float side = Vector3.Dot(d, plane.forward), last = this.planeSides[i];
			this.planeSides[i] = side;
			RaceRegister reg = this.cars[i].register;
			if (first || reg.finished || Mathf.Abs(Vector3.Dot(d, plane.right)) > this.RoadWidth)
			{
				continue;
			}
			int direction = (last < 0 && side >= 0) ? 1 : ((last >= 0 && side < 0) ? -1 : 0);
			if (direction == 0)
			{
				continue;
			}
			RaceRegister.LapStatus lap = reg.CheckFinished(direction);
			if (i != heroPosition)
			{
				continue;
			}
			if (lap == RaceRegister.LapStatus.NewLap)
			{
				this.raceUI.NewLap(reg.currentLap);
				this.resource.NewLap();
			}
			else if (lap == RaceRegister.LapStatus.Finished)
			{
				heroFinished = true;
			}
		}
		if (heroFinished)
		{
			foreach (WMCar car in this.cars)
			{
				car.register.ForceFinished(this.route.length);
			}
			this.SwitchStatus(RaceStatus.Stoped);
		}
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

	/// <summary>
	/// Leaving the race (quit, restart) gives the time and the sleep mode back.
	/// </summary>
	void OnDestroy()
	{
		Time.timeScale = 1;
		this.RestoreSleepMode();
		if (instance == this)
		{
			instance = null;
		}
	}
}
