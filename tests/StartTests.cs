/*
 * Checks start-of-play pieces through host scripts: the game-play controllers that show a level's
 * entry and clear item flags, the car zoom flags, the refill button, and the numbered and main
 * hint managers. Each test builds an object, adds a component, then drives it with calls, presses
 * and waits. It reads back active states, static flags, preferences and the logged text.
 */
using UnityEngine;
using Xunit;

// The game-play start, the car zoom, the refill button and the tutorial hints.
public class StartTests : Play
{
    [Theory]
    [InlineData("GamePlayController_1", 2, 1, 3)]
    [InlineData("GamePlayController_2", 5, 4, 6)]
    [InlineData("GamePlayController_3", 8, 7, 10)]
    public void SavedLevelShowsItsEntryAndClearsItsItems(string controller, int level, int first, int last)
    {
        // Pre-marks item 01 of the group's first level as done, so the clearing can be seen. In
        // the first row the key is isLevel01Item01Completed.
        PlayerPrefs.SetString("isLevel" + first.ToString("00") + "Item01Completed", "true");
        Run($"pref CurrentLevelNo {level}\nobj GamePlay\nadd GamePlay {controller}\nwait 0.1");
        Assert.True(Active("GamePlay:Levels[1]"));
        Assert.False(Active("GamePlay:Levels[0]"));
        // Items 01 to 05 of every level from first to last must read false. For
        // GamePlayController_3 that is levels 7 to 10.
        for (int l = first; l <= last; l++)
            for (int i = 1; i <= 5; i++)
                Assert.Equal("false", Pref($"isLevel{l:00}Item{i:00}Completed"));
        NoErrors();
    }

    [Fact]
    public void CarZoomPlaysOnceAndZoomInWins()
    {
        // Both zoom flags are set at once. The first 0.04 s plays only the zoom-in and clears
        // CarZoomingIn, the next plays the zoom-out, and the zoom-in does not play again.
        Run("obj Car\nadd Car CarZoomController\nwait 0.1\nset CarZoomController.CarZoomingIn true\nset CarZoomController.CarZoomingOut true");
        string first = Run("wait 0.04");
        Assert.Contains("[animation] CarZoomIn", first);
        Assert.DoesNotContain("CarZoomOut", first);
        Assert.False(CarZoomController.CarZoomingIn);
        string second = Run("wait 0.04");
        Assert.Contains("[animation] CarZoomOut", second);
        Assert.DoesNotContain("CarZoomIn", Run("wait 0.1"));
    }

    [Fact]
    public void PressingTheRefillButtonRecordsThePress()
    {
        Run("obj Popup/RefillButton\nadd Popup/RefillButton DeoRefillButton\npress Popup/RefillButton");
        Assert.Equal("true", Pref(SharedPreferences.isDeoRefillSarted));
    }

    [Theory]
    [InlineData("TutorialManager05", 3, "PointerArrows[2]", 1.0)]
    [InlineData("TutorialManager05", 13, "Hand", 1.0)]
    [InlineData("TutorialManager06", 2, "PointerArrows[1]", 1.0)]
    [InlineData("TutorialManager06Popup", 14, "PointerHands[2]", 1.0)]
    [InlineData("TutorialManager07", 4, "PointerArrows[3]", 0.5)]
    [InlineData("TutorialManager07", 6, "PointerHands[1]", 0.5)]
    [InlineData("TutorialManager07Popups", 6, "PointerHands[1]", 0.8)]
    [InlineData("TutorialManager08", 3, "PointerArrows[2]", 1.0)]
    public void HintsShowAndHideById(string manager, int id, string hint, double delay)
    {
        Run($"obj Tutorials\nadd Tutorials {manager}");
        Run($"call {manager}.StartTutorial {id}");
        Assert.True(Active("Tutorials:" + hint));
        Run($"call {manager}.StopTutorial {id}");
        Assert.False(Active("Tutorials:" + hint));
        // A delayed hint is still hidden 0.1 s before the row's delay and shows within 0.1 s after
        // it. With delay 0.5 it is hidden at 0.4 s and shown at 0.6 s.
        Run($"call {manager}.StartTutorialAfterDelay {id}\nwait {delay - 0.1}");
        Assert.False(Active("Tutorials:" + hint));
        Run("wait 0.2");
        Assert.True(Active("Tutorials:" + hint));
    }

    [Theory]
    [InlineData("TutorialManagerMain04", "04")]
    [InlineData("TutorialManagerMain05", "05")]
    [InlineData("TutorialManagerMain06", "06")]
    public void MainHintPointsAtTheFirstUnfinishedItem(string manager, string level)
    {
        Run($"obj Hints off\nadd Hints {manager}\non Hints");
        bool sawFirst = false;
        // Polls in 0.1 s steps, for up to 4 s, until the first hand appears.
        for (int i = 0; i < 40 && !sawFirst; i++) { Run("wait 0.1"); sawFirst = Active("Hints:PointerHands[0]"); }
        Assert.True(sawFirst);
        Assert.False(Active("Hints:PointerHands[1]"));

        PlayerPrefs.SetString($"isLevel{level}Item01Completed", "true");
        bool sawSecond = false;
        for (int i = 0; i < 60 && !sawSecond; i++)
        {
            Run("wait 0.1");
            sawSecond = Active("Hints:PointerHands[1]");
            // Once item 01 is done, from the 32nd step on the first hand must stay hidden. The
            // second hand must appear within 6 s.
            if (i > 30) Assert.False(Active("Hints:PointerHands[0]"));
        }
        Assert.True(sawSecond);
        NoErrors();
    }

    [Fact]
    public void DebugScriptsRunEveryFrame()
    {
        // Only checks that no error is recorded while both components run through a pointer move,
        // a press and a second of waiting.
        Run("obj Item\nadd Item DragItemsHandler\nadd Item HairStyleAnimController\nmove 0.5 0.5\npress Item\nwait 1");
        NoErrors();
    }
}
