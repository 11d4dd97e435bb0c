/*
 * Drives the level 1 breakfast and deodorant popups through host commands. Each helper builds the
 * scene objects, scripts and field links while the popup is inactive, then activates the popup.
 * The breakfast tests drop cereal, milk and spoon on the bowl in that order, and follow the bowl
 * sprites, the sounds in the returned output, the isBreakFastReady pref and the static closed
 * flag. They also cover a drop beside the bowl and the ad unlock of a locked cereal. The deodorant
 * tests press the refill button and track the loading bar, the Top offset and the isDeoFull pref.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level 1: the breakfast popup and the deodorant refill popup.
public class Level01Tests : Play
{
    const string P = "Canvas/BreakFast";

    /// <summary>
    /// The optional callback runs after the scene is built and linked but before the popup is
    /// activated. The return test uses it to set a starting position.
    /// </summary>
    void OpenBreakfast(System.Action beforeOpen = null)
    {
        string scene = "obj Decorations off\nadd Decorations Decorations01\non Decorations\n"
            + "obj Level1 off\nadd Level1 Level1Controller\nadd Level1 TutorialManager01Hands\non Level1\n"
            + $"obj {P} off\nobj {P}/Bowl\nadd {P} BreakFastController\n";
        // Each item gets a DragsHandlerBreakFast and is linked into the BreakFastController field
        // of the same name, so these names must match the controller's fields.
        foreach (var item in new[] { "Corn1Box", "Corn2Box", "Corn3Box", "MilkBox", "Spoon" })
            scene += $"obj {P}/{item}\nadd {P}/{item} DragsHandlerBreakFast\nset {P} BreakFastController.{item} @{P}/{item}\n";
        Run(scene + $"set {P} BreakFastController.Bowl @{P}/Bowl");
        beforeOpen?.Invoke();
        Run($"on {P}\nwait 0.1");
    }

    /// <summary>
    /// Drags to the viewport centre, drops on the bowl and waits 2 s. It returns the host output so
    /// callers can look for its [sound] lines.
    /// </summary>
    string DropOnBowl(string item) { return Run($"drag {P}/{item}\nmove 0.5 0.5\ndrop {P}/Bowl\nwait 2"); }

    [Fact]
    public void BreakfastIsMadeFromCerealMilkAndSpoon()
    {
        OpenBreakfast();
        DropOnBowl("Corn1Box");
        // After the cereal the bowl shows dry corn and the milk box appears. The milk pours
        // through PouringMilkImages up to index 4, and then the spoon appears.
        Assert.Equal("CornsWithoutMilk[0]", Sprite($"{P}/Bowl/CornsNoMilk"));
        Assert.True(Active($"{P}/MilkBox"));
        Assert.Contains("[sound] PouringMilk", DropOnBowl("MilkBox"));
        Assert.Equal("PouringMilkImages[4]", Sprite($"{P}:PouringMilkObj"));
        Assert.Equal("CornsWithMilk[0]", Sprite($"{P}/Bowl/CornswithMilk"));
        Assert.True(Active($"{P}/Spoon"));
        Assert.Contains("[sound] ReadyBreakfast", DropOnBowl("Spoon"));
        Assert.Equal("CornsWithSpoon[0]", Sprite($"{P}/Bowl/CornswithSpoon"));
        // Finishing saves the ready pref and hides the popup, but the static closed flag stays
        // false because this is not an early close.
        Assert.Equal("true", Pref(SharedPreferences.isBreakFastReady));
        Assert.False(Active(P));
        Assert.False(BreakFastController.isBreakFastPopupClosed);
        NoErrors();
    }

    [Fact]
    public void CerealDroppedBesideTheBowlGoesBack()
    {
        // The box is moved to (100, 200, 0) before activation, and dropping it on Corn2Box instead
        // of the bowl must bring it back there within 1.7 s. The bowl contents and the milk box
        // must stay hidden.
        OpenBreakfast(() => Obj($"{P}/Corn1Box").transform.position = new Vector3(100, 200, 0));
        Run($"drag {P}/Corn1Box\nmove 0.5 0.5\ndrop {P}/Corn2Box\nwait 1.7");
        Assert.Equal("(100.0, 200.0, 0.0)", Obj($"{P}/Corn1Box").transform.position.ToString());
        Assert.False(Active($"{P}/Bowl/CornsNoMilk"));
        Assert.False(Active($"{P}/MilkBox"));
        // Only closing through this method sets the static closed flag.
        Run($"call {P} BreakFastController.onCloseBreakFastPopup");
        Assert.True(BreakFastController.isBreakFastPopupClosed);
    }

    [Fact]
    public void LockedCerealUnlocksByAdAndLocksAgainClickable()
    {
        OpenBreakfast();
        // Corn3Box starts locked, so the host refuses the drag. A finished ad for cereal 3 enables
        // its drag handler and disables its button, while Corn2Box stays undraggable.
        Assert.Contains("can't be dragged", Run($"drag {P}/Corn3Box"));
        Run($"ad finished\ncall {P} BreakFastController.ShowVideoAds 3\nwait 0.1");
        Assert.True(Obj($"{P}/Corn3Box").GetComponent<DragsHandlerBreakFast>().enabled);
        Assert.False(Obj($"{P}/Corn3Box").GetComponent<Button>().enabled);
        Assert.False(Obj($"{P}/Corn2Box").GetComponent<DragsHandlerBreakFast>().enabled);
        // Reopened after the decorations reset, the cereal is locked again and its ad button works.
        Run($"call {P} BreakFastController.onCloseBreakFastPopup\noff Decorations\non Decorations\non {P}\nwait 0.1");
        Assert.False(Obj($"{P}/Corn3Box").GetComponent<DragsHandlerBreakFast>().enabled);
        Assert.True(Obj($"{P}/Corn3Box").GetComponent<Button>().enabled);
    }

    const string D = "Canvas/DeoPopup";

    /// <summary>
    /// Gives DeoDorandPopup its canvas and gives DeoRefillButtonAnim, which is added disabled, its
    /// button. The 1.1 s wait after activation lets the level's first hand hint appear.
    /// </summary>
    void OpenDeodorant()
    {
        Run("obj Level1 off\nadd Level1 Level1Controller\nadd Level1 TutorialManager01Hands\non Level1\n"
            + $"obj Canvas\nadd Canvas Canvas\nobj Canvas/SidePanel/PanelDrag/MainBarItem3/Item3a\nobj {D} off\nobj {D}/Top\n"
            + $"obj {D}/DeoRefillButton\nadd {D}/DeoRefillButton DeoRefillButton\nadd {D}/DeoRefillButton Image\n"
            + $"add {D} DeoDorandPopup\nadd {D} DeoRefillButtonAnim off\nset {D} DeoDorandPopup.MyCanvas @Canvas\n"
            + $"set {D} DeoRefillButtonAnim.refillButton @{D}/DeoRefillButton");
        Run($"on {D}\nwait 1.1");
    }

    [Fact]
    public void DeodorantFillsInThreePressesThenCloses()
    {
        OpenDeodorant();
        Assert.True(Active("Level1:PointerHands[0]"));
        // Each press runs the button animation, which is enabled during the step and off after 2.4
        // s, and raises the bar by about a third. For example, after step 2 the fill lies between
        // 0.66 and 0.70 and Top's local y is 40 + 2 × 42.3 = 124.6.
        for (int step = 1; step <= 3; step++)
        {
            Run($"press {D}/DeoRefillButton\nwait 0.3");
            Assert.True(Obj(D).GetComponent<DeoRefillButtonAnim>().enabled);
            Assert.StartsWith("refillBtns[", Sprite($"{D}/DeoRefillButton"));
            Run("wait 2.1");
            Assert.False(Obj(D).GetComponent<DeoRefillButtonAnim>().enabled);
            Assert.InRange(Image($"{D}:LoadingBar").fillAmount, step * 0.33f, step * 0.35f);
            Assert.Equal(40 + step * 42.3f, Obj($"{D}/Top").transform.localPosition.y, 2);
        }
        // After the third step particle 5 plays. Three seconds later the full state is saved, the
        // popup hides, side item 3a shows FullDeoImage and the close flag stays false.
        Assert.True(Active("Level1:Particles[5]"));
        Run("wait 3");
        Assert.Equal("true", Pref(SharedPreferences.isDeoFull));
        Assert.False(Active(D));
        Assert.Equal("FullDeoImage", Sprite("Canvas/SidePanel/PanelDrag/MainBarItem3/Item3a"));
        Assert.False(DeoDorandPopup.isDeoPopupClosed);
        NoErrors();
    }

    [Fact]
    public void DeodorantClosedEarlyIsNotFull()
    {
        OpenDeodorant();
        // One press followed by a close after 2.5 s sets the close flag, writes no full pref and
        // leaves item 3a without a sprite.
        Run($"press {D}/DeoRefillButton\nwait 2.5\ncall {D} DeoDorandPopup.HideDeoPopup");
        Assert.False(Active(D));
        Assert.True(DeoDorandPopup.isDeoPopupClosed);
        Assert.NotEqual("true", Pref(SharedPreferences.isDeoFull));
        Assert.Null(Sprite("Canvas/SidePanel/PanelDrag/MainBarItem3/Item3a"));
    }
}
