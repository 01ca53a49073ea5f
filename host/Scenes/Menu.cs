/*
 * Builds the menu's overlay prefabs into the static fields of Prefabs. MainScene and the map, car
 * and race screens read these fields when they load.
 */
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The main menu's overlays (also held by the map, car and race screens) and the pay object.</summary>
	static partial void RegisterMenu ()
	{
		Prefabs.Setting = Builder.Prefab<EventListen2Setting> ("ViewSetting", "DialogSetting", s => {
			s.btnSelectGravity = Builder.Button (s.transform, "btnSelectGravity");
			Builder.Add<PhoneShake> (s.btnSelectGravity.transform, "imgPhone");
			// The view's own camera gets an AudioListener that starts disabled.
			Builder.Obj ("Camera", s.transform).AddComponent<Camera> ().gameObject.AddComponent<AudioListener> ().enabled = false;
			// GetFields returns the public fields. Those starting with back get a UITexture
			// child's GameObject and those starting with txt get a UILabel child's, so Fill later
			// skips them.
			foreach (FieldInfo f in typeof(EventListen2Setting).GetFields ()) {
				if (f.Name.StartsWith ("back")) {
					f.SetValue (s, Builder.Add<UITexture> (s.transform, f.Name).gameObject);
				} else if (f.Name.StartsWith ("txt")) {
					f.SetValue (s, Builder.Add<UILabel> (s.transform, f.Name).gameObject);
				}
			}
		});
		Prefabs.Personal = Builder.Prefab<EventListen2ViewPersonal> ("ViewPersonal", "ViewPersonal", v => {
			v.inputName = Builder.Add<UIInput> (v.transform, "inputName");
			v.inputName.label = Builder.Add<UILabel> (v.inputName.transform, "Label");
			v.inputName.onSubmit.Add (new EventDelegate (v, "OnSubmit"));
			v.panIconList = Builder.Obj ("panIconList", v.transform);
			for (int i = 1; i <= 6; i++) {
				// The init makes each icon its own itemIcon. The toggles in group 7 leave one icon
				// chosen, and the sprite names run from head_u_01 to head_u_06.
				IconSelect icon = Builder.Make<IconSelect> ("Icon" + i, v.panIconList.transform, null, c => c.itemIcon = c.gameObject);
				UIToggle toggle = icon.gameObject.AddComponent<UIToggle> ();
				toggle.group = 7;
				toggle.onChange.Add (new EventDelegate (icon, "OnChange"));
				Builder.Add<UISprite> (icon.transform, "Head").spriteName = "head_u_0" + i;
			}
		});
		Prefabs.Store = Builder.Prefab<EventListen2DialogStore> ("DialogStore", "DialogStore", d => {
			d.txtCoinCount = Builder.Many<UILabel> (d.transform, "Coins", 3);
			d.txtDiscount = Builder.Many<UILabel> (d.transform, "Discount", 3);
			d.txtMoney = Builder.Many<UILabel> (d.transform, "Price", 3);
			// Three packs, each with a coin label, a discount label and a price label that starts
			// as $.
			foreach (UILabel price in d.txtMoney) {
				price.text = "$";
			}
		});
		Prefabs.Quit = Builder.Prefab<EventListen2DialogQuit> ("DialogQuit", "DialogQuit");
		Prefabs.Help = Builder.Prefab<EventListen2Help> ("ViewHelp", "ViewHelp");
	}
}
