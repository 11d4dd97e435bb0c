/*
 * Checks the lock images that each Decorations script shows over its decoration slots. A finished
 * rewarded ad removes the lock of the requested slot only. A skipped or failed ad, or the no-video
 * popup, leaves the lock in place, and the purchase flag removes every lock. Each test opens the
 * Decorations object through Open, then sends host commands that set an ad outcome, call a script
 * method and wait. It reads the result back through Active and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

// The decoration locks: ads unlock one slot, the purchase flag unlocks all.
public class DecorationsTests : Play
{
    /// <summary>
    /// Builds the object inactive, attaches the script and only then activates it, so the script is
    /// already in place when the object is switched on. The 0.1 s wait lets frames run before
    /// anything is asserted.
    /// </summary>
    void Open(string script)
    {
        Run($"obj Decorations off\nadd Decorations {script}\non Decorations\nwait 0.1");
    }

    /// <summary>
    /// Each row pairs a script with a slot. The lock just below the requested slot must stay
    /// active, which shows that one index is touched. For example, slot 9 hides AdImages[9] while
    /// AdImages[8] stays shown.
    /// </summary>
    [Theory]
    [InlineData("Decorations01", 9)]
    [InlineData("Decorations02", 26)]
    [InlineData("Decorations05", 39)]
    [InlineData("Decorations08", 45)]
    [InlineData("Decorations09", 8)]
    [InlineData("Decorations17", 55)]
    public void FinishedAdUnlocksThatSlotOnly(string script, int slot)
    {
        Open(script);
        Assert.True(Active($"Decorations:AdImages[{slot}]"));
        Run($"ad finished\ncall Decorations {script}.ShowVideoAds {slot}\nwait 0.05");
        Assert.False(Active($"Decorations:AdImages[{slot}]"));
        Assert.True(Active($"Decorations:AdImages[{slot - 1}]"));
        NoErrors();
    }

    /// <summary>
    /// Neither a skipped nor a failed outcome may hide the lock on slot 4.
    /// </summary>
    [Theory]
    [InlineData("skipped")]
    [InlineData("failed")]
    public void UnfinishedAdLeavesTheSlotLocked(string result)
    {
        Open("Decorations01");
        Run($"ad {result}\ncall Decorations Decorations01.ShowVideoAds 4\nwait 0.05");
        Assert.True(Active("Decorations:AdImages[4]"));
    }

    /// <summary>
    /// No ad outcome is set before the call, so the script shows noVideoPopup and slot 3 stays
    /// locked; OKButtonPressed then hides the popup.
    /// </summary>
    [Fact]
    public void NoAdShowsThePopupAndOkHidesIt()
    {
        Open("Decorations08");
        Run("call Decorations Decorations08.ShowVideoAds 3");
        Assert.True(Active("Decorations:noVideoPopup"));
        Assert.True(Active("Decorations:AdImages[3]"));
        Run("call Decorations Decorations08.OKButtonPressed");
        Assert.False(Active("Decorations:noVideoPopup"));
    }

    /// <summary>
    /// These two scripts unlock in two steps. ShowVideoAds stores the slot under DecoItemNo and
    /// opens DecoStore, and a later ShowAds unlocks the stored slot 12 while 11 stays locked.
    /// </summary>
    [Theory]
    [InlineData("Decorations13")]
    [InlineData("Decorations14")]
    public void StoreThenAdUnlocksTheStoredSlot(string script)
    {
        Open(script);
        Run($"call Decorations {script}.ShowVideoAds 12");
        Assert.Equal(12, PlayerPrefs.GetInt("DecoItemNo"));
        Assert.True(Active("Decorations:DecoStore"));
        Run($"ad finished\ncall Decorations {script}.ShowAds\nwait 0.05");
        Assert.False(Active("Decorations:AdImages[12]"));
        Assert.True(Active("Decorations:AdImages[11]"));
    }

    /// <summary>
    /// The applovin outcome plays out over time. Half a second in, timeScale is 0, audio is paused
    /// and slot 5 is still locked. One second later both are restored and only slot 5 is unlocked.
    /// </summary>
    [Fact]
    public void AppLovinPausesTheGameWhileItShowsThenUnlocks()
    {
        Open("Decorations02");
        Run("ad applovin\ncall Decorations Decorations02.ShowVideoAds 5\nwait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.True(Active("Decorations:AdImages[5]"));
        Run("wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.False(Active("Decorations:AdImages[5]"));
        Assert.True(Active("Decorations:AdImages[6]"));
    }

    /// <summary>
    /// The flag is written straight to PlayerPrefs after opening, so the script must pick it up in
    /// later frames. All 72 locks must go and every entry of Level14Deco must become true.
    /// </summary>
    [Fact]
    public void PurchaseFlagUnlocksEverySlotOnTheNextFrame()
    {
        Open("Decorations14");
        PlayerPrefs.SetString(SharedPreferences.isAllDecorationsPurchased, "true");
        Run("wait 0.05");
        for (int i = 0; i < 72; i++) Assert.False(Active($"Decorations:AdImages[{i}]"));
        Assert.All(Decorations14.Level14Deco, Assert.True);
    }

    [Fact]
    public void HostCommandsCannotSetThePurchaseFlag()
    {
        Open("Decorations01");
        string output = Run("pref isAllDecorationsPurchased true\ncall PlayerPrefs.SetString isAllDecorationsPurchased true\n"
            + "set SharedPreferences.isAllDecorationsPurchased myFlag\npref myFlag true\nset Level2Controller.RingID 1\nwait 0.05");
        // Counts the error markers in the output, since Split returns one more piece than there
        // are markers. Exactly three commands must fail, while the flag stays empty, its key name
        // is unchanged, slot 9 stays locked and RingID ends at 1.
        Assert.Equal(3, output.Split("[error]").Length - 1);
        Assert.Equal("", Pref(SharedPreferences.isAllDecorationsPurchased));
        Assert.Equal("isAllDecorationsPurchased", SharedPreferences.isAllDecorationsPurchased);
        Assert.True(Active("Decorations:AdImages[9]"));
        Assert.Equal(1, Level2Controller.RingID);
    }
}
