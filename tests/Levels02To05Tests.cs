/*
 * Tests levels 2 to 5 by building small scenes with Run scripts and checking sprites, colours,
 * fill amounts, saved preferences and logged sounds. The ring and makeup bars are driven by
 * calling their methods by name through the RingBar and MakeupBar prefixes, while the toppings and
 * pimple tests drag objects onto spots. Several tests set static fields such as
 * Level2Controller.RingID or Level3Controller.FruitID before building the scene, so the value is
 * in place when the components start. Locked items are checked against the Decorations AdImages
 * slots, which the "ad finished" line unlocks.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Levels 2 to 5: the ring designer, the cake toppings, the dressing finale, the makeup bar and
// the pimples.
public class Levels02To05Tests : Play
{
    /// <summary>
    /// Prefixes for calling a bar method; the method name and its argument are appended, as in
    /// RingBar + "onChangeColor 1".
    /// </summary>
    const string RingBar = "call Level2/Bar BottomBarController.";
    const string MakeupBar = "call Level5/Bar Level05BottomBar.";

    void OpenRingDesigner()
    {
        // Decorations02 is built and switched on first. The bar's SelectedRing and SelectedDiamond
        // then point at the ring and its hidden diamond, which later taps change.
        Run("obj Decorations off\nadd Decorations Decorations02\non Decorations\nobj Level2/Ring\nobj Level2/Ring/Diamond off\n"
            + "obj Level2/Bar\nadd Level2/Bar BottomBarController\nset Level2/Bar BottomBarController.SelectedRing @Level2/Ring\n"
            + "set Level2/Bar BottomBarController.SelectedDiamond @Level2/Ring/Diamond\nwait 0.1");
    }

    void OpenMakeupBar()
    {
        // The bar is created off and switched on only after its component is added. The 1.1 s wait
        // comes before any tab is tapped.
        Run("obj Decorations off\nadd Decorations Decorations05\non Decorations\nobj Level5/Bar off\nadd Level5/Bar Level05BottomBar\non Level5/Bar\nwait 1.1");
    }

    // The popup's bar items (Fruit01.. or Icing01..) and the cake spots (Spot01..), all with Item03.
    void OpenToppings(string popup, string item, int count)
    {
        // Level3/Hint is the controller's first pointer hand, which the fruit test expects hidden
        // once the popup opens. Pair i gets spot Spot0i and bar item {item}0i, both carrying
        // Item03, and bar item i fills BottomBarDragging[i - 1]. Names use a single digit, so
        // count stays below 10.
        string scene = "obj Level3/Hint\nadd Level3 Level3Controller\nset Level3 Level3Controller.PointerHands[0] @Level3/Hint\n"
            + "obj Level3/Popup off\nadd Level3/Popup " + popup + "\n";
        for (int i = 1; i <= count; i++)
            scene += $"obj Level3/Popup/Spot0{i}\nadd Level3/Popup/Spot0{i} Item03\nobj Level3/Popup/Bar/{item}0{i}\n"
                + $"add Level3/Popup/Bar/{item}0{i} Item03\nset Level3/Popup {popup}.BottomBarDragging[{i - 1}] @Level3/Popup/Bar/{item}0{i}\n";
        Run(scene + "on Level3/Popup\nwait 0.1");
    }

    string Place(string item, int spot)
    {
        // Drags the named bar item through the screen centre and drops it on spot n. The returned
        // log lets callers look for sounds.
        return Run($"drag Level3/Popup/Bar/{item}\nmove 0.5 0.5\ndrop Level3/Popup/Spot0{spot}\nwait 0.1");
    }

    bool ToppingShown(int topping, string child)
    {
        // Reports whether the child called child of OffTopping[topping] is active; the children
        // are named by spot number.
        return Obj($"Level3/Popup:OffTopping[{topping}]").transform.Find(child).gameObject.activeSelf;
    }

    [Fact]
    public void RingDesignerTintsTheRingThenSetsTheDiamondAndItsPattern()
    {
        // RingID 2 shows Rings[2]. Colour 1 tints the ring to 100, 200, 247 and plays the particle
        // sound and a girl voice. A tab switch gets 0.6 s before the next tap, and entry n of a
        // list shows sprite n - 1, so onChangeDiamond 2 gives Diamonds[1].
        Level2Controller.RingID = 2;
        OpenRingDesigner();
        Assert.Equal("Rings[2]", Sprite("Level2/Ring"));
        string tint = Run(RingBar + "onChangeColor 1");
        Assert.Equal((Color)new Color32(100, 200, 247, 255), Image("Level2/Ring").color);
        Assert.Contains("[sound] Particles[0]", tint);
        Assert.Matches(@"\[sound\] GirlVoice\[\d+\]", tint);

        Run(RingBar + "onBottomBarMainButtons DiamondBtn\nwait 0.6\n" + RingBar + "onChangeDiamond 2\n"
            + RingBar + "onBottomBarMainButtons PatternBtn\nwait 0.6\n" + RingBar + "onChangePattenr 2");
        Assert.False(Active("Level2/Bar:MapColors"));
        Assert.False(Active("Level2/Bar:MapDiamonds"));
        Assert.True(Active("Level2/Bar:MapPatterns"));
        Assert.Equal("Diamonds[1]", Sprite("Level2/Ring/Diamond"));
        Assert.True(Active("Level2/Ring/Diamond/Pattern"));
        Assert.Equal("Patterns[1]", Sprite("Level2/Ring/Diamond/Pattern"));

        // On the pattern tab, RemovePattern hides the pattern.
        Run(RingBar + "RemovePattern");
        Assert.False(Active("Level2/Ring/Diamond/Pattern"));
        NoErrors();
    }

    [Fact]
    public void RemovePatternOnTheColourTabClearsTheTintInstead()
    {
        // The colour tab is the current one here, so RemovePattern resets the tint to white and
        // leaves the pattern showing.
        Level2Controller.RingID = 0;
        OpenRingDesigner();
        Run(RingBar + "onChangePattenr 1\n" + RingBar + "onChangeColor 2\n" + RingBar + "RemovePattern");
        Assert.Equal(new Color(1, 1, 1, 1), Image("Level2/Ring").color);
        Assert.True(Active("Level2/Ring/Diamond/Pattern"));
    }

    // Ids above 2 are locked: the tap asks for an ad on the id's slot and applies nothing; once the
    // ad has unlocked the slot, the next tap applies it.
    [Theory]
    [InlineData(2, "onChangeColor", 7, 10)]
    [InlineData(2, "onChangeDiamond", 3, 11)]
    [InlineData(2, "onChangePattenr", 10, 26)]
    [InlineData(5, "onChangeLipstick", 3, 8)]
    [InlineData(5, "onChangePattern", 10, 23)]
    [InlineData(5, "onChangeBlushOn", 3, 24)]
    [InlineData(5, "onChangeEyeshade", 10, 39)]
    public void LockedIdAsksForAnAdOnItsSlotAndAppliesOnTheNextTap(int level, string method, int id, int slot)
    {
        // Each row pairs an id with its ad slot, for example lipstick 3 uses slot 8. The slot's
        // image shows before the tap. After the ad, the tap plays no particles, hides that slot's
        // image and leaves slot - 1 showing; the same tap then applies the choice with particles.
        if (level == 2) OpenRingDesigner(); else OpenMakeupBar();
        string call = (level == 2 ? RingBar : MakeupBar) + method + " " + id;
        Assert.True(Active($"Decorations:AdImages[{slot}]"));
        string first = Run("ad finished\n" + call + "\nwait 0.05");
        Assert.DoesNotContain("[sound] Particles[0]", first);
        Assert.False(Active($"Decorations:AdImages[{slot}]"));
        Assert.True(Active($"Decorations:AdImages[{slot - 1}]"));
        Assert.Contains("[sound] Particles[0]", Run(call));
        NoErrors();
    }

    [Fact]
    public void FruitsOnTheCakeFillTheBarThenThePopupCloses()
    {
        // FruitID 2 selects OffTopping[1] and BottomBarImages02, so bar item 4 shows entry 3.
        // Placing fruit 3 on spot 1 shows child "1", hides that bar item and main item 2, and ends
        // the tutorial, while fruit 1 stays on the bar.
        Level3Controller.FruitID = 2;
        OpenToppings("FruitDecoPopupController", "Fruit", 5);
        Assert.True(Active("Level3/Popup:OffTopping[1]"));
        Assert.Equal("BottomBarImages02[3]", Sprite("Level3/Popup/Bar/Fruit04"));
        Assert.True(Active("Level3/Popup:Tutorial"));
        Assert.False(Active("Level3/Hint"));

        Place("Fruit03", 1);
        Assert.True(ToppingShown(1, "1"));
        Assert.False(Active("Level3/Popup/Bar/Fruit03"));
        Assert.False(Active("Level3/Popup:BottomBarMainItems[2]"));
        Assert.True(Active("Level3/Popup/Bar/Fruit01"));
        Assert.False(Active("Level3/Popup:Tutorial"));

        Place("Fruit01", 2);
        Place("Fruit02", 3);
        Place("Fruit05", 4);
        // With four of five fruits placed, the bar reads 0.8, which is 4/5. The fifth fruit brings
        // particles and GirlVoice[2], the voice plays only once over about 1.1 s, and then the
        // popup closes, its static closed flag is set and topping child 5 is hidden.
        Run("wait 1.3");
        Assert.Equal(0.8f, Image("Level3/Popup:LoadingBar").fillAmount, 2);
        string end = Place("Fruit04", 5) + Run("wait 0.5");
        Assert.True(Active("Level3/Popup:Particles"));
        Assert.Contains("[sound] GirlVoice[2]", end);
        Assert.Single(Regex.Matches(end + Run("wait 0.6"), @"GirlVoice\[2\]"));
        Assert.False(Active("Level3/Popup"));
        Assert.True(FruitDecoPopupController.isFruitDecoPopup02Closed);
        Assert.False(ToppingShown(1, "5"));
        NoErrors();
    }

    [Fact]
    public void IcingsOnTheCakeFillTheBarThenThePopupCloses()
    {
        // IcingID 3 shows OffTopping[2] with BottomBarImages03 on the bar. Each icing dropped on
        // its own spot shows and leaves the bar. At 1.3 s the popup is still open and has played
        // GirlVoice[7]; 0.2 s later it has closed, with the voice heard only once.
        Level3Controller.IcingID = 3;
        OpenToppings("IcingDecorationController", "Icing", 3);
        Assert.True(Active("Level3/Popup:OffTopping[2]"));
        Assert.Equal("BottomBarImages03[1]", Sprite("Level3/Popup/Bar/Icing02"));
        string output = "";
        for (int i = 1; i <= 3; i++)
        {
            output += Place($"Icing0{i}", i);
            Assert.True(ToppingShown(2, i.ToString()));
            Assert.False(Active($"Level3/Popup/Bar/Icing0{i}"));
        }
        output += Run("wait 1.3");
        Assert.True(Active("Level3/Popup"));
        Assert.Contains("[sound] GirlVoice[7]", output);
        Assert.Single(Regex.Matches(output + Run("wait 0.2"), @"GirlVoice\[7\]"));
        Assert.False(Active("Level3/Popup"));
        Assert.True(IcingDecorationController.isIcingPopup02Closed);
        NoErrors();
    }

    [Fact]
    public void IcingOnAnotherSpotIsNotTakenAndGoesBackToItsSavedPlace()
    {
        Level3Controller.IcingID = 1;
        OpenToppings("IcingDecorationController", "Icing", 3);
        // Icing 2 is first moved to 5, 5 and then dropped on spot 1, which is not its own. Nothing
        // shows, no icing is counted, and the item returns to the position saved under
        // IcingDecoItem02Position.
        Obj("Level3/Popup/Bar/Icing02").transform.position = new Vector3(5, 5, 0);
        Place("Icing02", 1);
        Assert.False(ToppingShown(0, "1"));
        Assert.False(ToppingShown(0, "2"));
        Assert.True(Active("Level3/Popup/Bar/Icing02"));
        Assert.Equal(PlayerPrefs.GetString(SharedPreferences.IcingDecoItem02Position), Obj("Level3/Popup/Bar/Icing02").transform.position.ToString());
        Assert.Equal(0, IcingDecorationController.NoofReachedIcings);
    }

    [Fact]
    public void DressingRevealsInTurnAndCompleteWinsLevel4()
    {
        // Level4 carries both controllers. After it is switched on, DressingOpen plays by 1.1 s,
        // the character shows by 1.6 s, the scrollbar by 2.6 s and the complete button by 3.6 s.
        // Completing stores 4 completed and won levels, sets LockRemoved[4], and shows the
        // game-over canvas between 4.4 and 4.6 s later, with the gameplay canvas and particles
        // hidden.
        Run("obj Game/Level4 off\nadd Game/Level4 Level4Controller\nadd Game/Level4 DressingsController\non Game/Level4");
        Assert.Contains("[sound] DressingOpen", Run("wait 1.1"));
        Assert.True(Active("Game/Level4:BG"));
        Assert.False(Active("Game/Level4:Character"));
        Run("wait 0.5");
        Assert.True(Active("Game/Level4:Character"));
        Assert.False(Active("Game/Level4:Scrollbar"));
        Run("wait 1");
        Assert.True(Active("Game/Level4:Scrollbar"));
        Assert.False(Active("Game/Level4:completeBtn"));
        Run("wait 1");
        Assert.True(Active("Game/Level4:completeBtn"));

        Run("call Game/Level4 DressingsController.onCompleteButton");
        Assert.True(Active("Game/Level4:Particles[1]"));
        Assert.Equal(4, PlayerPrefs.GetInt(SharedPreferences.NoOfCompletedLevels));
        Assert.Equal(4, PlayerPrefs.GetInt(SharedPreferences.LevelsWon));
        Assert.Equal("true", Pref(SharedPreferences.LockRemoved[4]));
        Run("wait 4.4");
        Assert.False(Active("Game/Level4:GameOverCanvas"));
        Run("wait 0.2");
        Assert.True(Active("Game/Level4:GameOverCanvas"));
        Assert.False(Active("Game/Level4:GamePlayCanvas"));
        Assert.False(Active("Game/Level4:Particles[1]"));
        NoErrors();
    }

    [Fact]
    public void SpinWheelReplacesLevel4()
    {
        // onSpinWheel hides Level4 and shows its spinwheel.
        Run("obj Game/Level4\nadd Game/Level4 DressingsController\ncall Game/Level4 DressingsController.onSpinWheel");
        Assert.False(Active("Game/Level4"));
        Assert.True(Active("Game/Level4:spinwheel"));
    }

    [Fact]
    public void MakeupBarSwitchesListsAndPutsTheChoiceOnTheCharacter()
    {
        // The lipstick list and popup show first, and lipstick 2 puts entry 1 on both the
        // character and the popup. Each tab gets 1.1 s before its list is tapped. Blush on plays
        // Adorable, and the tapped tab grows to 1.15 while the one before it drops to 0.9.
        OpenMakeupBar();
        Assert.True(Active("Level5/Bar:MapLipsticks"));
        Assert.True(Active("Level5/Bar:LipstickPopup"));
        string lips = Run(MakeupBar + "onChangeLipstick 2");
        Assert.Equal("LipsticksImages[1]", Sprite("Level5/Bar:SelectedLipstick"));
        Assert.Equal("LipstickImagesPopup[1]", Sprite("Level5/Bar:SelectedLipstickPopup"));
        Assert.Contains("[sound] Particles[0]", lips);
        Assert.Matches(@"\[sound\] GirlVoice\[\d+\]", lips);

        Run(MakeupBar + "onBottomBarMainButtons PatternBtn\nwait 1.1\n" + MakeupBar + "onChangePattern 1");
        Assert.True(Active("Level5/Bar:MapPatterns"));
        Assert.False(Active("Level5/Bar:MapLipsticks"));
        Assert.Equal("PatternsImages[0]", Sprite("Level5/Bar:SelectedPattern"));
        Assert.True(Active("Level5/Bar:SelectedPatternPopup"));
        Run(MakeupBar + "RemovePattern");
        Assert.False(Active("Level5/Bar:SelectedPattern"));
        Assert.False(Active("Level5/Bar:SelectedPatternPopup"));

        Run(MakeupBar + "onBottomBarMainButtons EyeshadeBtn\nwait 1.1\n" + MakeupBar + "onChangeEyeshade 2");
        Assert.True(Active("Level5/Bar:Character"));
        Assert.False(Active("Level5/Bar:LipstickPopup"));
        Assert.Equal("EyeshadeImages[1]", Sprite("Level5/Bar:SelectedEyeshade"));
        Assert.Contains("[sound] Adorable", Run(MakeupBar + "onBottomBarMainButtons BlushOnBtn\nwait 1.1\n" + MakeupBar + "onChangeBlushOn 1"));
        Assert.True(Active("Level5/Bar:MapBlushOn"));
        Assert.Equal("BlushOnImages[0]", Sprite("Level5/Bar:SelectedBlushOn"));
        var buttons = Obj("Level5/Bar").transform.Find("BottomBar/Buttons");
        Assert.Equal(0.9f, buttons.Find("EyeshadeBtn").localScale.x);
        Assert.Equal(1.15f, buttons.Find("BlushOnBtn").localScale.x);
        NoErrors();
    }

    [Fact]
    public void MakeupBarShowsOnlyTheListOfTheTabTappedLast()
    {
        // Two tabs tapped 0.3 s apart must end with only the last tab's list showing, even after
        // the first switch has had time to finish.
        OpenMakeupBar();
        Run(MakeupBar + "onBottomBarMainButtons EyeshadeBtn\nwait 0.3\n" + MakeupBar + "onBottomBarMainButtons BlushOnBtn\nwait 2");
        Assert.True(Active("Level5/Bar:MapBlushOn"));
        Assert.False(Active("Level5/Bar:MapEyeshades"));
    }

    [Fact]
    public void MagnifierOnEachPimpleRemovesItAndTheThirdCompletesTheItem()
    {
        // StartTutorial 10 to 12 are called for pimples 1 to 3. Each drop of the magnifier sets
        // Item05.PimpleID and opens the popup. Pressing plays GirlOoch[0] and shows
        // PimpleImages[4] after 2.1 s; a second later the pimple goes with particles, arrow 8 + i
        // hides, and the next arrow shows unless this was the third pimple. Another second later
        // the popup is gone, and only the third pimple saves the flag.
        Run("obj Tutorials\nadd Tutorials TutorialManager05\nobj Level5/Magnifier\nadd Level5/Magnifier Item05\nobj Level5/Popup off\n"
            + "add Level5/Popup RemovePimplePopup\nobj Level5/Pimples\nset Level5/Popup RemovePimplePopup.MainCharacterPimples @Level5/Pimples");
        for (int i = 1; i <= 3; i++)
            Run($"obj Level5/Pimples/Pimple0{i}\nadd Level5/Pimples/Pimple0{i} Item05\nset Level5/Pimples/Pimple0{i} Item05.RemovePimplePopup @Level5/Popup\n"
                + $"call TutorialManager05.StartTutorial {9 + i}");
        for (int i = 1; i <= 3; i++)
        {
            Run($"drag Level5/Magnifier\ndrop Level5/Pimples/Pimple0{i}");
            Assert.Equal(i, Item05.PimpleID);
            Assert.True(Active("Level5/Popup"));
            Assert.Contains("[sound] GirlOoch[0]", Run("call Level5/Popup RemovePimplePopup.PimplePressed\nwait 2.1"));
            Assert.Equal("PimpleImages[4]", Sprite("Level5/Popup/PimpleAnim"));
            Assert.True(Active($"Level5/Pimples/Pimple0{i}"));
            Assert.Contains("[sound] Particles[0]", Run("wait 1"));
            Assert.False(Active($"Level5/Pimples/Pimple0{i}"));
            Assert.False(Active($"Tutorials:PointerArrows[{8 + i}]"));
            Assert.Equal(i < 3, Active($"Tutorials:PointerArrows[{9 + i}]"));
            Run("wait 1");
            Assert.False(Active("Level5/Popup"));
            Assert.Equal(i == 3 ? "true" : "", Pref(SharedPreferences.isLevel05Item05Completed));
        }
        NoErrors();
    }
}
