/*
 * Static helpers: one rounds a time in seconds to hundredths and formats it as mm:ss.hh, the other
 * says whether the local clock has reached a given moment.
 */
using System;
using UnityEngine;

public class Utils
{
	public static string convertTime2String (float time)
	{
		time = (float)Math.Round(time, 2);
		int intTmp = (int)time;

		// durationTime
		TimeSpan ts = new TimeSpan (0, 0, 0, intTmp);

		string fTime = string.Format ("{0:00}", ts.Minutes) + ":" + string.Format ("{0:00}", ts.Seconds) + "." + string.Format ("{0:00}", Math.Round ((time - intTmp) * 100, 0));
		return fTime;
	}
	
	public static bool IsTimeArrived (DateTime dateDead)
	{
		DateTime now = DateTime.Now;
		return now.CompareTo (dateDead) >= 0;
	}
}
