/*
 * Holds per-waypoint data and has no behaviour of its own: brake speeds, an angle and a distance,
 * a transform t, and left and right widths.
 */
using UnityEngine;

[AddComponentMenu("Racing Game Kit/Waypoint/Waypoint Item")]
[ExecuteInEditMode]
public class WayPointItem : ItemBase 
{
	
	public float		SoftBrakeSpeed = 0;
	public float		HardBrakeSpeed = 0;
	[HideInInspector]
	public float 		angle = 0;
	[HideInInspector]
	public float		distance = 0;
	public Transform	t = null;
    
	[HideInInspector][SerializeField]
	public bool SeperatedWiders = true;
	
	[HideInInspector]
	public float LeftWide = 2;
	[HideInInspector]
	public float RightWide = 2;
}
