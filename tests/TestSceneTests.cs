/*
 * Exercises the TestScene debug screen reached from the Logo scene. It checks the billing test
 * button and the race buttons, each of which must load its track and finish with a result. It also
 * checks that the Change button cycles car paints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TestSceneTests : GameTest
{
	[Fact]
	public void TheLogoWaitsFiveSecondsThenTestPayIsAnsweredUnpaid ()
	{
		Start ("Logo");
		// Checking at 4.9 and then at 5.1 seconds brackets the five-second switch.
		Run ("wait 4.9");
		Assert.Equal ("Logo", Application.loadedLevelName);
		Run ("wait 0.2");
		Assert.Equal ("TestScene", Application.loadedLevelName);
		Run ("gui Test Pay", "wait 0.1");
		// Both the billing call and its failed consume must appear in the captured output.
		Assert.Contains ("callBilling(3)", Output.ToString ());
		Assert.Contains ("onConsumeFinished:fail", Output.ToString ());
		Run ("key Escape");
		Assert.True (Engine.QuitRequested);
		NoErrors ();
	}

	/// <summary>
	/// Each row gives a button label, an index into RaceConfig.LEVELS, the expected road scene and
	/// the direction.
	/// </summary>
	[Theory]
	[InlineData ("香港123", 0, "S02", RaceConfig.RoadDirection.Positive)]
	[InlineData ("ShangHai R", 5, "S04", RaceConfig.RoadDirection.Reverse)]
	public void EachButtonStartsARaceOnItsTrackThatRunsToItsResult (string button, int level, string road, RaceConfig.RoadDirection direction)
	{
		Start ("TestScene");
		Run ("wait 0.1", "gui " + button, "wait 3");
		// Assert.Same requires the very LEVELS entry, not an equal copy.
		Assert.Same (RaceConfig.LEVELS [level], RaceManager.levelConfig);
		Assert.Equal (direction, RaceManager.levelConfig.direction);
		Assert.Equal (RaceConfig.VehicleID.LAMBORGHINI, RaceManager.heroVehicle.id);
		Assert.Equal ("TestScene", Constant.SceneNameLast);
		Assert.Equal (road, Application.loadedLevelName);
		// Ninety seconds lets the race end and show a result beginning "No.".
		Run ("wait 90");
		Assert.StartsWith ("No.", Text ("txtMain"));
		NoErrors ();
	}

	[Fact]
	public void ChangeCyclesThreePaints ()
	{
		Start ("TestScene");
		string[][] seen = new string[5][];
		for (int i = 0; i < 5; i++) {
			Run ("gui Change");
			// Skip(1) ignores the first material slot and compares only the rest.
			seen [i] = Find ("Body").renderer.sharedMaterials.Skip (1).Select (m => m.name).ToArray ();
		}
		Assert.Equal (new[] { "View_Glass_Black", "View_Color_Red", "View_Img_V06_Black" }, seen [0]);
		Assert.Equal (new[] { "View_Glass_Blue", "View_Color_Blue", "View_Img_V06_White" }, seen [1]);
		Assert.Equal (new[] { "View_Glass_Brown", "View_Color_Yellow", "View_Img_V07_Red" }, seen [2]);
		// The period is three, so the fourth and fifth presses repeat the first and second.
		Assert.Equal (seen [0], seen [3]);
		Assert.Equal (seen [1], seen [4]);
		NoErrors ();
	}
}
