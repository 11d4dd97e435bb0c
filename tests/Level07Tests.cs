/*
 * Drives the level 7 sandwich and deodorant popups, the sweat animation and the main hint managers
 * of levels 7 and 8 through host scripts. Static fields such as canStartTutorial and
 * isSudationRemoved keep their values across tests, so each test sets the ones it depends on
 * before building a scene. The sandwich goes knife to cheese plate, cheese knife to bread twice,
 * then both salads. Finishing it unlocks side item 5 and sets canStartTutorial. The hint tests
 * poll until a pointer hand appears and check that finished items and blocked popups are skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level 7: the sandwich and deodorant popups, the sweat and the main hints of levels 7 and 8.
public class Level07Tests : Play
{
    /// <summary>
    /// K is the knife's item path, and its child Knife03Dragging is the preview shown while it is
    /// dragged.
    /// </summary>
    const string S = "Canvas/SandwichPopup", K = S + "/PanelDrag/Knife01/Item03";
    const string Item4 = "Canvas/SidePanel/PanelDrag/MainBarItem4/Item4a", Item5 = "Canvas/SidePanel/PanelDrag/MainBarItem5/Item5a";

    void OpenSandwich()
    {
        // Cleared first so that the completion test can see it turn true. Item 5's drag handler is
        // added disabled, and body and CheesePlate are the Item07 drop targets.
        SandwichPopup.canStartTutorial = false;
        string scene = "obj Level7 off\nadd Level7 TutorialManager07Popups\non Level7\nobj Canvas\nadd Canvas Canvas\n"
            + $"obj {Item5}\nadd {Item5} DragsHandler07 off\nobj {S} off\nobj {S}/body\nobj {S}/CheesePlate\nadd {S}/body Item07\nadd {S}/CheesePlate Item07\n"
            + $"obj {K}/Knife03Dragging off\nadd {K} DragsHandler07\n";
        for (int i = 1; i <= 2; i++)
            scene += $"obj {S}/PanelDrag/Salad0{i}/Item0{i}\nadd {S}/PanelDrag/Salad0{i}/Item0{i} DragsHandler07\n";
        Run(scene + $"add {S} SandwichPopup\nset {S} SandwichPopup.PanelDrag @{S}/PanelDrag\nset {S} SandwichPopup.MyCanvas @Canvas");
        Run($"on {S}\nwait 1");
    }

    /// <summary>
    /// Drags to the viewport centre, drops on a child of the popup, waits 1.5 s and returns the
    /// output for sound checks.
    /// </summary>
    string Drop(string item, string target) { return Run($"drag {item}\nmove 0.5 0.5\ndrop {S}/{target}\nwait 1.5"); }

    [Fact]
    public void SandwichIsMadeWithKnifeCheeseAndSalads()
    {
        OpenSandwich();
        // Holding the knife for 0.6 s sets isKnifeDragging, hides the knife image and shows its
        // preview. Dropping it on the cheese plate clears the flag and makes it CheeseKnife.
        Run($"drag {K}\nmove 0.4 0.4\nwait 0.6");
        Assert.True(DragsHandler07.isKnifeDragging);
        Assert.False(Image(K).enabled);
        Assert.True(Active(K + "/Knife03Dragging"));
        Run($"drop {S}/CheesePlate\nwait 1.5");
        Assert.False(DragsHandler07.isKnifeDragging);
        Assert.Equal("CheeseKnife", Sprite(K));
        // The first cheese drop on the bread plays WantMore and shows CheeseOnBread. The second
        // turns it to CheeseImages[1] and reveals both salads.
        Assert.Contains("[sound] WantMore", Drop(K, "body"));
        Assert.True(Active($"{S}/CheeseOnBread"));
        Drop(K, "body");
        Run("wait 1.5");
        Assert.Equal("CheeseImages[1]", Sprite($"{S}/CheeseOnBread"));
        Assert.True(Active($"{S}/PanelDrag/Salad01") && Active($"{S}/PanelDrag/Salad02"));
        // Each salad shows its Completed marker. 2 s after the second the sandwich is ready and
        // the popup hides. Item 5 becomes draggable with its button off, and this does not count
        // as an early close.
        Drop($"{S}/PanelDrag/Salad01/Item01", "body");
        Assert.True(Active($"{S}/Completed01"));
        Drop($"{S}/PanelDrag/Salad02/Item02", "body");
        Assert.True(Active($"{S}/Completed02"));
        Run("wait 2");
        Assert.Equal("ReadySandwich", Sprite($"{S}/body"));
        Assert.False(Active(S));
        Assert.Equal("ReadySandwichIcon", Sprite(Item5));
        Assert.True(Obj(Item5).GetComponent<DragsHandler07>().enabled);
        Assert.False(Obj(Item5).GetComponent<Button>().enabled);
        Assert.True(SandwichPopup.canStartTutorial);
        Assert.False(SandwichPopup.isPopupClosed);
        NoErrors();
    }

    [Fact]
    public void OnlyTheCheeseKnifeCountsOnTheBreadAndReopeningCountsNoDrop()
    {
        OpenSandwich();
        // Closing and reopening turns the knife back into SimpleKnife. A simple knife on the bread
        // adds nothing, and the first cheese drop after that still plays WantMore.
        Run($"drag {K}\nmove 0.5 0.5\ndrop {S}/CheesePlate\ncall {S} SandwichPopup.CloseSandwichPopup\non {S}\nwait 1.5");
        Assert.Equal("SimpleKnife", Sprite(K));
        Drop(K, "body");
        Drop(K, "CheesePlate");
        Assert.False(Active($"{S}/CheeseOnBread"));
        Assert.Contains("[sound] WantMore", Drop(K, "body"));
    }

    [Fact]
    public void SandwichClosedEarlyOnlyClicks()
    {
        OpenSandwich();
        // An early close only plays click and sets isPopupClosed. The tutorial flag stays false
        // and item 5 stays undraggable.
        Assert.Contains("[sound] click", Run($"call {S} SandwichPopup.CloseSandwichPopup"));
        Assert.True(SandwichPopup.isPopupClosed);
        Assert.False(SandwichPopup.canStartTutorial);
        Assert.False(Obj(Item5).GetComponent<DragsHandler07>().enabled);
    }

    [Fact]
    public void DeodorantFillsAfterThreeRefillStepsAndItemBecomesDraggable()
    {
        const string D = "Canvas/DeoPopup";
        Run("obj Level7 off\nadd Level7 TutorialManager07Popups\non Level7\nobj Canvas\nadd Canvas Canvas\n"
            + $"obj {Item4}/Item4aDragging off\nadd {Item4} DragsHandler07 off\nobj {D} off\nobj {D}/Top\nobj {D}/DeoRefillButton\nadd {D}/DeoRefillButton DeoRefillButton\n"
            + $"add {D} DeoDorandPopup07\nadd {D} DeoRefillButtonAnim off\nset {D} DeoDorandPopup07.MyCanvas @Canvas\n"
            + $"set {D} DeoRefillButtonAnim.refillButton @{D}/DeoRefillButton");
        // Item 4 cannot be dragged before the deodorant is full.
        Assert.Contains("can't be dragged", Run($"on {D}\nwait 1\ndrag {Item4}"));
        for (int step = 1; step <= 3; step++)
        {
            // Each step presses the button and also calls DeoRefillPressed. 2.4 s later the bar
            // sits at about step / 3.
            Run($"press {D}/DeoRefillButton\ncall {D} DeoDorandPopup07.DeoRefillPressed\nwait 0.3");
            Assert.StartsWith("refillBtns[", Sprite($"{D}/DeoRefillButton"));
            Run("wait 2.1");
            Assert.InRange(Image($"{D}:LoadingBar").fillAmount, step * 0.33f, step * 0.35f);
        }
        // Once full, the particles play. 3 s later the popup hides, item 4 shows FullDeoImage, and
        // dragging it now shows its preview.
        Assert.True(Active($"{D}:Particles"));
        Run("wait 3");
        Assert.False(Active(D));
        Assert.Equal("FullDeoImage", Sprite(Item4));
        Assert.True(DeoDorandPopup07.canStartTutorial);
        Run($"drag {Item4}\nmove 0.5 0.5");
        Assert.True(Active(Item4 + "/Item4aDragging"));
        NoErrors();
    }

    [Fact]
    public void SweatCyclesItsImagesUntilRemoved()
    {
        // Reset first because the flag is static. The sprite moves every 0.3 s through four images
        // and wraps, so the fifth sample, i = 4, shows SudationImages[0]. Setting the flag hides
        // the object.
        Level7Controller.isSudationRemoved = false;
        Run("obj Sweat off\nadd Sweat SudationAnim\non Sweat");
        for (int i = 0; i < 5; i++)
        {
            Run("wait 0.3");
            Assert.Equal($"SudationImages[{i % 4}]", Sprite("Sweat"));
        }
        Run("set Level7Controller.isSudationRemoved true\nwait 0.1");
        Assert.False(Active("Sweat"));
    }

    /// <summary>
    /// Polls every 0.1 s and stops at the first frame where PointerHands[item - 1] is active. For
    /// example, HandShows(2, 5) runs at most 50 waits.
    /// </summary>
    bool HandShows(int item, double seconds)
    {
        bool seen = false;
        for (int i = 0; i < seconds * 10 && !seen; i++) { Run("wait 0.1"); seen = Active($"Hints:PointerHands[{item - 1}]"); }
        return seen;
    }

    [Theory]
    [InlineData("TutorialManagerMain07")]
    [InlineData("TutorialManagerMain08")]
    public void MainHintFlashesTheFirstUnfinishedItem(string manager)
    {
        // The last two characters of the manager name, such as 07, build the key
        // isLevel07Item01Completed. Once item 1 is done, the hand moves to item 2 and hand 0 goes
        // off.
        JuicePopup.canStartTutorial = false;
        Run($"obj Hints off\nadd Hints {manager}\non Hints");
        Assert.True(HandShows(1, 2));
        string level = manager.Substring(manager.Length - 2);
        PlayerPrefs.SetString($"isLevel{level}Item01Completed", "true");
        Assert.True(HandShows(2, 5));
        Assert.False(Active("Hints:PointerHands[0]"));
        NoErrors();
    }

    [Theory]
    [InlineData(2)]
    [InlineData(4)]
    [InlineData(5)]
    public void FinishedPopupSkipsItsItemHint(int item)
    {
        // Marks items 1 to item - 1 done and sets only the matching popup's canStartTutorial. That
        // keeps this item's hand hidden, and clearing all three flags lets it show within 5 s. For
        // example, item 4 marks items 1 to 3 and sets DeoDorandPopup07's flag.
        for (int i = 1; i < item; i++) PlayerPrefs.SetString($"isLevel07Item0{i}Completed", "true");
        JuicePopup.canStartTutorial = item == 2;
        DeoDorandPopup07.canStartTutorial = item == 4;
        SandwichPopup.canStartTutorial = item == 5;
        Run("obj Hints off\nadd Hints TutorialManagerMain07\non Hints");
        Assert.False(HandShows(item, 5));
        JuicePopup.canStartTutorial = DeoDorandPopup07.canStartTutorial = SandwichPopup.canStartTutorial = false;
        Assert.True(HandShows(item, 5));
    }
}
