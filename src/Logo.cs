/*
 * Waits five seconds after the scene starts, then loads the scene named TestScene.
 */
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
			yield return new WaitForSeconds(5);

			Application.LoadLevel("TestScene");
	}
}
