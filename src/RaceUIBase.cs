using UnityEngine;

/// <summary>
/// The race HUD's base: the hero's inputs, the pause, setting and result windows, and the first-race
/// help. A subclass draws it (RaceUI_NGUI); while racing, Update lets it read the controls and then
/// steers the hero from the screen keys or the tilt sensor.
/// </summary>
public class RaceUIBase : MonoBehaviour, EventListen2Setting.SettingChangedListener
{
	public const float DESINGED_SCREEN_WIDTH = RaceConfig.DESIGN_SCREEN_WIDTH;

	public const float DESINGED_SCREEN_HEIGHT = RaceConfig.DESIGN_SCREEN_HEIGHT;

	public enum InputMode
	{
		Sensor,
		Screen
	}

	public enum HelpStep
	{
		None,
		HelpAccel,
		HelpTurn,
		HelpBrake,
		HelpNitro,
		HelpSwitchInput
	}

	public GameObject dialogPausePrefab;

	public GameObject dialogSettingPrefab;

	public GameObject dialogResultPrefab;

	protected RaceManager raceManager;

	protected WMCar watchCar;

	protected InputMode inputMode = InputMode.Screen;

	// set by the controls each frame: steer -1 (left) .. 1 (right), the brakes
	protected float carSteer;

	protected bool softBrake;

	protected bool handBrake;

	/// <summary>
	/// How long the hero has needed a reset.
	/// </summary>
	protected float showReset;

	protected bool showHelp;

	protected HelpStep helpSetp = HelpStep.None;

	private GameObject windowPause;

	private GameObject windowSetting;

	public WMCar RacerCar
	{
		get
		{
			return this.watchCar;
		}
	}

	public HelpStep TutorialStep
	{
		get
		{
			return this.helpSetp;
		}
		set
		{
			this.helpSetp = value;
		}
	}

	public bool ShowTutorial
	{
		get
		{
			return this.showHelp;
		}
		set
		{
			this.showHelp = value;
		}
	}

	public virtual void Setup(RaceManager mgr)
	{
		this.raceManager = mgr;
		this.watchCar = mgr.racer;
		this.Reset();
	}

	public virtual void Reset()
	{
		this.carSteer = 0;
		this.softBrake = false;
		this.handBrake = false;
		this.showReset = 0;
	}

	/// <summary>
	/// lap is the lap just begun, counted from 0.
	/// </summary>
	public virtual void NewLap(int lap)
	{
	}

	/// <summary>
	/// 3, 2, 1, then 0 for "go".
	/// </summary>
	public virtual void ShowCountDown(int num)
	{
	}

	/// <summary>
	/// showGo: the race starts now (from the countdown), not again after the pause.
	/// </summary>
	public virtual void ShowRacingWindow(bool showGo)
	{
		this.showReset = 0;
	}

	public virtual void HideRacingWindow()
	{
	}

	protected virtual void Update()
	{
		if (this.raceManager == null || this.raceManager.Status != RaceStatus.Racing || this.watchCar == null)
		{
			return;
		}
		// the back key pauses
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			this.PauseRace();
			return;
		}
		this.carSteer = 0;
		this.softBrake = false;
		this.handBrake = false;
		this.UpdateControls();
		this.watchCar.steerInput = (this.inputMode == InputMode.Screen) ? this.carSteer : Input.acceleration.x;
		this.watchCar.brakeInput = this.softBrake;
		this.watchCar.handBrakeInput = this.handBrake;
	}

	/// <summary>
	/// Reads the touches into carSteer, softBrake and handBrake and refreshes the HUD.
	/// </summary>
	protected virtual void UpdateControls()
	{
	}

	public void SwitchInputMode(InputMode mode, bool force)
	{
		if (!force && this.inputMode == mode)
		{
			return;
		}
		this.inputMode = mode;
		if (mode == InputMode.Screen)
		{
			this.ShowInputScreen();
		}
		else
		{
			this.ShowInputSensor();
		}
		if (this.showHelp)
		{
			this.ResetShowHelp();
		}
	}

	public void SwitchInputScreen()
	{
		GameSettings.ControlWay = 1;
		this.SwitchInputMode(InputMode.Screen, false);
	}

	public void SwitchInputSensor()
	{
		GameSettings.ControlWay = 0;
		this.SwitchInputMode(InputMode.Sensor, false);
	}

	protected virtual void ShowInputScreen()
	{
	}

	protected virtual void ShowInputSensor()
	{
	}

	public void NitroFire()
	{
		this.watchCar.FireNitro();
		if (this.showHelp && this.helpSetp == HelpStep.HelpNitro)
		{
			this.Move2NextHelpStep();
		}
	}

	public void SoftBrake()
	{
		this.softBrake = true;
		if (this.showHelp && this.helpSetp == HelpStep.HelpBrake)
		{
			this.Move2NextHelpStep();
		}
	}

	public void ResetCar()
	{
		this.watchCar.ResetToRoute();
		this.showReset = 0;
	}

	public void SwitchCameraView()
	{
		this.raceManager.carCamera.SwitchView();
	}

	public void PauseRace()
	{
		if (this.raceManager.Status == RaceStatus.Racing)
		{
			this.raceManager.SwitchStatus(RaceStatus.Paused);
		}
	}

	public void ShowPauseWindow()
	{
		if (this.windowPause == null)
		{
			this.windowPause = (GameObject)Instantiate(this.dialogPausePrefab);
		}
	}

	public void ContinueRace()
	{
		this.CloseWindows();
		this.raceManager.SwitchStatus(RaceStatus.Racing);
	}

	/// <summary>
	/// The same level again: the road scene is loaded anew.
	/// </summary>
	public void RestartRace()
	{
		this.CloseWindows();
		this.raceManager.ResumeTheTime();
		RaceManager.StartLevelInternal(RaceManager.levelConfig, RaceManager.heroVehicle, RaceManager.heroPosition);
	}

	/// <summary>
	/// The settings panel over the pause window; each change applies at once through
	/// OnSettingChanged.
	/// </summary>
	public void ShowSettingWindow()
	{
		if (this.windowPause != null)
		{
			this.windowPause.SetActive(false);
		}
		if (this.windowSetting == null)
		{
			this.windowSetting = (GameObject)Instantiate(this.dialogSettingPrefab);
			EventListen2Setting setting = this.windowSetting.GetComponent<EventListen2Setting>();
			setting.isNotRace = false;
			setting.settingChangeListener = this;
		}
	}

	public void OnSettingChanged(string key, int val)
	{
		switch (key)
		{
		case GameSettings.KEY_CONTROL_WAY:
			this.SwitchInputMode((val == 1) ? InputMode.Screen : InputMode.Sensor, false);
			break;
		case GameSettings.KEY_MUSIC_SWITCH:
			// On, the music comes back when the race goes on (RaceStatusPaused.Leave).
			if (val != 1)
			{
				this.raceManager.sound.StopBackgroundMusic();
			}
			break;
		case GameSettings.KEY_SOUND_SWITCH:
			if (val != 1)
			{
				this.raceManager.sound.StopAll();
			}
			break;
		case GameSettings.KEY_VIEW_WAY:
			this.raceManager.SetCameraView(val == 0);
			break;
		}
	}

	/// <summary>
	/// Back from the settings to the pause window.
	/// </summary>
	public void OnSettingBack()
	{
		if (this.windowSetting != null)
		{
			Destroy(this.windowSetting);
			this.windowSetting = null;
		}
		if (this.windowPause != null)
		{
			this.windowPause.SetActive(true);
		}
	}

	/// <summary>
	/// The result dialog with the registers in finishing order.
	/// </summary>
	public void ShowFinishedWindow()
	{
		this.CloseWindows();
		GameObject result = (GameObject)Instantiate(this.dialogResultPrefab);
		result.GetComponent<EventListen2DialogResult>().ShowResult(this.raceManager.GetRegistersByStanding());
	}

	private void CloseWindows()
	{
		if (this.windowSetting != null)
		{
			Destroy(this.windowSetting);
			this.windowSetting = null;
		}
		if (this.windowPause != null)
		{
			Destroy(this.windowPause);
			this.windowPause = null;
		}
	}

	protected virtual void Move2NextHelpStep()
	{
	}

	protected virtual void ResetShowHelp()
	{
	}

	protected virtual void StopHelp()
	{
		this.showHelp = false;
	}

	/// <summary>
	/// "1  01:05.20" for lap 1; lap below 1 leaves the lap out. Negative times get a minus sign.
	/// </summary>
	public string FormatSeconds(int lap, int hundredths)
	{
		string sign = (hundredths < 0) ? "-" : string.Empty;
		hundredths = System.Math.Abs(hundredths);
		string time = string.Format("{0}{1:00}:{2:00}.{3:00}", sign, hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
		return (lap > 0) ? (lap + "  " + time) : time;
	}
}
