/*
 * Sways the object about y: it starts turned -15 degrees, then turns 60 degrees per second and
 * reverses every second, swinging roughly between -15 and +45.
 */
using UnityEngine;

public class PhoneShake : MonoBehaviour {

	Transform myTransform;
	float shakeTime;
	float dirction;    

	void Start () {
		myTransform = transform;
		shakeTime = 0;
		dirction = 1;
		myTransform.Rotate(0, -15, 0);
	}
	 
	void Update () {
		shakeTime += Time.deltaTime;
		if(shakeTime > 1)
		{
			shakeTime = 0;
			dirction = -dirction;
		}
		myTransform.Rotate(0, dirction*60*Time.deltaTime, 0);
	}
}
