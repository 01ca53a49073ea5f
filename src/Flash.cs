/*
 * Cycles the UISprite on this object through spriteNames, moving one entry forward each time more
 * than updateTime seconds pass and wrapping back to the first.
 */
using UnityEngine;

public class Flash : MonoBehaviour {
    public string[] spriteNames;
    public float updateTime;
    UISprite target;
    int currentIndex;
    float interval;

    void Start()
    {
        target = gameObject.GetComponent<UISprite>();        
    }

    void Update()
    {
        interval += Time.deltaTime;
        if (interval > updateTime)
        {
            interval = 0;
            // The index is incremented before use, so the first swap shows entry 1, and entry 0
            // returns only after a wrap.
            if (++currentIndex >= spriteNames.Length)
            {
                currentIndex = 0;
            }
            target.spriteName = spriteNames[currentIndex];
        }
    }
	
}
