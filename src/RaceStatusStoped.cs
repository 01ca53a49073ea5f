/*
 * Ends the race by notifying each player's car, updating the standings a last time, stopping all
 * sound and showing the finished window.
 */
using UnityEngine;

public class RaceStatusStoped : RaceStatusItem {
	public RaceStatusStoped (RaceManager mgr, RaceStatus next) : base(mgr, next)
	{
	}

	public override void Enter (RaceStatus f)
	{
		//race finished
		int playCount = this.mgr.PlayerCount;
		WMCar[] cars = this.mgr.cars;
		// Only the first PlayerCount entries of cars are notified.
		for (int i=0; i<playCount; i++) {
			cars [i].OnRaceFinished ();
		}

		this.mgr.UpdateStandings (true);

		this.mgr.sound.StopAll ();
		this.mgr.raceUI.ShowFinishedWindow ();
	}
}
