/*
 * Builds the Welcome scene and the main menu. MainScene copies the shared prefabs from Prefabs
 * into the menu script before Open wakes it.
 */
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
		Screen ();
		EventListen2Main menu;
		UIRoot (out menu);
		HeroTags (menu.txtCoinCount, menu.txtHeroName, menu.picIconName);
		menu.prefabViewSignIn = Prefabs.SignIn;
		menu.prefabDialogQuit = Prefabs.Quit;
		menu.helpPrefab = Prefabs.Help;
		menu.settingPrefab = Prefabs.Setting;
		menu.dialogStorePrefab = Prefabs.Store;
		menu.viewPersonalPrefab = Prefabs.Personal;
		Open (menu);
	}
}
