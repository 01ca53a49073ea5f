using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(System.Type type) {}
}

public class AdapterScript : MonoBehaviour {
    // Use this for initialization
	void Start () {
        // Fixes the camera at 16:9, about 1.78, whatever the screen shape.
        camera.aspect = 16f / 9f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
