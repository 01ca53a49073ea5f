/*
 * Orbits and zooms the car camera around this object from touch or mouse input, unless an object
 * tagged ViewUpgrade exists or isEnabled is false. A one-finger or left-button drag inside a
 * vertical screen band yaws and pitches the camera through reviseView. With no finger down, the
 * last yaw keeps coasting and decays. Two fingers pinch-zoom the field of view of both cameras and
 * call EventListen2Car.JustScaleCarView each frame.
 */
using UnityEngine;

public class RotateWithMouse : MonoBehaviour {
	private float rotationX = 0;
	private float rotationY = 0;
	
	private float positionX = 0;
	private float positionY = 0;
	private float positionZ = 0;

	private float posYMin;
	private float posYMax;

	public Camera carCamera;
	public Camera lightCamera;

	public EventListen2Car carScript;

	//手机上相关参数
	public float RotationX{
		get{
			return rotationX;
		}
		set{
			rotationX = value;
		}
	}

	//旋转大小参数
	private float scaleRotationX = 3f;
	private float scaleRotationY = 5f;
	private float scalePosiontX = 0.1f;

	//手势识别
	private TouchPhase[] touchArray = new TouchPhase[2];
	
	//旋转相关、缩放参数
	private float minAngle = 7f;
	private float maxAngle = 45f;
	
	private float oldDis = -1f;
	private float minView = 16f;
	private float maxView = 25f;
	
	public bool isEnabled = true;

	// Use this for initialization
	void Start () {
		// On a 900-pixel-high screen the band is 100 to 800, so presses above or below it do not
		// rotate.
		posYMin = 0.11111111f * UnityEngine.Screen.height;
		posYMax = 0.8888889f * UnityEngine.Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		GameObject uiv = GameObject.FindGameObjectWithTag ("ViewUpgrade");

		if (null == uiv) {
			if(isEnabled){
				float correctY = 0;
				if (Input.touchCount < 2) {
					if(Input.touchCount == 1){
						if(Input.GetTouch(0).phase == TouchPhase.Moved){
							// Keeps the phases of the last two touch frames; any phase other than
							// Moved or Stationary resets both to Began.
							touchArray[0] = touchArray[1];
							touchArray[1] = Input.GetTouch(0).phase;
							
							correctY = Input.GetTouch(0).position.y;
							if(correctY >= posYMin && correctY <= posYMax){
								rotationX = -Input.GetAxis("Mouse X") * scaleRotationX;
								rotationY = Input.GetAxis("Mouse Y") * scaleRotationY;
								reviseView ();
								return;
							}
						}
						else if(Input.GetTouch(0).phase == TouchPhase.Stationary){
							touchArray[0] = touchArray[1];
							touchArray[1] = Input.GetTouch(0).phase;
						}
						else{
							touchArray[0] = TouchPhase.Began;
							touchArray[1] = TouchPhase.Began;
						}
					}
					else if(Input.GetMouseButton(0)) {//鼠标点击
						correctY = Input.mousePosition.y;
						if(correctY >= posYMin && correctY <= posYMax){
							rotationX = -Input.GetAxis("Mouse X") * scaleRotationX;
							rotationY = Input.GetAxis("Mouse Y") * scaleRotationY;
							reviseView ();
							return;
						}
					}
					else{
					}
					
					if(touchArray[0] != TouchPhase.Ended && touchArray[1] == TouchPhase.Ended){
						rotationX *= 10;
					}
					
					// Coasting clamps rotationX to ±5, and count equals its magnitude, so each
					// frame removes 7% of it, or 3% below 1; 2 becomes 1.86 and the camera yaws by
					// that. The else branch zeroes it if the step would cross zero.
					if(Input.touchCount == 0 && rotationX != 0){
						if(rotationX > 5){
							rotationX = 5;
						}
						if(rotationX < -5){
							rotationX = -5;
						}
						
						float tmp = rotationX;
						
						float count = Mathf.Abs(rotationX / scalePosiontX / 10);
						float speed = 0.07f;
						if(Mathf.Abs(rotationX) < 1){
							speed = 0.03f;
						}
						if(rotationX > 0){
							rotationX -= speed * count;
						}
						else{
							rotationX += speed * count;
						}
						
						if(tmp * rotationX > 0 && count > 0){
							carCamera.transform.RotateAround(transform.position, Vector3.up, -rotationX);
						}
						else{
							rotationX = 0;
						}
					}
					
					// Clearing the last finger distance makes the next pinch start fresh instead
					// of jumping from an old spread.
					oldDis = -1;
				}
				else{
					if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved){
						Vector2 pos1 = Input.GetTouch(0).position;
						Vector2 pos2 = Input.GetTouch(1).position;
						float distance=Vector2.Distance(pos1,pos2);
						if(oldDis>0){
							// Spreading the fingers lowers the ratio and zooms in: at FOV 20, a
							// distance going from 200 to 250 gives 16; going to 300 would give
							// 13.3, so the ratio is clamped to land on minView, 16.
							float ratio = oldDis/distance;
							if(carCamera.GetComponent<Camera>().fieldOfView*ratio < minView){
								ratio = minView/carCamera.GetComponent<Camera>().fieldOfView;
							}
							else if(carCamera.GetComponent<Camera>().fieldOfView*ratio > maxView){
								ratio = maxView/carCamera.GetComponent<Camera>().fieldOfView;
							}
							
							carCamera.GetComponent<Camera>().fieldOfView *= ratio;
							lightCamera.GetComponent<Camera>().fieldOfView = carCamera.GetComponent<Camera>().fieldOfView;
						}
						oldDis = distance;
					}
					else{
						
					}
					
					carScript.JustScaleCarView();
				}
			}
		}
	}

	private void reviseView(){
		//monitor pitch angle change
		carCamera.transform.RotateAround (transform.position, Vector3.up, -rotationX);
		
		// Pitch is applied only for a clear vertical drag or when there is almost no yaw.
		if(Mathf.Abs(rotationY) > 2 || Mathf.Abs(rotationX) < 0.1f){
					float a = rotationY/2;

					// Camera elevation in degrees, from its world height over its distance to the
					// pivot; a is trimmed so angle minus a stays within 7 to 45, e.g. angle 10
					// with rotationY 8 gives a 4, trimmed to 3.
					float angle = Mathf.Asin(carCamera.transform.position.y / Vector3.Distance(carCamera.transform.position, transform.position)) * Mathf.Rad2Deg;

					if(angle - a < minAngle){
						a = angle - minAngle;
					}
					else if(angle - a > maxAngle){
						a = angle - maxAngle;
					}
					carCamera.transform.RotateAround (transform.position + new Vector3(0, 1.5f, 0), carCamera.transform.right, -a);
		}
	}
}
