/*
 * Level 13 is built once per test by the constructor, which runs a single scene script and then
 * opens the canvas. The script adds the decorations store, the tutorial manager, the side-panel
 * tools, the girl, the makeup bar, the hair bar and the spray popup with its jars. The tests then
 * call controller and bar methods by name with "call", drag tools and jars onto targets, and check
 * sprites, active objects and the isLevel13ItemNNCompleted keys. Items marks finished steps
 * directly, so the win and target-book tests need not play them. Several tests pass numbered
 * choices to selection methods and read DecoItemNo to see which store slot a locked choice asks
 * for.
 */
using UnityEngine;
using Xunit;

// Level 13: makeup, hair spray, eyebrow pencil, wax strip, hair bar, the win and the buttons.
public class Level13Tests : Play
{
    /// <summary>
    /// C is the canvas. Bar needs a tool number appended, as in Bar + "5" for the fifth tool. Girl
    /// ends in a slash so part names can follow it.
    /// </summary>
    const string C = "Level13/Canvas", Bar = C + "/MainSidePanel/PanelDrag/MainBarItem", Girl = C + "/MainCharacter/";
    /// <summary>
    /// Jar already ends in "Jar0", so appending 3 gives ".../PanelDrag/Jar03".
    /// </summary>
    const string Pop = C + "/HairSprayPopup", Jar = Pop + "/PanelDrag/Jar0";

    // The level as the scene holds it: side-panel tools Item1a..Item7a, the girl, the makeup bar, the
    // hair bar and the spray popup (jars 1, 2, 3 and 8; Jars[0] and [5] are the lockable 3 and 8).
    public Level13Tests()
    {
        // Decorations and Tutorials sit at the root, outside the canvas, which starts off until
        // the end of the script.
        string s = "obj Decorations\nadd Decorations Decorations13\nobj Tutorials\nadd Tutorials TutorialManagerMain13\nobj " + C + " off\n";
        for (int i = 1; i <= 7; i++) s += $"obj {Bar}{i}/Item{i}a/Item{i}aDragging off\n";
        // Only tools 2, 5, 6 and 7 get a drag script; the tests reach tools 1, 3 and 4 through
        // controller calls instead.
        foreach (var i in new[] { 2, 5, 6, 7 }) s += $"add {Bar}{i}/Item{i}a DragsHandler13\n";
        // Jars 1, 2, 3 and 8 each get a hidden dragging image and a drag script of their own.
        foreach (var n in new[] { 1, 2, 3, 8 }) s += $"obj {Jar}{n}/Item{n}a/Item{n}aDragging off\nadd {Jar}{n}/Item{n}a DragsHandler13\n";
        // The character is switched off only after its children are made, and the popup likewise,
        // so both stay hidden until the level or ShowHairSprayPopup shows them. Hairs, Moustache,
        // FinalJar and FinalBottle get Item13 so drops can land on them.
        s += $@"obj {C}/WaxStripsSideBar off
obj {Girl}waxStrip off
obj {Girl}Moustache
obj {Girl}Hairs
off {C}/MainCharacter
add {Girl}Hairs Item13
add {Girl}Moustache Item13
obj {C}/MakeUp off
add {C}/MakeUp Level13BottomBar
obj {C}/HairBottomBar off
add {C}/HairBottomBar HairSelectionController
set {C}/HairBottomBar HairSelectionController.MainCharacter @{C}/MainCharacter
obj {Pop}/FinalJar
obj {Pop}/FinalBottle
obj {Pop}/PanelDrag/Spoon/Spoon/SpoonDragging off
obj {Pop}/Spoon02 off
off {Pop}
add {Pop}/FinalJar Item13
add {Pop}/FinalBottle Item13
add {Pop}/Spoon02 SpoonAnim
add {Pop}/PanelDrag/Spoon/Spoon DragsHandler13
add {Pop} SprayPopup
set {Pop} SprayPopup.FinalJar @{Pop}/FinalJar
set {Pop} SprayPopup.FinalBottle @{Pop}/FinalBottle
set {Pop} SprayPopup.Spoon @{Pop}/PanelDrag/Spoon
set {Pop} SprayPopup.HairSprayIcon @{Bar}2/Item2a
set {Pop} SprayPopup.Jars[0] @{Jar}3/Item3a
set {Pop} SprayPopup.Jars[5] @{Jar}8/Item8a
add {C} Canvas
add {C} Level13Controller
set {C} Level13Controller.Level13Canvas @{C}
set {C} Level13Controller.MainSidePanel @{C}/MainSidePanel
set {C} Level13Controller.MainCharacter @{C}/MainCharacter
set {C} Level13Controller.MakeUp @{C}/MakeUp
";
        // Zero-based slots: tool i goes into MainSidePanelItems[i - 1].
        for (int i = 1; i <= 7; i++) s += $"set {C} Level13Controller.MainSidePanelItems[{i - 1}] @{Bar}{i}/Item{i}a\n";
        // Four seconds after the canvas is switched on, the opening has finished, and the first
        // test sees the character and hint 0.
        Run(s + $"on {C}\nwait 4");
    }

    /// <summary>
    /// Sets the keys for items 1 through count to "true"; count 7 writes isLevel13Item01Completed
    /// through isLevel13Item07Completed.
    /// </summary>
    static void Items(int count)
    {
        for (int i = 1; i <= count; i++) PlayerPrefs.SetString($"isLevel13Item0{i}Completed", "true");
    }

    [Fact]
    public void EyeShadeAndPatternGoOnTheGirlAndBackStartsHintTwo()
    {
        Assert.True(Active(C + "/MainCharacter"));
        Assert.True(Active("Tutorials:PointerHands[0]"));
        // The eye-shade tool swaps the character for the makeup bar after 1.1 seconds.
        Run($"call {C} Level13Controller.OnEyeShadeTool\nwait 1.1");
        Assert.True(Active(C + "/MakeUp"));
        Assert.False(Active(C + "/MainCharacter"));
        // Eyeshade 3 and pattern 5 map to the sprites E_3 and pattern_5, and making a choice saves
        // item 1.
        Run($"call {C}/MakeUp Level13BottomBar.onChangeEyeshade 3\ncall {C}/MakeUp Level13BottomBar.onChangePattern 5\nwait 0.6");
        Assert.Equal("GamePlayScene/Level5/Makeup/Eyeshadow/E_3", Sprite(Girl + "EyeShade"));
        Assert.Equal("GamePlayScene/Level5/Makeup/Pattern's/Pattern Full Image/pattern_5 full img", Sprite(Girl + "Lips/Pattern"));
        Assert.Equal("true", Pref("isLevel13Item01Completed"));
        // Closing the bar brings the character back and starts hint 1 within 2 seconds.
        Run($"call {C} Level13Controller.HideMakeUpBar\nwait 2");
        Assert.False(Active(C + "/MakeUp"));
        Assert.True(Active(C + "/MainCharacter"));
        Assert.True(Active("Tutorials:PointerHands[1]"));
        NoErrors();
    }

    /// <summary>
    /// Blush saves item 03 and starts hint 3; lipstick saves item 04 and starts hint 4. In both
    /// cases, hint 1 must not be running.
    /// </summary>
    [Theory]
    [InlineData("OnBlushOnTool", "MapBlushOn", "onChangeBlushOn", "03", 3)]
    [InlineData("OnLipstickTool", "MapLipsticks", "onChangeLipstick", "04", 4)]
    public void EachMakeupToolOpensItsListAndItsChoiceStartsItsHint(string tool, string map, string change, string item, int hand)
    {
        Run($"call {C} Level13Controller.{tool}\nwait 1.1");
        Assert.True(Active($"{C}/MakeUp:{map}"));
        Assert.False(Active($"{C}/MakeUp:MapEyeshades"));
        Run($"call {C}/MakeUp Level13BottomBar.{change} 1\ncall {C} Level13Controller.HideMakeUpBar\nwait 2");
        Assert.Equal("true", Pref($"isLevel13Item{item}Completed"));
        Assert.True(Active($"Tutorials:PointerHands[{hand}]"));
        Assert.False(Active("Tutorials:PointerHands[1]"));
    }

    /// <summary>
    /// Each case calls a method with an id the test expects to be locked. The call must write the
    /// given store slot to DecoItemNo and open DecoStore; for example, onChangeBlushOn 6 writes 17.
    /// Particles[4] absent from the output means nothing was applied.
    /// </summary>
    [Theory]
    [InlineData("MakeUp", "Level13BottomBar.onChangeEyeshade", 2, 0)]
    [InlineData("MakeUp", "Level13BottomBar.onChangeBlushOn", 6, 17)]
    [InlineData("MakeUp", "Level13BottomBar.onChangeLipstick", 2, 22)]
    [InlineData("MakeUp", "Level13BottomBar.onChangePattern", 4, 31)]
    [InlineData("", "Level13Controller.OnClickWaxStrips", 2, 38)]
    [InlineData("HairBottomBar", "HairSelectionController.OnSelectHair", 4, 55)]
    [InlineData("HairBottomBar", "HairSelectionController.OnSelectDye", 2, 62)]
    [InlineData("HairBottomBar", "HairSelectionController.OnSelectPattern", 10, 77)]
    [InlineData("HairSprayPopup", "SprayPopup.ShowVideoAds", 8, 13)]
    public void LockedIdAsksDecorationsForItsSlotAndAppliesNothing(string bar, string method, int id, int slot)
    {
        // An empty bar means the method lives on the canvas itself, as OnClickWaxStrips does.
        string path = bar == "" ? C : C + "/" + bar;
        string output = Run($"call {path} {method} {id}");
        Assert.Equal(slot, PlayerPrefs.GetInt("DecoItemNo"));
        Assert.True(Active("Decorations:DecoStore"));
        Assert.DoesNotContain("Particles[4]", output);
        NoErrors();
    }

    [Fact]
    public void LipsticksReopenWithoutThePatternList()
    {
        // Switches the open lipstick bar to the pattern list before closing it, so the reopen can
        // show that the lipstick tool starts on its own list again.
        Run($"call {C} Level13Controller.OnLipstickTool\nwait 1.1\ncall {C}/MakeUp Level13BottomBar.onBottomBarMainButtons PatternBtn\nwait 1.1");
        Assert.True(Active($"{C}/MakeUp:MapPatterns"));
        Run($"call {C} Level13Controller.HideMakeUpBar\nwait 2\ncall {C} Level13Controller.OnLipstickTool\nwait 1.1");
        Assert.True(Active($"{C}/MakeUp:MapLipsticks"));
        Assert.False(Active($"{C}/MakeUp:MapPatterns"));
    }

    [Fact]
    public void MixedSprayGoesOnTheHairAndFinishesItemTwo()
    {
        // Jar 2 dropped on FinalJar hides its own image while the mix plays.
        Run($"call {C} Level13Controller.ShowHairSprayPopup\nwait 0.1\ndrag {Jar}2/Item2a\nmove 0.5 0.5\ndrop {Pop}/FinalJar");
        Assert.False(Image($"{Jar}2/Item2a").enabled);
        Run("wait 2.7");
        // Jar 2 gives flavour index 1, and the test at 393 shows that jar 3 gives index 2.
        Assert.Equal("FinalJarFlavourImages[1]", Sprite(Pop + "/FinalJar/Flavour"));
        Assert.True(Image($"{Jar}2/Item2a").enabled);
        // The spoon dropped on the bottle plays Spoon02 and shows the uncapped bottle. 2.5 seconds
        // later the bottle is capped, the popup has closed and hint 7 is running.
        Run($"drag {Pop}/PanelDrag/Spoon/Spoon\nmove 0.6 0.4\ndrop {Pop}/FinalBottle\nwait 1.7");
        Assert.True(Active(Pop + "/Spoon02"));
        Assert.Equal("FinalBottleNoCapImages[1]", Sprite(Pop + "/FinalBottle"));
        Run("wait 2.5");
        Assert.Equal("FinalBottleCapImages[1]", Sprite(Pop + "/FinalBottle"));
        Assert.False(Active(Pop));
        Assert.True(Active("Tutorials:PointerHands[7]"));
        Assert.Equal("GamePlayScene/Level4/Perfume Flavour/F2/Perfume_2", Sprite(Bar + "2/Item2a"));
        // Three seconds of spray on the hair log three Spray sounds. Afterwards the can is empty,
        // its drag script is disabled, item 2 is saved and hint 2 is running.
        string spray = Run($"drag {Bar}2/Item2a\nmove 0.5 0.7\ndrop {Girl}Hairs\nwait 3");
        Assert.Equal(3, spray.Split("[sound] Spray").Length - 1);
        Assert.Equal("EmptySpray", Sprite(Bar + "2/Item2a"));
        Assert.False(Obj(Bar + "2/Item2a").GetComponent<DragsHandler13>().enabled);
        Assert.Equal("true", Pref("isLevel13Item02Completed"));
        Assert.True(Active("Tutorials:PointerHands[2]"));
        NoErrors();
    }

    [Fact]
    public void LockedJarDragsOnceAnAdUnlocksItsSlot()
    {
        Assert.False(Active(Pop));
        Run($"call {C} Level13Controller.ShowHairSprayPopup\nwait 0.1");
        // Jar 3 is one of the lockable jars and refuses a drag until an ad has finished and
        // Decorations13.ShowAds has run.
        Assert.Contains("can't be dragged", Run($"drag {Jar}3/Item3a"));
        Run($"call {Pop} SprayPopup.ShowVideoAds 3\nad finished\ncall Decorations Decorations13.ShowAds\nwait 0.1");
        Run($"drag {Jar}3/Item3a\nmove 0.5 0.5\ndrop {Pop}/FinalJar\nwait 2.7");
        Assert.Equal("FinalJarFlavourImages[2]", Sprite(Pop + "/FinalJar/Flavour"));
    }

    [Fact]
    public void ItemsDroppedOffTheirTargetDoNothingAndGoBack()
    {
        // Dropping a jar on the bottle instead of the final jar leaves the jar shown and its
        // dragging image hidden.
        Run($"call {C} Level13Controller.ShowHairSprayPopup\nwait 0.1\ndrag {Jar}1/Item1a\nmove 0.5 0.5\ndrop {Pop}/FinalBottle");
        Assert.True(Image($"{Jar}1/Item1a").enabled);
        Assert.False(Active($"{Jar}1/Item1a/Item1aDragging"));
        // Dropping the wax strip on the hair instead of the lip shows neither the strip nor its
        // side bar.
        Run($"drag {Bar}6/Item6a\nmove 0.5 0.7\ndrop {Girl}Hairs\nwait 2");
        Assert.False(Active(Pop + "/FinalJar/Flavour"));
        Assert.False(Active(Girl + "waxStrip"));
        Assert.False(Active(C + "/WaxStripsSideBar"));
        NoErrors();
    }

    [Fact]
    public void PencilDrawsEachBrowAfterTwoSecondsAndBothFinishItemFive()
    {
        // After 0.4 seconds of holding the pencil, the help image for tool 5 is up. Two more
        // seconds draw the left brow; moving on and holding draws the right one.
        Run($"drag {Bar}5/Item5a\nmove 0.3 0.35\nwait 0.4");
        Assert.Equal("GamePlayScene/Level13/Help/level13_Help05", Sprite(C + "/Help"));
        Assert.True(Active(C + "/Help"));
        Run("wait 2");
        Assert.True(Active(Girl + "EyeBrowLeft"));
        Assert.False(Active(Girl + "EyeBrowRight"));
        Run("move 0.6 0.35\nwait 4.5\nrelease\nwait 0.4");
        Assert.True(Active(Girl + "EyeBrowRight"));
        Assert.False(Active(C + "/Help"));
        Assert.Equal("true", Pref("isLevel13Item05Completed"));
        Assert.True(Active("Tutorials:PointerHands[5]"));
        NoErrors();
    }

    [Fact]
    public void PencilLetGoBeforeThePollDrawsNothing()
    {
        // Letting go straight away leaves the left brow undrawn even after 3 seconds.
        Run($"drag {Bar}5/Item5a\nmove 0.3 0.35\nrelease\nwait 3");
        Assert.False(Active(Girl + "EyeBrowLeft"));
    }

    [Fact]
    public void WaxStripOnTheLipTakesTheMoustacheOffInTwoPulls()
    {
        // The wax strip dropped on the moustache shows the strip and the strip side bar and hides
        // the main panel.
        Run($"drag {Bar}6/Item6a\nmove 0.45 0.25\ndrop {Girl}Moustache\nwait 2");
        Assert.True(Active(Girl + "waxStrip"));
        Assert.True(Active(C + "/WaxStripsSideBar"));
        Assert.False(Active(C + "/MainSidePanel"));
        // Strip 3 shows the wax_sticker_2 sprite. The first pull leaves the moustache on, and the
        // second pull removes it and saves item 6.
        Run($"call {C} Level13Controller.OnClickWaxStrips 3\ncall {C} Level13Controller.RemoveStripFromFace");
        Assert.Equal("GamePlayScene/Level5/Wax Stickers/wax_sticker_2", Sprite(Girl + "waxStrip"));
        Assert.True(Active(Girl + "Moustache"));
        Run($"call {C} Level13Controller.RemoveStripFromFace");
        Assert.False(Active(Girl + "waxStrip"));
        Assert.False(Active(Girl + "Moustache"));
        Assert.False(Active(C + "/WaxStripsSideBar"));
        Assert.Equal("true", Pref("isLevel13Item06Completed"));
        Assert.True(Active("Tutorials:PointerHands[6]"));
        NoErrors();
    }

    [Fact]
    public void HairDyeBrushOnTheHairOpensTheDyeBarAndClosingItFinishesItemSeven()
    {
        // The dye brush on the hair opens the dye side bar; closing that bar saves item 7.
        Run($"drag {Bar}7/Item7a\nmove 0.5 0.7\ndrop {Girl}Hairs\nwait 2");
        Assert.True(Active(C + "/HairDyeSideBar"));
        Assert.False(Active(C + "/MainSidePanel"));
        Run($"call {C} Level13Controller.HideHairDyeSideBar");
        Assert.False(Active(C + "/HairDyeSideBar"));
        Assert.Equal("true", Pref("isLevel13Item07Completed"));
        NoErrors();
    }

    /// <summary>
    /// Without a flag, or with only the 13A tool, the store opens and ProTool is set to "item2".
    /// The 13B tool or the all-tools purchase opens the bar and leaves ProTool empty.
    /// </summary>
    [Theory]
    [InlineData(null, false)]
    [InlineData("isProTool13AUnlocked", false)]
    [InlineData("isProTool13BUnlocked", true)]
    [InlineData("isAllProToolsPurchased", true)]
    public void HairBarOpensOnlyWithItsProTool(string flag, bool opens)
    {
        if (flag != null) PlayerPrefs.SetString(flag, "true");
        Run($"call {C} Level13Controller.ShowHairBottomBar");
        Assert.Equal(opens, Active(C + "/HairBottomBar"));
        Assert.Equal(!opens, Active(C + ":ProToolStore"));
        Assert.Equal(opens ? "" : "item2", Pref("ProTool"));
    }

    [Fact]
    public void HairBarStepsUnlockInTurnAndSprayFinishesItemSeven()
    {
        PlayerPrefs.SetString("isProTool13BUnlocked", "true");
        // Choosing hair 3 sets Hair_3 and enables Dye but not Pattern. Dye 5 then picks "hair
        // colors/3/5" from the hair and dye numbers, and Pattern enables Spray. The spray sprite
        // follows hair 3.
        Run($"call {C} Level13Controller.ShowHairBottomBar\nwait 0.1\ncall {C}/HairBottomBar HairSelectionController.OpenSideBars HairSelect\ncall {C}/HairBottomBar HairSelectionController.OnSelectHair 3\nwait 0.1");
        Assert.Equal("GamePlayScene/Level13/HairsNew/01_HairSelect/Hair_3", Sprite(Girl + "Hairs"));
        Assert.True(Obj(C + "/HairBottomBar:Btn_Dye").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(Obj(C + "/HairBottomBar:Btn_Pattern").GetComponent<UnityEngine.UI.Button>().interactable);
        Run($"call {C}/HairBottomBar HairSelectionController.OnSelectDye 5\ncall {C}/HairBottomBar HairSelectionController.OnSelectPattern 1\nwait 0.1");
        Assert.Equal("GamePlayScene/Level13/HairsNew/02_HairPaint/hair colors/3/5", Sprite(Girl + "Hairs"));
        Assert.True(Obj(C + "/HairBottomBar:Btn_Spray").GetComponent<UnityEngine.UI.Button>().interactable);
        Run($"call {C}/HairBottomBar HairSelectionController.OpenSideBars Spray");
        Assert.Equal("GamePlayScene/Level13/HairsNew/04_HairSpray/3", Sprite(Girl + "HairsSpray"));
        Assert.Equal("true", Pref("isLevel13Item07Completed"));
        NoErrors();
    }

    [Fact]
    public void AllSevenItemsWinAndShowTheGameOverCanvas()
    {
        // With all seven keys set, the win plays within 1.8 seconds and saves LevelsWon as 13.
        // After 7.5 seconds more, the canvas is off and GameOverCanvas is on.
        Items(7);
        string output = Run("wait 1.8");
        Assert.Contains("[sound] GameWin", output);
        Assert.True(Active(C + ":Particles[1]"));
        Assert.Equal(13, PlayerPrefs.GetInt("LevelsWon"));
        Run("wait 7.5");
        Assert.False(Active(C));
        Assert.True(Active(C + ":GameOverCanvas"));
    }

    [Fact]
    public void CompleteButtonRecordsTheWinAndUnlocksLevel14()
    {
        // The complete button alone saves Level14 as "true" and reaches the game-over canvas
        // within 7.6 seconds.
        Run($"call {C} Level13Controller.LevelCompleteButtonPressed\nwait 7.6");
        Assert.Equal("true", Pref("Level14"));
        Assert.Equal(13, PlayerPrefs.GetInt("LevelsWon"));
        Assert.True(Active(C + ":GameOverCanvas"));
        NoErrors();
    }

    [Fact]
    public void TopBarAndTargetBookTickEachFinishedItem()
    {
        Assert.Contains("[load scene] SpecialScene", Run($"call {C} Level13Controller.onTopBarButtons 1"));
        Assert.Equal("LevelScreenScene", Pref("SceneToBeLoaded"));
        Run($"call {C} Level13Controller.onTopBarButtons 2");
        Assert.True(Active(C + "/StorePopup"));
        // With six of the seven items done, ticks 0 to 5 light, tick 6 stays off, and no GameWin
        // sound plays.
        Items(6);
        string output = Run($"call {C} Level13Controller.showTargetBook\nwait 2");
        Assert.True(Active(C + "/TargetBook"));
        for (int i = 0; i < 6; i++) Assert.True(Active($"{C}:TargetBookTicks[{i}]"));
        Assert.False(Active($"{C}:TargetBookTicks[6]"));
        Assert.DoesNotContain("GameWin", output);
        Run($"call {C} Level13Controller.HideTargetBook");
        Assert.False(Active(C + "/TargetBook"));
        Assert.False(Active($"{C}:TargetBookTicks[0]"));
        NoErrors();
    }
}
