/*
 * Shows a three-second countdown before the race with the game clock stopped and the camera on the
 * player's car. It then hands over to the next status.
 */
using UnityEngine;

public class RaceStatusCountDown : RaceStatusItem {
	public float countdownClockTime;

	public RaceStatusCountDown (RaceManager mgr, RaceStatus next) : base(mgr, next)
	{
	}

	public override void Enter (RaceStatus f)
	{
		this.mgr.StopTheTime ();
		// Real time is used because it keeps running while the game clock is stopped.
		this.countdownClockTime = Time.realtimeSinceStartup;
		this.mgr.sound.PlayToolSound (SoundController.SoundType.COUNT_DOWN);

		this.mgr.carCamera.SetTarget (this.mgr.racer, this.mgr.racer.carTransform);
		
		this.mgr.ScreenNeverSleep ();
		Constant.CheckFirstIntoRaceAfterAnim ();
	}

	public override void Leave (RaceStatus to)
	{
		// The countdown sound keeps playing into the race and is cut off only when leaving to any
		// other status.
		if (to != RaceStatus.Racing) {
			this.mgr.sound.StopToolSound ();
		}
		if (GameSettings.ViewIndex == 1) {
			this.mgr.SetCameraView (false);
		}
	}

	public override void Update ()
	{
		// Truncated to whole seconds, so 1.4 s past shows 2. At 3 s or later it shows 0 and
		// switches status.
		int secondsPast = (int)(Time.realtimeSinceStartup - this.countdownClockTime);
		if (secondsPast < 3) {
			this.mgr.raceUI.ShowCountDown (3 - secondsPast);
		} else {
			this.mgr.raceUI.ShowCountDown (0);
			//跳转到开始比赛
			this.MoveStatusNext ();
		}
	}
}
