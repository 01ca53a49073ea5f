/*
 * Defines tutorial steps that blink their tips and controls and decide when they are done.
 * Tutorial calls OnEnable when a step starts and Update every frame until it returns true. It then
 * calls OnDisable, which hides the tips but leaves the controls fully opaque. Subclasses add a
 * nitro step that fills the car's nitro and a sensor step that finishes once the device is tilted.
 */
using UnityEngine;

[System.Serializable]
public class HelpStepBase
{
	public RaceUIBase.HelpStep step;
	public UIWidget[] controls = null;
	public UIWidget[] tips = null;
	public float duration;
	
	protected float blingTime = 0;
	protected bool widgetVisible = false;
	protected float liveTime = 0;
	
	protected RaceUI_NGUI gui;
	
	public virtual bool Update()
	{
		// With a duration of zero or less the step never times out here and keeps blinking until
		// something else moves on.
		if (duration > 0)
		{
			liveTime -= Time.deltaTime;
			if (liveTime < 0)
			{
				return true;
			}
		}
		
		blingTime += Time.deltaTime;
		// Tips and controls swap between full and zero alpha every half second.
		if (blingTime > 0.5F)
		{
			ShowWidget(!widgetVisible);
			blingTime = 0;
		}
		
		return false;
	}
	
	public virtual void OnEnable(RaceUI_NGUI raceGui)
	{
		gui = raceGui;
		
		for (int i=0; i<tips.Length; i++) 
		{
			tips[i].gameObject.SetActive(true);
		}
		blingTime = 0;
		liveTime = duration;
		ShowWidget(true);
	}
	
	public virtual void OnDisable()
	{
		for (int i=0; i<tips.Length; i++) 
		{
			tips[i].gameObject.SetActive(false);
		}
		
		for (int i=0; i<controls.Length; i++) 
		{
			Color color = controls[i].color; 
			color.a = 1;
			controls[i].color = color;
		}
	}
	
	public void ShowWidget(bool show)
	{
		widgetVisible = show;
		
		Color color;
		for (int i=0; i<tips.Length; i++) 
		{
			color = tips[i].color;
			color.a = show ? 1 : 0;
			tips[i].color = color;
		}
		
		for (int i=0; i<controls.Length; i++) 
		{
			color = controls[i].color;
			color.a = show ? 1 : 0;
			controls[i].color = color;
		}
	}
}

[System.Serializable]
public class HelpStepNitro : HelpStepBase
{
	public UISprite spriteNitroFull = null;
	
	private Bling bling;
	
	public override void OnEnable(RaceUI_NGUI raceGui)
	{
		// Bling stays off for the length of this step and is turned back on in OnDisable, so
		// OnEnable must run first.
		bling = spriteNitroFull.gameObject.GetComponent<Bling>();
		bling.enabled = false;
		base.OnEnable(raceGui);
		
		raceGui.RacerCar.FullNitro();
	}
	
	public override void OnDisable()
	{
		base.OnDisable();
		
		bling.enabled = true;
	}
    
}

[System.Serializable]
public class HelpStepSensorTurn : HelpStepBase
{
	public Transform sensor = null;
	
	private float shakeTime = 0;
	private float direction;
	private int shakeCount = 0;
	private float savedAccelX = 0;
	
	public override bool Update()
	{
		shakeTime += Time.deltaTime;
		if (shakeTime > 1.0F)
		{
			shakeTime = 0;
			direction = -direction;
		}
		// At 60 degrees a second for one second each way, the icon rocks between -25 and 35
		// degrees.
		sensor.Rotate(0, 0, direction * 60 * Time.deltaTime);
	
		if (Mathf.Abs(Input.acceleration.x - savedAccelX) > 0.25F)
		{
			shakeCount++;
			savedAccelX = Input.acceleration.x;
		}
		
		// Three changes of more than 0.25 in sideways acceleration end the step, each measured
		// from the last counted reading.
		if (shakeCount > 2)
		{
			return true;
		}
		
		return base.Update();
	}
	
	public override void OnEnable(RaceUI_NGUI raceGui)
	{
		sensor.gameObject.SetActive(true);
		sensor.localEulerAngles = new Vector3(0, 0, -25);
		shakeTime = 0;
		direction = 1;
		shakeCount = 0;
		
		savedAccelX = Input.acceleration.x;
		
		base.OnEnable(raceGui);
	}
	
	public override void OnDisable()
	{
		base.OnDisable();
		
		sensor.gameObject.SetActive(false);
	}
}

[System.Serializable]
public class HelpStepSwitchInput : HelpStepBase
{
	public override void OnEnable (RaceUI_NGUI raceGui)
	{
		base.OnEnable (raceGui);
		raceGui.EnableSwitchInputButton(true);
	}
}
