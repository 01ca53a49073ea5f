/*
 * Follows a target car from one of two configurable viewpoints, placing the camera behind and
 * above a point fixed in the target's local space. FixedUpdate smooths the target's forward
 * direction into currentVelocity, and LateUpdate uses it to place and aim the camera, while also
 * easing the field of view when the car's nitro state flips. SetTarget must run before either
 * update, since both read target and myTransform. Setup sets the far clip plane and per-layer
 * culling distances.
 */
using System;
using UnityEngine;

public class CarCamera : MonoBehaviour
{
	private const float nitroAniTime = 1f;

	private const float nitroScaleFactor = 1f;

	private const int LAYER_NITRO = 12;

	private const int LAYER_COIN = 13;

	private const int LAYER_CAR = 14;

	private const int LAYER_TREE = 17;

	private const int LAYER_BILLBOARD = 18;

	private const int LAYER_ROCK = 19;

	private const int LAYER_BUILDING = 20;

	public LayerMask ignoreLayers = -1;

	public float fieldOfViewMin = 34f;

	public float fieldOfViewMax = 37f;

	[HideInInspector]
	public Transform myTransform;

	private WMCar targetCar;

	private Transform target;

	public CarCamera.ViewPoint thirdViewPoint;

	public CarCamera.ViewPoint ownerViewPoint;

	private CarCamera.ViewPoint lastViewPoint;

	public CarCamera.ViewPoint currentViewPoint;

	private LayerMask raycastLayers = -1;

	private RaycastHit hit = default(RaycastHit);

	private Vector3 positionDiff;

	private Vector3 newTargetPosition;

	private Vector3 newPosition;

	private Vector3 lastVelocity = Vector3.zero;

	private Vector3 currentVelocity = Vector3.zero;

	private float switchingTime;

	private float switchingFactor = 1f;

	private bool lastNitroState;

	public RadialBlur blur;

	private float viewTime;

	public float shakeTimeInterval = 0.5f;

	public float shakeDistance = 0.1f;

	private float shakeTime;

	/// <summary>
	/// Indexed by layer number; entries left at zero fall back to the camera's far clip distance.
	/// </summary>
	private static float[] distances = new float[32];

	public bool IsThirdView
	{
		get
		{
			return this.currentViewPoint == this.thirdViewPoint;
		}
	}

	public void Setup(RaceResource res)
	{
		Camera component = base.GetComponent<Camera>();
		component.far = res.cameraFarClipping;
		// Indices match the LAYER_ constants above.
		CarCamera.distances[12] = 150f;
		CarCamera.distances[13] = 150f;
		CarCamera.distances[14] = 150f;
		CarCamera.distances[17] = 80f;
		CarCamera.distances[18] = 30f;
		CarCamera.distances[19] = 50f;
		CarCamera.distances[20] = 200f;
		component.layerCullDistances = CarCamera.distances;
	}

	public void SetView(bool third)
	{
		this.SetCurrentViewPoint((!third) ? this.ownerViewPoint : this.thirdViewPoint);
	}

	public void SwitchView()
	{
		this.SetView(!this.IsThirdView);
	}

	/// <summary>
	/// Ignored while a previous switch is still blending, so a view change requested mid-transition
	/// is dropped, not queued.
	/// </summary>
	private void SetCurrentViewPoint(CarCamera.ViewPoint vp)
	{
		if (this.currentViewPoint != vp && this.switchingTime <= 0f)
		{
			this.lastViewPoint = this.currentViewPoint;
			this.currentViewPoint = vp;
			this.positionDiff = this.currentViewPoint.position - this.lastViewPoint.position;
			// LateUpdate drains this by deltaTime times switchingFactor, so with factor 1 the
			// blend lasts one second.
			this.switchingTime = 1f;
		}
	}

	public void SetTarget(WMCar watchCar, Transform target)
	{
		this.targetCar = watchCar;
		this.target = target;
		this.myTransform = base.transform;
		this.raycastLayers = this.ignoreLayers;
		this.currentViewPoint = this.thirdViewPoint;
		this.Reset();
	}

	/// <summary>
	/// Snaps straight to the current viewpoint with no blending or lag, then restores the minimum
	/// field of view and turns blur off.
	/// </summary>
	public void Reset()
	{
		this.lastVelocity = (this.currentVelocity = this.target.forward);
		this.switchingTime = 0f;
		this.lastViewPoint = null;
		this.LateUpdate();
		// Set after the direct LateUpdate call, so any field-of-view change that call made is
		// overridden.
		base.camera.fieldOfView = this.fieldOfViewMin;
		this.lastNitroState = false;
		this.viewTime = 0f;
		this.blur.enabled = false;
		this.blur.Reset();
	}

	/// <summary>
	/// Blur starts at sample distance 0.6 and goes to 0.7 if nitro fires again while it is already
	/// on.
	/// </summary>
	public virtual void OnHeroNitroFired(bool fired)
	{
		if (this.blur.enabled)
		{
			if (fired)
			{
				this.blur.SampleDist = 0.7f;
				this.blur.SampleStrength = 2f;
			}
		}
		else if (fired)
		{
			this.blur.SampleDist = 0.6f;
			this.blur.SampleStrength = 2f;
		}
		this.blur.enabled = fired;
		if (!fired)
		{
			this.blur.Reset();
		}
	}

	public void FixedUpdate()
	{
		Vector3 forward = this.target.forward;
		// With damping 2 and a 0.02 s fixed step, the heading moves 4% of the way toward the car's
		// forward each step, so the camera trails the car through turns.
		this.currentVelocity = Vector3.Lerp(this.lastVelocity, forward, this.currentViewPoint.velocityDamping * Time.deltaTime);
		this.lastVelocity = this.currentVelocity;
	}

	private void LateUpdate()
	{
		if (this.switchingTime > 0f)
		{
			this.switchingTime -= Time.deltaTime * this.switchingFactor;
		}
		float d;
		float d2;
		if (this.targetCar != null)
		{
			if (this.lastNitroState != this.targetCar.carNitro)
			{
				// Nitro starting arms a 1 s widening; nitro ending arms a 2 s narrowing.
				this.viewTime = (float)((!this.targetCar.carNitro) ? 2 : 1);
				this.lastNitroState = this.targetCar.carNitro;
			}
			if (this.viewTime > 0f)
			{
				if (this.lastNitroState)
				{
					// Elapsed time 1 - viewTime over a 1 s duration, starting at fieldOfViewMin
					// with a change of max minus min (3 degrees with the defaults).
					float num = Easing.OutCubic(1f - this.viewTime, this.fieldOfViewMin, this.fieldOfViewMax - this.fieldOfViewMin, 1f);
					// Applied only if wider, so the field of view never shrinks during the ramp.
					if (num > base.camera.fieldOfView)
					{
						base.camera.fieldOfView = num;
					}
				}
				else
				{
					// Mirrors the nitro ramp over 2 s, accepted only when it narrows the view.
					float num2 = Easing.OutCubic(2f - this.viewTime, this.fieldOfViewMax, this.fieldOfViewMin - this.fieldOfViewMax, 2f);
					if (num2 < base.camera.fieldOfView)
					{
						base.camera.fieldOfView = num2;
					}
				}
				this.viewTime -= Time.deltaTime;
			}
		}
		else
		{
			// Without a WMCar there is no smoothing or zoom; the camera trails the target's exact
			// forward.
			this.currentVelocity = this.target.forward;
		}
		if (this.switchingTime > 0f && this.lastViewPoint != null)
		{
			// switchingTime runs from 1 down to 0, so these start at the old viewpoint's values
			// and end at the new one; at 0.25 they are 75% of the way there.
			d = Mathf.Lerp(this.currentViewPoint.distance, this.lastViewPoint.distance, this.switchingTime);
			d2 = Mathf.Lerp(this.currentViewPoint.height, this.lastViewPoint.height, this.switchingTime);
			// Equals the old viewpoint's position at time 1 and the new one at 0.
			this.newTargetPosition = this.target.TransformPoint(this.currentViewPoint.position - this.positionDiff * this.switchingTime);
		}
		else
		{
			d = this.currentViewPoint.distance;
			d2 = this.currentViewPoint.height;
			this.newTargetPosition = this.target.TransformPoint(this.currentViewPoint.position);
		}
		// The camera sits distance units back along the smoothed heading and height units up along
		// the car's own up, then looks at the viewpoint point.
		this.newPosition = this.newTargetPosition - this.currentVelocity * d + this.target.up * d2;
		this.myTransform.position = this.newPosition;
		this.myTransform.LookAt(this.newTargetPosition);
	}

	[Serializable]
	public class ViewPoint
	{
		public Vector3 position;

		public float distance;

		public float height;

		public float velocityDamping;
	}
}
