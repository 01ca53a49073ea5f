/*
 * Profile panel for the hero's name and head icon. Start loads both from PlayerPrefs, checks the
 * matching icon toggle and snapshots the originals. OnSubmit saves the edited name. Back reports
 * any change against the snapshot, refreshes the labels tagged HeroName and HeroIcon, then
 * destroys the panel.
 */
using UnityEngine;
using System;

public class EventListen2ViewPersonal : MonoBehaviour
{
	public GameObject btnBack;

	public UILabel labelName;
	public UIInput inputName;
	public GameObject panIconList;

	private string nameOriginal;
	private string headOriginal;

	void Awake ()
	{
		if (btnBack) {
			UIEventListener.Get (btnBack).onClick = Back;
		}
	}
	
	public void Back (GameObject button)
	{
		Constant.CheckFirstPersonalChange (nameOriginal, headOriginal);
		
		GameObject heroName = GameObject.FindGameObjectWithTag ("HeroName");
		if (heroName) {
			heroName.GetComponent<UILabel> ().text = PlayerPrefs.GetString ("hero_name", "Hero");
		}
		GameObject heroIcon = GameObject.FindGameObjectWithTag ("HeroIcon");
		if (heroIcon) {
			heroIcon.GetComponent<UISprite> ().spriteName = PlayerPrefs.GetString ("hero_icon", "head_u_02");
		}

		DestroyImmediate (this.gameObject);
	}
	
	void Start ()
	{
		inputName.value = PlayerPrefs.GetString ("hero_name", "Hero");
		string iconName = PlayerPrefs.GetString ("hero_icon", "head_u_02");
		UIToggle[] toggles = panIconList.GetComponentsInChildren<UIToggle> ();
		foreach (UIToggle toggle in toggles) {
			// Checks only the first toggle whose child sprite matches the saved icon.
			if (iconName.Equals (toggle.GetComponentInChildren<UISprite> ().spriteName)) {
				toggle.value = true;
				break;
			}
		}
		
		Constant.CheckFirstPersonalView ();

		nameOriginal = PlayerPrefs.GetString ("hero_name", "Hero");
		headOriginal = PlayerPrefs.GetString ("hero_icon", "head_u_02");
	}
	
	public void OnSubmit ()
	{
		string name = NGUIText.StripSymbols (inputName.value);
		string orign = PlayerPrefs.GetString ("hero_name", "Hero");
		// A name left empty after stripping symbols restores the saved name without writing. One
		// longer than 8 characters is cut, so Speedster99 becomes Speedste.
		if (!string.IsNullOrEmpty (name)) {
			if (name.Length > 8) {
				name = name.Substring (0, 8);
				inputName.value = name;
			}
			PlayerPrefs.SetString ("hero_name", name);
		} else {
			inputName.value = orign;
		}
	}
}
