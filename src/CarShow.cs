/*
 * Orbits a showroom camera around a car from drag input. A touch drag that starts over a collider,
 * or a mouse drag on macOS, turns yaw x and pitch y, and each drag position is stored in a
 * five-slot ring buffer. On release, the recent motion becomes a fling velocity that keeps
 * spinning yaw and fades out. Update gathers input and applies the fling, then LateUpdate wraps
 * and clamps the angles and writes the transform.
 */
using UnityEngine;

public class CarShow : MonoBehaviour {
	
	/// <summary>
	/// Static, so it gates touch input for every instance; the mouse path does not check it.
	/// </summary>
	public static bool isEnable = true;
	public Transform lookCar;
	public float Ymin;
	public float Ymax;
	
	private Vector3 originPosition;
	private Vector3 orginAngel;
	private Camera showCamera;
	private float x;
	private float y;
	private float z;
	private float distance;
	private float originDistance;
	
	private Vector2 cancelVelocity;
	private int fingerId = -1;
	
	private int mLastTouch;
	private int NUM_PAST = 5;
	private float LONGEST_PAST_TIME = 0.2f;
    private Vector2[] prePosition = new Vector2[5];
    /// <summary>
    /// -1 marks an empty slot; it is older than any cutoff (Time.time - 0.2 is never below -0.2),
    /// so the velocity scan stops there.
    /// </summary>
    private float[] preTime = new float[] { -1, -1, -1, -1, -1 };
	
	private Vector2 screenScale;
	
	void Start () {
		originPosition = transform.position;
		orginAngel = transform.eulerAngles;
		showCamera = camera;
		
		x = orginAngel.y;
		y = orginAngel.x;
        z = orginAngel.z;
        // Inspector values for Ymin and Ymax are overwritten here: pitch may range from 10 up to
        // 25 degrees above the starting pitch.
        Ymin = 10;
        Ymax = y + 25;

        distance = Vector3.Distance(transform.position, lookCar.position);
        originDistance = distance;
    }

    private void AddTheTouchPoint(Vector2 position)
    {
        // Advances the write index and wraps 4 back to 0; since mLastTouch starts at 0, the first
        // sample lands in slot 1.
        int next = (mLastTouch + 1 <= NUM_PAST - 1) ? mLastTouch + 1 : 0;
        prePosition[next] = position;
        preTime[next] = Time.time;
        mLastTouch = next;
    }

    private Vector2 GetCurrentVeloity()
    {
        int endIndex = mLastTouch;
        int start = mLastTouch;
        // Only samples from the last 0.2 s count toward the release velocity, so a release long
        // after a drag does not coast.
        float timeStamp = Time.time - LONGEST_PAST_TIME;
        // Walks back from the newest slot while samples are recent, and stops before wrapping onto
        // the newest; the step is recomputed from start, so it moves one slot per pass.
        for (int i = (((start - 1) <= -1) ? NUM_PAST - 1 : start - 1); preTime[i] >= timeStamp && i != endIndex; i = (((start - 1) <= -1) ? NUM_PAST - 1 : start - 1))
        {
            start = i;
        }
        // Counts samples from start to endIndex across the wrap, e.g. endIndex 1 and start 3 give
        // (1-3+5)%5+1 = 4.
        int pastLength = (endIndex - start + NUM_PAST) % NUM_PAST + 1;
        if (pastLength < 2)
        {
            return Vector2.zero;
        }
        Vector2 diff = (prePosition[endIndex] - prePosition[start]);
        return diff / (preTime[endIndex] - preTime[start]);
    }
		
		bool Raycast(Vector3 inpos) {
		RaycastHit hit;
		Ray ray = showCamera.ScreenPointToRay(inpos);
		return Physics.Raycast(ray, out hit,
		                       showCamera.farClipPlane - showCamera.nearClipPlane,
		                       showCamera.cullingMask);
	}
	
	void Update () {
		if(Input.touchCount > 0 && isEnable)  {
					Touch touch = Input.GetTouch(0);
					if(touch.phase == TouchPhase.Began && Raycast(touch.position))
							fingerId = touch.fingerId;
					else if((touch.phase==TouchPhase.Ended)||(touch.phase==TouchPhase.Canceled)){
							cancelVelocity = GetCurrentVeloity ();
							// Scales pixels per second down because GetXSpeed adds the value to
							// yaw every frame, e.g. 500 px/s becomes 0.5 degrees per frame.
							cancelVelocity*=1f/1000f;
							fingerId = -1;
					}else if(fingerId != -1){
							AddTheTouchPoint(touch.position);
							x += touch.deltaPosition.x*0.1f;
							y -= touch.deltaPosition.y*0.1f;
					}
		}
		
		if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor){
					if (Input.GetMouseButton(0)){
							x += Input.GetAxis("Mouse X")*1f;
							y -= Input.GetAxis("Mouse Y")*1f;
							AddTheTouchPoint(Input.mousePosition);
							distance -= Input.GetAxis("Mouse Y") * 0.1f;
					}else if(Input.GetMouseButtonUp (0)){
							cancelVelocity = GetCurrentVeloity ();
							cancelVelocity*=1f/1000f;
					}
		}
		
		if (fingerId == -1) {
			x += GetXSpeed ();
		}
		
		distance = Mathf.Clamp(distance, originDistance-1, originDistance+1);

    }

    private float GetXSpeed()
    {
        if (Mathf.Abs(cancelVelocity.x) > 0.1f)
        {
            // Decays 2% per frame until the magnitude is 0.1 or less, e.g. 0.5, then 0.49, then
            // 0.4802.
            cancelVelocity.x *=0.98f;
            return cancelVelocity.x;
        }
        return 0;
    }
			
    void LateUpdate() {
        if (lookCar != null) {
            if (x<-360) {
                x+=360;
            }else if (x>360) {
                x-=360;
            }
            if (y < Ymin) {
                y = Ymin;
            }else if (y>Ymax) {
                y=Ymax;
            }
            Quaternion rotation = Quaternion.Euler(y, x, z);

            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance);
            transform.rotation = rotation;
            transform.position = position;
        }
    }
}
