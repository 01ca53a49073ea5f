/*
 * Plays the attached sound and shows the coin light and both light-beam particle renderers;
 * AnimationPanPayStart calls EnterGame on the UIRoot-tagged EventListen2Car, so it needs Start to
 * have found that object first.
 */
using UnityEngine;

public class ImgCoinAnimation : MonoBehaviour {
	
	private GameObject uiRoot;
	public GameObject panPayStart;

	public GameObject coinUse_light;
	
	//lightbeams
	public GameObject lightbeams;
	public GameObject lightbeams2;	

	// Use this for initialization
	void Start () {
		uiRoot = GameObject.FindGameObjectWithTag ("UIRoot");
	}

	public void ShowParticle(){
		GetComponent<AudioSource>().Play();
		
		coinUse_light.SetActive(true);
		lightbeams.GetComponent<ParticleRenderer>().enabled = true;
		lightbeams2.GetComponent<ParticleRenderer>().enabled = true;
	}

	public void AnimationPanPayStart(){
		uiRoot.GetComponent<EventListen2Car>().EnterGame();
	}
}
