using UnityEngine;

public class IconSelect : MonoBehaviour {
	public GameObject itemIcon;
    // Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnChange(){
		// Only the toggle being switched on saves its sprite name; switching off keeps the stored
		// "hero_icon" value.
		if (itemIcon.GetComponent<UIToggle>().value) {
			string imgName = itemIcon.GetComponentInChildren<UISprite>().spriteName;
            PlayerPrefs.SetString("hero_icon", imgName);
		}
	}
}
