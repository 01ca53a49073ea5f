/*
 * Runs the splash screen: stops the screen from sleeping, raises a loading percentage in random
 * steps of 0.1 to 1 second, and loads MainScene after 5 seconds or as soon as the AdMob plugin
 * reports a ready interstitial.
 */
using System;
using UnityEngine;

public class Welcome : MonoBehaviour
{
	public AudioSource welcomeAudio;
	public UILabel labelLoading;
	
	private float timeUpdate;
	private float timeInterval = 5;
	private float nextStep;
	private float lastProgress;

	void Awake ()
	{
		timeUpdate = 0;
		welcomeAudio.enabled = true;
		Screen.sleepTimeout = -1;
	}

	void Start ()
	{
		Constant.CheckFirstLaunch ();
        
        nextStep = UnityEngine.Random.Range(0.1f, 1f);
	}

	void Update ()
	{
		timeUpdate += Time.deltaTime;
		if (timeUpdate > timeInterval || (Mad.Instance.pluginAdmob.HasInterstitial())) {
			Application.LoadLevel ("MainScene");
		} else {
			if (timeUpdate >= lastProgress + nextStep) {
				labelLoading.text = String.Format ("Loading .... {0:F0}%", timeUpdate * 100 / timeInterval);
				lastProgress = timeUpdate;
				nextStep = UnityEngine.Random.Range (0.1f, 1f);

				if (nextStep + lastProgress > timeInterval) {
					nextStep = timeInterval - lastProgress;
				}
			}
		}
	}
	
}
