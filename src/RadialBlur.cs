using UnityEngine;

/// <summary>
/// The race camera's radial blur, switched on while the hero's nitro fires. SampleDist is how far
/// the samples reach from the centre and SampleStrength how strongly they blend; nothing is drawn
/// here.
/// </summary>
public class RadialBlur : MonoBehaviour
{
	public const float DEFAULT_SAMPLE_DIST = 0.17f;
	public const float DEFAULT_SAMPLE_STRENGTH = 2.09f;

	public float SampleDist = DEFAULT_SAMPLE_DIST;

	public float SampleStrength = DEFAULT_SAMPLE_STRENGTH;

	/// <summary>
	/// Back to the defaults; enabled is left as it is.
	/// </summary>
	public void Reset()
	{
		this.SampleDist = DEFAULT_SAMPLE_DIST;
		this.SampleStrength = DEFAULT_SAMPLE_STRENGTH;
	}
}
