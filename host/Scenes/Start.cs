using UnityEngine;

public static partial class Scenes
{
	static void Welcome ()
	{
		Mad ();
		Open (Builder.Make<Welcome> ("Welcome"));
	}

	static void MainScene ()
	{
		Mad ();
		Open (Builder.Make<AudioControl> ("Music", null, null, a => a.soundBackgroundPrefab = Prefabs.Music));
		EventListen2Main menu;
		UIRoot (out menu);
		menu.txtCoinCount.tag = "TxtCoinCount";
		menu.txtHeroName.tag = "HeroName";
		menu.picIconName.tag = "HeroIcon";
		menu.prefabViewSignIn = Prefabs.SignIn;
		menu.prefabDialogQuit = Prefabs.Quit;
		menu.helpPrefab = Prefabs.Help;
		menu.settingPrefab = Prefabs.Setting;
		menu.dialogStorePrefab = Prefabs.Store;
		menu.viewPersonalPrefab = Prefabs.Personal;
		Open (menu);
	}
}
