using UnityEngine;

/// <summary>
/// A car in the race, the hero's or an AI's. RaceManager sets it up with its vehicle and register;
/// the HUD feeds the hero's inputs and reads speed and nitro back.
/// Without physics the car is kinematic: it runs along the waypoint route, and steering moves it
/// across the road within the waypoints' widths; against the road's edge it scrapes and slows.
/// </summary>
public class WMCar : MonoBehaviour
{
	public delegate void NitroNotify(bool show);

	/// <summary>
	/// A closed loop of waypoints in driving order, measured from the lap plane.
	/// </summary>
	public class Route
	{
		public WayPointItem[] points;

		// distance of each point from the first along the loop
		private float[] at;

		public float length;

		/// <summary>
		/// The loop's distance of the lap plane: a car's route distance 0 is there.
		/// </summary>
		public float start;

		public Route(WayPointItem[] points, Vector3 lapPlane)
		{
			this.points = points;
			this.at = new float[points.Length + 1];
			for (int i = 0; i < points.Length; i++)
			{
				this.at[i + 1] = this.at[i] + Vector3.Distance(Pos(i), Pos(i + 1));
			}
			this.length = this.at[points.Length];
			this.start = this.Project(lapPlane) + this.length;
		}

		private Vector3 Pos(int i)
		{
			return this.points[i % this.points.Length].transform.position;
		}

		/// <summary>
		/// The loop distance (from the first point) nearest to a world position.
		/// </summary>
		public float Project(Vector3 p)
		{
			float best = float.MaxValue, result = 0;
			for (int i = 0; i < this.points.Length; i++)
			{
				Vector3 a = Pos(i), d = Pos(i + 1) - a;
				float t = Mathf.Clamp01(Vector3.Dot(p - a, d) / Mathf.Max(d.sqrMagnitude, 1e-6f));
				float dist = (a + d * t - p).sqrMagnitude;
				if (dist < best)
				{
					best = dist;
					result = this.at[i] + (this.at[i + 1] - this.at[i]) * t;
				}
			}
			return result;
		}

		/// <summary>
		/// The waypoint at or before a race distance (from the lap plane).
		/// </summary>
		public int IndexAt(float distance)
		{
			float s = Mathf.Repeat(distance + this.start, this.length);
			int lo = 0, hi = this.points.Length - 1;
			while (lo < hi)
			{
				int mid = (lo + hi + 1) / 2;
				if (this.at[mid] <= s)
				{
					lo = mid;
				}
				else
				{
					hi = mid - 1;
				}
			}
			return lo;
		}

		/// <summary>
		/// The race distance of a waypoint at or before the given race distance.
		/// </summary>
		public float DistanceOf(int index, float distance)
		{
			float s = Mathf.Repeat(distance + this.start, this.length);
			return distance - (s - this.at[index]);
		}

		/// <summary>
		/// Position on the centre line, heading and the road's half widths at a race distance.
		/// </summary>
		public void Sample(float distance, out Vector3 position, out Vector3 forward, out float left, out float right)
		{
			int i = IndexAt(distance);
			float s = Mathf.Repeat(distance + this.start, this.length);
			float t = (s - this.at[i]) / Mathf.Max(this.at[i + 1] - this.at[i], 1e-6f);
			WayPointItem a = this.points[i], b = this.points[(i + 1) % this.points.Length];
			position = Vector3.Lerp(a.transform.position, b.transform.position, t);
			forward = (b.transform.position - a.transform.position).normalized;
			left = Mathf.Lerp(a.LeftWide, b.LeftWide, t);
			right = Mathf.Lerp(a.RightWide, b.RightWide, t);
		}

		/// <summary>
		/// The lowest brake speed (HardBrakeSpeed, else SoftBrakeSpeed) of the waypoints within
		/// range ahead; 0 when none asks to brake.
		/// </summary>
		public float BrakeSpeedAhead(float distance, float range)
		{
			float speed = 0;
			int i = IndexAt(distance);
			float s = this.DistanceOf(i, distance);
			for (int n = 0; n < this.points.Length && s <= distance + range; n++)
			{
				WayPointItem w = this.points[(i + n) % this.points.Length];
				float brake = (w.HardBrakeSpeed > 0) ? w.HardBrakeSpeed : w.SoftBrakeSpeed;
				if (brake > 0 && (speed <= 0 || brake < speed))
				{
					speed = brake;
				}
				int j = (i + n) % this.points.Length;
				s += this.at[j + 1] - this.at[j];
			}
			return speed;
		}
	}

	// half the car's width: how near its centre comes to the road's edge
	public const float HALF_WIDTH = 1f;

	// km/h a second
	public const float BRAKE = 45f;

	public const float HAND_BRAKE = 90f;

	public const float COAST = 15f;

	// the speed a car scrapes along the road's edge with, and below which it is stuck there
	public const float EDGE_SPEED = 10f;

	public const float STUCK_SPEED = 20f;

	// metres a second across the road at full steer
	public const float STEER_SPEED = 8f;

	// a pickup within this distance is driven through
	public const float PICK_RADIUS = 2f;

	// km/h a second for a car of acceleration 1
	public const float ACCELERATION = 25f;

	public WMCar_EngineData engineData;

	public RaceRegister register;

	public bool isHero;

	[HideInInspector]
	public Transform carTransform;

	/// <summary>
	/// Told when the hero's nitro starts (true) and ends (false).
	/// </summary>
	public NitroNotify NitroShowNotify;

	// km/h
	public float carSpeedKM;

	public float topSpeed = 200;

	// inputs: throttle 0..1, steer -1 (left) .. 1 (right)
	public float throttleInput;

	public float steerInput;

	public bool brakeInput;

	public bool handBrakeInput;

	/// <summary>
	/// The nitro store: 1 is empty and 1 + DEFAULT_NITRO_FULLTIME full, as the HUD shows it.
	/// </summary>
	public float nitro = 1;

	/// <summary>
	/// True while the nitro fires.
	/// </summary>
	public bool carNitro;

	/// <summary>
	/// Metres across the road from its centre line, right positive.
	/// </summary>
	public float lane;

	private bool raceFinished;

	private Route route;

	// race distance from the lap plane: negative on the grid, lapLength times the laps at the end
	private float distance;

	private float laneTarget;

	private bool atEdge;

	private float nitroWait;

	private float acceleration;

	private GameObject[] coins;

	private GameObject[] nitros;

	public bool RaceFinished
	{
		get
		{
			return this.raceFinished;
		}
	}

	void Awake()
	{
		this.carTransform = base.transform;
	}

	/// <summary>
	/// Gives the car its vehicle: engine data, top speed and a new register.
	/// </summary>
	public void Setup(RaceConfig.VehicleInfo vehicle, bool hero)
	{
		this.isHero = hero;
		this.engineData = vehicle.engineData;
		this.topSpeed = (this.engineData != null) ? this.engineData.maxSpeed : vehicle.topSpeed;
		// km/h a second: from the engine's acceleration factor, else from the 0-100 time
		this.acceleration = (this.engineData != null) ? ACCELERATION * this.engineData.acceleration : 100f / Mathf.Max(vehicle.accelTime, 1f);
		this.register = new RaceRegister(vehicle);
		this.Reset();
	}

	/// <summary>
	/// Puts the car on its route at a race distance and lane; its register ranks it from there.
	/// </summary>
	public void Place(Route route, float distance, float lane)
	{
		this.route = route;
		this.distance = distance;
		this.lane = this.laneTarget = lane;
		this.Move(0);
		this.UpdateRegister();
	}

	public void Reset()
	{
		this.raceFinished = false;
		this.carSpeedKM = 0;
		this.throttleInput = this.steerInput = 0;
		this.brakeInput = this.handBrakeInput = false;
		this.nitro = 1;
		this.carNitro = false;
		if (this.register != null)
		{
			this.register.Reset();
		}
	}

	public void FullNitro()
	{
		this.nitro = 1 + RaceConfig.DEFAULT_NITRO_FULLTIME;
	}

	/// <summary>
	/// Fires the nitro when enough is stored; false when it cannot fire.
	/// </summary>
	public bool FireNitro()
	{
		if (this.carNitro || this.raceFinished || this.nitroWait > 0 || this.nitro - 1 < RaceConfig.DEFAULT_NITRO_FIREBEGIN)
		{
			return false;
		}
		this.carNitro = true;
		this.register.nitroFireCount++;
		if (this.isHero)
		{
			this.PlaySound(SoundController.SoundType.FIRE_NITRO);
		}
		if (this.NitroShowNotify != null)
		{
			this.NitroShowNotify(true);
		}
		return true;
	}

	/// <summary>
	/// True while the car is stuck (off the route or not moving) and should be put back.
	/// </summary>
	public bool NeedReset()
	{
		return !this.raceFinished && this.atEdge && this.carSpeedKM < STUCK_SPEED;
	}

	/// <summary>
	/// Puts the car back on the route at its last waypoint.
	/// </summary>
	public void ResetToRoute()
	{
		this.carSpeedKM = 0;
		if (this.route == null)
		{
			return;
		}
		this.distance = this.route.DistanceOf(this.route.IndexAt(this.distance), this.distance);
		this.lane = 0;
		this.atEdge = false;
		this.Move(0);
	}

	public void OnRaceFinished()
	{
		this.raceFinished = true;
		this.throttleInput = 0;
		if (this.carNitro)
		{
			this.carNitro = false;
			if (this.NitroShowNotify != null)
			{
				this.NitroShowNotify(false);
			}
		}
	}

	void Update()
	{
		RaceManager mgr = RaceManager.instance;
		float dt = Time.deltaTime;
		if (this.route == null || mgr == null || dt <= 0 || (mgr.Status != RaceStatus.Racing && mgr.Status != RaceStatus.Stoped))
		{
			return;
		}
		bool racing = mgr.Status == RaceStatus.Racing && !this.raceFinished;
		if (racing)
		{
			this.register.UpdateCurrentTime();
		}
		this.UpdateNitro(dt);
		float top = this.topSpeed + (this.carNitro ? RaceConfig.DEFAULT_NITRO_SPEED : 0);
		if (!this.isHero)
		{
			this.Drive();
			// a skilled driver takes the corners faster: 0.92 of the brake speed at skill 1, 1.08 at 5
			float brake = this.route.BrakeSpeedAhead(this.distance, this.carSpeedKM / 3.6f * 1.5f + 10);
			if (brake > 0)
			{
				top = Mathf.Min(top, brake * (0.88f + 0.04f * this.Skill()));
			}
		}
		else
		{
			this.throttleInput = (racing && !this.brakeInput && !this.handBrakeInput) ? 1 : 0;
		}
		if (!racing)
		{
			this.throttleInput = 0;
		}
		float speed = this.carSpeedKM;
		if (this.handBrakeInput)
		{
			speed -= HAND_BRAKE * dt;
		}
		else if (this.brakeInput)
		{
			speed -= BRAKE * dt;
		}
		else if (speed > top)
		{
			speed = Mathf.Max(top, speed - BRAKE * dt);
		}
		else if (this.throttleInput > 0)
		{
			speed = Mathf.Min(top, speed + (this.acceleration + (this.carNitro ? RaceConfig.DEFAULT_NITRO_POWER : 0)) * this.throttleInput * dt);
		}
		else
		{
			speed -= COAST * dt;
		}
		if (this.atEdge && speed > EDGE_SPEED)
		{
			// scraping along the edge
			speed = Mathf.Max(EDGE_SPEED, speed - HAND_BRAKE * dt);
		}
		this.carSpeedKM = Mathf.Max(0, speed);
		this.Move(dt);
		this.UpdateRegister();
		if (this.isHero && racing)
		{
			this.PickUp();
			mgr.sound.Skid(this.handBrakeInput && this.carSpeedKM > 0, this.carSpeedKM / this.topSpeed);
		}
	}

	private int Skill()
	{
		return (this.engineData != null) ? this.engineData.intelligent : 3;
	}

	// An AI keeps its lane at full throttle.
	private void Drive()
	{
		this.steerInput = Mathf.Clamp((this.laneTarget - this.lane) / 2f, -1, 1);
		this.throttleInput = 1;
	}

	private void UpdateNitro(float dt)
	{
		if (this.carNitro)
		{
			this.nitro -= RaceConfig.DEFAULT_NITRO_FULLTIME / RaceConfig.DEFAULT_NITRO_TIME * dt;
			if (this.nitro <= 1)
			{
				this.nitro = 1;
				this.carNitro = false;
				this.nitroWait = RaceConfig.DEFAULT_NITRO_RESTARTTIME;
				if (this.NitroShowNotify != null)
				{
					this.NitroShowNotify(false);
				}
			}
		}
		else if (this.nitroWait > 0)
		{
			this.nitroWait -= dt;
		}
		else if (!this.raceFinished)
		{
			// the store fills in DEFAULT_NITRO_FULLTIME seconds
			this.nitro = Mathf.Min(1 + RaceConfig.DEFAULT_NITRO_FULLTIME, this.nitro + dt);
		}
	}

	// Along the route by the speed, across it by the steering, held within the road.
	private void Move(float dt)
	{
		float metres = this.carSpeedKM / 3.6f;
		this.distance += metres * dt;
		this.lane += Mathf.Clamp(this.steerInput, -1, 1) * STEER_SPEED * Mathf.Clamp01(metres / 5f) * dt;
		Vector3 centre, forward;
		float left, right;
		this.route.Sample(this.distance, out centre, out forward, out left, out right);
		float min = -(left - HALF_WIDTH), max = right - HALF_WIDTH;
		bool edge = this.lane <= min || this.lane >= max;
		this.lane = Mathf.Clamp(this.lane, min, max);
		if (edge && !this.atEdge && this.isHero && dt > 0 && RaceManager.instance != null && RaceManager.instance.sound != null)
		{
			RaceManager.instance.sound.StartCoroutine(RaceManager.instance.sound.Crash(Mathf.Clamp01(this.carSpeedKM / this.topSpeed)));
		}
		this.atEdge = edge;
		Vector3 side = Vector3.Cross(Vector3.up, forward);
		this.carTransform.position = centre + side * this.lane;
		if (forward.sqrMagnitude > 0)
		{
			this.carTransform.rotation = Quaternion.LookRotation(forward);
		}
	}

	private void UpdateRegister()
	{
		RaceRegister reg = this.register;
		if (reg.finished)
		{
			return;
		}
		float lap = this.route.length;
		reg.passDistance = this.distance;
		reg.currentDistance = this.distance - reg.currentLap * lap;
		reg.leftDistance = RaceManager.levelConfig.circles * lap - this.distance;
	}

	// The hero drives through coins (counted in its register) and nitro bottles (a full store).
	private void PickUp()
	{
		RaceResource res = RaceManager.instance.Resource;
		if (this.coins == null)
		{
			this.coins = Children<CoinPointItem>(res.coinPointContainer);
			this.nitros = Children<NitroPointManager>(res.nitroPointContainer);
		}
		Vector3 p = this.carTransform.position;
		foreach (GameObject coin in this.coins)
		{
			if (coin != null && coin.activeInHierarchy && Near(coin.transform.position, p))
			{
				coin.SetActive(false);
				this.register.coins++;
				this.PlaySound(SoundController.SoundType.EAT_COIN);
			}
		}
		foreach (GameObject bottle in this.nitros)
		{
			if (bottle != null && bottle.activeInHierarchy && Near(bottle.transform.position, p))
			{
				res.nitroPointContainer.Eat(bottle);
				this.FullNitro();
				this.PlaySound(SoundController.SoundType.EAT_NITRO);
			}
		}
	}

	private static bool Near(Vector3 a, Vector3 b)
	{
		a.y = b.y = 0;
		return (a - b).sqrMagnitude < PICK_RADIUS * PICK_RADIUS;
	}

	// The objects directly under the holders of type T in a container.
	private static GameObject[] Children<T>(Component container) where T : Component
	{
		System.Collections.Generic.List<GameObject> list = new System.Collections.Generic.List<GameObject>();
		if (container != null)
		{
			foreach (T holder in container.GetComponentsInChildren<T>(true))
			{
				foreach (Transform child in holder.transform)
				{
					list.Add(child.gameObject);
				}
			}
		}
		return list.ToArray();
	}

	private void PlaySound(SoundController.SoundType type)
	{
		if (RaceManager.instance != null && RaceManager.instance.sound != null)
		{
			RaceManager.instance.sound.PlayToolSound(type);
		}
	}
}
