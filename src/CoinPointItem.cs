/*
 * Spawns a row of coin prefabs along this object's forward axis, spins their inner models while
 * the racer is near, and shows or hides the whole row. Setup must run first, because it fills
 * coinPoints and myTransform, which Show and Update read.
 */
using UnityEngine;

public class CoinPointItem : ItemBase {
	
	const float ROTATION_ANGLE = 90;	
	const float ROTATION_SPEED = 3.0F;

	public int count = 5;
	public float length = 25.0F;
	
	private Transform[] coinPoints;
	private Transform myTransform;
	
	public void Setup(CoinPointManager mgr)
	{	
		// make coins along the way
		float space = length / count;
		
		coinPoints = new Transform[count];
		Vector3 step = this.transform.forward * space;
		Vector3 position = this.transform.position;
		position.y += 1;
		Quaternion rotation = this.transform.rotation;
		myTransform = this.transform;
		Vector3 angles = new Vector3(0, ROTATION_ANGLE, 0);
		for (int i=0; i<count; i++) 
		{
			// Each coin's spin starts 90 degrees further on (180, then 270, and so on), so the
			// coins in a row do not turn in step.
			angles.y += ROTATION_ANGLE;
			GameObject item = (GameObject)Instantiate(mgr.coinPrefab, position, rotation);
			coinPoints[i] = item.transform.GetChild(0);
			item.transform.parent = myTransform;
			coinPoints[i].localEulerAngles = angles;
			position += step;
		}
	}
	
	public void Show(bool show)
	{
		for (int i=0; i<count; i++) 
		{
			coinPoints[i].parent.gameObject.active = show;
		}
		
		this.gameObject.active = show;
	}
	
	// rotate coins
	void Update()
	{
		if (RaceManager.instance.racer)
		{
			Vector3 pos = myTransform.InverseTransformPoint(RaceManager.instance.racer.carTransform.position);
			// 40000 is 200 squared, so coins spin only while the car is within 200 units in this
			// object's local space.
			if (pos.sqrMagnitude > 40000)
			{
				return;
			}
			
			// One full turn every ROTATION_SPEED seconds: 360 / 3 = 120 degrees per second, scaled
			// by the frame time.
			float angle = 360.0F / ROTATION_SPEED;
			
			angle *= Time.deltaTime;
			
			for (int i=0; i<count; i++) 
			{
				coinPoints[i].Rotate(0, angle, 0);
			}
		}
	}
	
	// for easy layout
	void OnDrawGizmos ()
	{
		if (!Application.isPlaying)
		{
			float space = length / count;
			
			Vector3 step = this.transform.forward * space;
			Vector3 position = this.transform.position;
			for (int i=0; i<count; i++) 
			{
				Gizmos.DrawIcon(position, "ico_coin.png", false);				
				position += step;
			}
		}
	}
}
