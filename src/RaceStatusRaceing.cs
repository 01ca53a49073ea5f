/*
 * Runs the live race. It restarts the game clock, shows the racing window, and each frame updates
 * the standings and the lap marker.
 */
using UnityEngine;

public class RaceStatusRaceing : RaceStatusItem {
	public RaceStatusRaceing (RaceManager mgr, RaceStatus next) : base(mgr, next)
	{
	}

	public override void Enter (RaceStatus f)
	{
		this.mgr.ResumeTheTime ();

		// The flag is true only when the race starts from the Ready status, not when it resumes
		// from another status.
		this.mgr.raceUI.ShowRacingWindow (f == RaceStatus.Ready);
		
		this.mgr.ScreenNeverSleep ();
	}

	public override void Leave (RaceStatus to)
	{
		this.mgr.raceUI.HideRacingWindow ();
	}

	public override void Update ()
	{
		this.mgr.UpdateStandings (false);
		this.mgr.UpdateLapPlane ();
	}
}
