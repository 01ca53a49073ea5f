/*
 * Moves an item onto the nearest collider along a ray by sweeping a sphere from a point, then
 * lifts it half a unit above the hit.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ItemBase : MonoBehaviour {
    /// <summary>
    /// This is the radius of the sphere swept by each cast.
    /// </summary>
    float ColliRadius = 0.2f;

    public void AlignToTerrain() {
        Vector3 down = new Vector3(0, -1, 0);
        // A maxDistance of 0 makes the cast unlimited, and a minDistance of 0 leaves the item in
        // place if nothing is hit.
        CastToCollider(transform.position, down, 0, 0);
    }

    public void CastToCollider(Vector3 fromPos, Vector3 forward, float minDistance, float maxDistance) {
        RaycastHit hit;
        Ray ray = new Ray(fromPos, forward);
        bool isHit = false;
        if (maxDistance > 0.0f) {
            isHit = Physics.SphereCast(ray, ColliRadius, out hit, maxDistance);
        } else {
            isHit = Physics.SphereCast(ray, ColliRadius, out hit);
        }
        if (isHit) {
            transform.position = hit.point;
            transform.position += Vector3.up.normalized * 0.5f;
        } else if (minDistance > 0) {
            // On a miss the item goes minDistance along the ray: from (0,5,0), forward (0,0,1),
            // minDistance 2 gives (0,5,2), then (0,5.5,2).
            transform.position = fromPos + forward.normalized * minDistance;
            transform.position += Vector3.up.normalized * 0.5f;
        }

    }

}
