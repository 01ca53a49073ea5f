/*
 * Fills one player row with a red background for the hero and white for others, plus head sprite
 * and name; ShowHeroInfo instead reads the hero's saved icon and name, defaulting to head_u_02 and
 * Hero.
 */
using UnityEngine;

public class EventListen2ItemPlayer : MonoBehaviour
{
	public UIWidget background;
	public UISprite iconHead;
	public UILabel txtName;

	private GameObject uiRoot;

	void Awake ()
	{
	}
	
	void Start ()
	{
	}
	
	public void ShowInfo (RaceConfig.VehicleInfo player)
	{
		if (!player.isHero) {
			background.color = new Color(1,1,1);
		} else {
			background.color = new Color (0.99f, 0.05f, 0.11f);
		}
		
		iconHead.spriteName = player.imgHead;
		txtName.text = player.namePlayer;
	}

	public void ShowHeroInfo ()
	{
		background.color = new Color (0.99f, 0.05f, 0.11f);
		iconHead.spriteName = PlayerPrefs.GetString ("hero_icon", "head_u_02");
		txtName.text = PlayerPrefs.GetString ("hero_name", "Hero");
	}
}
