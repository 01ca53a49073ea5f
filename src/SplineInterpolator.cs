/*
 * An empty component that runs in edit mode and shows under a custom Add Component menu path.
 */
using UnityEngine;

[AddComponentMenu("Racing Game Kit/Helpers/Spline Interpolator")]
[ExecuteInEditMode]
public class SplineInterpolator : MonoBehaviour
{
};
