using UnityEngine;

/// <summary>The logo splash and the developer test scene it leads to.</summary>
public static partial class Scenes
{
	static partial void RegisterTest ()
	{
		Engine.RegisterScene ("Logo", Logo);
		Engine.RegisterScene ("TestScene", TestScene);
	}

	static void Logo ()
	{
		Logo logo = Builder.Make<Logo> ("Logo");
		logo.gameObject.AddComponent<UISprite> ().spriteName = "logo";
		Open (logo);
	}

	static void TestScene ()
	{
		Mad ();
		// The Android side answers callBilling to the object named Test.
		Open (Builder.Make<Test> ("Test"));
		Open (Builder.Make<ShowVideoAds> ("ShowVideoAds"));
		// The test car: ChangeColor paints its Body's four slots (base, glass, colour, decal).
		ChangeColor car = Builder.Make<ChangeColor> ("LAMBORGHINI");
		Builder.Obj ("Body", car.transform).AddComponent<MeshRenderer> ().sharedMaterials = new[] {
			Resources.Load<Material> (MaterialFactory.VIEW_PATH + "View_Base"), null, null, null
		};
		Camera cam = Builder.Obj ("Camera", null, "MainCamera").AddComponent<Camera> ();
		cam.transform.position = new Vector3 (0, 3, -8);
		cam.transform.rotation = Quaternion.Euler (15, 0, 0);
		cam.gameObject.AddComponent<AdapterScript> ();
		cam.gameObject.AddComponent<CarShow> ().lookCar = car.transform;
		car.gameObject.AddComponent<RotateWithMouseBak> ().carCamera = cam;
		Open (car);
		Open (cam);
		Open (Builder.Make<EasingDemo> ("EasingDemo", null, null, e => {
			e.destination = new Vector3 (0, 0, 5);
			e.easing_option = EasingOption.Bounce;
		}));
	}
}
