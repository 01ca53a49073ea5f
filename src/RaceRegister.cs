/*
 * Tracks one vehicle's race progress: per-lap times, lap count, distance left and finish state.
 * UpdateCurrentTime adds frame time to the current lap's slot until the car finishes.
 * CheckFinished counts crossings of the lap line and advances laps. ForceFinished fills in the
 * remaining laps from the current pace. Both finishing paths sum the lap slots into totalTime
 * through UpdateTotalTime, and Behind uses totalTime or leftDistance to rank two registers.
 */
using UnityEngine;

public class RaceRegister {
	public RaceConfig.VehicleInfo vehicle;

	/// <summary>
	/// One slot per lap, indexed by currentLap; the loops below run up to
	/// RaceManager.levelConfig.circles over this three-slot array.
	/// </summary>
	public float[] timeRecords = new float[3];
	public bool finished;
	public bool reverse;
	/// <summary>
	/// Starts at -1 so the first forward crossing of the lap line only brings it to 0 and counts no
	/// lap.
	/// </summary>
	public int reachCounter = -1;
	public int currentLap;
	public float currentDistance;
	public float passDistance;
	public float leftDistance;
	public int standing;
	public int coins;
	public float totalTime;
	public int nitroFireCount;

	public RaceRegister (RaceConfig.VehicleInfo vehicle)
	{
		this.vehicle = vehicle;
	}

	public void Reset ()
	{
		for (int i=0; i<3; i++) {
			timeRecords [i] = 0;
		}
		this.finished = false;
		this.reverse = false;
		this.reachCounter = -1;
		this.currentLap = 0;
		this.currentDistance = 0;
		this.leftDistance = 0;
		this.coins = 0;
		this.totalTime = 0;
		this.nitroFireCount = 0;
	}

	public void UpdateCurrentTime()
	{
		if (this.finished) {
			return;
		}

		// The write stops once finished is set, which happens when currentLap reaches circles, so
		// the lap index never moves past the last lap here.
		this.timeRecords [this.currentLap] += Time.deltaTime;
	}

	//由于某些进度问题，系统最大只记录三圈（一般来说就是某些玩家撞车导致没有连续接受车的位置，但是车已经达到终点）
	public void ForceFinished (float lapDistance)
	{
		if (this.finished) {
			return;
		}
		this.finished = true;
		// Scales the partial lap time up to a full lap, e.g. 20 s over 500 of 1000 units gives 40
		// s. A car with no distance yet in this lap keeps its last lap's time (on the first lap,
		// the time so far).
		float standardLapTime = currentDistance > 0 ? timeRecords [currentLap] * lapDistance / currentDistance : timeRecords [currentLap > 0 ? currentLap - 1 : 0];
		// Fills the current lap and every later lap with the same time, so totalTime covers all
		// circles laps.
		for (int i=currentLap; i<RaceManager.levelConfig.circles; i++) {
			timeRecords [i] = standardLapTime;
		}
		UpdateTotalTime ();
	}

	public void UpdateTotalTime ()
	{
		this.totalTime = 0;
		// Sums only the first circles slots, so any slots past that count never enter totalTime.
		for (int i=0; i<RaceManager.levelConfig.circles; i++) {
			this.totalTime += timeRecords [i];
		}
	}

	public enum LapStatus
	{
		Racing,
		NewLap,
		Finished
	}

	public LapStatus CheckFinished (int direction)
	{
		// Forward crossings pass +1 and backward crossings pass a negative step, so driving back
		// over the line undoes a pass. For example, starting at -1, the crossings go -1 → 0
		// (Racing), then 0 → 1, which counts a lap.
		this.reachCounter += direction;
		if (this.reachCounter >= 1) {
			if (++currentLap >= RaceManager.levelConfig.circles) {//ok,，完成比赛
				this.finished = true;
				UpdateTotalTime ();
				return LapStatus.Finished;
			} else {
				// Reset to 0 rather than -1, because after the first lap every forward crossing
				// completes a lap.
				this.reachCounter = 0;
				return LapStatus.NewLap;
			}
		} else {
			return LapStatus.Racing;
		}
	}

	/*
	1:在前面是false  
	*/
	public bool Behind (RaceRegister register)
	{
		// Returns true when this register ranks behind the other one. A finished car beats an
		// unfinished one, finished cars compare by totalTime and unfinished cars by leftDistance.
		// Equal values return false.
		if (this.finished) {
			if (register.finished) {//已有成绩比较成绩
				return this.totalTime > register.totalTime;
			} else {
				return false;
			}
		} else {
			if (register.finished) {
				return true;
			}
			
			return this.leftDistance > register.leftDistance;
		}
	}
	
	public void Show ()
	{
		Debug.Log ("register:" + vehicle.name + "," + currentLap + " - " + reachCounter + " - " + currentDistance + " == " + leftDistance);
	}
}
