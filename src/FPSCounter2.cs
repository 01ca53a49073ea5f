using UnityEngine;

/// <summary>
/// Frame rate while the race runs: each second of real time gives one reading; the result dialog
/// reports the average and the lowest. It sits on the race manager and starts again with each
/// race.
/// </summary>
public class FPSCounter2 : MonoBehaviour
{
	public static float averageFPS = 0;

	public static float minimumFPS = 0;

	public float interval = 1.0f;

	private int frames;
	private float intervalStart;
	private int readings;
	private float sum;

	void Start()
	{
		averageFPS = minimumFPS = 0;
		readings = 0;
		sum = 0;
		frames = 0;
		intervalStart = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		// Only racing frames count; a pause or the countdown starts the interval again.
		if (RaceManager.instance == null || RaceManager.instance.Status != RaceStatus.Racing)
		{
			frames = 0;
			intervalStart = now;
			return;
		}
		frames++;
		if (now - intervalStart >= interval)
		{
			float fps = frames / (now - intervalStart);
			readings++;
			sum += fps;
			averageFPS = sum / readings;
			minimumFPS = (readings == 1) ? fps : Mathf.Min(minimumFPS, fps);
			frames = 0;
			intervalStart = now;
		}
	}
}
