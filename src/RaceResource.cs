/*
 * Holds one track's scene references and layout numbers, and starts the race when the scene wakes.
 * Awake creates the sound, camera and race-manager prefabs at this object's transform and loads a
 * randomly chosen music clip. It then passes itself to SoundController.Setup and
 * RaceManager.Setup, which read the track data through this component. NewLap and Reset respawn
 * the pickups.
 */
using UnityEngine;

public class RaceResource : MonoBehaviour {
	public Transform waypointContainer, waypointContainerReverse;
	public NitroPointManager nitroPointContainer;
	public CoinPointManager coinPointContainer;
	public GameObject lapPlane, lapPlaneReverse;
	public Texture mapTexture;

	public GameObject raceManager;
	public GameObject raceCamera;

	public GameObject raceSound;
	private AudioClip music;
	private static string[] backgroundMusics = new string[] {
		"Sounds/race_music_HuanXing",
		"Sounds/race_music_SiChuan",
	};

	public float spaceWidth = 160;
	public float topOffset = 733;
	public float leftOffset = 790;
	public float rightOffset = 367;

	public float cameraFarClipping = 1000;

	void Awake ()
	{
		GameObject ss = (GameObject)Instantiate (raceSound, transform.position, transform.rotation);
		SoundController sound = ss.GetComponent<SoundController> ();
		// Random.Range with int arguments excludes its upper bound, so index is 0 or 1, one entry
		// per path in the list.
		int index = Random.Range (0, backgroundMusics.Length);
		// The clip is assigned before sound.Setup receives this, so BackgroundMusic is already set
		// during that call.
		this.music = Resources.Load (backgroundMusics [index], typeof(AudioClip)) as AudioClip;
		sound.Setup (this);

		GameObject camera = (GameObject)Instantiate (raceCamera, transform.position, transform.rotation);

		//init and run
		GameObject go = (GameObject)Instantiate (raceManager, transform.position, transform.rotation);
		RaceManager mgr = go.GetComponent<RaceManager> ();
		// Runs after the sound controller is set up, so the manager gets a configured
		// SoundController.
		mgr.Setup (this, sound);
	}

	public void NewLap ()
	{
		//每一圈的金币都要重新生成一次
		if (coinPointContainer) {
			this.coinPointContainer.Reset ();
		}
	}

	public void Reset ()
	{
		// Unlike NewLap, a full reset also respawns the nitro points.
		if (nitroPointContainer) {
			this.nitroPointContainer.Reset ();
		}
		if (coinPointContainer) {
			this.coinPointContainer.Reset ();
		}
	}

	public AudioClip BackgroundMusic {
		get{
			return this.music;
		}
	}
}
