/*
 * Drives the touch racing HUD. RaceUI_ButtonX turns touches into press and release callbacks, and
 * RaceUI_NGUI wires those callbacks to the RaceUIBase actions. On each control update it refreshes
 * speed, nitro, lap time, rank or remaining time, distance and warnings, and it also runs the
 * start countdown. Touches are converted to a designed layout with the origin at the top left, and
 * each button's hit rect is in those units. Screen and sensor input differ in which turn buttons
 * are active and where the brake rects lie.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A touch button that one finger at a time owns. notify runs on every test while that finger is
/// inside rectAction. release runs once when the finger lifts, is cancelled or leaves the rect.
/// </summary>
[System.Serializable]
public class RaceUI_ButtonX 
{
	public delegate void CallBackFunction(RaceUI_ButtonX item);
	
	public Transform target = null;
	public bool track = false;
	
	public bool active = true;
	public Rect rectAction = new Rect(0, 0, 0, 0);
	
	/// <summary>
	/// Seconds the owning finger has been held, summed from Time.deltaTime on each test; steering
	/// and the hand brake read it.
	/// </summary>
	[HideInInspector]
	public float presstime = 0;
	
	private int finger = -1;
	private CallBackFunction notify = null;
	private CallBackFunction release = null;
    private Vector3 position;
    private Vector3 showPos;
	
	public void Setup(CallBackFunction p, CallBackFunction r)
	{
		notify = p;
		release = r;
		
		// Tracking buttons remember where they rest so they can return there on release, so target
		// must be set when track is on.
		if(track){
			showPos = target.localPosition;
		}
	}
	
	public void TestTouch(int fingerId, TouchPhase phase, Vector2 position)
	{
		// Touches from any other finger are ignored while one finger owns the button.
		if(!active || ((finger != -1) && (finger != fingerId)))
			return;
		
		if(phase != TouchPhase.Ended && phase != TouchPhase.Canceled && rectAction.Contains(position)){
			finger = fingerId;
			presstime += Time.deltaTime;
			
			if(track){
				// Moves the graphic under the finger by shifting to a centre at 480, 270 with y
				// pointing up.
				position.x -= 480.0F;
				position.y = 270 - position.y;
				target.localPosition = position;
			}
			
			if(notify != null){
				notify(this);
			}
		}else if(finger == fingerId){
			finger = -1;
			presstime = 0;
			
			if(release != null){
				release(this);
			}
			
			if(track){
				target.localPosition = showPos;
			}
		}
	}

	public void SetActive(bool active)
	{
		// Changing state drops any press without calling release.
		if (this.active == active)
		{
			return ;
		}
		this.active = active;
		finger = -1;
		presstime = 0;
		if (target != null)
		{
			target.gameObject.SetActive(active);
		}
	}
	
	/// <summary>
	/// Sets the resting place and the hit rect together; the sensor layout uses this to push brake
	/// graphics far off screen while keeping a touch area.
	/// </summary>
	public void Show(Vector3 pos, Rect rect)
	{
		showPos = pos;
		rectAction = rect;
		target.localPosition = showPos;
	}
	
	public void Reset()
	{
		finger = -1;
		presstime = 0;
	}
}

public class RaceUI_NGUI : RaceUIBase
{
	public MiniMap		map = null;
	
	public UISprite		spriteSwitchInput = null;
	public UISlider 	sliderNitro = null, sliderSpeed = null;
	public GameObject 	objNitroFull = null, objNitroFire = null;
	public GameObject	objWrongWay = null;
	public UISprite 	spriteSpeedNum1 = null, spriteSpeedNum2 = null, spriteSpeedNum3 = null;
	public UILabel[]	labelTimes = null;
	public UILabel		labelLap = null, labelLapTotal = null;
	public UILabel		labelPosition = null, labelPositionTotal = null, labelDistance = null;
	public UISprite		spriteRaceMode = null;
    public UILabel labelRaceMode = null, labelRaceModeSep = null;
	public UISprite		spriteCountDown = null;
	
	// Buttons
	public RaceUI_ButtonX	btnSwitchInput		= null;
	public RaceUI_ButtonX	btnCamera 			= null;
	public RaceUI_ButtonX	btnPause 			= null;
	public RaceUI_ButtonX	btnNitro 		 	= null;
	public RaceUI_ButtonX	btnTurnLeft 		= null;
	public RaceUI_ButtonX	btnTurnRight 		= null;	
	public RaceUI_ButtonX	btnBrakeLeft 		= null;	
	public RaceUI_ButtonX	btnBrakeRight 		= null;	
	public RaceUI_ButtonX	btnResetCar			= null;
	
	public Tutorial	tutorial = null;
	private RaceUI_ButtonX[] buttons;
	
	private Vector2		screenScale = new Vector2();
	private Vector2		position = new Vector2();
	private string[]	formatedRecords = new string[3];
	private float		showWrongWay = 0;
	
	// racing status
	private int standing = 0;
	private int num1 = 0, num2 = 0, num3 = 0;
	private float distanceUpdateTime = 1;
	private static string[] countdowns = {"ico_light_go", "ico_light_1", "ico_light_2", "ico_light_3"};
	
	private void Awake() 
	{
		Input.multiTouchEnabled = true;
		// Dividing touch positions by this ratio maps them into the designed layout's units.
		screenScale.Set(Screen.width / DESINGED_SCREEN_WIDTH, Screen.height / DESINGED_SCREEN_HEIGHT);
		
		// Switching input, camera, pause and reset act on release; nitro, turns and brakes act
		// every frame while held.
		btnSwitchInput.Setup(null, SwitchInputImp);
		btnCamera.Setup(null, SwitchCameraViewImp);
		btnPause.Setup(null, PauseRaceImp);
		btnNitro.Setup(NitroFireImp, null);
		btnTurnLeft.Setup(TurnLeftPressedImp, null);
		btnTurnRight.Setup(TurnRightPressedImp, null);
		btnBrakeLeft.Setup(SoftBrakeImp, null);
		btnBrakeRight.Setup(SoftBrakeImp, null);
		btnResetCar.Setup(null, ResetCarImp);
		// Every touch is tested against these buttons in this order.
		buttons = new RaceUI_ButtonX[]{
			btnTurnLeft,
			btnTurnRight,
			btnBrakeLeft,
			btnBrakeRight,
			btnSwitchInput,
			btnCamera,
			btnPause,
			btnNitro,
			btnResetCar
		};
		
		// surpport both screen input and sensor
		SwitchInputMode(GameSettings.ControlWay == 1 ? InputMode.Screen : InputMode.Sensor, true);
		if (!GameSettings.GravitySensorEnable)
		{
			btnSwitchInput.SetActive(false);
		}
		
		// destroy tutorial if it's not first time to play this game
		if (GameSettings.GuideFinished4Gravity && GameSettings.GuideFinished4Key)
		{
			Destroy(tutorial.gameObject);
			tutorial = null;
		}
	}
	
	public override void Setup(RaceManager mgr)
	{
		base.Setup(mgr);
		
		labelLapTotal.text = RaceManager.levelConfig.circles + "  lap";
		// Circuit races show rank out of the player count; other modes show remaining time in the
		// same label, in a smaller font.
		if (RaceManager.levelConfig.mode == RaceConfig.RaceMode.Circuit)
		{
			labelPositionTotal.gameObject.SetActive(true);
            labelRaceModeSep.gameObject.SetActive(true);
            spriteRaceMode.spriteName = "ico_rankMode";
			labelPosition.fontSize = 40;
			labelPositionTotal.text = mgr.PlayerCount + "  ";
            labelRaceMode.text = "RANK RACE";
		}
		else
		{
			labelPositionTotal.gameObject.SetActive(false);
            labelRaceModeSep.gameObject.SetActive(false);
            spriteRaceMode.spriteName = "ico_timeMode";
			labelPosition.fontSize = 30;
            labelRaceMode.text = "TIME RACE";
		}
        watchCar.NitroShowNotify = ShowNitro;
		map.Setup(mgr.Resource, mgr);
	}
	
	void ShowNitro(bool show)
	{
		raceManager.carCamera.OnHeroNitroFired(show);
	}
	
	public override void Reset()
	{
		base.Reset();
		
		labelLap.text = "1 /";
		
		labelTimes[0].color = Color.red;
		labelTimes[0].text = "1  00:00.00";
		
		num1 = num2 = num3 = 0;
		spriteSpeedNum1.spriteName = spriteSpeedNum2.spriteName = spriteSpeedNum3.spriteName = "num_speed_0";
		
		sliderNitro.value = sliderSpeed.value = 0;
		
		// Starts with no position so the first rank update always differs and relabels.
		standing = -1;
		labelPosition.color = Color.white;
		
		// Hides a countdown still on screen and stops HideGo, so HideGo cannot call ShowHelp after
		// the reset.
		if(spriteCountDown.gameObject.activeSelf){
			spriteCountDown.gameObject.SetActive(false);
			StopCoroutine("HideGo");
		}
		
		// Only the first lap's time label stays visible; NewLap shows the others.
		for (int i=1; i<3; i++) 
		{
			labelTimes[i].gameObject.SetActive(false);
		}
		// Starts above 0.1 so the first control update fills the distance label at once.
		distanceUpdateTime = 1;
	}
	
	public override void NewLap(int lap)
	{
		// lap is zero-based and at least 1 here, because the previous lap's label is set back to
		// white.
		labelLap.text = (lap + 1) + " /";
		
		labelTimes[lap - 1].color = Color.white;
		labelTimes[lap].color = Color.red;
		labelTimes[lap].gameObject.SetActive(true);
	}
	
	private void ShowSpeedNum(int speed)
	{
		// Splits the speed into three digits (157 gives 1, 5 and 7) and only swaps a sprite when
		// its digit has changed.
		int remain = (int)watchCar.carSpeedKM;
		int tem = remain / 100;
		if(tem != num1)
		{
			num1 = tem;
			spriteSpeedNum1.spriteName = "num_speed_" + num1;
		}
		
		remain %= 100;
		tem = remain / 10;
		if(tem != num2)
		{
			num2 = tem;
			spriteSpeedNum2.spriteName = "num_speed_" + (remain / 10);
		}
		
		tem = remain % 10;
		if(tem != num3)
		{
			num3 = tem;
			spriteSpeedNum3.spriteName = "num_speed_" + num3;
		}
	}
	
	protected override void UpdateControls()
	{
		// update button by each touch
		foreach(Touch touch in Input.touches)
		{
			// Touch y counts from the bottom, so it is flipped to count from the top before
			// scaling.
			position.x = touch.position.x / screenScale.x;
			position.y = (Screen.height - touch.position.y) / screenScale.y;
			
			int finger = touch.fingerId;
			for (int i=0; i<buttons.Length; i++) 
			{
				buttons[i].TestTouch(finger, touch.phase, position);
			}
		}
		
		// update speed, nitro shining
		sliderNitro.value = (watchCar.nitro - 1.0F) / 30.0F;
		sliderSpeed.value = watchCar.carSpeedKM / watchCar.topSpeed;
		// The nitro slider value is (nitro - 1) / 30, so the full indicator needs nitro above 28.
		if (sliderNitro.value > 0.9F) {
			if (!objNitroFull.activeSelf)
			{
				objNitroFull.SetActive(true);
			}
		}
		else 
		{
			if (objNitroFull.activeSelf)
			{
				objNitroFull.SetActive(false);
			}
		}
		
		ShowSpeedNum((int)watchCar.carSpeedKM);
		
		// update lap time
		RaceRegister register = watchCar.register;
		int lap = register.currentLap;
		
		// timeRecords holds seconds, but FormatSeconds gets hundredths, so 12.34 s becomes 1234.
		formatedRecords[lap] = base.FormatSeconds(lap + 1, (int)(register.timeRecords[lap] * 100.0F));
		labelTimes[lap].text = formatedRecords[lap];
		
		// update ranking status
		if (RaceManager.levelConfig.mode == RaceConfig.RaceMode.Circuit)
		{
			if (standing != register.standing)
			{
				standing = register.standing;
				labelPosition.text = (standing + 1).ToString();
				// standing is zero-based, and in circuit mode timeLimitation acts as a rank
				// cutoff: with 3, fourth place (standing 3) turns red.
				labelPosition.color = (standing < RaceManager.levelConfig.timeLimitation) ? Color.white : Color.red;
			}
		}
		else
		{
			register.UpdateTotalTime();
			// Remaining time in hundredths; it goes negative, and the label turns red, once
			// totalTime passes the limit.
			int limit = (int)((RaceManager.levelConfig.timeLimitation - register.totalTime) * 100F);
			labelPosition.text = base.FormatSeconds(-1, limit);
			labelPosition.color = (limit < 0) ? Color.red : Color.white;
		}
		
		// update distance with next way
		distanceUpdateTime += Time.deltaTime;
		if (distanceUpdateTime > 0.1F)
		{
			distanceUpdateTime = 0;
			labelDistance.text = ((int)watchCar.register.leftDistance).ToString();
		}
	
		// test if the car is stucked
		if (watchCar.NeedReset()) 
		{
			// The reset button appears once NeedReset has been true for more than 2 seconds in a
			// row; the timer restarts as soon as it is false.
			showReset += Time.deltaTime;
		}
		else {
			showReset = 0;
		}
		btnResetCar.SetActive(showReset > 2.0F);
	
		// show wrong way UI
		if (watchCar.register.reverse) 
		{
			showWrongWay += Time.deltaTime;
		}
		else {
			showWrongWay = 0;
		}
		// Driving the wrong way uses the same 2-second rule.
		if (showWrongWay > 2.0F) 
		{
			if (!objWrongWay.activeSelf)
			{
				objWrongWay.SetActive(true);
			}
		}
		else {
			if (objWrongWay.activeSelf)
			{
				objWrongWay.SetActive(false);
			}
		}
	}
	
	protected override void ShowInputScreen()
	{
		spriteSwitchInput.spriteName = "btn_gravity";
		btnSwitchInput.SetActive(GameSettings.GravitySensorEnable && !showHelp);
		btnTurnLeft.SetActive(true);
		btnTurnRight.SetActive(true);
		// The brake rects cover the lower corners: x 180 to 340 and 620 to 780, y 270 to 540.
		btnBrakeLeft.Show(new Vector3(-240, -170), new Rect(180, 270, 160, 270));
		btnBrakeRight.Show(new Vector3(240, -170), new Rect(620, 270, 160, 270));
	}
	
	protected override void ShowInputSensor()
	{
		spriteSwitchInput.spriteName = "btn_key";
		btnSwitchInput.SetActive(GameSettings.GravitySensorEnable && !showHelp);
		btnTurnLeft.SetActive(false);
		btnTurnRight.SetActive(false);
		// In sensor mode the brake graphics are moved off screen and the rects widen to the lower
		// left and right, x 0 to 320 and 620 to 940.
		btnBrakeLeft.Show(new Vector3(10000, 10000), new Rect(0, 270, 320, 270));
		btnBrakeRight.Show(new Vector3(10000, 10000), new Rect(620, 270, 320, 270));
	}
	
	public override void ShowCountDown(int num)
	{
		base.ShowCountDown(num);
		
		// num counts down from 3 to 0 and indexes countdowns; 3 also brings up the HUD and the
		// countdown sprite, and 0 shows go.
		if (num == 3)
		{
			gameObject.SetActive(true);
			spriteCountDown.gameObject.SetActive(true);
		}
		
		spriteCountDown.spriteName = countdowns[num];
		
		if (num == 0)
		{
			// Started by name so Reset can stop it by name.
			StartCoroutine("HideGo");
		}
	}
	
	IEnumerator HideGo()
	{
		yield return new WaitForSeconds(2.0F);
		
		spriteCountDown.gameObject.SetActive(false);
		ShowHelp();
	}
	
	public override void ShowRacingWindow(bool showGo)
	{
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		
		// Without the go light, the countdown sprite is hidden at once rather than by HideGo.
		if (!showGo)
		{
			spriteCountDown.gameObject.SetActive(false);
			ShowHelp();
		}
		
		base.ShowRacingWindow(showGo);
	}
	
	public override void HideRacingWindow()
	{
		gameObject.SetActive(false);
	}
	
	
    public void PauseRaceImp(RaceUI_ButtonX btn)
    {
        // Shows an interstitial when one is ready, otherwise the gift variant, then pauses the
        // race.
        if (Mad.Instance.HasInterstitial())
        {
            Mad.Instance.ShowInterstitial(null);
        }
        else
        {
            Mad.Instance.ShowInterstitialGift(null);
        }
        PauseRace();
        
    }
    
    public void ResetCarImp(RaceUI_ButtonX btn)
    {
		ResetCar();
    }
    
    public void SwitchCameraViewImp(RaceUI_ButtonX btn)
    {
		SwitchCameraView();
    }
    
    public void SwitchInputImp(RaceUI_ButtonX btn)
    {
        if (inputMode == InputMode.Sensor)
        {
			SwitchInputScreen();
			
        }else
        {
            SwitchInputSensor();
        }
    }
    
	public void NitroFireImp(RaceUI_ButtonX btn)
	{
        NitroFire();
	}
    private void TurnLeftPressedImp(RaceUI_ButtonX btn)
	{
		// Steering grows with the square of the hold time: held 0.2 s, 3 × 0.2 = 0.6, which
		// squared gives 0.36, negated for left.
		carSteer = -btn.presstime * 3;
		carSteer *= -carSteer;
		if (showHelp && helpSetp == HelpStep.HelpTurn)
        {
            Move2NextHelpStep();
        }		
	}
	
	private void TurnRightPressedImp(RaceUI_ButtonX btn)
	{
		carSteer = btn.presstime * 3;
		carSteer *= carSteer;
        if (showHelp && helpSetp == HelpStep.HelpTurn)
        {
            Move2NextHelpStep();
        }		
	}
	
	private void SoftBrakeImp(RaceUI_ButtonX btn)
	{
        SoftBrake();		
		// The hand brake joins in once a brake button has been held for more than 0.3 s.
		handBrake = (btn.presstime > 0.3F);
        
	}	
	
	protected override void Move2NextHelpStep()
	{
		// nothing here
	}
	
	protected override void ResetShowHelp()
	{
		StopHelp();
	}
	
	private void ShowHelp()
	{
	}
	
	protected override void StopHelp()
	{
	}

	public void EnableSwitchInputButton(bool enable)
	{
		btnSwitchInput.SetActive(enable);
	}
}
