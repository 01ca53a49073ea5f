/*
 * Animates a nitro flame by stepping its material offset through a 4 by 4 grid of texture frames
 * and turning it about its local x axis to face the main camera.
 */
using UnityEngine;

public class NitroFire : MonoBehaviour {

    Material material;
    Transform cameraTransform;
    Transform t;
    Transform p;	
	
    void Awake(){
        material = gameObject.renderer.material;
        // Awake needs an object tagged MainCamera and a parent for this transform.
        cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
		t = transform;
		p = t.parent;
    }
	

    void Update(){
        Vector2 offset = material.mainTextureOffset;
        // The offset moves one column per frame; after four columns x resets and y moves one row,
        // so sixteen frames loop.
        offset.x += 0.25f;
        if(offset.x >= 1)
        {
            offset.x = 0.0f;
            offset.y += 0.25f;
            if(offset.y >= 1)
            {
                offset.y = 0.0f;            
            }
        }
        material.mainTextureOffset = offset;

        Vector3 relative = p.InverseTransformPoint(cameraTransform.position);
        // This is the camera's angle in the parent's x-y plane measured from the y axis: relative
        // (1,1) gives 45 degrees, which becomes the x rotation.
        float angle = Mathf.Atan2(relative.x, relative.y) * Mathf.Rad2Deg;
        relative = t.localEulerAngles;
        relative.x = angle;
        t.localEulerAngles = relative;
    }
}
