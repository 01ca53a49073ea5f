/*
 * Help panel: Start records the first help view, and the back button destroys the panel at once.
 */
using UnityEngine;

public class EventListen2Help : MonoBehaviour
{
	public GameObject btnBack;
	
	void Awake ()
	{
		if (btnBack) {
			UIEventListener.Get (btnBack).onClick = Back;
		}
	}
	
	void Start ()
	{
		Constant.CheckFirstHelpView ();
	}

	private void Back (GameObject button)
	{
		DestroyImmediate (this.gameObject);
	}
}
