/*
 * PlayParticle shows a ring at a given transform, turned -90 degrees about x and at scale 0.1.
 * Update then grows it until half a second passes and hides it.
 */
using UnityEngine;

public class Rings : MonoBehaviour {

    Transform myTransform;
    float playTime;

    void Awake()
    {
        myTransform = transform;
    }

    void Update()
    {
        Vector3 resize = myTransform.localScale;
        // Growth is per frame, not per second: thirty frames give 0.1 times 1.5 to the 30th power.
        myTransform.localScale = resize * 1.5f;
        playTime += Time.deltaTime;
        if(playTime > 0.5f)
        {
            Stop();
        }
    }

    public void Stop()
    {
        gameObject.SetActive(false);
    }

    public void PlayParticle(Transform t)
    {
        myTransform = transform;
        gameObject.SetActive(true);
        myTransform.position = t.position;
        myTransform.rotation = t.rotation;
        myTransform.Rotate(-90, 0, 0);
        playTime = 0;
        myTransform.localScale = Vector3.one * 0.1f;
    }
	
}
