/*
 * Drives the settings screen. Awake attaches handlers to whichever buttons are assigned, Start
 * builds the two tints, and Init paints every control from the values held in GameSettings. Each
 * toggle handler works out the next value, repaints through the matching Set method, stores it in
 * GameSettings and reports it through settingChangeListener. The Set methods that take isInit
 * leave real audio untouched while the screen is first drawn, and isNotRace decides whether the
 * background music object is driven and whether Back destroys the screen.
 */
using UnityEngine;

public class EventListen2Setting : MonoBehaviour
{
	/** Button Select Gravity */
	public GameObject btnSelectGravity;
	/** Button Select Key */
	public GameObject btnSelectKey;
	/** Button switch on/off music */
	public GameObject btnSwitchMusic;
	/** Button switch on/off sound */
	public GameObject btnSwitchSound;
	/** Button switch view */
	public GameObject btnSwitchView;
	/** Button back */
	public GameObject btnBack;
	/** Button Restore */
	public GameObject btnRestore;
	/** Button Quality HD */
	public GameObject btnQuality;
	/** Controls how you steer your car; Gravity sensor */
	public GameObject backGravity;
	public GameObject txtGravity;
	/** Controls how you steer your car; Keyboard control */
	public GameObject backKey;
	public GameObject txtKey;
	/** Background Music switch */
	public GameObject backMusic;
	public GameObject txtMusic;
	/** Sound switch */
	public GameObject backSound;
	public GameObject txtSound;
	public GameObject backQuality;
	public GameObject txtQuality;
	public GameObject txtView;
	/// <summary>
	/// Display names indexed by GameSettings.ViewIndex; its length sets where SwitchView wraps back
	/// to 0.
	/// </summary>
	private string[] viewList = new string[] { "behind", "over" };
	/// <summary>
	/// When true, music toggles start and stop the tagged background object, and Back destroys this
	/// object before notifying the listener.
	/// </summary>
	public bool isNotRace = false;

	private GameObject soundBackground;
	private Color btnStateSelected;
	private Color btnStateUnselected;
	public SettingChangedListener settingChangeListener;

	/// <summary>
	/// OnSettingChanged receives one of the keys "control_way", "music_switch", "sound_switch" or
	/// "view_way" with the new value; OnSettingBack runs when the screen is left.
	/// </summary>
	public interface SettingChangedListener
	{
		void OnSettingChanged (string key, int val);
		void OnSettingBack ();
	}

	void Awake () 
	{
		// Buttons left unassigned are skipped, so a screen can expose any subset of the settings.
		if (btnSelectGravity) {
			UIEventListener.Get (btnSelectGravity).onClick = SetGravity;
		}
		if (btnSelectKey) {
			UIEventListener.Get (btnSelectKey).onClick = SetKey;
		}
		if (btnSwitchMusic) {
			UIEventListener.Get (btnSwitchMusic).onClick = SwitchMusic;
		}
		if (btnSwitchSound) {
			UIEventListener.Get (btnSwitchSound).onClick = SwitchSound;
		}
		if (btnSwitchView) {
			UIEventListener.Get (btnSwitchView).onClick = SwitchView;
		}
		if (btnBack) {
			UIEventListener.Get (btnBack).onClick = Back;
		}
		if (btnQuality) {
			UIEventListener.Get (btnQuality).onClick = SwitchRenderQuality;
		}
		// The restore button is hidden whatever else is assigned.
		btnRestore.SetActive (false);
	}

	// Use this for initialization
	void Start ()
	{
		soundBackground = GameObject.FindGameObjectWithTag ("SoundBackground");
		// Must exist before Init, because every Set method paints with them: white for active, 40%
		// grey for inactive.
		btnStateSelected = new Color (1f, 1f, 1f, 1f);
		btnStateUnselected = new Color (0.4f, 0.4f, 0.4f, 1f);
		Constant.CheckFirstSettingView ();

		Init ();
	}

	void Init ()
	{
		// if gravity sensor is disabled, then set key press control
		if (!GameSettings.GravitySensorEnable) {
			// Forced before SetControlWay so a device without the sensor is shown and reported as
			// key control.
			GameSettings.ControlWay = 1;
		}
		
		int controlWay = GameSettings.ControlWay;
		SetControlWay (controlWay);
		
		int musicSwitch = GameSettings.MusicSwitch;
		// With isInit true only the label and tint change; audio already set up by AudioControl is
		// left alone.
		SetMusicSwitch (musicSwitch, true);
		
		int soundSwitch = GameSettings.SoundSwitch;
		SetSoundSwitch (soundSwitch, true);

		int viewIndex = GameSettings.ViewIndex;
		SetViewSwitch (viewIndex);

		// Gravity sensor is disabled, then disable control button
		if (!GameSettings.GravitySensorEnable) {
			// Runs after SetControlWay so this text replaces the "Unselected" it wrote.
			txtGravity.GetComponent<UILabel> ().text = "nonsupport";
			btnSelectGravity.GetComponent<UIButton> ().enabled = false;
		}

		SetRenderQuality ();
	}

	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) 
		{
			// Escape acts like the back button; passing null is fine because Back never reads its
			// argument.
			Back (null);
		}
	}

	void RestorePurchases (GameObject button)
	{
	}

	void UnlockCar (string carId)
	{
		CarInfo carInfo = RaceConfig.CarDictionary [carId];
		carInfo.Locked = false;
		
		PlayerPrefs.SetInt (Constant.GetKeyCarLocked (carInfo.NameObj), 1);
	}

	void UnlockAllCars ()
	{
		foreach (string s in RaceConfig.CarDictionary.Keys) {
			RaceConfig.CarDictionary [s].Locked = false;
			PlayerPrefs.SetInt (Constant.GetKeyCarLocked (RaceConfig.CarDictionary [s].NameObj), 1);
		}
	}

	public void OnRestorePurchasesSuccess (string product)
	{
	}

	public void OnRestorePurchasesFinished (string error)
	{
	}

	void SetGravity (GameObject button)
	{
		// Both choice handlers ignore clicks when the sensor is unsupported, keeping ControlWay at
		// 1 as Init set it.
		if (GameSettings.GravitySensorEnable) {
			SetControlWay (0);
		}
	}
	
	void SetKey (GameObject button)
	{
		if (GameSettings.GravitySensorEnable) {
			SetControlWay (1);
		}
	}
	
	void SetControlWay (int controlWay)
	{
		// Values other than 0 and 1 change nothing: no repaint, no store, no report.
		switch (controlWay) {
		case 0:
			backGravity.GetComponent<UITexture> ().color = btnStateSelected;
			backKey.GetComponent<UITexture> ().color = btnStateUnselected;
			txtGravity.GetComponent<UILabel> ().text = "Active";
			txtKey.GetComponent<UILabel> ().text = "Unselected";
			GameSettings.ControlWay = controlWay;
			WriteSettingInt ("control_way", controlWay);
			break;
		case 1:
			backGravity.GetComponent<UITexture> ().color = btnStateUnselected;
			backKey.GetComponent<UITexture> ().color = btnStateSelected;
			txtGravity.GetComponent<UILabel> ().text = "Unselected";
			txtKey.GetComponent<UILabel> ().text = "Active";
			GameSettings.ControlWay = controlWay;
			WriteSettingInt ("control_way", controlWay);
			break;
		default:
			break;
		}
	}
	
	void SwitchMusic (GameObject button)
	{
		int musicSwitch = GameSettings.MusicSwitch;
		// Any value other than 1 counts as off, so 0 or an unexpected 2 both become 1.
		musicSwitch = (musicSwitch == 1 ? 0 : 1);
		
		SetMusicSwitch (musicSwitch, false);
		GameSettings.MusicSwitch = musicSwitch;
		WriteSettingInt ("music_switch", musicSwitch);
	}
	
	void SetMusicSwitch (int musicSwitch, bool isInit)
	{
		switch (musicSwitch) {
		case 1:
			backMusic.GetComponent<UITexture> ().color = btnStateSelected;
			txtMusic.GetComponent<UILabel> ().text = "on";
				
			// Playback is driven only after a user toggle, outside a race, and when Start found a
			// tagged background object.
			if (!isInit && null != soundBackground && isNotRace) {
				soundBackground.audio.Play ();
			}
			break;
		case 0:
			backMusic.GetComponent<UITexture> ().color = btnStateUnselected;
			txtMusic.GetComponent<UILabel> ().text = "off";

				
			if (!isInit && null != soundBackground && isNotRace) {
				soundBackground.audio.Stop ();
			}
			break;
		}
	}
	
	void SwitchSound (GameObject button)
	{
		int soundSwitch = GameSettings.SoundSwitch;
		soundSwitch = (soundSwitch == 1 ? 0 : 1);
		
		SetSoundSwitch (soundSwitch, false);
		GameSettings.SoundSwitch = soundSwitch;
		WriteSettingInt ("sound_switch", soundSwitch);
	}
	
	void SetSoundSwitch (int soundSwitch, bool isInit)
	{
		switch (soundSwitch) {
		case 1:
			backSound.GetComponent<UITexture> ().color = btnStateSelected;
			txtSound.GetComponent<UILabel> ().text = "on";
			// NGUITools.soundVolume is changed only on a toggle, not while the screen is first
			// drawn.
			if (!isInit) {
				NGUITools.soundVolume = 1;
			}
			break;
		case 0:
			backSound.GetComponent<UITexture> ().color = btnStateUnselected;
			txtSound.GetComponent<UILabel> ().text = "off";
			if (!isInit) {
				NGUITools.soundVolume = 0;
			}
			break;
		}
	}

	void SwitchView (GameObject button)
	{
		int viewIndex = GameSettings.ViewIndex;
		// With two views, index 1 becomes 2, which SetViewSwitch wraps to 0; the wrapped value is
		// what gets stored and reported.
		viewIndex ++;
		viewIndex = SetViewSwitch (viewIndex);

		GameSettings.ViewIndex = viewIndex;
		WriteSettingInt ("view_way", viewIndex);
	}

	int SetViewSwitch (int viewIndex)
	{
		// An index too high or negative falls back to 0, so a stale stored value still shows a
		// valid label.
		if (viewIndex >= viewList.Length) {
			viewIndex = 0;
		} else if (viewIndex < 0){
			viewIndex = 0;
		}
		txtView.GetComponent<UILabel> ().text = viewList [viewIndex];
		return viewIndex;
	}

	void SwitchRenderQuality (GameObject button)
	{
		// Flips between 1 and 2, any other value becomes 1; the result goes to GameSettings only,
		// not through WriteSettingInt.
		if (GameSettings.RenderQuality == 1) {
			GameSettings.RenderQuality = 2;
		} else {
			GameSettings.RenderQuality = 1;
		}
		SetRenderQuality ();
	}

	void SetRenderQuality ()
	{
		switch (GameSettings.RenderQuality) {
		case 1:
			backQuality.GetComponent<UITexture> ().color = btnStateSelected;
			txtQuality.GetComponent<UILabel> ().text = "on";
			break;
		case 2:
			backQuality.GetComponent<UITexture> ().color = btnStateUnselected;
			txtQuality.GetComponent<UILabel> ().text = "off";
			QualitySettings.SetQualityLevel (2);
			break;
		}
		// Brings the engine's quality level in line with RenderQuality; e.g. RenderQuality 1 with
		// current level 3 leads to SetQualityLevel(1).
		if (QualitySettings.GetQualityLevel () != GameSettings.RenderQuality) {
			QualitySettings.SetQualityLevel (GameSettings.RenderQuality);
		}
	}
	
	void Back (GameObject button)
	{
		if (isNotRace) {
			// Destroyed before the callback, so the listener runs after this screen is gone.
			DestroyImmediate (gameObject);
		}
		if (settingChangeListener != null) {
			settingChangeListener.OnSettingBack ();
		}
	}

	void WriteSettingInt (string key, int val)
	{
		// Changes are only reported here; with no listener set, the new value lives only in
		// GameSettings.
		if (settingChangeListener != null) {
			settingChangeListener.OnSettingChanged (key, val);
		}
	}
}
