/*
 * Drives the three level 6 popups, bulb, wires and battery. Each is built by a static host script
 * that creates its objects inactive, attaches drag handlers and drop targets, links the controller
 * fields and then activates the popup. Open first creates the Hints object with
 * TutorialManager06Popup. Bulb parts go in one at a time in order 1 to 3, each held inside its
 * box, and wires pair by colour and side. Fuses go into four drop slots. The tests check the
 * stepwise unlocking, the saved item prefs, the static completion and close flags, and that a
 * reopened popup starts over.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level 6: the bulb, wires and battery popups and the fuse previews.
public class Level06Tests : Play
{
    /// <summary>
    /// Drop targets in wire order: wire n belongs on Sockets[n - 1]. So wire 1 fits WireRightBlue
    /// and wire 2 fits WireLeftBlue, and dropping wire 1 on WireLeftBlue is a mismatch.
    /// </summary>
    static readonly string[] Sockets = { "WireRightBlue", "WireLeftBlue", "WireRightGreen", "WireLeftGreen", "WireRightRed", "WireLeftRed" };
    /// <summary>
    /// A viewport x, y inside each bulb part's box, in row p - 1 for part p. These points are used
    /// to place the parts that come before the one under test.
    /// </summary>
    static readonly double[,] Inside = { { 0.6, 0.6 }, { 0.3, 0.5 }, { 0.3, 0.4 } };

    /// <summary>
    /// Builds count host lines by calling line with 1 to count, joined by newlines with a trailing
    /// newline so the next fragment starts on its own line. For example, Lines(2, i =&gt; $"obj
    /// A{i}") gives "obj A1\nobj A2\n".
    /// </summary>
    static string Lines(int count, Func<int, string> line)
    {
        return string.Join("\n", Enumerable.Range(1, count).Select(line)) + "\n";
    }

    const string Hints = "obj Level6/Hints\nadd Level6/Hints TutorialManager06Popup\n";

    /// <summary>
    /// The item number is written after a literal 0, so these paths only fit n from 1 to 9.
    /// </summary>
    static string Part(int n) { return $"Level6/Bulb/Panel/Bulb0{n}/Item0{n}"; }
    static string Wire(int n) { return $"Level6/Wires/Panel/Wire0{n}/Item0{n}"; }
    static string Fuse(int n) { return $"Level6/Battery/Bar/Fuse0{n}/Item0{n}"; }

    /// <summary>
    /// Each part has a hidden Bulb0nDragging preview, linked into DraggingBulbParts at index n - 1.
    /// Level6Controller and Level6/Canvas, whose render mode the lighting test reads, are created
    /// here too.
    /// </summary>
    static readonly string Bulb = "add Level6 Level6Controller\nobj Level6/Canvas\nobj Level6/Bulb off\n"
        + Lines(3, i => $"obj {Part(i)}/Bulb0{i}Dragging off\nadd {Part(i)} DragsHandler06")
        + "add Level6/Bulb BulbPopupController\nset Level6/Bulb BulbPopupController.DraggingPanel @Level6/Bulb/Panel\n"
        + Lines(3, i => $"set Level6/Bulb BulbPopupController.DraggingBulbParts[{i - 1}] @{Part(i)}/Bulb0{i}Dragging")
        + "on Level6/Bulb\nwait 0.1";

    /// <summary>
    /// Each of the six wires gets a drag handler and its socket gets an Item06 target. WirePanel is
    /// linked to the panel that holds the wires.
    /// </summary>
    static readonly string Wires = "obj Level6/Wires off\n"
        + Lines(6, i => $"obj {Wire(i)}\nadd {Wire(i)} DragsHandler06\nobj Level6/Wires/{Sockets[i - 1]}\nadd Level6/Wires/{Sockets[i - 1]} Item06")
        + "add Level6/Wires WiresPopup\nset Level6/Wires WiresPopup.WirePanel @Level6/Wires/Panel\non Level6/Wires\nwait 0.1";

    /// <summary>
    /// Each fuse has a hidden dragging preview and a hidden drop slot Fuse0n under Drop. FuseDrop
    /// receives the four slots, and BatteryPopup receives the bar items and previews at index n -
    /// 1.
    /// </summary>
    static readonly string Battery = "obj Level6/Battery off\nobj Level6/Battery/Drop\n"
        + Lines(4, i => $"obj {Fuse(i)}/Fuse0{i}Dragging off\nadd {Fuse(i)} DragsHandler06\nobj Level6/Battery/Drop/Fuse0{i} off\nadd Level6/Battery/Drop/Fuse0{i} Item06")
        + "add Level6/Battery/Drop FuseDrop\n" + Lines(4, i => $"set Level6/Battery/Drop FuseDrop.Fuse0{i} @Level6/Battery/Drop/Fuse0{i}")
        + "add Level6/Battery BatteryPopup\n"
        + Lines(4, i => $"set Level6/Battery BatteryPopup.BottomBarMainItems[{i - 1}] @Level6/Battery/Bar/Fuse0{i}\n"
            + $"set Level6/Battery BatteryPopup.DraggingFuses[{i - 1}] @{Fuse(i)}/Fuse0{i}Dragging")
        + "on Level6/Battery\nwait 0.1";

    // Opens a popup after the hint manager it needs.
    string Open(string popup) { return Run(Hints + popup); }

    // Drags a bulb part, holds it at viewport x y past the popup's half-second poll, then lets go.
    string Place(int part, double x, double y)
    {
        // Invariant formatting keeps a dot as the decimal point, so the move coordinates are
        // written the same under any culture.
        return Run(FormattableString.Invariant($"drag {Part(part)}\nmove {x} {y}\nwait 0.6\nrelease"));
    }

    /// <summary>
    /// Only DropFuse waits 0.1 s between the drag and the drop. Both end in a newline, so several
    /// can be chained in one Run.
    /// </summary>
    string DropWire(int n) { return $"drag {Wire(n)}\ndrop Level6/Wires/{Sockets[n - 1]}\n"; }
    string DropFuse(int n) { return $"drag {Fuse(n)}\nwait 0.1\ndrop Level6/Battery/Drop/Fuse0{n}\n"; }

    /// <summary>
    /// Finds a named child under the object held in a WiresPopup field, such as Blue under Fuses.
    /// </summary>
    GameObject WiresPart(string field, string child) { return Obj("Level6/Wires:" + field).transform.Find(child).gameObject; }
    string FuseSprite(string colour) { return WiresPart("Fuses", colour).GetComponent<Image>().sprite.name; }

    /// <summary>
    /// The enabled state of the part's DragsHandler06 serves as its lock state in these tests.
    /// </summary>
    bool Draggable(string path) { return Obj(path).GetComponent<DragsHandler06>().enabled; }

    [Fact]
    public void FixingTheBulbLightsItAndSavesItsItem()
    {
        Open(Bulb);
        // Only part 1 starts draggable.
        Assert.Contains("can't be dragged", Run("drag " + Part(2)));
        // Holding the part past the poll shows its preview. Releasing outside any box hides the
        // preview, puts it back at x 0 and leaves part 1 draggable.
        Run($"drag {Part(1)}\nmove 0.2 0.2\nwait 0.6");
        Assert.True(Active(Part(1) + "/Bulb01Dragging"));
        Run("release");
        Assert.False(Active(Part(1) + "/Bulb01Dragging"));
        Assert.Equal(0f, Obj(Part(1) + "/Bulb01Dragging").transform.position.x);
        Assert.True(Draggable(Part(1)));

        // A correct placement plays the glass or screw sound and unlocks the next part, and part
        // 2's sprite becomes BulbMirror. After part 3, FixedBulb shows and the red wire button is
        // enabled.
        Assert.Contains("[sound] BulbGlass", Place(1, 0.6, 0.6));
        Assert.Equal("BulbMirror", Sprite(Part(2)));
        Assert.Contains("[sound] BulbGlass", Place(2, 0.3, 0.5));
        Assert.Contains("[sound] BulbScrew", Place(3, 0.3, 0.4));
        Assert.True(Active("Level6/Bulb:FixedBulb"));
        Assert.True(Obj("Level6/Bulb/WireRedBtn").GetComponent<Button>().enabled);

        // With both wires connected WiresFull[1] shows. The bulb is still dark 0.6 s after the
        // first MainButtonsPressed and lit after a second press and 1.2 s more. It then switches
        // Level6/Canvas to ScreenSpaceCamera and saves item 3, and 1.6 s later the popup hides as
        // completed.
        Run("call Level6/Bulb BulbPopupController.WireBluePressed\ncall Level6/Bulb BulbPopupController.WireRedPressed");
        Assert.True(Active("Level6/Bulb:WiresFull[1]"));
        Run("call Level6/Bulb BulbPopupController.MainButtonsPressed\nwait 0.6");
        Assert.False(Active("Level6/Bulb:LightenBulb"));
        Run("call Level6/Bulb BulbPopupController.MainButtonsPressed\nwait 1.2");
        Assert.True(Active("Level6/Bulb:LightenBulb"));
        Assert.Equal(RenderMode.ScreenSpaceCamera, Obj("Level6/Canvas").GetComponent<Canvas>().renderMode);
        Assert.Equal("true", Pref(SharedPreferences.isLevel06Item03Completed));
        Run("wait 1.6");
        Assert.False(Active("Level6/Bulb"));
        Assert.True(BulbPopupController.isBulbCompleted);
        NoErrors();
    }

    [Fact]
    public void TheBulbLightsOnlyOnceBothWiresAreConnected()
    {
        Open(Bulb);
        Place(1, 0.6, 0.6);
        Place(2, 0.3, 0.5);
        Place(3, 0.3, 0.4);
        // With only the blue wire, two main presses and 1.2 s leave the bulb dark. Once red is
        // connected, one press lights it with no wait.
        Run("call Level6/Bulb BulbPopupController.WireBluePressed\ncall Level6/Bulb BulbPopupController.MainButtonsPressed\n"
            + "call Level6/Bulb BulbPopupController.MainButtonsPressed\nwait 1.2");
        Assert.False(Active("Level6/Bulb:LightenBulb"));
        Run("call Level6/Bulb BulbPopupController.WireRedPressed\ncall Level6/Bulb BulbPopupController.MainButtonsPressed");
        Assert.True(Active("Level6/Bulb:LightenBulb"));
    }

    [Theory]
    [InlineData(1, 0.79, 0.69, true)]
    [InlineData(1, 0.45, 0.55, false)]
    [InlineData(2, 0.21, 0.59, true)]
    [InlineData(2, 0.6, 0.6, false)]
    [InlineData(3, 0.11, 0.31, true)]
    [InlineData(3, 0.3, 0.55, false)]
    public void BulbPartGoesInOnlyInsideItsOwnBox(int part, double x, double y, bool fits)
    {
        Open(Bulb);
        // Earlier parts are placed at their Inside points first. A point that fits locks the part
        // and unlocks the next, or shows FixedBulb after part 3, while a miss leaves the part
        // draggable. For example, part 2 at 0.6, 0.6, which is part 1's point, does not fit.
        for (int p = 1; p < part; p++) Place(p, Inside[p - 1, 0], Inside[p - 1, 1]);
        Place(part, x, y);
        Assert.Equal(!fits, Draggable(Part(part)));
        if (part < 3) Assert.Equal(fits, Draggable(Part(part + 1)));
        else Assert.Equal(fits, Active("Level6/Bulb:FixedBulb"));
        NoErrors();
    }

    [Fact]
    public void ConnectingTheSixWiresSwitchesTheFusesAndSavesItsItem()
    {
        Open(Wires);
        // Wire 1 on the left blue socket is the wrong side, so FullWires stays hidden.
        Run($"drag {Wire(1)}\ndrop Level6/Wires/WireLeftBlue\nwait 0.1");
        Assert.False(Active("Level6/Wires:FullWires"));
        // Wires 1 and 2 show BlueLeft, lock wire 1 and hide wire 2's image. 1.6 s later the blue
        // fuse shows on while green still shows off.
        Run(DropWire(1) + DropWire(2) + "wait 0.1");
        Assert.True(WiresPart("FullWires", "BlueLeft").activeSelf);
        Assert.False(Draggable(Wire(1)));
        Assert.False(Image(Wire(2)).enabled);
        Run("wait 1.6");
        Assert.Equal("FuseSwitchOnImages[0]", FuseSprite("Blue"));
        Assert.Equal("FuseSwitchOffImages[1]", FuseSprite("Green"));
        // After all six wires and 4 s, red is on and item 4 is saved. The popup closes 2 s later
        // as completed.
        Run(DropWire(3) + DropWire(4) + DropWire(5) + DropWire(6) + "wait 4");
        Assert.Equal("FuseSwitchOnImages[2]", FuseSprite("Red"));
        Assert.Equal("true", Pref(SharedPreferences.isLevel06Item04Completed));
        Run("wait 2");
        Assert.False(Active("Level6/Wires"));
        Assert.True(WiresPopup.isWiresCompleted);
        NoErrors();
    }

    [Fact]
    public void FillingTheBatteryWithFourFusesClosesIt()
    {
        Open(Battery);
        // No fuse can be dragged at first, but after the 5 s wait fuse 1 can be dropped.
        Assert.Contains("can't be dragged", Run("drag " + Fuse(1)));
        Run("wait 5\n" + DropFuse(1) + "wait 1");
        Assert.True(Active("Level6/Battery:BatteryFuses[0]"));
        Assert.False(Active("Level6/Battery/Bar/Fuse01"));
        // Each fuse raises the bar by a quarter: one fuse gives 0.25 and four give 1.
        Assert.Equal(0.25, Image("Level6/Battery:LoadingBar").fillAmount, 2);
        string end = Run(DropFuse(2) + DropFuse(3) + DropFuse(4) + "wait 1");
        Assert.Contains("[sound] ElectricityParticles", end);
        Assert.Equal(1, Image("Level6/Battery:LoadingBar").fillAmount, 2);
        Run("wait 3");
        Assert.False(Active("Level6/Battery"));
        Assert.True(BatteryPopup.isPopupClosed);
        NoErrors();
    }

    [Fact]
    public void DraggedFuseShowsItsPreviewUntilReleased()
    {
        // Built without any battery popup: dragging fuse 3 shows only FuseDrop's Fuse03 slot, and
        // releasing it hides that slot again.
        Run("obj Bar/Fuse03/Item03\nadd Bar/Fuse03/Item03 DragsHandler06\nobj Drop\nadd Drop FuseDrop\ndrag Bar/Fuse03/Item03\nwait 0.1");
        Assert.True(Active("Drop:Fuse03"));
        Assert.False(Active("Drop:Fuse01"));
        Run("release\nwait 0.1");
        Assert.False(Active("Drop:Fuse03"));
    }

    /// <summary>
    /// Each row gives the close method, the popup and the index of its pointer hand. After 5 s the
    /// hand shows, and closing hides both the popup and the hand. It also sets the class's static
    /// isPopupClosed, read by reflection from the type named before the dot.
    /// </summary>
    [Theory]
    [InlineData("BulbPopupController.CloseBulbPopup", "Level6/Bulb", 1)]
    [InlineData("WiresPopup.CloseWiresPopup", "Level6/Wires", 8)]
    [InlineData("BatteryPopup.CloseBatteryPopup", "Level6/Battery", 0)]
    public void ClosingEarlyHidesThePopupAndItsHint(string close, string popup, int hint)
    {
        Open(popup == "Level6/Bulb" ? Bulb : popup == "Level6/Wires" ? Wires : Battery);
        Run("wait 5");
        Assert.True(Active($"Level6/Hints:PointerHands[{hint}]"));
        Run($"call {popup} {close}");
        Assert.False(Active(popup));
        Assert.False(Active($"Level6/Hints:PointerHands[{hint}]"));
        Assert.True((bool)typeof(Item06).Assembly.GetType(close.Split('.')[0]).GetField("isPopupClosed").GetValue(null));
        NoErrors();
    }

    [Fact]
    public void ReopenedPopupsStartOver()
    {
        // Closing and reopening resets the bulb: part 1 is draggable again and part 2 is locked
        // with its original sprite. Two placed wires are undone the same way, after which all six
        // can be placed to save item 4.
        Open(Bulb);
        Place(1, 0.6, 0.6);
        Run("call Level6/Bulb BulbPopupController.CloseBulbPopup\non Level6/Bulb\nwait 0.1");
        Assert.True(Draggable(Part(1)));
        Assert.False(Draggable(Part(2)));
        Assert.Equal("OriginalPanelImages[1]", Sprite(Part(2)));

        Run(Wires + "\n" + DropWire(1) + DropWire(2) + "wait 0.1\ncall Level6/Wires WiresPopup.CloseWiresPopup\non Level6/Wires\nwait 0.1");
        Assert.True(Draggable(Wire(1)));
        Run(Enumerable.Range(1, 6).Aggregate("", (s, i) => s + DropWire(i)) + "wait 4");
        Assert.Equal("true", Pref(SharedPreferences.isLevel06Item04Completed));
        NoErrors();
    }
}
