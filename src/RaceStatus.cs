/// <summary>
/// The phases of a race, run by RaceManager through the RaceStatusItem classes.
/// </summary>
public enum RaceStatus
{
	Preview,
	// the countdown
	Ready,
	Racing,
	Paused,
	Stoped
}
