/*
 * Easing curves with one signature: elapsed time t, start value b, total change c and duration d.
 * Each divides t by d first and returns b at t = 0 and b + c at t = d.
 */
using UnityEngine;

public class Easing {
	public static float Linear (float t, float b, float c, float d)
		{
				return c * (t / d) + b;
		}
	
		public static float OutCubic (float t, float b, float c, float d)
		{
				t = t / d - 1;
				return c * (Mathf.Pow (t, 3) + 1) + b;
		}
	
		/// <summary>
		/// Four parabolic arcs split at 1/2.75, 2/2.75 and 2.5/2.75; at t = d the last arc gives
		/// 0.015625 + 0.984375 = 1, so the result is b + c.
		/// </summary>
		public static float Bounce (float t, float b, float c, float d)
		{
				if ((t = t / d) < (1 / 2.75f)) {
						return c * (7.5625f * t * t) + b;
				} else if (t < (2 / 2.75f)) {
						return c * (7.5625f * (t -= (1.5f / 2.75f)) * t + .75f) + b;
				} else if (t < (2.5f / 2.75f)) {
						return c * (7.5625f * (t -= (2.25f / 2.75f)) * t + .9375f) + b;
				} else {
						return c * (7.5625f * (t -= (2.625f / 2.75f)) * t + .984375f) + b;
				}
		}

		public static float Elastic (float t, float b, float c, float d)
		{
				t /= d;

				// 5th order easing (quintic)
				float ts = t * t;
				float tc = ts * t;
				return b + c * (56 * tc * ts + -175 * ts * ts + 200 * tc + -100 * ts + 20 * t);
		}

		/// <summary>
		/// The polynomial peaks at t/d = 0.5 with 1.25, overshooting by c/4, then settles at
		/// exactly 1 when t = d.
		/// </summary>
		public static float OutBackCubic (float t, float b, float c, float d)
		{
				t /= d;
				float ts = t * t;
				float tc = ts * t;
				return b + c * (4*tc + -9 * ts + 6 * t);
		}
}
