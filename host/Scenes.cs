using UnityEngine;

/// <summary>
/// Registers each scene the game loads, and the prefabs that Resources.Load finds, with the engine
/// stand-in. Each scene lives in Scenes/; prefabs shared by several scenes in Prefabs.
/// </summary>
public static partial class Scenes
{
	public static void RegisterAll ()
	{
		Prefabs.Build ();
		Engine.RegisterScene ("Welcome", Welcome);
		Engine.RegisterScene ("MainScene", MainScene);
		RegisterMenu ();
		RegisterMap ();
		RegisterCar ();
		RegisterRace ();
		RegisterTest ();
	}

	// Each area of the game registers its scenes and prefabs in its own file under Scenes/.
	static partial void RegisterMenu ();
	static partial void RegisterMap ();
	static partial void RegisterCar ();
	static partial void RegisterRace ();
	static partial void RegisterTest ();

	/// <summary>Activates a built root: its scripts wake as a loaded scene's do.</summary>
	public static T Open<T> (T root) where T : Component
	{
		root.gameObject.SetActive (true);
		return root;
	}

	/// <summary>The ad manager; every scene holds one so that any scene can be the first.</summary>
	public static void Mad ()
	{
		Builder.Make<Mad> ("Mad").gameObject.SetActive (true);
	}

	/// <summary>What every menu screen holds: the ad manager and the music object.</summary>
	public static void Screen ()
	{
		Mad ();
		Open (Builder.Make<AudioControl> ("Music", null, null, a => a.soundBackgroundPrefab = Prefabs.Music));
	}

	/// <summary>The labels the dialogs update by tag: coins, hero name and icon.</summary>
	public static void HeroTags (UILabel coins, UILabel name, UISprite icon)
	{
		coins.tag = "TxtCoinCount";
		name.tag = "HeroName";
		icon.tag = "HeroIcon";
	}

	/// <summary>The NGUI root with its camera, tagged as the dialogs look for it.</summary>
	public static Transform UIRoot<T> (out T script) where T : Component
	{
		script = Builder.Make<T> ("UIRoot", null, "UIRoot");
		Builder.Obj ("Camera", script.transform, "MainCamera").AddComponent<Camera> ();
		return script.transform;
	}
}
