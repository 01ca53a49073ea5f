/*
 * Marks a start point in the editor by drawing an icon gizmo.
 */
using UnityEngine;

[AddComponentMenu("Racing Game Kit/Start Finish/Start Point")]
[ExecuteInEditMode]
public class StartPointItem : MonoBehaviour {

	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(this.transform.position, "icon_startpoint.tif", false);
	}
}
