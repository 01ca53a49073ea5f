/*
 * Makes sure a background-music object exists: if none tagged SoundBackground is found, one is
 * created from the prefab and played when GameSettings.MusicSwitch is 1, or stopped with its
 * volume tween disabled when it is 0.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour {
	GameObject soundBackground;

    public GameObject soundBackgroundPrefab;

	// Use this for initialization
	void Start () {
		soundBackground = GameObject.FindGameObjectWithTag ("SoundBackground");
		if (null == soundBackground) {
			soundBackground = (GameObject)Instantiate (soundBackgroundPrefab);
			int musicSwitch = GameSettings.MusicSwitch;
			switch (musicSwitch) {
			case 1:
				soundBackground.audio.Play ();
				break;
			case 0:
				soundBackground.GetComponent<TweenVolume> ().enabled = false;
				soundBackground.audio.Stop ();
				break;
			}
		}
	}


}
