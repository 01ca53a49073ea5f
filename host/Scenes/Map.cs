/*
 * Builds the map screen's two card prefabs once, at registration, and builds the map and loading
 * scenes on each load. MapSelScene lets Builder.Fill make the script's fields as children of the
 * root. It then adds NGUI components to some of them and regroups others with Nest before Open
 * wakes the scripts.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// RegisterMap sets these and MapSelScene reads them, so the scene needs registration to have
	/// run first.
	/// </summary>
	static GameObject itemInstance, itemPlayer;

	/// <summary>The map select with its level and rival cards, and the loading screen.</summary>
	static partial void RegisterMap ()
	{
		itemInstance = Builder.Prefab<EventListen2ItemInstance> ("ItemInstance", "ItemInstance", c => {
			c.panLock = Builder.Obj ("panLock", c.transform);
			c.btnLocked = Builder.Button (c.panLock.transform, "btnLocked");
			c.btnUnlock = Builder.Button (c.panLock.transform, "btnUnlock");
			c.iconCoin = Builder.Obj ("iconCoin", c.panLock.transform);
			c.coinCount = Builder.Add<UILabel> (c.panLock.transform, "coinCount");
			c.panCup = Builder.Obj ("panCup", c.transform);
			c.imgCup = Builder.Add<UISprite> (c.panCup.transform, "imgCup");
			c.panStar = Builder.Obj ("panStar", c.transform);
			Builder.Many<UISprite> (c.panStar.transform, "Star", 5);
			c.itemInstance = Builder.Obj ("itemInstance", c.transform);
			c.itemInstance.AddComponent<BoxCollider> ();
		});
		itemPlayer = Builder.Prefab<EventListen2ItemPlayer> ("ItemPlayer", null, p => p.gameObject.AddComponent<UIPanel> ());
		Engine.RegisterScene ("MapSelScene", MapSelScene);
		Engine.RegisterScene ("LoadingScene", LoadingScene);
	}

	static void MapSelScene ()
	{
		Screen ();
		EventListen2Map map;
		UIRoot (out map);
		HeroTags (map.txtCoinCount, map.txtHeroName, map.picIconName);
		// btnContinue is a bare child made by Fill, so the button parts and a Label are added
		// here.
		map.btnContinue.AddComponent<UIButton> ();
		map.btnContinue.AddComponent<UIButtonScale> ();
		map.btnContinue.AddComponent<UIPlaySound> ();
		Builder.Add<UILabel> (map.btnContinue.transform, "Label");
		map.viewScroll.AddComponent<UIPanel> ();
		map.mapGrid.AddComponent<UICenterOnChild> ();
		map.panPlayers.AddComponent<UIPanel> ();
		// Fill named the object after the field; here it is renamed with a capital P.
		map.panPlayers.name = "PanPlayers";
		// The panels hold their labels, so a medal without a condition hides with its texts.
		Nest (map.viewScroll, map.mapGrid);
		Nest (map.panCupGold, map.txtConditionGold, map.txtCoinGold);
		Nest (map.panCupSilver, map.txtConditionSilver, map.txtCoinSilver);
		Nest (map.panCupCopper, map.txtConditionCopper, map.txtCoinCopper);
		// The medal panels move under panCup only after their own labels have been moved into
		// them.
		Nest (map.panCup, map.panCupGold, map.panCupSilver, map.panCupCopper);
		Nest (map.panResult, map.txtRank, map.txtRecord, map.txtNewRecord);
		Nest (map.panInfo, map.txtMapName, map.txtRule, map.iconCar, map.txtCar);
		map.ItemInstancePrefab = itemInstance;
		map.itemPlayerPrefab = itemPlayer;
		map.dialogStorePrefab = Prefabs.Store;
		map.viewPersonalPrefab = Prefabs.Personal;
		Open (map);
	}

	static void LoadingScene ()
	{
		Mad ();
		Init4Loading loading;
		UIRoot (out loading);
		Builder.Add<Waiting> (loading.transform, "imgWaiting");
		Open (loading);
	}

	static void Nest (Object parent, params Object[] children)
	{
		// Nest accepts a GameObject or a Component; any other Object fails the cast with
		// InvalidCastException.
		Transform p = parent is GameObject ? ((GameObject)parent).transform : ((Component)parent).transform;
		foreach (Object c in children) {
			(c is GameObject ? ((GameObject)c).transform : ((Component)c).transform).parent = p;
		}
	}
}
