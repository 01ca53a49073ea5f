/// <summary>
/// A car's engine and handling figures for the race, taken from its CarInfo (rivals' from
/// MatchData).
/// </summary>
public class WMCar_EngineData
{
	// torque curve: rpm range, peak torque and the rpm it peaks at
	public float minRPM;
	public float maxRPM;
	public float maxTorque;
	public float torqueRPM;

	// peak power and the rpm it peaks at
	public float maxPower;
	public float powerRPM;

	/// <summary>
	/// Acceleration over its base value: 1 for a car that is not upgraded.
	/// </summary>
	public float acceleration;

	/// <summary>
	/// Top speed in km/h.
	/// </summary>
	public float maxSpeed;

	public float controllability;

	/// <summary>
	/// An AI's driving skill (MatchData); 0 for the hero.
	/// </summary>
	public int intelligent;

	public WMCar_EngineData(float minRPM, float maxRPM, float maxTorque, float torqueRPM, float maxPower, float powerRPM, float acceleration, float maxSpeed, float controllability)
	{
		this.minRPM = minRPM;
		this.maxRPM = maxRPM;
		this.maxTorque = maxTorque;
		this.torqueRPM = torqueRPM;
		this.maxPower = maxPower;
		this.powerRPM = powerRPM;
		this.acceleration = acceleration;
		this.maxSpeed = maxSpeed;
		this.controllability = controllability;
	}
}
