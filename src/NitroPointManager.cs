/*
 * Replaces each child placeholder with a nitro pickup and brings eaten pickups back after
 * refreshTime seconds. Time is kept in systemTime, which only advances in steps of just over a
 * second. A pickup therefore returns at the first check where more than refreshTime has passed, a
 * little over 3 to about 4 seconds with the default.
 */
using UnityEngine;

public class NitroPointManager : MonoBehaviour 
{
	public GameObject nitroPrefab;
	
	public float refreshTime = 3;
	
	private GameObject[] nitroPoints;
	private float[] eatTimes;
	
	private float systemTime = 0;
	private float timeInterval = 0;
	
	private void Awake()
	{
		Transform parent = this.transform;
		Transform[] placeholders = base.gameObject.GetComponentsInChildren<Transform>();
		int counts = placeholders.Length;
		
		nitroPoints = new GameObject[counts];
		eatTimes = new float[counts];
		for (int i=0; i<counts; i++) 
		{
			// The manager's own transform is also in the list, so its slot in nitroPoints stays
			// null, which Reset checks for.
			if (placeholders[i] != parent)
			{
				Vector3 position = placeholders[i].position;
				position.y += 0.3F;
				GameObject nitro = (GameObject)Instantiate(nitroPrefab, position, placeholders[i].rotation);
				nitro.transform.parent = parent;
				
				DestroyImmediate(placeholders[i].gameObject);
				nitroPoints[i] = nitro;
			}
		}
	}
	
	private void Update()
	{
		timeInterval += Time.deltaTime;
		if (timeInterval > 1.0F)
		{
			systemTime += timeInterval;
			timeInterval = 0;
			
			for (int i=0; i<nitroPoints.Length; i++) 
			{
				// An eatTime of 0 marks a pickup that is available. Eat adds the part second not
				// yet counted, so a pickup eaten in the first second is not taken for one.
				if (eatTimes[i] > 0 && (systemTime - eatTimes[i]) > refreshTime)
				{
					nitroPoints[i].active = true;
					eatTimes[i] = 0;
				}
			}
		}
	}
	
	public void Eat(GameObject obj)
	{
		for (int i=0; i<nitroPoints.Length; i++) 
		{
			if (obj == nitroPoints[i])
			{
				eatTimes[i] = systemTime + timeInterval;
			}
		}
		
		// The object is hidden even if it is not one of this manager's pickups.
		obj.active = false;
	}
	
	public void Reset()
	{
		for (int i=0; i<nitroPoints.Length; i++) 
		{
			if (nitroPoints[i] != null)
			{
				nitroPoints[i].active = true;
			}
			eatTimes[i] = 0;
		}
	}
}
