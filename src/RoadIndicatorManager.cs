using UnityEngine;

public class RoadIndicatorManager : MonoBehaviour 
{
	public RaceConfig.RoadDirection defaultDirection;
	
	// just for level designer. You can place indicators in any direction. But you don't know the final direction in game
	// when you are not running with default direction
	void Start()
	{
		// Indicators are authored for defaultDirection and turned round when the level runs the
		// other way.
		if (RaceManager.levelConfig.direction != defaultDirection)
		{
			Transform indicators = this.transform;
			for (int i=0; i<indicators.childCount; i++)
			{
				indicators.GetChild(i).Rotate(0, 180, 0);
			}
		}		
	}
}
