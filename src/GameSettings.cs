using UnityEngine;

/// <summary>
/// Player settings, kept in PlayerPrefs under the keys the settings panel reports. Values are held
/// in memory, written through on each change and read back by LoadData and LoadMusicData.
/// </summary>
public class GameSettings
{
	public const string KEY_CONTROL_WAY = "control_way";
	public const string KEY_MUSIC_SWITCH = "music_switch";
	public const string KEY_SOUND_SWITCH = "sound_switch";
	public const string KEY_VIEW_WAY = "view_way";
	public const string KEY_RENDER_QUALITY = "render_quality";
	public const string KEY_GUIDE_GRAVITY = "guide_finished_gravity";
	public const string KEY_GUIDE_KEY = "guide_finished_key";

	// control way: 0 tilt sensor, 1 screen keys (the default); switches: 1 on (the default), 0 off;
	// view: 0 behind, 1 over; render quality: 1 (the default) or 2
	private static int controlWay, musicSwitch, soundSwitch, viewIndex, renderQuality;
	private static bool guideFinished4Gravity, guideFinished4Key;

	/// <summary>
	/// Not saved: false until a tilt reading is seen in this run.
	/// </summary>
	public static bool GravitySensorEnable = false;

	static GameSettings()
	{
		LoadData();
		LoadMusicData();
	}

	public static void LoadData()
	{
		controlWay = PlayerPrefs.GetInt(KEY_CONTROL_WAY, 1);
		viewIndex = PlayerPrefs.GetInt(KEY_VIEW_WAY, 0);
		renderQuality = PlayerPrefs.GetInt(KEY_RENDER_QUALITY, 1);
		guideFinished4Gravity = PlayerPrefs.GetInt(KEY_GUIDE_GRAVITY, 0) > 0;
		guideFinished4Key = PlayerPrefs.GetInt(KEY_GUIDE_KEY, 0) > 0;
	}

	/// <summary>
	/// Reads music and sound back; the UI sound volume follows the sound switch.
	/// </summary>
	public static void LoadMusicData()
	{
		musicSwitch = PlayerPrefs.GetInt(KEY_MUSIC_SWITCH, 1);
		soundSwitch = PlayerPrefs.GetInt(KEY_SOUND_SWITCH, 1);
		NGUITools.soundVolume = soundSwitch == 1 ? 1 : 0;
	}

	public static int ControlWay
	{
		get { return controlWay; }
		set
		{
			controlWay = value;
			PlayerPrefs.SetInt(KEY_CONTROL_WAY, value);
		}
	}

	public static int MusicSwitch
	{
		get { return musicSwitch; }
		set
		{
			musicSwitch = value;
			PlayerPrefs.SetInt(KEY_MUSIC_SWITCH, value);
		}
	}

	public static int SoundSwitch
	{
		get { return soundSwitch; }
		set
		{
			soundSwitch = value;
			PlayerPrefs.SetInt(KEY_SOUND_SWITCH, value);
		}
	}

	public static int ViewIndex
	{
		get { return viewIndex; }
		set
		{
			viewIndex = value;
			PlayerPrefs.SetInt(KEY_VIEW_WAY, value);
		}
	}

	public static int RenderQuality
	{
		get { return renderQuality; }
		set
		{
			renderQuality = value;
			PlayerPrefs.SetInt(KEY_RENDER_QUALITY, value);
		}
	}

	public static bool GuideFinished4Gravity
	{
		get { return guideFinished4Gravity; }
		set
		{
			guideFinished4Gravity = value;
			PlayerPrefs.SetInt(KEY_GUIDE_GRAVITY, value ? 1 : 0);
		}
	}

	public static bool GuideFinished4Key
	{
		get { return guideFinished4Key; }
		set
		{
			guideFinished4Key = value;
			PlayerPrefs.SetInt(KEY_GUIDE_KEY, value ? 1 : 0);
		}
	}
}
