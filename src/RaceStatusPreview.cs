/*
 * Plays a camera flyover before the race. It has three steps of PREVIEW_TIMESTEP real seconds
 * each: gliding forward from the start point, sweeping across the grid, then circling the player's
 * car. The camera follows a helper transform that Update moves on real time, because the game
 * clock is slowed and then frozen here. After the last step it moves to the next status.
 */
using UnityEngine;

public class RaceStatusPreview : RaceStatusItem {
	private const float PREVIEW_TIMESTEP = 2;

	enum PreviewStep
	{
		ViewRoad,
		ViewCars,
		ViewHero,
	}

	private PreviewStep previewStep;
	private Transform previewObject;

	private float roadWidth;

	private float previewTime;
	private Transform startPoint;

	private float previewLastTime;

	private float enterTime = -1.0f;

	public RaceStatusPreview (RaceManager mgr, RaceStatus next) : base(mgr, next)
	{
		// Always true in the constructor, so each new preview status makes its own helper object.
		if (null == previewObject) {
			GameObject go = new GameObject ("_PreviewObject");
			this.previewObject = go.transform;
		}
		this.startPoint = mgr.StartPoint;
		this.roadWidth = mgr.RoadWidth - 8;
	}

	public override void Enter (RaceStatus f)
	{
		this.mgr.StopTheTime ();
		// The scene runs at a tenth of its speed until Update freezes it 0.5 real seconds after
		// entering.
		Time.timeScale = 0.1f;
		this.enterTime = Time.realtimeSinceStartup;
		this.mgr.carCamera.SetTarget (null, this.previewObject);
		this.mgr.sound.PlayBackgroundMusic ();
		this.mgr.ScreenNeverSleep ();
		this.mgr.UpdateLapPlane ();//进入比赛的第一时间需要更新里程牌对象
		this.SwitchPreviewStep (PreviewStep.ViewRoad, this.startPoint.position, this.startPoint.rotation, 0);
	}

	private void SwitchPreviewStep (PreviewStep step, Vector3 p, Quaternion q, float r)
	{
		this.previewStep = step;
		this.previewTime = 0;
		// The frame time is measured from this point, so the first delta of a new step is about
		// zero.
		this.previewLastTime = Time.realtimeSinceStartup;
		this.previewObject.position = p;
		this.previewObject.rotation = q;
		if (r != 0) {
			this.previewObject.Rotate (0, r, 0);
		}
		this.mgr.carCamera.Reset ();
	}

	public override void Update ()
	{
		float now = Time.realtimeSinceStartup;
		float delta = now - this.previewLastTime;
		this.previewTime += delta;
		switch (this.previewStep) {
		case PreviewStep.ViewRoad:
			
			if (this.enterTime > 0.0f && (Time.realtimeSinceStartup - this.enterTime) > 0.5f) {
				this.enterTime = -1.0f;
				Time.timeScale = 0.0f;
			}
			
			// Moves 6 units per real second along the helper's own forward axis, about 12 units
			// over the step.
			this.previewObject.Translate (0, 0, 6 * delta);
			if (this.previewTime > PREVIEW_TIMESTEP) {
				this.SwitchPreviewStep (PreviewStep.ViewCars, 
					this.startPoint.position - this.startPoint.forward * 20 + this.startPoint.right * this.roadWidth / 2,
					this.startPoint.rotation,
					180);
			}
			break;
		case PreviewStep.ViewCars:
			// Slides from the right road edge to the left edge, 20 units behind the start, over 2
			// s. At previewTime 1 s the helper is on the road's centre line. The 180° turn from
			// the step switch keeps it facing back toward the cars.
			this.previewObject.position = this.startPoint.position - 
				this.startPoint.forward * 20 + 
				this.startPoint.right * this.roadWidth / 2 - 
				this.startPoint.right * this.roadWidth * (this.previewTime / PREVIEW_TIMESTEP);
			if (this.previewTime > PREVIEW_TIMESTEP) {
				this.SwitchPreviewStep (PreviewStep.ViewHero,
					this.mgr.racer.carTransform.position,
					this.mgr.racer.carTransform.rotation,
					180);
			}
			break;
		case PreviewStep.ViewHero:
			// Turns 60° per real second, about 120° around the car over the step.
			this.previewObject.Rotate (0, 60 * delta, 0);
			if (this.previewTime > PREVIEW_TIMESTEP) {
				this.MoveStatusNext ();
			}
			break;
		}
		this.previewLastTime = now;
		
		// Standings are kept up to date every frame even while the preview runs.
		this.mgr.UpdateStandings (true);

	}
}
