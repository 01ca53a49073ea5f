/*
 * Scrolls this renderer's material texture upward by 0.2 of its height each frame, wrapping the
 * offset back to 0 once it reaches 1.
 */
using UnityEngine;

public class NitroBackground : MonoBehaviour {

    Material material;
    void Start()
    {
        material = gameObject.renderer.material;
    }
    
    // Update is called once per frame
    void Update()
    {
        Vector2 offset = material.mainTextureOffset;
        offset.y += 0.2f;
		if(offset.y >= 1)
		{
			offset.y = 0;
		}
        material.mainTextureOffset = offset;
    }
}
