/*
 * In Awake, calls Setup on each active CoinPointItem below this object, passing itself for
 * coinPrefab. Reset makes all of them visible again.
 */
using UnityEngine;

public class CoinPointManager : MonoBehaviour 
{
	public GameObject coinPrefab;
	
	private CoinPointItem[] coinPoints;
	
	private void Awake()
	{	
		coinPoints = base.gameObject.GetComponentsInChildren<CoinPointItem>();
		for (int i=0; i<coinPoints.Length; i++) 
		{
			coinPoints[i].Setup(this);
		}
		
	}
	
	public void Reset()
	{
		for (int i=0; i<coinPoints.Length; i++) 
		{
			coinPoints[i].Show(true);
		}
	}
}
