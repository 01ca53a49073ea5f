/*
 * Follows the same drag-to-rotate and pinch-zoom scheme as RotateWithMouse, but a drag yaws this
 * object itself instead of orbiting the camera, and the pinch changes only carCamera's field of
 * view, kept within 20 to 25. Input is ignored while a ViewUpgrade-tagged object exists or
 * isEnabled is false.
 */
using UnityEngine;

public class RotateWithMouseBak : MonoBehaviour {
	public Camera carCamera;
	
	private float rotationX = 0;
	private float rotationY = 0;

	private float positionX = 0;
	private float positionY = 0;
	private float positionZ = 0;

	private float posYMin;
	private float posYMax;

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
	private float scaleRotationX = 1.6f;
	private float scaleRotationY = 5f;
	private float scalePosiontX = 0.1f;

	//手势识别
	private TouchPhase[] touchArray = new TouchPhase[2];

	//最大、最小角度参数
	private float minX = 0.05f;
	private float maxX = 0.5f;

	//图片缩放
	private float oldDis = -1;
	private float minView = 20f;
	private float maxView = 25f;
	
	public bool isEnabled = true;

	// Use this for initialization
	void Start () {
		posYMin = 0.11111111f * Screen.height;
		posYMax = 0.8888889f * Screen.height;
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
					
					// A moved frame followed by a stationary one multiplies the last yaw by ten,
					// so a drag that stops gives one push.
					if(touchArray[0] == TouchPhase.Moved && touchArray[1] == TouchPhase.Stationary){
						rotationX *= 10;
					}
					
					// Coasting runs whenever there are fewer than two touches and no drag returned
					// early; rotationX is clamped to ±5.
					if(rotationX != 0){
						if(rotationX > 5){
							rotationX = 5;
						}
						if(rotationX < -5){
							rotationX = -5;
						}
						
						float tmp = rotationX;
						
						// count is truncated to twice the magnitude, so 2 gives 4 and becomes
						// 1.72, while anything under 0.5 gives 0 and stops the spin at once.
						int count = (int) Mathf.Abs(rotationX / scalePosiontX / 5);
						if(rotationX > 0){
							rotationX -= 0.07f * count;
						}
						else{
							rotationX += 0.07f * count;
						}
						
						if(tmp * rotationX > 0 && count > 0){
							// Each coasting frame turns this object about its local Y by the
							// reduced value.
							transform.Rotate(0, rotationX, 0);
						}
						else{
							rotationX = 0;
						}
					}
					
					oldDis = -1;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved){
					Vector2 pos1 = Input.GetTouch(0).position;
					Vector2 pos2 = Input.GetTouch(1).position;
					float distance=Vector2.Distance(pos1,pos2);
					if(oldDis>0){
						// oldDis over the new distance: spreading the fingers lowers the ratio and
						// zooms in, clamped so the field of view lands between minView and
						// maxView.
						float ratio = oldDis/distance;
						if(carCamera.GetComponent<Camera>().fieldOfView*ratio < minView){
							ratio = minView/carCamera.GetComponent<Camera>().fieldOfView;
						}
						else if(carCamera.GetComponent<Camera>().fieldOfView*ratio > maxView){
							ratio = maxView/carCamera.GetComponent<Camera>().fieldOfView;
						}
						
						carCamera.GetComponent<Camera>().fieldOfView *= ratio;
					}
					oldDis = distance;
				}
				else{
					
				}
			}
		}
	}

	private void reviseView(){
		//monitor pitch angle change
		transform.Rotate (0, rotationX, 0);
		
		// rotation.x is the quaternion's x component, not degrees; rotationY is rewritten so
		// cameraAngle minus rotationY/100 stays between 0.05 and 0.5.
		if(Mathf.Abs(rotationY) > 1){
			
			float cameraAngle = carCamera.transform.rotation.x;
			
			if(cameraAngle - rotationY/100 < minX){
				rotationY = (cameraAngle - minX) * 100;
			}
			else if(cameraAngle - rotationY/100 > maxX){
				rotationY = (cameraAngle - maxX) * 100;
			}
		}
	}
}
