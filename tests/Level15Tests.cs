/*
 * Level 15, the shave, is built by Scene, which makes the canvas, nine tools with DragsHandler15,
 * three cuts, eight beard and full-beard pieces and the controller, then switches the level on
 * with its story showing. Open hides the story and waits for the opening to finish. The full-run
 * test plays the pointer paths in Strokes for tools 1 to 8 in order and drops the band-aid on each
 * cut. After every step, it checks the saved key, the unlocked next tool and the hint hand. The
 * constructor clears DragsHandler15's static dragging flags for each test.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level 15, the shave: opening, the nine steps, the win, the buttons and the rules they rest on.
public class Level15Tests : Play
{
	static string Tool(int k) { return $"Level15Canvas/MainSidePanel/Item{k}a"; }
	static string Cut(int c) { return $"Level15Canvas/MainCharacter/Cuts/Cut{c}"; }
	/// <summary>
	/// Two-digit key; k = 9 reads isLevel15Item09Completed.
	/// </summary>
	static string Key(int k) { return Pref($"isLevel15Item{k:00}Completed"); }

	// What each tool does over its boxes, in the order of the steps (tool 9 is dropped instead).
	static readonly string[] Strokes =
	{
		"move 0.45 0.2\nwait 2\nmove 0.75 0.15\nwait 3",
		"move 0.45 0.2\nwait 2.5\nmove 0.75 0.15\nwait 4",
		"move 0.5 0.3\nwait 8",
		"move 0.5 0.3\nwait 11",
		"move 0.55 0.25\nwait 2.5\nmove 0.75 0.25\nwait 2",
		"move 0.55 0.25\nwait 3\nmove 0.75 0.25\nwait 2",
		"move 0.5 0.3\nwait 1\nmove 0.8 0.3\nwait 1",
		"move 0.6 0.2\nwait 2.5",
	};

	public Level15Tests()
	{
		// Static flags outlive each test instance, so a drag left open earlier would otherwise
		// still count as held.
		DragsHandler15.isScissorDragging = DragsHandler15.isTrimmerDragging = DragsHandler15.isSoapDragging = false;
		DragsHandler15.isShowerDragging = DragsHandler15.isFoamDragging = DragsHandler15.isRazorDragging = false;
		DragsHandler15.isRashCreamDragging = DragsHandler15.isShaveLotionDragging = DragsHandler15.isBandDragging = false;
	}

	void Scene()
	{
		// The controller sits on Level15, kept apart from Level15Canvas, which it is given as a
		// reference below.
		var s = new StringBuilder("obj Tutorials\nadd Tutorials TutorialManagerMain15\nobj Level15Canvas\nobj Level15 off\n");
		s.Append("obj Level15Canvas/MainSidePanel off\nobj Level15Canvas/MainCharacter off\n");
		for (int k = 1; k <= 9; k++) s.Append($"obj {Tool(k)} off\nadd {Tool(k)} DragsHandler15\n");
		// Each cut gets Item15, making it a drop target for tool 9.
		for (int c = 1; c <= 3; c++) s.Append($"obj {Cut(c)}\nadd {Cut(c)} Item15\n");
		for (int i = 1; i <= 8; i++) s.Append($"obj Level15Canvas/MainCharacter/FullBeard/{i}\nobj Level15Canvas/MainCharacter/Beard/{i}\n");
		s.Append("obj Level15Canvas/MainCharacter/Spots\n");
		s.Append("add Level15 Level15Controller\nset Level15 Level15Controller.Level15Canvas @Level15Canvas\n");
		s.Append("set Level15 Level15Controller.MainSidePanel @Level15Canvas/MainSidePanel\n");
		s.Append("set Level15 Level15Controller.MainCharacter @Level15Canvas/MainCharacter\n");
		for (int k = 1; k <= 9; k++) s.Append($"set Level15 Level15Controller.MainSidePanelItems[{k - 1}] @{Tool(k)}\n");
		// A 0.1-second wait leaves the story still showing, as the opening test expects.
		Run(s + "on Level15\nwait 0.1");
	}

	void Open() { Scene(); Run("call Level15 Level15Controller.HideLevel15Story\nwait 4.5"); }
	void Unlock(int k) { Obj(Tool(k)).GetComponent<DragsHandler15>().enabled = true; }
	/// <summary>
	/// Reads the part's own activeSelf, found beneath the character.
	/// </summary>
	bool Face(string part) { return Obj("Level15Canvas/MainCharacter").transform.Find(part).gameObject.activeSelf; }
	bool Unlocked(int k) { return Obj(Tool(k)).GetComponent<DragsHandler15>().enabled; }

	[Fact]
	public void OpeningShowsTheToolsOneByOneThenTheCharacterAndHintOne()
	{
		Scene();
		Assert.True(Active("Level15Canvas/Story"));
		// 1.35 seconds after the story is hidden, tools up to 3 are shown but not tool 4 or the
		// character. Three seconds more bring the rest.
		Run("call Level15 Level15Controller.HideLevel15Story\nwait 1.35");
		Assert.False(Active("Level15Canvas/Story"));
		Assert.True(Active("Level15Canvas/MainSidePanel") && Active("Level15Canvas/TopBar") && Active("Level15Canvas/TargetButton"));
		Assert.True(Active(Tool(3)));
		Assert.False(Active(Tool(4)));
		Assert.False(Active("Level15Canvas/MainCharacter"));
		Run("wait 3");
		Assert.True(Active(Tool(9)) && Active("Level15Canvas/MainCharacter") && Active("Tutorials:PointerHands[0]"));
		// Only the scissors are draggable at first.
		Assert.Contains("Item2a can't be dragged", Run($"drag {Tool(2)}"));
		Run($"drag {Tool(1)}");
		Assert.True(DragsHandler15.isScissorDragging);
		NoErrors();
	}

	[Fact]
	public void ShavingStepByStepSavesEachItemUnlocksTheNextToolAndStartsItsHint()
	{
		Open();
		// Step k plays Strokes[k - 1], then waits 3.5 seconds. For k = 1 that must save item 01,
		// unlock tool 2 and move the hint from hand 0 to hand 1.
		for (int k = 1; k <= 8; k++)
		{
			Run($"drag {Tool(k)}\n{Strokes[k - 1]}\nrelease\nwait 3.5");
			Assert.Equal("true", Key(k));
			Assert.True(Unlocked(k + 1));
			Assert.True(Active($"Tutorials:PointerHands[{k}]"));
			Assert.False(Active($"Tutorials:PointerHands[{k - 1}]"));
		}
		// The band-aid dropped on each of the three cuts saves item 9.
		for (int c = 1; c <= 3; c++) Run($"drag {Tool(9)}\ndrop {Cut(c)}");
		Run("wait 0.3");
		Assert.Equal("true", Key(9));
		// After the full shave, these beard, soap and foam pieces are all hidden, the rash sprite
		// has reached index 2, and band 3 is on.
		foreach (var part in new[] { "FullBeard/6", "FullBeard/5", "Beard/1", "Beard/7", "Soap", "ShaveFoam/0", "ShaveFoam/11" })
			Assert.False(Face(part));
		Assert.Equal("RashImages[2]", Sprite("Level15Canvas/MainCharacter/Rash"));
		Assert.True(Active("Level15Canvas/MainCharacter/Cuts") && Active("Level15Canvas/MainCharacter/Bands/Band3"));
		NoErrors();
	}

	[Fact]
	public void WinningShowsParticlesSavesLevelsWon15ThenTheGameOverCanvas()
	{
		Open();
		// With all nine keys set, particles and LevelsWon 15 appear within 2.2 seconds, but the
		// game-over canvas waits 7.6 seconds more.
		for (int k = 1; k <= 9; k++) PlayerPrefs.SetString($"isLevel15Item{k:00}Completed", "true");
		Run("wait 2.2");
		Assert.True(Active("Level15:Particles[1]"));
		Assert.Equal(15, PlayerPrefs.GetInt("LevelsWon"));
		Assert.False(Active("Level15:GameOverCanvas"));
		Run("wait 7.6");
		Assert.True(Active("Level15:GameOverCanvas"));
		Assert.False(Active("Level15Canvas"));
		NoErrors();
	}

	[Fact]
	public void ButtonsGoHomeOpenTheStoreTickTheTargetBookAndStartMatch3()
	{
		Scene();
		// Here, button 1 loads LevelScreenScene directly.
		Assert.Contains("[load scene] LevelScreenScene", Run("call Level15 Level15Controller.onTopBarButtons 1"));
		Run("call Level15 Level15Controller.onTopBarButtons 2");
		Assert.True(Active("Level15Canvas/StorePopup"));
		PlayerPrefs.SetString("isLevel15Item01Completed", "true");
		PlayerPrefs.SetString("isLevel15Item03Completed", "true");
		Run("call Level15 Level15Controller.showTargetBook\nwait 1.2");
		// Ticks 0 and 2 stand for items 1 and 3; two items are not a win, so Particles[1] stays
		// off.
		Assert.True(Active("Level15Canvas/TargetBook") && Active("Level15:TargetBookTicks[0]") && Active("Level15:TargetBookTicks[2]"));
		Assert.False(Active("Level15:TargetBookTicks[1]") || Active("Level15:Particles[1]"));
		// Starting match-3 opens its canvas on LevelSelectedPopup, not on WinPopup, and hides the
		// level canvas.
		Run("call Level15 Level15Controller.StartMatch3Game");
		var match3 = Obj("Level15:Match3Canvas").transform;
		Assert.True(match3.gameObject.activeSelf && match3.Find("LevelSelectedPopup").gameObject.activeSelf);
		Assert.False(match3.Find("WinPopup").gameObject.activeSelf || Active("Level15Canvas"));
		NoErrors();
	}

	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	[InlineData(9)]
	public void HelpShowsTheImageOfTheToolBeingDraggedWhichFollowsThePointerTillReleased(int k)
	{
		Open();
		Unlock(k);
		var image = Obj(Tool(k)).transform.Find($"Item{k}aDragging").gameObject;
		var start = image.transform.position;
		Run($"drag {Tool(k)}\nmove 0.1 0.9\nwait 0.3");
		Assert.True(Active("Level15Canvas/Help"));
		Assert.Equal($"HelpImages[{k - 1}]", Sprite("Level15Canvas/Help"));
		Assert.True(image.activeSelf);
		// The dragging image sits exactly on the pointer while held and returns to its starting
		// position on release.
		Assert.Equal(Input.mousePosition, image.transform.position);
		Run("release\nwait 0.3");
		Assert.False(Active("Level15Canvas/Help") || image.activeSelf);
		Assert.Equal(start, image.transform.position);
		NoErrors();
	}

	[Fact]
	public void EnteringTheLevelClearsSavedStepsAndLocksEveryToolButTheScissors()
	{
		// Keys saved as "true" beforehand must read "false" for items 2 to 9 once the level opens,
		// with only tool 1 unlocked.
		for (int k = 1; k <= 9; k++) PlayerPrefs.SetString($"isLevel15Item{k:00}Completed", "true");
		Open();
		Assert.True(Unlocked(1));
		for (int k = 2; k <= 9; k++)
		{
			Assert.Equal("false", Key(k));
			Assert.False(Unlocked(k) || Obj(Tool(k)).GetComponent<Button>().interactable);
		}
		Assert.Contains("Item5a can't be dragged", Run($"drag {Tool(5)}"));
		Assert.False(DragsHandler15.isFoamDragging);
	}

	[Theory]
	[InlineData(1, "FullBeard/6")]
	[InlineData(3, "Soap")]
	[InlineData(5, "ShaveFoam/0")]
	[InlineData(7, "RashCream/C1")]
	[InlineData(8, "ShaveLotion")]
	public void ToolHeldOutsideItsBoxesChangesNothing(int k, string part)
	{
		Open();
		Unlock(k);
		bool before = Face(part);
		// Holding a tool at 0.1 0.9 for 4 seconds keeps it away from every box, so no key is saved
		// and the next tool stays locked.
		Run($"drag {Tool(k)}\nmove 0.1 0.9\nwait 4\nrelease\nwait 3");
		Assert.Equal(before, Face(part));
		Assert.Equal("false", Key(k));
		Assert.False(Unlocked(k + 1));
		NoErrors();
	}

	[Fact]
	public void ShowerRinsesNothingBeforeTheSoapIsFullyOn()
	{
		Open();
		Unlock(3);
		Unlock(4);
		// Three seconds of soap leaves SoapImages[1], not the full coat. The shower, held 6
		// seconds without moving, then rinses nothing and does not save item 4.
		Run($"drag {Tool(3)}\nmove 0.5 0.3\nwait 3\nrelease\ndrag {Tool(4)}\nwait 6\nrelease");
		Assert.True(Face("Soap") && Face("Spots"));
		Assert.Equal("SoapImages[1]", Sprite("Level15Canvas/MainCharacter/Soap"));
		Assert.NotEqual("true", Key(4));
		Assert.False(Unlocked(5));
		NoErrors();
	}

	[Fact]
	public void OnlyTheBandAidSticksAndOnlyOnAShownCut()
	{
		Open();
		Unlock(8);
		Unlock(9);
		// The first band drop happens before Cuts is switched on, and tool 8 is not the band-aid,
		// so neither drop sticks. Only the band-aid on the shown cut 2 puts Band2 on.
		Run($"drag {Tool(9)}\ndrop {Cut(1)}\non Level15Canvas/MainCharacter/Cuts\ndrag {Tool(8)}\ndrop {Cut(2)}\nwait 0.3");
		Assert.False(Item15.isBand1Reached || Item15.isBand2Reached);
		Assert.False(Active("Level15Canvas/MainCharacter/Bands/Band1") || Active("Level15Canvas/MainCharacter/Bands/Band2"));
		Run($"drag {Tool(9)}\ndrop {Cut(2)}\nwait 0.3");
		Assert.True(Active("Level15Canvas/MainCharacter/Bands/Band2"));
		NoErrors();
	}
}
