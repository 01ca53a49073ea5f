using UnityEngine;

public class ShowVideoAds : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    // Plays a video ad once, when this component starts.
	    Mad.Instance.ShowVideo(null);
	}
}
