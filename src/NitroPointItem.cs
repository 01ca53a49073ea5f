/*
 * Draws a nitro icon gizmo at this object's position for scene layout.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NitroPointItem : ItemBase {

	void OnDrawGizmos()
	{
		Gizmos.DrawIcon(this.transform.position, "btn_n2o_val.png", false);
	}
}
