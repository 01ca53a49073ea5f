/*
 * Builds the car select screen's assets once, at registration: one model prefab per CarData line,
 * plus the paint item and the upgrade view, which the registered scene lambda captures. Each load
 * of CarSelScene then makes a new UIRoot whose EventListen2Car init wires cameras, buttons, panels
 * and the coin animation. Builder.Fill then creates any public field still empty, and HeroTags
 * tags three of those. Open activates the root last, so its scripts wake with the references set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The car select screen and garage (CarSelScene), its prefabs and the car models.</summary>
public static partial class Scenes
{
	static partial void RegisterCar ()
	{
		GameObject[] cars = CarPrefabs ();
		GameObject item = Builder.Prefab<EventListen2ItemCarPaint> ("ItemCarPaint", null, i => {
			i.gameObject.AddComponent<UIButton> ();
			UIToggle toggle = i.gameObject.AddComponent<UIToggle> ();
			// NGUI lets only one toggle of a nonzero group be on at a time, so the paint items act
			// as one choice. onChange calls the item's OnChange by name.
			toggle.group = 7;
			toggle.onChange.Add (new EventDelegate (i, "OnChange"));
		});
		GameObject upgrade = Builder.Prefab<EventListen2ViewUpgrade> ("ViewUpgrade", "ViewUpgrade", v => {
			// An empty string, unlike null, still makes Builder.Button add a Label child, left
			// blank.
			v.btnUpMaxVelocity = CarButton (v.transform, "btnUpMaxVelocity", "");
			v.btnUpAcceleration = CarButton (v.transform, "btnUpAcceleration", "");
			v.btnUpControl = CarButton (v.transform, "btnUpControl", "");
			// The out parameters hand each stat's two new objects straight to the view's fields.
			UpgradeStat (v, "MaxVelocity", out v.panProgressMaxVelocity, out v.labelMaxMaxVelocity);
			UpgradeStat (v, "Acceleration", out v.panProgressAcceleration, out v.labelMaxAcceleration);
			UpgradeStat (v, "Control", out v.panProgressControl, out v.labelMaxControl);
		});
		// The lambda captures the three, so every load of the scene reuses the same prefab
		// objects.
		Engine.RegisterScene ("CarSelScene", () => CarSelScene (cars, item, upgrade));
	}

	/// <summary>
	/// A model for each car of CarData, registered under Prefabs/Vehicles/ where CarFacotry loads it: a
	/// Body with base, glass, colour and decal materials, the lights and wheels CarLightRotation looks
	/// for, the blob shadow and the exhaust's nitro flame.
	/// </summary>
	public static GameObject[] CarPrefabs ()
	{
		List<GameObject> cars = new List<GameObject> ();
		// CarData is split into lines, and each line's id is the text before its first comma. An
		// empty line, such as the one after a trailing newline, gives an empty id and is skipped.
		foreach (string line in ((TextAsset)Resources.Load ("CarData")).text.Split ('\n')) {
			string id = line.Split (',') [0];
			if (id == "") {
				continue;
			}
			cars.Add (Builder.Prefab (id, null, car => {
				Renderer body = Builder.Add<MeshRenderer> (car.transform, "Body");
				// The four slots come in the order base, glass, colour, decal, each a Diffuse
				// material named after the id. For an id A1 they are A1_Base, A1_Glass, A1_Color
				// and A1_Img.
				body.sharedMaterials = Array.ConvertAll (new[] { "Base", "Glass", "Color", "Img" }, m => new Material (Shader.Find ("Diffuse")) { name = id + "_" + m });
				foreach (string part in new[] { "LightF1", "LightF2", "LightR1", "LightR2" }) {
					Builder.Add<MeshRenderer> (car.transform, part).material = new Material (Shader.Find ("Particles/Additive"));
				}
				Builder.Objs (car.transform, "WheelF", 2);
				Builder.Objs (car.transform, "WheelR", 2);
				Builder.Add<BlobShadowController> (car.transform, "BlobShadow");
				Renderer fire = Builder.Add<MeshRenderer> (car.transform, "NitroFire");
				fire.material = new Material (Shader.Find ("Particles/Additive"));
				fire.gameObject.AddComponent<NitroFire> ();
			}));
			// The last list entry is the prefab just added, registered under Prefabs/Vehicles/
			// plus its id.
			Engine.RegisterPrefab ("Prefabs/Vehicles/" + id, cars [cars.Count - 1]);
		}
		return cars.ToArray ();
	}

	/// <summary>A stat's level bars (a frame and five levels) and its MAX label, hidden until the top level.</summary>
	static void UpgradeStat (EventListen2ViewUpgrade v, string stat, out GameObject bars, out GameObject max)
	{
		bars = Builder.Obj ("panProgress" + stat, v.transform);
		// Makes six textures, Bar1 to Bar6: the frame and the five levels.
		Builder.Many<UITexture> (bars.transform, "Bar", 6);
		max = Builder.Obj ("labelMax" + stat, v.transform);
		max.SetActive (false);
	}

	/// <summary>A stat's bar, tagged with the ForegroundNew sprite that previews an upgrade, and its value label.</summary>
	static void CarStat (EventListen2Car c, int i, string stat, out UISlider slider, out UILabel value)
	{
		slider = Builder.Add<UISlider> (c.transform, "Slider" + stat);
		slider.tag = "Slider" + stat;
		// progressNew must already hold three entries. CarSelScene creates the array before the
		// three calls, and i picks the stat's slot.
		c.progressNew [i] = Builder.Add<UISprite> (slider.transform, "ForegroundNew");
		// At width zero the preview sprite shows nothing until a width is set.
		c.progressNew [i].width = 0;
		value = Builder.Add<UILabel> (c.transform, "Val" + stat);
		value.tag = "Val" + stat;
	}

	/// <summary>A button as the car screen's are made: collider, press scale, click sound, its label.</summary>
	static GameObject CarButton (Transform parent, string name, string text = null)
	{
		GameObject b = Builder.Button (parent, name, text);
		b.AddComponent<UIButtonScale> ();
		b.AddComponent<UIPlaySound> ();
		return b;
	}

	static void CarSelScene (GameObject[] cars, GameObject item, GameObject upgrade)
	{
		Screen ();
		// Make runs this init before Builder.Fill, so every field set here is kept and only fields
		// left empty get a child named after them.
		EventListen2Car car = Builder.Make<EventListen2Car> ("UIRoot", null, "UIRoot", c => {
			Transform t = c.transform;
			c.hudCamera = Builder.Obj ("hudCamera", t);
			c.hudCamera.AddComponent<Camera> ();
			c.mainCamera = Builder.Obj ("mainCamera", t, "MainCamera");
			c.lightCamera = Builder.Obj ("lightCamera", t);
			c.carView = Builder.Obj ("carView", t);
			c.carShow = Builder.Obj ("carShow", c.carView.transform);
			c.showCar = Builder.Obj ("showCar", c.carShow.transform);
			// RotateWithMouse gets both cameras and the car script. carShow sits under carView and
			// holds showCar.
			RotateWithMouse rotate = c.carShow.AddComponent<RotateWithMouse> ();
			rotate.carCamera = c.mainCamera.AddComponent<Camera> ();
			rotate.lightCamera = c.lightCamera.AddComponent<Camera> ();
			rotate.carScript = c;
			c.btnUpgrade = CarButton (t, "btnUpgrade");
			c.btnChangePaint = CarButton (t, "btnChangePaint");
			c.btnPersonal = CarButton (t, "btnPersonal");
			c.btnCharge = CarButton (t, "btnCharge");
			c.btnFreeCoin = CarButton (t, "btnFreeCoin");
			c.btnCollider = CarButton (t, "btnCollider");
			c.btnStart = CarButton (t, "btnStart", "Start");
			c.panBar = Builder.Obj ("panBar", t);
			c.btnBack = CarButton (c.panBar.transform, "btnBack");
			Builder.Add<UISprite> (c.btnBack.transform, "Background").spriteName = "btn_back";
			// The buy-paint button gets a blank label and an iconCoin texture, then starts hidden,
			// as panPaintAll does.
			c.btnBuyPaint = CarButton (t, "btnBuyPaint", "");
			Builder.Add<UITexture> (c.btnBuyPaint.transform, "iconCoin");
			c.btnBuyPaint.SetActive (false);
			c.panPaintAll = Builder.Obj ("panPaintAll", t);
			c.panPaintAll.SetActive (false);
			c.btnPaintAll1 = CarButton (c.panPaintAll.transform, "btnPaintAll1", "Unlock all");
			c.panSelCar = Builder.Obj ("panSelCar", t);
			c.btnCarSelPre = CarButton (c.panSelCar.transform, "btnCarSelPre");
			c.btnCarSelNext = CarButton (c.panSelCar.transform, "btnCarSelNext");
			c.panLock = Builder.Obj ("panLock", t);
			c.btnLocked = CarButton (c.panLock.transform, "btnLocked");
			c.btnUnlock = CarButton (c.panLock.transform, "btnUnlock");
			c.iconCoin = Builder.Obj ("iconCoin", c.btnUnlock.transform);
			c.txtMoneyNeed = Builder.Add<UILabel> (c.btnUnlock.transform, "txtMoneyNeed");
			c.panLevel = Builder.Obj ("panLevel", t);
			c.texSelLevel = Builder.Add<UILabel> (c.panLevel.transform, "texSelLevel");
			c.iconCar = Builder.Add<UISprite> (c.panLevel.transform, "iconCar");
			c.txtCar = Builder.Add<UILabel> (c.panLevel.transform, "txtCar");
			c.panPayStart = Builder.Obj ("panPayStart", t);
			c.panPayStart.SetActive (false);
			c.txtPay = Builder.Add<UILabel> (c.panPayStart.transform, "txtPay");
			// Three slots, one per stat, which the CarStat calls below fill; the array must exist
			// before those calls.
			c.progressNew = new UISprite[3];
			CarStat (c, 0, "MaxVelocity", out c.maxVelocityProgress, out c.maxVelocitVal);
			CarStat (c, 1, "Acceleration", out c.accelerationProgress, out c.accelerationVal);
			CarStat (c, 2, "Control", out c.controllabilityProgress, out c.controllabilityVal);
			// The coin animation: its clip's events light the particles and then enter the race.
			c.imgCoinCopy = Builder.Obj ("imgCoinCopy", t);
			c.imgCoinCopy.SetActive (false);
			// The animation object starts inactive, and its sound does not play on wake.
			c.imgCoinCopy.AddComponent<AudioSource> ().playOnAwake = false;
			ImgCoinAnimation coins = c.imgCoinCopy.AddComponent<ImgCoinAnimation> ();
			coins.panPayStart = c.panPayStart;
			coins.lightbeams = Builder.Add<ParticleRenderer> (c.imgCoinCopy.transform, "lightbeams").gameObject;
			coins.lightbeams2 = Builder.Add<ParticleRenderer> (c.imgCoinCopy.transform, "lightbeams2").gameObject;
			// Both particle renderers start disabled.
			coins.lightbeams.renderer.enabled = coins.lightbeams2.renderer.enabled = false;
			coins.coinUse_light = Builder.Obj ("coinUse_light", c.imgCoinCopy.transform);
			coins.coinUse_light.SetActive (false);
			Animation anim = c.imgCoinCopy.AddComponent<Animation> ();
			// The Animation component starts disabled. In CoinUse, ShowParticle fires at 0.5 s and
			// AnimationPanPayStart 0.7 s later, at 1.2 s, each called by name on this object's
			// scripts.
			anim.enabled = false;
			anim.clip = new AnimationClip { name = "CoinUse" };
			anim.clip.AddEvent (new AnimationEvent { time = 0.5f, functionName = "ShowParticle" });
			anim.clip.AddEvent (new AnimationEvent { time = 1.2f, functionName = "AnimationPanPayStart" });
			// These run at scene load, after registration, so Prefabs.Store and Prefabs.Personal
			// have already been set by RegisterMenu.
			c.dialogStorePrefab = Prefabs.Store;
			c.viewPersonalPrefab = Prefabs.Personal;
			c.viewUpgradePrefab = upgrade;
			c.itemCarPaintPrefab = item;
			c.carPrefabList = cars;
		});
		// The init does not set these three fields, so they are the children that Fill made.
		HeroTags (car.txtCoinCount, car.txtHeroName, car.picIconName);
		Open (car);
	}
}
