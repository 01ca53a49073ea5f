using UnityEngine;

/// <summary>
/// A car in the race, the hero's or an AI's. RaceManager sets it up with its vehicle and register;
/// the HUD feeds the hero's inputs and reads speed and nitro back.
/// </summary>
public class WMCar : MonoBehaviour
{
	public delegate void NitroNotify(bool show);

	public RaceConfig.VehicleInfo vehicle;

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

	private bool raceFinished;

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
		this.vehicle = vehicle;
		this.isHero = hero;
		this.engineData = vehicle.engineData;
		this.topSpeed = (this.engineData != null) ? this.engineData.maxSpeed : vehicle.topSpeed;
		this.register = new RaceRegister(vehicle);
		this.Reset();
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
		// race behaviour: race issue (burn DEFAULT_NITRO_TIME, boost, NitroShowNotify)
		return false;
	}

	/// <summary>
	/// True while the car is stuck (off the route or not moving) and should be put back.
	/// </summary>
	public bool NeedReset()
	{
		// race behaviour: race issue
		return false;
	}

	/// <summary>
	/// Puts the car back on the route at its last waypoint.
	/// </summary>
	public void ResetToRoute()
	{
		// race behaviour: race issue
		this.carSpeedKM = 0;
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
}
