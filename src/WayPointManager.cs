/*
 * Empty component whose RequireComponent attribute keeps a SplineInterpolator on the same object.
 */
using UnityEngine;

[AddComponentMenu ("Racing Game Kit/Waypoint/WayPoint Manager")]
[RequireComponent(typeof(SplineInterpolator))]
[ExecuteInEditMode]
public class WayPointManager : MonoBehaviour 
{

}
