/*
 * Drives level 16 through text scripts passed to Run, then checks object states, sprites, saved
 * preferences and logged sounds. Open builds the scene and wires the controller's references
 * before it switches Level16 on. Rub and DropOnLeg replay pointer gestures. Each test calls Open
 * before any drag, and most wait about four seconds first, because the opening test shows the last
 * tool becomes active only after about 3.1 seconds.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Level 16, the legs: the eight tools, the tutorial arrows, the win and the buttons.
public class Level16Tests : Play
{
	/// <summary>
	/// Path prefix of the side panel: tool n sits at Panel + "Item{n}a", and its dragging image is
	/// the child Item{n}aDragging.
	/// </summary>
	const string Panel = "Level16Canvas/MainSidePanel/";

	// The level's scene: the controller is switched on last, as the level screen does.
	void Open()
	{
		// Level16 is created off, so every reference set below is in place before the closing "on
		// Level16" line. The six canvas parts also start off, and the opening test checks that the
		// level turns some of them on.
		var s = new StringBuilder("obj Level16 off\nadd Level16 Level16Controller\nobj Level16Canvas\nadd Level16Canvas Canvas\n");
		foreach (var part in new[] { "TopBar", "TargetButton", "Help", "TargetBook", "StorePopup", "MainSidePanel" })
			s.Append($"obj Level16Canvas/{part} off\n");
		s.Append("obj Character off\nobj Character/Legs\nadd Character/Legs Item16\nobj TutManager off\nadd TutManager TutorialManager16\nobj GameOverCanvas off\n");
		foreach (var f in new[] { "Level16Canvas @Level16Canvas", "GameOverCanvas @GameOverCanvas", "MainSidePanel @Level16Canvas/MainSidePanel", "MainCharacter @Character", "TutManagerMain @TutManager" })
			s.Append($"set Level16 Level16Controller.{f}\n");
		// Tools 1 to 8 fill MainSidePanelItems slots 0 to 7, hence n - 1. Each tool starts hidden
		// and gets a drag handler and a Button.
		for (int n = 1; n <= 8; n++)
			s.Append($"obj {Panel}Item{n}a off\nadd {Panel}Item{n}a DragsHandler16\nadd {Panel}Item{n}a Button\nobj {Panel}Item{n}a/Item{n}aDragging off\nset Level16 Level16Controller.MainSidePanelItems[{n - 1}] @{Panel}Item{n}a\n");
		Run(s + "on Level16");
	}

	// The dragged tool moves every frame for that many seconds, around x y.
	string Rub(double x, double y, double seconds)
	{
		var s = new StringBuilder();
		// About thirty moves per second, for example roughly 114 steps for 3.8 seconds. Each step
		// shifts x by 0.02 on alternate steps, so every frame is a real movement. Invariant
		// formatting keeps the decimal point a dot whatever the culture.
		for (int i = 0; i < seconds * 30; i++) s.Append(FormattableString.Invariant($"move {x + i % 2 * 0.02} {y}\nwait 0.0333\n"));
		return Run(s.ToString());
	}

	/// <summary>
	/// Drags tool n to the leg's screen spot 0.8, 0.2, drops it on Character/Legs, and then waits
	/// the given time, which each caller sets per tool.
	/// </summary>
	string DropOnLeg(int n, double wait) { return Run($"drag {Panel}Item{n}a\nmove 0.8 0.2\ndrop Character/Legs\nwait {wait}"); }

	[Fact]
	public void OpeningRevealsTheToolsAndOnlyTheSoapDrags()
	{
		// At 1.1 s the bar, the target button and tool 1 are up but tool 3 is not, and by 3.1 s
		// tool 8 is up too. Only tool 1 drags at first. Holding it shows its dragging image and
		// hides arrow 0, and releasing it brings the arrow back.
		Open();
		Run("wait 1.1");
		Assert.True(Active("Level16Canvas/TopBar") && Active("Level16Canvas/TargetButton") && Active(Panel + "Item1a"));
		Assert.False(Active(Panel + "Item3a"));
		Run("wait 2");
		Assert.True(Active(Panel + "Item8a"));
		Assert.Contains("Item2a can't be dragged", Run($"drag {Panel}Item2a"));
		Run($"drag {Panel}Item1a\nwait 5");
		Assert.True(Active(Panel + "Item1a/Item1aDragging"));
		Assert.False(Active("TutManager:PointerArrows[0]"));
		Run("release\nwait 5");
		Assert.True(Active("TutManager:PointerArrows[0]"));
		Assert.False(Active(Panel + "Item1a/Item1aDragging"));
		NoErrors();
	}

	[Fact]
	public void EachCareStepSavesAndUnlocksTheNext()
	{
		// Walks the eight steps in order, checking that each step saves its
		// isLevel16Item0nCompleted flag before the next tool is used.
		Open();
		Run($"wait 4\ndrag {Panel}Item1a");
		// Rubbing the soap for 3.8 s must log "Towel" exactly five times.
		Assert.Equal(5, Regex.Matches(Rub(0.8, 0.2, 3.8), "Towel").Count);
		Run("release\nwait 1");
		Assert.Equal("true", Pref(SharedPreferences.isLevel16Item01Completed));
		Assert.Equal("SoapImages[4]", Sprite("Character/Soap"));

		Run($"drag {Panel}Item2a");
		Rub(0.7, 0.3, 6);
		Run("release\nwait 0.5");
		Assert.Equal("true", Pref(SharedPreferences.isLevel16Item02Completed));
		Assert.False(Active("Character/Soap"));

		Run($"drag {Panel}Item3a");
		Rub(0.7, 0.3, 3.8);
		Run("release\nwait 0.5");
		Assert.Equal("true", Pref(SharedPreferences.isLevel16Item03Completed));

		// The wax needs eight drops. Before each drop the flag is still false, and drop k shows
		// FullWaxImages[k - 1]. Only after the eighth drop and half a second does the flag turn
		// true.
		for (int strip = 1; strip <= 8; strip++)
		{
			Assert.Equal("false", Pref(SharedPreferences.isLevel16Item04Completed));
			DropOnLeg(4, 3.3);
			Assert.Equal($"FullWaxImages[{strip - 1}]", Sprite("Character/Hairs"));
		}
		Run("wait 0.5");
		Assert.Equal("true", Pref(SharedPreferences.isLevel16Item04Completed));
		Assert.False(Active("Character/WaxStrips/8"));

		Run($"drag {Panel}Item5a");
		Rub(0.7, 0.3, 0.3);
		Run("release\nwait 3.3");
		Assert.Equal("true", Pref(SharedPreferences.isLevel16Item05Completed));
		Assert.False(Active("Character/Shave/6"));

		DropOnLeg(6, 2.8);
		Assert.Equal("true", Pref(SharedPreferences.isLevel16Item06Completed));
		DropOnLeg(7, 2.4);
		Assert.Equal("true", Pref(SharedPreferences.isLevel16Item07Completed));
		// The cream step leaves the dropper's drag handler enabled, which TheDropperWinsTheLevel
		// sets by hand instead.
		Assert.True(Obj(Panel + "Item8a").GetComponent<DragsHandler16>().enabled);
		NoErrors();
	}

	[Fact]
	public void TheDropperWinsTheLevel()
	{
		// GameWin plays within a second of the dropper and Particles[1] shows. Six seconds later
		// LevelCompleted plays, the game-over canvas replaces the level canvas, and the eighth
		// flag is reset to false.
		Open();
		Run("wait 4");
		Obj(Panel + "Item8a").GetComponent<DragsHandler16>().enabled = true; // as the cream step leaves it
		DropOnLeg(8, 2.4);
		Assert.Equal("true", Pref(SharedPreferences.isLevel16Item08Completed));
		Assert.True(Active("Character/Dropper_Final"));
		Assert.Contains("[sound] GameWin", Run("wait 1"));
		Assert.True(Active("Level16:Particles[1]"));
		Assert.Contains("[sound] LevelCompleted", Run("wait 6"));
		Assert.True(Active("GameOverCanvas"));
		Assert.False(Active("Level16Canvas"));
		Assert.Equal("false", Pref(SharedPreferences.isLevel16Item08Completed));
		NoErrors();
	}

	[Fact]
	public void ButtonsTargetBookAndHelp()
	{
		// onTopBarButtons 1 loads SpecialScene and stores LevelScreenScene as the scene to load,
		// while 2 opens the store popup. The target book ticks only finished steps: with item 2
		// marked, tick 1 shows and tick 0 does not.
		Open();
		Run("wait 4");
		Assert.Contains("[load scene] SpecialScene", Run("call Level16 Level16Controller.onTopBarButtons 1"));
		Assert.Equal("LevelScreenScene", Pref(SharedPreferences.SceneToBeLoaded));
		Run("call Level16 Level16Controller.onTopBarButtons 2");
		Assert.True(Active("Level16Canvas/StorePopup"));

		PlayerPrefs.SetString(SharedPreferences.isLevel16Item02Completed, "true");
		Assert.Contains("TargetBook Opened", Run("call Level16 Level16Controller.showTargetBook\nwait 1"));
		Assert.True(Active("Level16Canvas/TargetBook") && Active("Level16:TargetBookTicks[1]"));
		Assert.False(Active("Level16:TargetBookTicks[0]"));
		Run("call Level16 Level16Controller.HideTargetBook");
		Assert.False(Active("Level16Canvas/TargetBook") || Active("Level16:TargetBookTicks[1]"));

		// Holding tool 1 shows its help image, Help01, and releasing the tool hides it again.
		Run($"drag {Panel}Item1a\nwait 0.3");
		Assert.True(Active("Level16Canvas/Help"));
		Assert.Equal("GamePlayScene/Level16/HelpImages/Help01", Sprite("Level16Canvas/Help"));
		Run("release\nwait 0.3");
		Assert.False(Active("Level16Canvas/Help"));
		NoErrors();
	}

	// The soap counts only while it moves inside the box x >= 0.7, y <= 0.3.
	[Theory]
	[InlineData(0.75, 0.25, true, true)]
	[InlineData(0.6, 0.25, true, false)]
	[InlineData(0.75, 0.4, true, false)]
	[InlineData(0.75, 0.25, false, false)]
	public void SoapRubsOnlyMovingOnTheLeg(double x, double y, bool moving, bool counts)
	{
		// Only the first row counts: x 0.6 lies left of the box, y 0.4 lies above it, and a soap
		// held still for a second counts nothing.
		Open();
		Run(FormattableString.Invariant($"wait 4\ndrag {Panel}Item1a\nmove {x} {y}"));
		if (moving) Rub(x, y, 0.5);
		else Run("wait 1");
		Run("release\nwait 1");
		Assert.Equal(counts ? 1 : 0, PlayerPrefs.GetInt("soaponlegs"));
	}

	// The dropper's arrow is held back only while its animation plays, also on the next play.
	[Fact]
	public void DropperArrowShowsAgainOnTheNextPlay()
	{
		// Two plays in one scene. Marking steps 1 to 7 done must bring arrow 7 within eight
		// seconds, polled every 0.1 s, and the 9.5 s wait after the drop lets the dropper finish
		// before the second play.
		Open();
		for (int play = 0; play < 2; play++)
		{
			Run("wait 4");
			for (int i = 1; i <= 7; i++) PlayerPrefs.SetString("isLevel16Item0" + i + "Completed", "true");
			bool shown = false;
			for (int i = 0; i < 80 && !shown; i++) { Run("wait 0.1"); shown = Active("TutManager:PointerArrows[7]"); }
			Assert.True(shown);
			Obj(Panel + "Item8a").GetComponent<DragsHandler16>().enabled = true;
			DropOnLeg(8, 9.5);
		}
		NoErrors();
	}
}
