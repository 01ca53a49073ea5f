/// <summary>
/// A car's engine and handling figures for the race, taken from its CarInfo (rivals' from
/// MatchData).
/// </summary>
public class WMCar_EngineData
{
	/// <summary>
	/// Acceleration over its base value: 1 for a car that is not upgraded.
	/// </summary>
	public float acceleration;

	/// <summary>
	/// Top speed in km/h.
	/// </summary>
	public float maxSpeed;

	/// <summary>
	/// An AI's driving skill (MatchData); 0 for the hero.
	/// </summary>
	public int intelligent;

	public WMCar_EngineData(float minRPM, float maxRPM, float maxTorque, float torqueRPM, float maxPower, float powerRPM, float acceleration, float maxSpeed, float controllability)
	{
		this.acceleration = acceleration;
		this.maxSpeed = maxSpeed;
	}
}
