/*
 * Blinks the UISprite on this object by flipping its alpha between 1 and 0 whenever more than
 * updateTime seconds pass, starting fully opaque each time it is enabled.
 */
using UnityEngine;

public class Bling : MonoBehaviour {

    public float updateTime;
    float interval;
    UISprite target;
    void Awake()
    {
        interval = 0;
        target = gameObject.GetComponent<UISprite>();
    }
    void OnEnable()
    {
        interval = 0;
        Color c = target.color;
        c.a = 1;
        target.color = c;
    }
    void Update()
    {
        interval += Time.deltaTime;
        if (interval > updateTime)
        {
            interval = 0;
            Color c = target.color;
            // This only alternates cleanly when alpha is 0 or 1; an alpha of 0.3 would alternate
            // with 0.7.
            c.a = 1 - c.a;
            target.color = c;
        }

    }
}
