/*
 * Tests level 8's lipstick and eye-shade bars and level 9's guitar and cutlery popups by building
 * scenes with Run, calling component methods by name, and dragging pieces onto a tray. Bar choices
 * are checked on both the popup preview and the character, and completing a bar sets its static
 * completed and closed flags. Locked ids go through Decorations08: a first tap shows noVideoPopup,
 * an ad unlocks the slot, and a later tap applies the choice. The cutlery tests compare the pieces
 * laid with the number the chosen set needs, and check the saved isLevel09Item03Completed flag.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Level 8's lipstick and eye-shade bars; level 9's guitar and cutlery popups.
public class Levels08And09Tests : Play
{
    /// <summary>
    /// Builds Decorations08, then the bar with its first tab button and PatternBtn, then adds the
    /// named bar component and switches the bar on; the 1.1 s wait comes before any tap.
    /// </summary>
    void OpenBar(string bar, string firstTab)
    {
        Run("obj Decorations off\nadd Decorations Decorations08\non Decorations\n"
            + $"obj Level8/Bar off\nobj Level8/Bar/BottomBar/Buttons/{firstTab}\nobj Level8/Bar/BottomBar/Buttons/PatternBtn\n"
            + $"add Level8/Bar {bar}\non Level8/Bar\nwait 1.1");
    }

    [Fact]
    public void LipstickBarPutsTheChoiceOnTheCharacter()
    {
        // Lipstick 2 and pattern 2 put entry 1 on the character and the popup, and RemovePattern
        // hides the pattern on both. Completing keeps the chosen lipstick, sets both static flags
        // and hides the bar.
        OpenBar("LipstickBar", "LipstickBtn");
        Assert.True(Active("Level8/Bar:LipstickPopup"));
        Run("call Level8/Bar LipstickBar.onChangeLipstick 2");
        Assert.Equal("LipstickImagesPopup[1]", Sprite("Level8/Bar:SelectedLipstickPopup"));
        Assert.Equal("LipsticksImages[1]", Sprite("Level8/Bar:MainCharacterLipstick"));
        Run("call Level8/Bar LipstickBar.onBottomBarMainButtons PatternBtn\nwait 0.6");
        Assert.True(Active("Level8/Bar:MapPatterns"));
        Assert.False(Active("Level8/Bar:MapLipsticks"));
        Run("call Level8/Bar LipstickBar.onChangePattern 2");
        Assert.True(Active("Level8/Bar:MainCharacterPattern"));
        Assert.Equal("PatternsImages[1]", Sprite("Level8/Bar:MainCharacterPattern"));
        Run("call Level8/Bar LipstickBar.RemovePattern");
        Assert.False(Active("Level8/Bar:MainCharacterPattern"));
        Assert.False(Active("Level8/Bar:SelectedPatternPopup"));
        Run("call Level8/Bar LipstickBar.OnCompleteButton");
        Assert.Equal("LipsticksImages[1]", Sprite("Level8/Bar:MainCharacterLipstick"));
        Assert.True(LipstickBar.isLipstickCompleted && LipstickBar.isBarClosed);
        Assert.False(Active("Level8/Bar"));
        NoErrors();
    }

    [Fact]
    public void EyeShadeBarPutsTheChoiceOnTheCharacter()
    {
        // Eye shade 1 gives entry 0 and pattern 2 gives entry 1. Both stay on the character after
        // completing.
        OpenBar("EyeShadeBar", "EyeShadeBtn");
        Run("call Level8/Bar EyeShadeBar.onChangeEyeShade 1\ncall Level8/Bar EyeShadeBar.onChangePattern 2");
        Assert.Equal("EyeShadeImagesPopup[0]", Sprite("Level8/Bar:SelectedEyeShadePopup"));
        Assert.Equal("EyeShadeImages[0]", Sprite("Level8/Bar:MainCharacterEyeShade"));
        Assert.Equal("PatternsImages[1]", Sprite("Level8/Bar:MainCharacterPattern"));
        Run("call Level8/Bar EyeShadeBar.OnCompleteButton");
        Assert.Equal("EyeShadeImages[0]", Sprite("Level8/Bar:MainCharacterEyeShade"));
        Assert.True(Active("Level8/Bar:MainCharacterPattern"));
        Assert.True(EyeShadeBar.isEyeshadeCompleted && EyeShadeBar.isBarClosed);
        Assert.False(Active("Level8/Bar"));
    }

    [Fact]
    public void CompletingWithoutAChoiceGivesTheDefaults()
    {
        // With nothing chosen, completing gives LipsticksImages[0] and no pattern, and for the eye
        // shade BlankImage. The second bar is added to the same object and switched on before its
        // completion call.
        OpenBar("LipstickBar", "LipstickBtn");
        Run("call Level8/Bar LipstickBar.OnCompleteButton");
        Assert.Equal("LipsticksImages[0]", Sprite("Level8/Bar:MainCharacterLipstick"));
        Assert.False(Active("Level8/Bar:MainCharacterPattern"));
        Run("add Level8/Bar EyeShadeBar\non Level8/Bar\ncall Level8/Bar EyeShadeBar.OnCompleteButton");
        Assert.Equal("BlankImage", Sprite("Level8/Bar:MainCharacterEyeShade"));
    }

    // Each locked id asks Decorations08 for its own slot, and after the ad the same id applies.
    [Theory]
    [InlineData("LipstickBar", "LipstickBtn", "onChangeLipstick", 4, 1, "MainCharacterLipstick", "LipsticksImages[3]")]
    [InlineData("LipstickBar", "LipstickBtn", "onChangePattern", 3, 8, "MainCharacterPattern", "PatternsImages[2]")]
    [InlineData("EyeShadeBar", "EyeShadeBtn", "onChangeEyeShade", 3, 30, "MainCharacterEyeShade", "EyeShadeImages[2]")]
    [InlineData("EyeShadeBar", "EyeShadeBtn", "onChangePattern", 10, 45, "MainCharacterPattern", "PatternsImages[9]")]
    public void LockedItemsAskForTheirSlot(string bar, string tab, string method, int id, int slot, string target, string sprite)
    {
        // Each row gives the bar, method, id, ad slot and expected sprite, for example lipstick 4
        // uses slot 1 and gives LipsticksImages[3]. The locked tap only shows noVideoPopup and
        // leaves the sprite as it was. After the ad the tap clears AdImages[slot], and the next
        // tap sets the sprite.
        OpenBar(bar, tab);
        string before = Sprite("Level8/Bar:" + target);
        Run($"call Level8/Bar {bar}.{method} {id}");
        Assert.True(Active("Decorations:noVideoPopup"));
        Assert.Equal(before, Sprite("Level8/Bar:" + target));
        Run($"ad finished\ncall Level8/Bar {bar}.{method} {id}\nwait 0.05");
        Assert.False(Active($"Decorations:AdImages[{slot}]"));
        Run($"call Level8/Bar {bar}.{method} {id}");
        Assert.Equal(sprite, Sprite("Level8/Bar:" + target));
    }

    [Fact]
    public void RepairingAllSixStringsClosesTheGuitar()
    {
        // String 1 takes three taps: the first gives stage 1 on both the wire and its button, and
        // the third gives stage 2 and moves the tutorial pointer on. Strings 2 to 6 get two taps
        // each, ending at LeftBottom[2]. Within 1.5 s the particles play, both flags are set and
        // the popup hides.
        Run("obj Level9/Guitar off\nadd Level9/Guitar GuitarPopup\non Level9/Guitar\nwait 0.1");
        Assert.True(Active("Level9/Guitar:TutorialPointers[0]"));
        Run("call Level9/Guitar GuitarPopup.OnClickWireButtons 1");
        Assert.Equal("RightTop[1]", Sprite("Level9/Guitar:Wires/RightTop"));
        Assert.Equal("RightButtons[1]", Sprite("Level9/Guitar:Buttons/RightTop"));
        Run("call Level9/Guitar GuitarPopup.OnClickWireButtons 1\ncall Level9/Guitar GuitarPopup.OnClickWireButtons 1\nwait 0.4");
        Assert.Equal("RightTop[2]", Sprite("Level9/Guitar:Wires/RightTop"));
        Assert.False(Active("Level9/Guitar:TutorialPointers[0]"));
        Assert.True(Active("Level9/Guitar:TutorialPointers[1]"));
        for (int b = 2; b <= 6; b++) Run($"call Level9/Guitar GuitarPopup.OnClickWireButtons {b}\ncall Level9/Guitar GuitarPopup.OnClickWireButtons {b}");
        Assert.Equal("LeftBottom[2]", Sprite("Level9/Guitar:Wires/LeftBottom"));
        string end = Run("wait 1.5");
        Assert.Contains("[sound] Particles[0]", end);
        Assert.True(GuitarPopup.isGuitarRepaired && GuitarPopup.isPopupClosed);
        Assert.False(Active("Level9/Guitar"));
    }

    [Fact]
    public void ClosingTheGuitarEarlyLeavesItBroken()
    {
        // Closing after a single tap hides the popup within 1.5 s, with the closed flag set and
        // the repaired flag false.
        Run("obj Level9/Guitar off\nadd Level9/Guitar GuitarPopup\non Level9/Guitar\ncall Level9/Guitar GuitarPopup.OnClickWireButtons 1\ncall Level9/Guitar GuitarPopup.OnCloseGuitarPopup\nwait 1.5");
        Assert.False(Active("Level9/Guitar"));
        Assert.True(GuitarPopup.isPopupClosed);
        Assert.False(GuitarPopup.isGuitarRepaired);
    }

    void OpenCutlery(string popup, int pieces)
    {
        // The tray OffCutlery carries Item09 and is set on the popup, and bar piece i fills
        // BottomBarDragging[i - 1] using one-digit names. The popup is switched on last and given
        // 1 s.
        Run($"obj Level9/Cutlery off\nobj Level9/Cutlery/OffCutlery\nadd Level9/Cutlery/OffCutlery Item09\nadd Level9/Cutlery {popup}\nset Level9/Cutlery {popup}.OffCutlery @Level9/Cutlery/OffCutlery");
        for (int i = 1; i <= pieces; i++)
            Run($"obj Level9/Cutlery/Bar/Item0{i}\nadd Level9/Cutlery/Bar/Item0{i} Item09\nset Level9/Cutlery {popup}.BottomBarDragging[{i - 1}] @Level9/Cutlery/Bar/Item0{i}");
        Run("on Level9/Cutlery\nwait 1");
    }

    [Fact]
    public void LayingTheFiveCutleryPiecesCompletesTheItem()
    {
        OpenCutlery("CutleryPopup02", 5);
        // A piece dropped on the tray shows its tray child and hides its bar piece and main item
        // 2, bringing the bar to about 0.2, one fifth. With all five pieces laid, the flag saves,
        // the bar fills and the popup closes.
        Run("drag Level9/Cutlery/Bar/Item02\nmove 0.5 0.5\ndrop Level9/Cutlery/OffCutlery\nwait 1");
        Assert.True(Active("Level9/Cutlery/OffCutlery/2"));
        Assert.False(Active("Level9/Cutlery/Bar/Item02"));
        Assert.False(Active("Level9/Cutlery:BottomBarMainItems[1]"));
        Assert.InRange(Image("Level9/Cutlery:LoadingBar").fillAmount, 0.19f, 0.23f);
        foreach (int i in new[] { 1, 3, 4, 5 }) Run($"drag Level9/Cutlery/Bar/Item0{i}\ndrop Level9/Cutlery/OffCutlery");
        Run("wait 2");
        Assert.Equal("true", Pref(SharedPreferences.isLevel09Item03Completed));
        Assert.Equal(1f, Image("Level9/Cutlery:LoadingBar").fillAmount, 3);
        Assert.False(Active("Level9/Cutlery"));
        Assert.True(CutleryPopup02.isPopupClosed);
        NoErrors();
    }

    [Fact]
    public void ThreeCutleryShowsTheChosenSetAndNeedsSevenPieces()
    {
        // SelectedCutlery_ID 3 picks OffCutleryImages[1] and BottomBarImages02 and needs seven
        // pieces. Six pieces leave the popup open and unsaved; the seventh plays Particles[0]
        // twice, saves the flag and closes the popup.
        Level9Controller.SelectedCutlery_ID = 3;
        OpenCutlery("CutleryPopup03", 7);
        Assert.Equal("OffCutleryImages[1]", Sprite("Level9/Cutlery/OffCutlery"));
        Assert.Equal("BottomBarImages02[6]", Sprite("Level9/Cutlery/Bar/Item07"));
        Assert.Equal("BottomBarImages02[6]", Sprite("Level9/Cutlery/OffCutlery/7"));
        for (int i = 1; i <= 6; i++) Run($"drag Level9/Cutlery/Bar/Item0{i}\ndrop Level9/Cutlery/OffCutlery");
        Run("wait 2");
        Assert.True(Active("Level9/Cutlery"));
        Assert.Equal("", Pref(SharedPreferences.isLevel09Item03Completed));
        string end = Run("drag Level9/Cutlery/Bar/Item07\ndrop Level9/Cutlery/OffCutlery\nwait 2");
        Assert.Equal(2, Regex.Matches(end, @"Particles\[0\]").Count);
        Assert.True(Active("Level9/Cutlery/OffCutlery/7"));
        Assert.Equal("true", Pref(SharedPreferences.isLevel09Item03Completed));
        Assert.False(Active("Level9/Cutlery"));
    }

    [Fact]
    public void AReopenedCutleryPopupOffersThePiecesLaidBeforeItClosed()
    {
        // After the popup is hidden and reopened, piece 1 is back on the bar, and all five pieces
        // are laid again before the flag saves.
        OpenCutlery("CutleryPopup02", 5);
        Run("drag Level9/Cutlery/Bar/Item01\ndrop Level9/Cutlery/OffCutlery\nwait 0.1\ncall Level9/Cutlery CutleryPopup02.HideCutleryPopup02\non Level9/Cutlery\nwait 1");
        Assert.True(Active("Level9/Cutlery/Bar/Item01"));
        for (int i = 1; i <= 5; i++) Run($"drag Level9/Cutlery/Bar/Item0{i}\ndrop Level9/Cutlery/OffCutlery");
        Run("wait 2");
        Assert.Equal("true", Pref(SharedPreferences.isLevel09Item03Completed));
    }

    [Fact]
    public void APieceDroppedBesideTheTrayOrOnAnotherPieceGoesBack()
    {
        OpenCutlery("CutleryPopup02", 5);
        // A piece dropped on another bar piece stays unlaid and on the bar. While dragged, piece 1
        // follows the pointer, 0.6 × 768 in y, and once released off the tray it is back at y 0
        // within 0.6 s.
        Run("drag Level9/Cutlery/Bar/Item02\nmove 0.5 0.5\ndrop Level9/Cutlery/Bar/Item05\nwait 1");
        Assert.False(Active("Level9/Cutlery/OffCutlery/2"));
        Assert.True(Active("Level9/Cutlery/Bar/Item02"));
        Run("drag Level9/Cutlery/Bar/Item01\nmove 0.3 0.6");
        Assert.Equal(0.6f * 768, Obj("Level9/Cutlery/Bar/Item01").transform.position.y, 1);
        Run("release\nwait 0.6");
        Assert.Equal(0f, Obj("Level9/Cutlery/Bar/Item01").transform.position.y);
        Assert.True(Active("Level9/Cutlery/Bar/Item01"));
        Assert.False(Active("Level9/Cutlery/OffCutlery/1"));
        // HideCutleryPopup02 hides the popup and sets its static closed flag.
        Run("call Level9/Cutlery CutleryPopup02.HideCutleryPopup02");
        Assert.False(Active("Level9/Cutlery"));
        Assert.True(CutleryPopup02.isPopupClosed);
    }
}
