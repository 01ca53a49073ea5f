/*
 * Builds the race prefabs once, at registration, and registers S01 to S05 to the same Road
 * builder. Road makes a UIRoot, then a RaceResource whose init gives it those prefabs, while
 * Builder.Fill makes its containers and lap planes. The rest of Road lays, from Loop's points and
 * the constants, a closed loop of waypoints both ways, the lap line, coin and nitro points and
 * four arrows. Open wakes the resource last.
 */
using UnityEngine;

/// <summary>
/// The race: the road scenes S01–S05 (one placeholder track) and the prefabs their RaceResource
/// holds: race sound, race camera, race manager with its HUD, pause and result dialogs.
/// </summary>
public static partial class Scenes
{
	// The track: two straights of STRAIGHT metres joined by half circles of RADIUS, points about
	// every ten metres, the road 2 * WIDE wide; corners ask for CORNER km/h.
	const float STRAIGHT = 250, RADIUS = 50, WIDE = 6, CORNER = 150;

	/// <summary>
	/// RegisterRace builds these and Road reads them on each load.
	/// </summary>
	static GameObject raceSound, raceCamera, raceManager, coin, nitro;

	static partial void RegisterRace ()
	{
		coin = Builder.Prefab ("Coin", null, go => Builder.Obj ("Mesh", go.transform).AddComponent<MeshRenderer> ());
		nitro = Builder.Prefab ("Nitro", null, go => go.AddComponent<MeshRenderer> ());
		// made without the generic rule: the race itself sets their other fields (car, target, sound, cars)
		raceSound = Builder.Prefab ("RaceSound", null, go => {
			SoundController s = go.AddComponent<SoundController> ();
			// Each clip carries only a name and a length in seconds, such as 2 for the engine.
			s.engineSound = Clip ("engine", 2);
			s.crashSound = Clip ("crash", 0.5f);
			s.skidSound = Clip ("skid", 1);
			s.toolSounds = new[] { Clip ("count_down", 4), Clip ("eat_coin", 0.3f), Clip ("eat_nitro", 0.5f), Clip ("fire_nitro", 1) };
		});
		raceCamera = Builder.Prefab ("RaceCamera", "MainCamera", go => {
			go.AddComponent<Camera> ();
			CarCamera c = go.AddComponent<CarCamera> ();
			c.blur = c.gameObject.AddComponent<RadialBlur> ();
			Renderer lines = Builder.Add<MeshRenderer> (go.transform, "NitroBackground");
			lines.material = new Material (Shader.Find ("Particles/Additive"));
			lines.gameObject.AddComponent<NitroBackground> ();
			// The third-person view sits 7 back and 2.5 up. The owner view sits only 0.3 back and
			// uses a damping of 10 instead of 5.
			c.thirdViewPoint = new CarCamera.ViewPoint { position = new Vector3 (0, 1, 2), distance = 7, height = 2.5f, velocityDamping = 5 };
			c.ownerViewPoint = new CarCamera.ViewPoint { position = new Vector3 (0, 1.2f, 1.5f), distance = 0.3f, height = 0.2f, velocityDamping = 10 };
		});
		raceManager = Builder.Prefab ("RaceManager", null, go => {
			RaceManager m = go.AddComponent<RaceManager> ();
			go.AddComponent<FPSCounter2> ();
			// RaceHud is the RaceUI init and runs before Fill. The UI is a child of the manager,
			// so it belongs to the same prefab.
			m.raceUI = Builder.Make<RaceUI_NGUI> ("RaceUI", m.transform, null, RaceHud);
		});
		for (int i = 1; i <= 5; i++) {
			Engine.RegisterScene ("S0" + i, Road);
		}
	}

	static AudioClip Clip (string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	static void RaceHud (RaceUI_NGUI ui)
	{
		Transform t = ui.transform;
		ui.map = Builder.Make<MiniMap> ("map", t, null, m => {
			Builder.Obj ("Map", m.transform).AddComponent<MeshRenderer> ().sharedMaterial = new Material (Shader.Find ("Unlit"));
			m.aiObject = Builder.Obj ("AIMarker", m.transform);
			m.aiObject.AddComponent<UISprite> ().spriteName = "ico_ai";
			m.aiObject.SetActive (false);
		});
		ui.labelTimes = Builder.Many<UILabel> (t, "labelTime", 3);
		ui.objNitroFull = Builder.Add<UISprite> (t, "objNitroFull").gameObject;
		ui.objNitroFull.GetComponent<UISprite> ().spriteName = "btn_n2o_full";
		// The full-nitro sprite blinks with an updateTime of 0.3 and starts hidden, as the
		// wrong-way sign does.
		ui.objNitroFull.AddComponent<Bling> ().updateTime = 0.3f;
		ui.objNitroFull.SetActive (false);
		ui.objNitroFire = Builder.Add<UISprite> (t, "objNitroFire").gameObject;
		ui.objNitroFire.AddComponent<Flash> ().spriteNames = new[] { "fire_1", "fire_2", "fire_3" };
		ui.objWrongWay = Builder.Add<UISprite> (t, "objWrongWay").gameObject;
		ui.objWrongWay.GetComponent<UISprite> ().spriteName = "ico_wrongway";
		ui.objWrongWay.SetActive (false);
		// the touch buttons: the sprite shown (named after its object, unless the HUD sets it) and the rect
		// touched, top left origin
		ui.btnTurnLeft = Touch (t, "btnTurnLeft", 0, 270, 180, 270);
		ui.btnTurnRight = Touch (t, "btnTurnRight", 780, 270, 180, 270);
		ui.btnBrakeLeft = Touch (t, "btnBrakeLeft", 180, 270, 160, 270);
		ui.btnBrakeRight = Touch (t, "btnBrakeRight", 620, 270, 160, 270);
		ui.btnNitro = Touch (t, "btnNitro", 400, 380, 160, 160);
		ui.btnSwitchInput = Touch (t, "btnSwitchInput", 720, 0, 80, 80);
		// spriteSwitchInput is the same UISprite that the switch button's target holds.
		ui.spriteSwitchInput = ui.btnSwitchInput.target.GetComponent<UISprite> ();
		ui.btnCamera = Touch (t, "btnCamera", 800, 0, 80, 80);
		ui.btnPause = Touch (t, "btnPause", 880, 0, 80, 80);
		ui.btnResetCar = Touch (t, "btnResetCar", 400, 200, 160, 100);
		// The reset button starts hidden and inactive.
		ui.btnResetCar.target.gameObject.SetActive (false);
		ui.btnResetCar.active = false;
		// These dialogs are made inside RaceHud, so the pause and result prefabs are built as part
		// of the RaceManager prefab's build.
		ui.dialogPausePrefab = Builder.Prefab<EventListen2DialogPause> ("DialogPause", null, d => {
			d.btnContinue = Builder.Button (d.transform, "btnContinue", "Continue");
			d.btnRestart = Builder.Button (d.transform, "btnRestart", "Restart");
			d.btnSetting = Builder.Button (d.transform, "btnSetting", "Settings");
			d.btnQuit = Builder.Button (d.transform, "btnQuit", "Quit");
		});
		ui.dialogSettingPrefab = Prefabs.Setting;
		ui.dialogResultPrefab = Builder.Prefab<EventListen2DialogResult> ("DialogResult", null, d => {
			d.gameObject.AddComponent<ResultAnimation> ();
			d.btnContinue = Builder.Button (d.transform, "btnContinue", "Continue");
			d.btnRestart = Builder.Button (d.transform, "btnRestart", "Restart");
			d.panRank = Builder.Obj ("panRank", d.transform);
			// Six rank rows, Rank1 to Rank6, each with a background, a head icon, a name, a car
			// name and a time.
			for (int i = 1; i <= 6; i++) {
				Transform row = Builder.Obj ("Rank" + i, d.panRank.transform).transform;
				Builder.Add<UISprite> (row, "Background");
				Builder.Add<UISprite> (row, "IconHead");
				Builder.Add<UILabel> (row, "TxtName");
				Builder.Add<UILabel> (row, "TxtCarName");
				Builder.Add<UILabel> (row, "TxtTime");
			}
		});
	}

	static RaceUI_ButtonX Touch (Transform hud, string name, float x, float y, float w, float h)
	{
		UISprite sprite = Builder.Add<UISprite> (hud, name);
		sprite.spriteName = name;
		return new RaceUI_ButtonX { target = sprite.transform, rectAction = new Rect (x, y, w, h) };
	}

	/// <summary>The placeholder track, the same for every road scene.</summary>
	static void Road ()
	{
		Mad ();
		// The UI root is activated before RaceResource is made, so it wakes first.
		Transform root = Builder.Obj ("UIRoot", null, "UIRoot").transform;
		Builder.Obj ("Camera", root).AddComponent<Camera> ();
		root.gameObject.SetActive (true);
		RaceResource res = Builder.Make<RaceResource> ("RaceResource", null, null, r => {
			r.raceSound = raceSound;
			r.raceCamera = raceCamera;
			r.raceManager = raceManager;
			r.mapTexture = new Texture2D (1024, 1024);
		});
		res.waypointContainer.gameObject.AddComponent<WayPointManager> ();
		res.waypointContainerReverse.gameObject.AddComponent<WayPointManager> ();
		Builder.Obj ("Rings", res.transform).AddComponent<Rings> ();
		Vector3[] loop = Loop ();
		for (int i = 0; i < loop.Length; i++) {
			Waypoint (res.waypointContainer, "WayPoint" + i, loop, i);
			// The reverse container takes the index loop.Length - i. With 80 points, i of 0 gives
			// 80, which Waypoint wraps to 0, and i of 1 gives 79, so it runs the loop backward
			// from the same start.
			Waypoint (res.waypointContainerReverse, "WayPoint" + i, loop, loop.Length - i);
		}
		// The lap line crosses the right straight at z -62.5, a quarter of the way up from its
		// start at -125.
		Vector3 line = new Vector3 (RADIUS, 0, -STRAIGHT / 4);
		res.lapPlane.transform.position = res.lapPlaneReverse.transform.position = line;
		res.lapPlaneReverse.transform.rotation = Quaternion.Euler (0, 180, 0);
		foreach (GameObject plane in new[] { res.lapPlane, res.lapPlaneReverse }) {
			Builder.Obj ("StartPoint", plane.transform).AddComponent<StartPointItem> ().transform.localPosition = Vector3.zero;
		}
		res.coinPointContainer.coinPrefab = coin;
		// Coins on the right straight sit 2.5 either side of its centre line at x 50. A heading of
		// 0 faces +z, the way the forward loop runs there, and 180 faces -z.
		Coins (res, new Vector3 (RADIUS - 2.5f, 0, -20), 0);
		Coins (res, new Vector3 (RADIUS + 2.5f, 0, 20), 180);
		Coins (res, new Vector3 (-RADIUS, 0, 50), 180);
		res.nitroPointContainer.nitroPrefab = nitro;
		foreach (Vector3 p in new[] { new Vector3 (RADIUS - 2.5f, 0, 80), new Vector3 (RADIUS + 2.5f, 0, -100), new Vector3 (-RADIUS, 0, 0) }) {
			Builder.Obj ("NitroPoint", res.nitroPointContainer.transform).AddComponent<NitroPointItem> ().transform.position = p;
		}
		RoadIndicatorManager arrows = Builder.Make<RoadIndicatorManager> ("RoadIndicators", res.transform);
		for (int i = 0; i < 4; i++) {
			// i * 80 / 4 picks points 0, 20, 40 and 60: (50,0,-125), (50,0,75), (-50,0,125) and
			// (-50,0,-75), each moved 6 along +x.
			Builder.Obj ("Arrow" + i, arrows.transform).transform.position = loop [i * loop.Length / 4] + Vector3.right * WIDE;
		}
		Open (res);
	}

	static void Coins (RaceResource res, Vector3 at, float heading)
	{
		Transform item = Builder.Obj ("CoinPoint", res.coinPointContainer.transform).AddComponent<CoinPointItem> ().transform;
		item.position = at;
		item.rotation = Quaternion.Euler (0, heading, 0);
	}

	static void Waypoint (Transform container, string name, Vector3[] loop, int index)
	{
		WayPointItem w = Builder.Obj (name, container).AddComponent<WayPointItem> ();
		// The modulo maps the reverse index loop.Length back to 0.
		w.transform.position = loop [index % loop.Length];
		w.LeftWide = w.RightWide = WIDE;
		// the half circles' points, but the first and last of each
		float z = Mathf.Abs (w.transform.position.z);
		// Straight points never pass an absolute z of 125. The threshold of 126 drops each arc's
		// first point, at z 125, and takes the next, at about 135.4.
		if (z > STRAIGHT / 2 + 1) {
			w.SoftBrakeSpeed = CORNER;
		}
	}

	/// <summary>The centre line: up the right straight, round the far half circle, down the left one.</summary>
	static Vector3[] Loop ()
	{
		System.Collections.Generic.List<Vector3> points = new System.Collections.Generic.List<Vector3> ();
		// With these constants straight is 25 and arc is 15, since pi * 50 / 10 is about 15.7, so
		// Loop returns 80 points.
		int straight = (int)(STRAIGHT / 10), arc = (int)(Mathf.PI * RADIUS / 10);
		for (int half = 0; half < 2; half++) {
			float sign = half == 0 ? 1 : -1;
			for (int i = 0; i < straight; i++) {
				// The right straight runs at x 50, with z from -125 in 10 metre steps to 115; the
				// left one mirrors it through the origin.
				points.Add (new Vector3 (sign * RADIUS, 0, sign * (-STRAIGHT / 2 + STRAIGHT * i / straight)));
			}
			for (int i = 0; i < arc; i++) {
				float a = Mathf.PI * i / arc;
				// Each arc centres on (0, 0, ±125) with radius 50, and a runs from 0 to 14π/15.
				// The first arc starts at (50, 0, 125) and peaks at z 175, and the next straight's
				// first point closes each half circle.
				points.Add (new Vector3 (sign * RADIUS * Mathf.Cos (a), 0, sign * (STRAIGHT / 2 + RADIUS * Mathf.Sin (a))));
			}
		}
		return points.ToArray ();
	}
}
