/*
 * Drives levels 14 and 17 of the dress-up game through host scripts, then reads back object
 * states, sprites, saved preferences and the logged sound text. Every test starts with Open, which
 * builds the decorations object, the level canvas with its controller, the girl with her parts,
 * and the hint object, then switches them on. Later script steps call controller methods by name
 * and wait for timed effects. Assertions go through the Play helpers Active, Sprite and Pref. Most
 * tests end with NoErrors, so any error the engine loop records fails them. Level 17 tests hide
 * the story panel before reaching the bars.
 */
using UnityEngine;
using Xunit;

// Levels 14 and 17: the dress-up bars, their ad and pro-tool locks, the hints and the win.
public class Levels14And17Tests : Play
{
    // The level canvas carries its controller; the girl wears her dress, hair and shoes; the hint
    // hands sit under MainTutorial/iPad.
    void Open(int level)
    {
        // l is the object name and c the controller type. For level 14 these are Level14 and
        // Level14Controller, so the script sets Level14Controller.Level14Canvas to the Level14
        // object.
        string l = "Level" + level, c = l + "Controller";
        // Objects are created switched off and wired up before the final on lines, so every
        // reference is set before the level is switched on. Decorations is built the same way with
        // its per-level component, for example Decorations14.
        Run($"obj Decorations off\nadd Decorations Decorations{level}\non Decorations\nobj {l} off\nadd {l} Canvas\nadd {l} {c}\n"
            + $"set {l} {c}.{l}Canvas @{l}\nobj {l}/Girl off\nset {l} {c}.MainCharacter @{l}/Girl\nobj {l}/Girl/Dress\nobj {l}/Girl/Hairs\nobj {l}/Girl/Shoes\n"
            + $"obj {l}/MainTutorial/iPad off\nadd {l}/MainTutorial/iPad TutorialManagerMain14\non {l}\nwait 0.1");
    }

    /// <summary>
    /// Refers to one element of the PointerHands list on the iPad hint object. Hand(14, 1) gives
    /// Level14/MainTutorial/iPad:PointerHands[1].
    /// </summary>
    static string Hand(int level, int i) { return $"Level{level}/MainTutorial/iPad:PointerHands[{i}]"; }

    [Fact]
    public void Level14ShowsTheToolsThenDressesTheGirlAndMovesTheHint()
    {
        Open(14);
        // The side-panel items appear in turn. After 0.9 s in all (0.1 s in Open plus 0.8 s), item
        // 0 is out and item 8 is not. After a further 2.3 s item 8 is out too, the girl shows and
        // the first hand points.
        Run("wait 0.8");
        Assert.True(Active("Level14:MainSidePanelItems[0]"));
        Assert.False(Active("Level14:MainSidePanelItems[8]"));
        Run("wait 2.3");
        Assert.True(Active("Level14:MainSidePanelItems[8]"));
        Assert.True(Active("Level14/Girl"));
        Assert.True(Active(Hand(14, 0)));

        // Opening the dress bar and picking dress 3 does several things: it hides the main panel
        // and the first hand, puts Dress_3 on the girl, logs a girl voice, starts the first
        // particles and marks item 01 done. said keeps the log for the sound check.
        string said = Run("call Level14 Level14Controller.OnMainBarButtons Item1a\nwait 1\ncall Level14 Level14Controller.OnClickDress 3");
        Assert.True(Active("Level14/DressSideBar"));
        Assert.False(Active("Level14:MainSidePanel"));
        Assert.False(Active(Hand(14, 0)));
        Assert.Equal("GamePlayScene/Level14/1_Dresses/Dress_3", Sprite("Level14/Girl/Dress"));
        Assert.Contains("[sound] GirlVoice[", said);
        Assert.True(Active("Level14:Particles[0]"));
        Assert.Equal("true", Pref(SharedPreferences.isLevel14Item01Completed));

        // Dress 4 does not dress the girl here. It stores DecoItemNo 1 and opens the decoration
        // store, so the sprite stays Dress_3.
        Run("call Level14 Level14Controller.OnClickDress 4");
        Assert.Equal(1, PlayerPrefs.GetInt("DecoItemNo"));
        Assert.True(Active("Decorations:DecoStore"));
        Assert.Equal("GamePlayScene/Level14/1_Dresses/Dress_3", Sprite("Level14/Girl/Dress"));

        // Closing the bar brings the main panel back and moves the hint to hand 1, the next item.
        Run("call Level14 Level14Controller.HideActiveBar");
        Assert.False(Active("Level14/DressSideBar"));
        Assert.True(Active("Level14:MainSidePanel"));
        Assert.True(Active(Hand(14, 1)));
        NoErrors();
    }

    [Fact]
    public void Level14AllNineDoneWinsTheLevel()
    {
        Open(14);
        Run("wait 3");
        // One pick is made for each of the first eight bars. The flower, the ninth item, is picked
        // separately because it counts only when its bar closes.
        foreach (var click in new[] { "Dress", "Hair", "HairBand", "Necklace", "Bracelet", "HandBag", "Shoes", "Veil" })
            Run($"call Level14 Level14Controller.OnClick{click} 1");
        Run("call Level14 Level14Controller.OnMainBarButtons Item9a\nwait 1\ncall Level14 Level14Controller.OnClickFlower 1\ncall Level14 Level14Controller.HideActiveBar");
        // 1.7 s after the last close the win logs GameWin, starts the second particles and saves
        // 14 as LevelsWon. 7.6 s later GameOver sounds and the game-over canvas replaces the
        // level.
        string won = Run("wait 1.7");
        Assert.Contains("[sound] GameWin", won);
        Assert.True(Active("Level14:Particles[1]"));
        Assert.Equal(14, PlayerPrefs.GetInt(SharedPreferences.LevelsWon));
        Assert.Contains("[sound] GameOver", Run("wait 7.6"));
        Assert.True(Active("Level14:GameOverCanvas"));
        Assert.False(Active("Level14"));
        NoErrors();
    }

    [Fact]
    public void Level17ShowsTheChosenGirlThenDressesHer()
    {
        // SelectedCharacter 2 shows GirlsImages[1], so the stored value is one more than the image
        // index. The story panel shows first.
        PlayerPrefs.SetInt(SharedPreferences.SelectedCharacter, 2);
        Open(17);
        Assert.Equal("GirlsImages[1]", Sprite("Level17/Girl"));
        Assert.True(Active("Level17/Story"));
        // After the story is hidden and 2.7 s pass, item 6 is out and item 7 is not: level 17 has
        // seven items, indexed 0 to 6.
        Run("call Level17 Level17Controller.HideLevel17Story\nwait 2.7");
        Assert.False(Active("Level17/Story"));
        Assert.True(Active("Level17:MainSidePanel"));
        Assert.True(Active("Level17:MainSidePanelItems[6]"));
        Assert.False(Active("Level17:MainSidePanelItems[7]"));
        Assert.True(Active(Hand(17, 0)));

        // Dress id 2 shows DressImages[1], because ids count from 1 and the images from 0.
        Run("call Level17 Level17Controller.OnMainBarButtons Item1a\nwait 1\ncall Level17 Level17Controller.OnClickDress 2");
        Assert.True(Active("Level17/DressSideBar"));
        Assert.Equal("DressImages[1]", Sprite("Level17/Girl/Dress"));
        Assert.Equal("true", Pref(SharedPreferences.isLevel17Item01Completed));

        // Dress 3 is not applied here. The Decorations no-video popup opens instead and the dress
        // stays DressImages[1].
        Run("call Level17 Level17Controller.OnClickDress 3");
        Assert.True(Active("Decorations:noVideoPopup"));
        Assert.Equal("DressImages[1]", Sprite("Level17/Girl/Dress"));
        NoErrors();
    }

    [Fact]
    public void Level17AllSevenDoneWinsTheLevel()
    {
        PlayerPrefs.SetInt(SharedPreferences.SelectedCharacter, 1);
        Open(17);
        Run("call Level17 Level17Controller.HideLevel17Story\nwait 3");
        // Seven picks, one for each level 17 item, with no separate closing step. The win then
        // follows 1.7 s later, as on level 14.
        foreach (var click in new[] { "Dress", "Hair", "Glass", "Necklace", "Drink", "Hats", "Shoes" })
            Run($"call Level17 Level17Controller.OnClick{click} 1");
        Run("wait 1.7");
        Assert.True(Active("Level17:Particles[1]"));
        Assert.Equal(17, PlayerPrefs.GetInt(SharedPreferences.LevelsWon));
        Run("wait 7.6");
        Assert.True(Active("Level17:GameOverCanvas"));
        Assert.False(Active("Level17"));
        NoErrors();
    }

    [Theory]
    [InlineData(14, "SpecialScene")]
    [InlineData(17, "LevelScreenScene")]
    public void TopBarTargetBookAndSpinWheelButtons(int level, string scene)
    {
        PlayerPrefs.SetInt(SharedPreferences.SelectedCharacter, 1);
        Open(level);
        string l = $"Level{level}", c = $"call {l} {l}Controller.";
        // Top-bar button 1 loads a different scene for each level: SpecialScene for 14 and
        // LevelScreenScene for 17. Button 2 opens the store popup.
        Assert.Contains("[load scene] " + scene, Run(c + "onTopBarButtons 1"));
        Run(c + "onTopBarButtons 2");
        Assert.True(Active(l + "/StorePopup"));

        // Hair is item 02, so after it is picked the target book ticks the second entry,
        // TargetBookTicks[1], and not the first. Hiding the book clears that tick again.
        Run($"{c}OnClickHair 1\n{c}showTargetBook\nwait 1");
        Assert.True(Active(l + "/TargetBook"));
        Assert.True(Active(l + ":TargetBookTicks[1]"));
        Assert.False(Active(l + ":TargetBookTicks[0]"));
        Run(c + "HideTargetBook");
        Assert.False(Active(l + ":TargetBookTicks[1]"));
        Assert.False(Active(l + "/TargetBook"));

        // The spin-wheel button leaves the level object switched off.
        Run(c + "onSpinWheel");
        Assert.False(Active(l));
        NoErrors();
    }

    [Fact]
    public void Level17Match3ButtonOpensTheMatch3Canvas()
    {
        PlayerPrefs.SetInt(SharedPreferences.SelectedCharacter, 1);
        Open(17);
        Run("call Level17 Level17Controller.StartMatch3Game");
        Assert.False(Active("Level17"));
        Assert.True(Active("Level17:Match3Canvas"));
        // The match-3 canvas replaces the level, and its LevelSelectedPopup child is active.
        Assert.True(Obj("Level17:Match3Canvas").transform.Find("LevelSelectedPopup").gameObject.activeSelf);
        NoErrors();
    }

    // Each main-bar button opens its bar; a pick puts its sprite on the girl and marks its item;
    // closing the bar starts the next hint (none after the last bar).
    [Theory]
    [InlineData(14, "Item2a", "HairSideBar", "Hair", "Hairs", 2, "GamePlayScene/Level14/2_Hair/hair_1")]
    [InlineData(14, "Item3a", "HairBandSideBar", "HairBand", "HairBand", 3, "GamePlayScene/Level14/3_HairBand/hair band_1")]
    [InlineData(14, "Item4a", "NecklaceSideBar", "Necklace", "Necklace", 4, "GamePlayScene/Level14/4_Necklace/Necklace_1")]
    [InlineData(14, "Item5a", "BraceletSideBar", "Bracelet", "Bracelet", 5, "GamePlayScene/Level14/5_Bracelet/Bracelet_1")]
    [InlineData(14, "Item6a", "HandBagSideBar", "HandBag", "HandBag", 6, "GamePlayScene/Level14/6_HandBag/handbag_1")]
    [InlineData(14, "Item7a", "ShoesSideBar", "Shoes", "Shoes", 7, "GamePlayScene/Level14/7_Shoes/Shoes_1")]
    [InlineData(14, "Item8a", "VeilSideBar", "Veil", "Veil", 8, "GamePlayScene/Level14/8_Veil/1")]
    [InlineData(17, "Item2a", "HairSideBar", "Hair", "Hairs", 2, "HairImages[0]")]
    [InlineData(17, "Item3a", "GlassesSideBar", "Glass", "Glasses", 3, "GlassImages[0]")]
    [InlineData(17, "Item4a", "NecklaceSideBar", "Necklace", "Necklace", 4, "NecklaceImages[0]")]
    [InlineData(17, "Item5a", "DrinksSideBar", "Drink", "Drink", 5, "DrinkImages[0]")]
    [InlineData(17, "Item6a", "HatsSideBar", "Hats", "Hats", 6, "HatsImages[0]")]
    [InlineData(17, "Item7a", "ShoesSideBar", "Shoes", "Shoes", 7, "ShoesImages[0]")]
    public void EachBarDressesItsPartAndMarksItsItem(int level, string button, string bar, string click, string part, int item, string sprite)
    {
        // All pro-tool flags are set so that the bracelet, shoes and drinks bars open directly
        // instead of the pro-tool store.
        foreach (var tool in new[] { "isAllProToolsPurchased", "isProTool17AUnlocked", "isProTool17BUnlocked" })
            PlayerPrefs.SetString(tool, "true");
        PlayerPrefs.SetInt(SharedPreferences.SelectedCharacter, 1);
        Open(level);
        string l = $"Level{level}", c = $"call {l} {l}Controller.";
        if (level == 17) Run(c + "HideLevel17Story");
        Run($"wait 3\n{c}OnMainBarButtons {button}\nwait 1\n{c}OnClick{click} 1");
        Assert.True(Active($"{l}/{bar}"));
        Assert.True(Active($"{l}/Girl/{part}"));
        Assert.Equal(sprite, Sprite($"{l}/Girl/{part}"));
        // The key pads the item number to two digits: level 14, item 6 gives
        // isLevel14Item06Completed.
        Assert.Equal("true", Pref($"isLevel{level}Item{item:00}Completed"));

        Run(c + "HideActiveBar");
        Assert.False(Active($"{l}/{bar}"));
        Assert.True(Active($"{l}:MainSidePanel"));
        // Hands count from 0, so after item n closes, hand n points at the next item. After level
        // 17's seventh and last item no hand shows.
        bool last = level == 17 && item == 7;
        // Exactly one of the nine hands may be active. For item 3 only PointerHands[3] is active;
        // in the last case none is.
        for (int i = 0; i < 9; i++) Assert.Equal(!last && i == item, Active(Hand(level, i)));
        NoErrors();
    }

    // The flower counts only once its bar closes; a later close without a new pick keeps it.
    [Fact]
    public void Level14FlowerCountsWhenItsBarCloses()
    {
        Open(14);
        string c = "call Level14 Level14Controller.";
        // Flower 3 shows on the girl at once, but item 09 stays false until the bar closes.
        Run($"wait 3\n{c}OnMainBarButtons Item9a\nwait 1\n{c}OnClickFlower 3");
        Assert.Equal("GamePlayScene/Level14/9_flower/3", Sprite("Level14/Girl/Flower"));
        Assert.Equal("false", Pref(SharedPreferences.isLevel14Item09Completed));
        Run(c + "HideActiveBar");
        Assert.Equal("true", Pref(SharedPreferences.isLevel14Item09Completed));
        // Closing resets FlowerPicked to false. A later open and close with no new pick then
        // leaves item 09 true.
        Assert.Equal("false", Pref("FlowerPicked"));
        Run($"{c}OnMainBarButtons Item9a\nwait 1\n{c}HideActiveBar");
        Assert.Equal("true", Pref(SharedPreferences.isLevel14Item09Completed));
        // The flower is the last level 14 item, so no hand is left showing.
        for (int i = 0; i < 9; i++) Assert.False(Active(Hand(14, i)));
        NoErrors();
    }

    // Bracelet and shoes (14), drinks and shoes (17) open only with their own unlock, or on 14
    // with all pro tools; else the store opens for "item1" or "item2".
    [Theory]
    [InlineData(14, "", "Item5a", "BraceletSideBar", "item1")]
    [InlineData(14, "", "Item7a", "ShoesSideBar", "item2")]
    [InlineData(14, "isProTool14AUnlocked", "Item7a", "ShoesSideBar", "item2")]
    [InlineData(14, "isProTool14AUnlocked", "Item5a", "BraceletSideBar", null)]
    [InlineData(14, "isProTool14BUnlocked", "Item7a", "ShoesSideBar", null)]
    [InlineData(14, "isAllProToolsPurchased", "Item5a", "BraceletSideBar", null)]
    [InlineData(14, "isAllProToolsPurchased", "Item7a", "ShoesSideBar", null)]
    [InlineData(17, "", "Item5a", "DrinksSideBar", "item1")]
    [InlineData(17, "isProTool17AUnlocked", "Item7a", "ShoesSideBar", "item2")]
    [InlineData(17, "isProTool17AUnlocked", "Item5a", "DrinksSideBar", null)]
    [InlineData(17, "isProTool17BUnlocked", "Item7a", "ShoesSideBar", null)]
    public void ProToolsOpenTheirBarOnlyWhenUnlocked(int level, string flag, string button, string bar, string store)
    {
        // An empty flag means nothing is unlocked.
        if (flag != "") PlayerPrefs.SetString(flag, "true");
        PlayerPrefs.SetInt(SharedPreferences.SelectedCharacter, 1);
        Open(level);
        // The bar starts switched off, so an active bar afterwards can come only from the button.
        Run($"obj Level{level}/{bar} off\nwait 3\ncall Level{level} Level{level}Controller.OnMainBarButtons {button}\nwait 1");
        // A null store means the bar opens, the pro-tool store stays shut and ProTool reads empty.
        // Otherwise the store opens and ProTool holds item1 or item2. Unlock A on level 14 opens
        // the bracelet but not the shoes.
        Assert.Equal(store == null, Active($"Level{level}/{bar}"));
        Assert.Equal(store != null, Active($"Level{level}:ProToolStore"));
        Assert.Equal(store ?? "", Pref(SharedPreferences.ProTool));
    }

    // Even ids (14) and ids from 3 (17) need their slot; an ad unlocks that slot, then the pick goes on.
    [Theory]
    [InlineData(14, "Dress", "Dress", 2, 0)]
    [InlineData(14, "Dress", "Dress", 6, 3)]
    [InlineData(14, "Hair", "Hairs", 4, 9)]
    [InlineData(14, "Shoes", "Shoes", 2, 48)]
    [InlineData(14, "Necklace", "Necklace", 10, 31)]
    [InlineData(17, "Dress", "Dress", 3, 0)]
    [InlineData(17, "Hair", "Hairs", 3, 8)]
    [InlineData(17, "Hats", "Hats", 4, 41)]
    [InlineData(17, "Shoes", "Shoes", 9, 54)]
    public void LockedPickAsksAnAdForItsSlot(int level, string click, string part, int id, int slot)
    {
        PlayerPrefs.SetInt(SharedPreferences.SelectedCharacter, 1);
        Open(level);
        string pick = $"call Level{level} Level{level}Controller.OnClick{click} {id}";
        string before = Sprite($"Level{level}/Girl/{part}");
        // The finished ad comes before the pick, and level 14 also calls Decorations14.ShowAds.
        // This first pick only unlocks: the sprite is unchanged, AdImages[slot] goes off and
        // AdImages[slot+1] comes on. For example, level 14 dress 6 uses slot 3, so element 4
        // lights.
        Run("ad finished\n" + pick + (level == 14 ? "\ncall Decorations Decorations14.ShowAds" : "") + "\nwait 0.1");
        Assert.Equal(before, Sprite($"Level{level}/Girl/{part}"));
        Assert.False(Active($"Decorations:AdImages[{slot}]"));
        Assert.True(Active($"Decorations:AdImages[{slot + 1}]"));
        // The same pick again now changes the sprite.
        Run(pick);
        Assert.NotEqual(before, Sprite($"Level{level}/Girl/{part}"));
        NoErrors();
    }

    // Re-entering level 14 clears its items and takes the worn accessories off.
    [Fact]
    public void Level14ReentryStartsFromScratch()
    {
        Open(14);
        string c = "call Level14 Level14Controller.";
        // Switching the level off and on again resets the saved item 06 flag and hides the
        // necklace and handbag picked before.
        Run($"wait 3\n{c}OnClickNecklace 1\n{c}OnClickHandBag 1\noff Level14\non Level14\nwait 0.1");
        Assert.Equal("false", Pref(SharedPreferences.isLevel14Item06Completed));
        Assert.False(Active("Level14/Girl/Necklace"));
        Assert.False(Active("Level14/Girl/HandBag"));
        NoErrors();
    }
}
