/*
 * Pauses the race by stopping the game clock, swapping the racing window for the pause window and
 * pausing the music.
 */
using UnityEngine;

public class RaceStatusPaused : RaceStatusItem {

	public RaceStatusPaused (RaceManager mgr, RaceStatus next) : base(mgr, next)
	{
	}

	public override void Enter (RaceStatus f)
	{
		this.mgr.StopTheTime ();

		this.mgr.raceUI.HideRacingWindow ();
		this.mgr.raceUI.ShowPauseWindow ();
		this.mgr.RestoreSleepMode ();

		this.mgr.sound.PauseBackgroundMusic ();
	}

	public override void Leave (RaceStatus to)
	{
		// The music is not resumed when leaving to Stoped, since the Stoped status stops all
		// sound.
		if (to != RaceStatus.Stoped) {
			this.mgr.sound.ResumeBackgroundMusic ();
		}
	}
}
