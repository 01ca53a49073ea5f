/*
 * Runs a sequence of help steps. ResetShowHelp picks the steps for screen or sensor input, Update
 * moves on whenever the current step reports it is done, and StopHelp hides the tutorial. Leaving
 * a step disables it before the next one is enabled. Reaching the nitro step, or the end of the
 * list, records the guide as finished for the current input mode.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public HelpStepBase helpAccel = null;
	public HelpStepNitro helpNitro = null;
	public HelpStepSwitchInput helpInput = null;
	public HelpStepBase helpKeyTurn = null;
	public HelpStepBase helpKeyBrake = null;
	public HelpStepSensorTurn helpSensorTurn = null;
	public HelpStepBase helpSensorBrake = null;
	
	private RaceUI_NGUI raceUI;
	private bool screenInput = false;
	private HelpStepBase helpCurrent = null;
	/// <summary>
	/// Five slots, the longest sequence ResetShowHelp builds.
	/// </summary>
	private HelpStepBase[] helpSteps = new HelpStepBase[5];
	private int stepCount = 0;
	private int stepCurrent = 0;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if (helpCurrent != null && helpCurrent.Update())
		{
			Move2NextHelpStep();
		}
	}
	
	public void Move2NextHelpStep()
	{
		if (++stepCurrent < stepCount)
		{
			SwitchHelpStep(stepCurrent);
			
			// Finished is recorded when the nitro step starts, not when it ends.
			if (helpCurrent.step == RaceUIBase.HelpStep.HelpNitro)
			{
				TurorialFinished();
			}
		}
		else {
			StopHelp();
			TurorialFinished();
			
		}
	}
	
	private void SwitchHelpStep(int i)
	{
		if (helpCurrent != null)
		{
			helpCurrent.OnDisable();
			
			if ((helpCurrent.step == RaceUIBase.HelpStep.HelpTurn && screenInput) || 
				(helpCurrent.step == RaceUIBase.HelpStep.HelpBrake && !screenInput))
				{
					Constant.CheckFirstClickGuide();
				}
			
		}	
				
		helpCurrent = helpSteps[i];
		helpCurrent.OnEnable(raceUI);
		raceUI.TutorialStep = helpCurrent.step;
	}
	
	private void TurorialFinished()
	{
		if (screenInput)
		{
			GameSettings.GuideFinished4Key = true;
		}
		else {
			GameSettings.GuideFinished4Gravity = true;
		}
		
		Constant.CheckFirstEndGuide();
	}
	
	public void ResetShowHelp(RaceUI_NGUI raceUI, bool screenInput, bool firstTime)
	{
		this.raceUI = raceUI;
		this.screenInput = screenInput;
		
		// NOTE: when sensor input, the sequence is:
		//		1. acceleration
		//		2. sensor turn left and right
		//		3, sensor brake
		//		4. nitro
		//		5. switch input(optional)
		if (firstTime)
		{
			helpSteps[0] = helpAccel;
			helpSteps[1] = screenInput ? helpKeyTurn : helpSensorTurn;
			helpSteps[2] = screenInput ? helpKeyBrake : helpSensorBrake;
			helpSteps[3] = helpNitro;
			if (GameSettings.GravitySensorEnable)
			{
				helpSteps[4] = helpInput;
				stepCount = 5;
			}
			else {
				stepCount = 4;
			}
		}
		else {
			// Later runs only repeat turning and braking for the current input mode.
			helpSteps[0] = screenInput ? helpKeyTurn : helpSensorTurn;
			helpSteps[1] = screenInput ? helpKeyBrake : helpSensorBrake;
			stepCount = 2;
		}
		// Cleared without OnDisable so SwitchHelpStep does not treat an earlier step as the one
		// being left.
		helpCurrent = null;
		
		stepCurrent = 0;
		SwitchHelpStep(stepCurrent);
	}
	
	public void StopHelp()
	{
		// Does nothing when no step is running, so a second call changes nothing.
		if (helpCurrent != null)
		{
			helpCurrent.OnDisable();
			helpCurrent = null;
			
			gameObject.SetActive(false);
			raceUI.ShowTutorial = false;
		}
	}
}
