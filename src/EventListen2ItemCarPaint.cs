/*
 * Shows a paint choice, tinting the background and the disabled button with the paint's first
 * color and the mask with the second; when its toggle turns on, it passes that paint to
 * EventListen2Car on the UIRoot-tagged object.
 */
using UnityEngine;

public class EventListen2ItemCarPaint : MonoBehaviour {

	private GameObject uiRoot;
	private CarPaintInfo carPaintInfo;
	public UITexture background;
	public UISprite mask;

	// Use this for initialization
	private void Awake(){
		uiRoot = GameObject.FindGameObjectWithTag ("UIRoot");
	}

	void Start () {
	}

	public void ShowInfo(CarPaintInfo carPaintInfo){
		this.carPaintInfo = carPaintInfo;
		background.color = carPaintInfo.Color1;
		
		this.gameObject.GetComponent<UIButton>().enabled = false;
		this.gameObject.GetComponent<UIButton>().disabledColor = carPaintInfo.Color1;
		mask.color = carPaintInfo.Color2;
	}

	public void OnChange(){
		if(this.gameObject.GetComponent<UIToggle>().value){
			uiRoot.GetComponent<EventListen2Car>().ChangeCarPaint(this.carPaintInfo);
		}
	}
}
