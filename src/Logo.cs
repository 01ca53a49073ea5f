using UnityEngine;
using System.Collections;

public class Logo : MonoBehaviour {
	private string nextLevel ;
	void  Awake ()
	{
	}

	
	void  Start ()
	{
			StartCoroutine("LoadNextLevel");
	}

	void Update ()
	{
	}

	private IEnumerator LoadNextLevel ()
	{
			// WaitForSeconds takes seconds, so this waits 5000 seconds, not 5 seconds.
			yield return new WaitForSeconds(5000);

			Application.LoadLevel("TestScene");
	}
}
