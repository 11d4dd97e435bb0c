/*
 * Level 12 is driven through text scripts passed to Run, and each test checks the results through
 * Active, Sprite and Pref. Open builds the canvas, side panel, face parts and seven tools, wires
 * them into Level12Controller and switches the level on. Each test then drags tools with Hold or
 * Run. Tests that start past the first step call Unlock to enable a later tool's drag script
 * directly. PutMaskOn runs the mask step, and optionally the cucumber step, so later tests can
 * begin from those stages.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Level 12, face care: the tools on the side panel, the face they work on, the win and the buttons.
public class Level12Tests : Play
{
	/// <summary>
	/// Prefix for the face parts, with a trailing slash so a part name can be appended directly.
	/// </summary>
	const string Character = "Level12/MainCharacter/";

	public Level12Tests()
	{
		// These dragging flags are static, so they outlive the test instance that xUnit creates
		// for each test. Clearing them here stops a drag left open in one test from counting as
		// held in the next.
		DragsHandler12.isSoapDragging = DragsHandler12.isShowerDragging = DragsHandler12.isTowelDragging = false;
		DragsHandler12.isTwizzerDragging = DragsHandler12.isPimpleDragging = false;
		DragsHandler12.isMaskBrushDragging = DragsHandler12.isCucumberDragging = false;
	}

	/// <summary>
	/// Path of side-panel tool n; for example, Tool(3) is
	/// "Level12/MainSidePanel/PanelDrag/MainBarItem3/Item3a". The test at 65 ties Tool(1) to
	/// isSoapDragging.
	/// </summary>
	static string Tool(int n) { return $"Level12/MainSidePanel/PanelDrag/MainBarItem{n}/Item{n}a"; }

	// The level's canvas with its panel, tools, face and hint hands, switched on as the game does.
	string Open(string screen = "1024 768", double wait = 3.5)
	{
		// The screen line comes first so the opening sees the size it must pick a tutorial for.
		// The level, panel, character and game-over canvas start off, so only the level's own
		// startup switches them on.
		var s = $"screen {screen}\nobj Level12 off\nobj Level12/MainSidePanel off\nobj Level12/MainCharacter off\nobj GameOverCanvas off\n";
		s += "obj Level12/MainTutorial/iPhone off\nobj Level12/MainTutorial/iPad off\n";
		foreach (var part in new[] { "FaceMask", "Cucumber1", "Cucumber2" }) s += $"obj {Character}{part} off\n";
		// The eyes get Item12, which makes them the drop targets PutMaskOn aims the cucumbers at.
		foreach (var eye in new[] { "LeftEye", "RightEye" }) s += $"obj {Character}Eyes/{eye}\nadd {Character}Eyes/{eye} Item12\n";
		for (int i = 1; i <= 3; i++) s += $"obj {Character}EyeBrows/LeftEyeBrow0{i}\nobj {Character}EyeBrows/RightEyeBrow0{i}\n";
		for (int i = 1; i <= 4; i++) s += $"obj {Character}Pimples/Pimple0{i}\n";
		// Each tool and its dragging image start off, and each tool gets its own DragsHandler12.
		for (int n = 1; n <= 7; n++) s += $"obj {Tool(n)} off\nobj {Tool(n)}/Item{n}aDragging off\nadd {Tool(n)} DragsHandler12\n";
		s += "add Level12 TutorialManagerMain12\nadd Level12 Level12Controller\n";
		s += "set Level12 Level12Controller.Level12Canvas @Level12\nset Level12 Level12Controller.GameOverCanvas @GameOverCanvas\n";
		s += "set Level12 Level12Controller.MainSidePanel @Level12/MainSidePanel\nset Level12 Level12Controller.MainCharacter @Level12/MainCharacter\n";
		// Controller slots are zero-based, so tool n goes into MainSidePanelItems[n - 1]; tool 7
		// lands in slot 6.
		for (int n = 1; n <= 7; n++) s += $"set Level12 Level12Controller.MainSidePanelItems[{n - 1}] @{Tool(n)}\n";
		// Invariant formatting keeps a wait such as 3.5 written with a dot under a culture whose
		// decimal separator is a comma. The default 3.5 seconds lets the whole opening finish.
		return Run(s + System.FormattableString.Invariant($"on Level12\nwait {wait}"));
	}

	// What the previous step does for a tool: enables its drag script.
	void Unlock(int n) { Obj(Tool(n)).GetComponent<DragsHandler12>().enabled = true; }

	/// <summary>
	/// Drags tool n to the point "at", holds it there for the given seconds, releases it and waits
	/// 0.6 seconds more. It returns the script output so callers can count the sounds it logged.
	/// </summary>
	string Hold(int n, string at, double seconds)
	{
		return Run(System.FormattableString.Invariant($"drag {Tool(n)}\nmove {at}\nwait {seconds}\nrelease\nwait 0.6"));
	}

	/// <summary>
	/// Holding the mask tool for 9 seconds is long enough for the test at 135 to see the final mask
	/// sprite, Mask/4. With cucumbers set, tool 7 is dropped on each eye in turn.
	/// </summary>
	void PutMaskOn(bool cucumbers)
	{
		Unlock(6);
		Hold(6, "0.5 0.3", 9);
		if (cucumbers) Run($"drag {Tool(7)}\ndrop {Character}Eyes/LeftEye\ndrag {Tool(7)}\ndrop {Character}Eyes/RightEye\nwait 1");
	}

	/// <summary>
	/// The wide 1136x640 screen must show the iPhone tutorial, and 1024x768 must show the iPad one,
	/// never both.
	/// </summary>
	[Theory]
	[InlineData("1136 640", "iPhone", "iPad")]
	[InlineData("1024 768", "iPad", "iPhone")]
	public void OpeningShowsToolsOneByOneThenCharacterAndHint(string screen, string tutorial, string other)
	{
		// Stopping at 0.8 seconds catches the opening midway, after the first tool appears and
		// before the second tool and the character do.
		Assert.Contains("[music] Background[2] (loop)", Open(screen, 0.8));
		Assert.True(Active("Level12/TopBar") && Active("Level12/TargetButton") && Active("Level12/MainSidePanel"));
		Assert.True(Active(Tool(1)));
		Assert.False(Active(Tool(2)) || Active("Level12/MainCharacter"));
		// 0.8 plus 2.7 gives the same 3.5 seconds Open waits by default, by which time all seven
		// tools, the character and the first hint hand are up.
		Run("wait 2.7");
		Assert.True(Active(Tool(7)) && Active("Level12/MainCharacter") && Active("Level12:PointerHands[0]"));
		Assert.True(Active("Level12/MainTutorial/" + tutorial));
		Assert.False(Active("Level12/MainTutorial/" + other));
		Run($"drag {Tool(1)}\nmove 0.1 0.9\nwait 0.2");
		Assert.True(DragsHandler12.isSoapDragging && Active(Tool(1) + "/Item1aDragging"));
		// While the soap is held, its dragging image tracks the pointer's height to within one
		// unit.
		Assert.InRange(Obj(Tool(1) + "/Item1aDragging").transform.position.y - Input.mousePosition.y, -1, 1);
		Assert.Equal("GamePlayScene/Level12/Help/Help_1", Sprite("Level12/Help"));
		Run("release\nwait 1.45");
		Assert.False(DragsHandler12.isSoapDragging || Active(Tool(1) + "/Item1aDragging"));
		// After release, the dragging image is hidden and sent back to a height within one unit of
		// zero.
		Assert.InRange(Obj(Tool(1) + "/Item1aDragging").transform.position.y, -1, 1);
		// Ending a drag makes the girl blink and open her lips; 0.4 seconds later the eyes are
		// back on EyesImages[0].
		Assert.Equal("EyesImages[1]", Sprite(Character + "Eyes"));
		Assert.Equal("GamePlayScene/Level12/Character/lips_open", Sprite(Character + "Lips"));
		Run("wait 0.4");
		Assert.Equal("EyesImages[0]", Sprite(Character + "Eyes"));
		NoErrors();
	}

	[Fact]
	public void SoapShowerAndTowelCompleteItem1()
	{
		Open();
		// Splitting on the tag gives one piece more than the number of times it occurs, so four
		// Towel sounds make five pieces. Holding the soap 4.5 seconds must log exactly four and
		// leave the fourth soap sprite on the face.
		Assert.Equal(4, Hold(1, "0.5 0.3", 4.5).Split("[sound] Towel").Length - 1);
		Assert.Equal("GamePlayScene/Level12/Character/soap/soap_on_face_04", Sprite(Character + "Soap"));
		Assert.True(Obj(Tool(2)).GetComponent<DragsHandler12>().enabled);

		Run($"drag {Tool(2)}\nmove 0.5 0.3\nwait 1.5");
		var water = new List<string>();
		// Steps one frame at a time and records each water sprite, so an animation frame that is
		// only briefly shown still appears in the list.
		for (int i = 0; i < 15; i++) { EngineLoop.Step(); water.Add(Sprite(Tool(2) + "/Item2aDragging/Water")); }
		Assert.Contains("GamePlayScene/Level12/Shower/showerParticles_1", water);
		Run("wait 3\nrelease\nwait 0.6");
		Assert.False(Active(Character + "Soap"));
		Assert.True(Active(Character + "WaterDrops1") && Active(Character + "WaterDrops2"));
		Assert.True(Obj(Tool(3)).GetComponent<DragsHandler12>().enabled);

		// The towel wipes off both water drops, and only then is item 1 saved.
		Hold(3, "0.5 0.3", 3);
		Assert.False(Active(Character + "WaterDrops1") || Active(Character + "WaterDrops2"));
		Assert.Equal("true", Pref(SharedPreferences.isLevel12Item01Completed));
		NoErrors();
	}

	[Fact]
	public void TweezersPluckSixHairsThenReleaseCompletesItem2()
	{
		Open();
		Unlock(4);
		// Holds the tweezers 5 seconds over each brow; after both holds, all three hairs on each
		// side are gone.
		Run($"drag {Tool(4)}\nmove 0.45 0.4\nwait 5\nmove 0.75 0.4\nwait 5");
		for (int i = 1; i <= 3; i++)
			Assert.False(Active($"{Character}EyeBrows/LeftEyeBrow0{i}") || Active($"{Character}EyeBrows/RightEyeBrow0{i}"));
		// Plucking alone does not save the item; it is written only after the tool is released.
		Assert.Equal("false", Pref(SharedPreferences.isLevel12Item02Completed));
		Run("release\nwait 0.6");
		Assert.Equal("true", Pref(SharedPreferences.isLevel12Item02Completed));
		Assert.True(Obj(Tool(5)).GetComponent<DragsHandler12>().enabled);
		NoErrors();
	}

	[Fact]
	public void PimpleToolPopsFourPimplesThenReleaseCompletesItem3()
	{
		Open();
		Unlock(5);
		Run($"drag {Tool(5)}\nmove 0.45 0.15\nwait 2\nmove 0.6 0.25\nwait 2\nmove 0.8 0.25\nwait 2\nmove 0.6 0.35\nwait 2");
		for (int i = 1; i <= 4; i++) Assert.False(Active($"{Character}Pimples/Pimple0{i}"));
		// Saving item 3 also unlocks tool 6, the next step in line.
		Run("release\nwait 1");
		Assert.Equal("true", Pref(SharedPreferences.isLevel12Item03Completed));
		Assert.True(Obj(Tool(6)).GetComponent<DragsHandler12>().enabled);
		NoErrors();
	}

	[Fact]
	public void MaskCucumbersRinseAndDryCompleteItems4And5AndAReplayNeedsNewCucumbers()
	{
		Open();
		PutMaskOn(true);
		Assert.Equal("GamePlayScene/Level12/Character/Mask/4", Sprite(Character + "FaceMask"));
		Assert.True(Active(Character + "Cucumber1") && Active(Character + "Cucumber2"));
		Unlock(2);
		Unlock(3);
		Hold(2, "0.5 0.3", 4);
		// Rinsing with tool 2 removes the mask and both cucumbers together and leaves a water drop
		// for the towel.
		Assert.False(Active(Character + "FaceMask") || Active(Character + "Cucumber1") || Active(Character + "Cucumber2"));
		Assert.True(Active(Character + "WaterDrops1"));
		Hold(3, "0.5 0.3", 3);
		Assert.False(Active(Character + "WaterDrops1"));
		Assert.Equal("true", Pref(SharedPreferences.isLevel12Item04Completed));
		Assert.Equal("true", Pref(SharedPreferences.isLevel12Item05Completed));
		// Switching the level off and on replays its opening. A second mask put on without
		// cucumbers shows that the cucumbers placed before the replay do not come back.
		Run("off Level12\non Level12\nwait 3.5");
		PutMaskOn(false);
		Assert.False(Active(Character + "Cucumber1") || Active(Character + "Cucumber2"));
		NoErrors();
	}

	[Fact]
	public void FiveItemsDoneWinsTheLevel()
	{
		Open();
		// Writes the five item keys by hand with "true", which is enough for the level to detect
		// the win within 1.7 seconds.
		for (int i = 1; i <= 5; i++) PlayerPrefs.SetString($"isLevel12Item0{i}Completed", "true");
		string output = Run("wait 1.7");
		Assert.Contains("[sound] LevelCompleted", output);
		Assert.Contains("[sound] GameWin", output);
		Assert.True(Active("Level12:Particles[1]"));
		// The win records the level number, 12, as LevelsWon.
		Assert.Equal(12, PlayerPrefs.GetInt(SharedPreferences.LevelsWon));
		// 1.7 plus 7.5 seconds after the keys are set, the game-over canvas has replaced the
		// level.
		Run("wait 7.5");
		Assert.False(Active("Level12"));
		Assert.True(Active("GameOverCanvas"));
		NoErrors();
	}

	[Fact]
	public void TopBarAndTargetBookButtons()
	{
		Open();
		// Button 1 loads SpecialScene and saves LevelScreenScene as the scene to load next; button
		// 2 opens the store popup.
		Assert.Contains("[load scene] SpecialScene", Run("call Level12 Level12Controller.onTopBarButtons 1"));
		Assert.Equal("LevelScreenScene", Pref(SharedPreferences.SceneToBeLoaded));
		Run("call Level12 Level12Controller.onTopBarButtons 2");
		Assert.True(Active("Level12/StorePopup"));
		PlayerPrefs.SetString(SharedPreferences.isLevel12Item01Completed, "true");
		PlayerPrefs.SetString(SharedPreferences.isLevel12Item03Completed, "true");
		// Ticks are zero-based, so finished items 1 and 3 light ticks 0 and 2 and leave tick 1
		// off.
		Run("call Level12 Level12Controller.showTargetBook\nwait 1.2");
		Assert.True(Active("Level12/TargetBook") && Active("Level12:TargetBookTicks[0]") && Active("Level12:TargetBookTicks[2]"));
		Assert.False(Active("Level12:TargetBookTicks[1]"));
		Run("call Level12 Level12Controller.HideTargetBook");
		Assert.False(Active("Level12/TargetBook") || Active("Level12:TargetBookTicks[0]"));
	}

	[Fact]
	public void ToolsAfterTheSoapAreLockedAtStart()
	{
		Open();
		for (int n = 2; n <= 7; n++)
		{
			// Each tool from 2 to 7 starts with a non-interactable button and refuses a drag. No
			// help image is shown afterwards either.
			Assert.False(Obj(Tool(n)).GetComponent<UnityEngine.UI.Button>().interactable);
			Assert.Contains("can't be dragged", Run($"drag {Tool(n)}\nmove 0.5 0.3\nwait 0.6"));
		}
		Assert.False(Active("Level12/Help"));
	}

	[Theory]
	[InlineData(1, "0.25 0.3", "Soap")]
	[InlineData(4, "0.5 0.55", "EyeBrows/LeftEyeBrow01")]
	[InlineData(4, "0.95 0.4", "EyeBrows/RightEyeBrow01")]
	[InlineData(5, "0.45 0.25", "Pimples/Pimple01")]
	[InlineData(6, "0.5 0.6", "FaceMask")]
	public void ToolHeldOutsideItsBoxDoesNothing(int n, string at, string part)
	{
		Open();
		Unlock(n);
		// Records the part's state first, so the test holds whether the part starts shown or
		// hidden.
		bool before = Active(Character + part);
		string output = Hold(n, at, 5);
		Assert.Equal(before, Active(Character + part));
		// No Towel sound and no GirlOoch sound means the tool had no effect outside its box.
		Assert.DoesNotContain("[sound] Towel", output);
		Assert.DoesNotContain("GirlOoch", output);
		NoErrors();
	}

	// 0: nothing done yet; 1: the mask is on; 2: the mask and both cucumbers are on.
	[Theory]
	[InlineData(0, 2)] // the shower before the soap
	[InlineData(0, 3)] // the towel before the shower's drops
	[InlineData(1, 2)] // the rinse before the cucumbers
	[InlineData(2, 3)] // the towel before the rinse
	public void StepWaitsForTheOneBefore(int stage, int n)
	{
		Open();
		// Stage 1 puts the mask on; stage 2 also drops both cucumbers.
		if (stage > 0) PutMaskOn(stage == 2);
		string[] parts = { "Soap", "WaterDrops1", "FaceMask", "Cucumber1" };
		// Snapshot of four face parts, which must be unchanged after the out-of-turn tool is held
		// for 4 seconds.
		var before = System.Array.ConvertAll(parts, p => Active(Character + p));
		Unlock(n);
		Hold(n, "0.5 0.3", 4);
		Assert.Equal(before, System.Array.ConvertAll(parts, p => Active(Character + p)));
		// Neither the soap-shower-towel item nor the mask item may be saved by a step taken too
		// early.
		Assert.Equal("false", Pref(SharedPreferences.isLevel12Item01Completed));
		Assert.Equal("false", Pref(SharedPreferences.isLevel12Item04Completed));
		NoErrors();
	}
}
