/*
 * Moves the object from its starting position to destination over duration seconds once delay
 * seconds have passed, shaping each axis with the Easing curve chosen by easing_option. Start
 * records the start point and offset once, so later changes to destination or the transform do not
 * alter the path. Update adds frame time to elapsed and applies the curve only inside the tween
 * window.
 */
using UnityEngine;

public class EasingDemo : MonoBehaviour {
    
    private delegate float EasingFunction(float t, float b, float c, float d);

    public Vector3 destination;
    public float duration = 1f;
    public float delay;

    private Vector3 source;
    private Vector3 delta;
    private float elapsed;
    public EasingOption easing_option;
    private EasingFunction easing;

    void Start()
    {
        source = transform.position;
        delta = destination - source;
        switch (easing_option) 
        {
            case EasingOption.Linear:
                easing = Easing.Linear;
                break;
            case EasingOption.OutCubic:
                easing = Easing.OutCubic;
                break;
            case EasingOption.Bounce:
                easing = Easing.Bounce;
                break;
            case EasingOption.Elastic:
                easing = Easing.Elastic;
                break;
            case EasingOption.OutBackCubic:
                easing = Easing.OutBackCubic;
                break;
        }
    }
    
    void Update() {
        elapsed += Time.deltaTime;
        // Both limits are strict; the frame that passes the end sets the destination itself.
        if ( elapsed > delay && elapsed < delay + duration ) 
        {
            Vector3 result = new Vector3();
            // Time since the tween began, e.g. delay 0.5, duration 1 and elapsed 1.0 give 0.5, the
            // curve's midpoint.
            float time = elapsed - delay;
            result.x = easing(time, source.x, delta.x, duration);
            result.y = easing(time, source.y, delta.y, duration);
            result.z = easing(time, source.z, delta.z, duration);
            transform.position = result;
        }
        else if ( elapsed >= delay + duration && elapsed - Time.deltaTime < delay + duration )
        {
            // Only that first frame matches, since elapsed minus its delta was still short of the
            // end; later frames leave the position alone.
            transform.position = destination;
        }
    }
}
