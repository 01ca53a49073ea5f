/*
 * Builds the prefabs that several scenes share into static fields, and registers two dialog
 * prefabs under the Resources paths the scripts load. Build must run before any scene that reads
 * these fields is built, and Scenes.RegisterAll calls it first.
 */
using UnityEngine;

/// <summary>Prefabs that several scenes hold or that the scripts load by path.</summary>
public static class Prefabs
{
	/// <summary>
	/// Scenes.Screen reads Music and MainScene reads SignIn, so both stay null until Build has run.
	/// </summary>
	public static GameObject SignIn, Music;
	// Built by the menu's registration (Scenes/Menu.cs); the map and car screens hold them too.
	public static GameObject Store, Personal, Setting, Quit, Help;

	public static void Build ()
	{
		Music = Builder.Prefab ("SoundBackground", "SoundBackground", go => {
			go.AddComponent<AudioSource> ().loop = true;
			go.AddComponent<TweenVolume> ();
			go.AddComponent<AlwayAudio> ();
		});
		SignIn = Builder.Prefab<EventListen2ViewSignIn> ("ViewSignIn", "ViewSingIn", v => {
			v.btnSignIn = Builder.Button (v.transform, "btnSignIn", "Sign in");
			// Builder.Fill makes no arrays, so the five day lists are built here, seven entries
			// each, numbered from 1, as in Coin1 to Coin7.
			v.coinList = Builder.Many<UILabel> (v.transform, "Coin", 7);
			// Objs calls SetActive(false) on each mark and border, so they start hidden.
			v.markList = Builder.Objs (v.transform, "Mark", 7, false);
			v.backgroundList = Builder.Many<UISprite> (v.transform, "Background", 7);
			v.borderList = Builder.Objs (v.transform, "Border", 7, false);
			v.btnList = new GameObject[7];
			for (int i = 0; i < 7; i++) {
				v.btnList [i] = Builder.Button (v.transform, "Day" + (i + 1));
				// Each day button comes from Builder.Button with a BoxCollider, which starts
				// disabled here.
				v.btnList [i].GetComponent<BoxCollider> ().enabled = false;
			}
		});
		Engine.RegisterPrefab ("Prefabs/UI/DialogAlert", Builder.Prefab<EventListen2DialogAlert> ("DialogAlert", "DialogAlert", d => {
			d.btnConfirm = Builder.Button (d.transform, "btnConfirm");
			d.btnCancel = Builder.Button (d.transform, "btnCancel");
			d.btnClose = Builder.Button (d.transform, "btnClose");
			d.txtBtn1 = Builder.Add<UILabel> (d.btnConfirm.transform, "txtBtn1");
			d.txtBtn1.text = "OK";
			d.txtBtn2 = Builder.Add<UILabel> (d.btnCancel.transform, "txtBtn2");
			d.txtBtn2.text = "Cancel";
		}));
		Engine.RegisterPrefab ("Prefabs/UI/ObjPay", Builder.Prefab<PayScript> ("ObjPay", "ObjPay"));
	}
}
