/*
 * Names PlayerPrefs keys as public static strings grouped by scene and level, so callers such as
 * GamePlayController_1 pass SharedPreferences.X instead of a literal. The class holds no logic and
 * no instance data. Only the key text lives here: whether a key holds an int, float or string, and
 * how it is encoded, is decided by each caller. Two fields with the same text would read and
 * overwrite one shared saved entry. Changing a value's text leaves data saved under the old text
 * in storage, unread.
 */
using UnityEngine;

/// <summary>
/// Contains all the shared preferences, which are
/// used throughout the project. Each variable is
/// declared as static, and is set with a unique
/// value
/// </summary>
public class SharedPreferences
{
    //GENERIC FIELDS
    public static string UnlockedLevelNo = "UnlockedLevelNo";
    /// <summary>
    /// These fields are static but neither const nor readonly, so any code can reassign one at
    /// runtime. From then on every caller uses the new key text, and whatever was saved under the
    /// old text stays where it was. Most values repeat their field name exactly; the exceptions are
    /// pointed out below.
    /// </summary>
    public static string isStartupStoryCompleted = "isStartupStoryCompleted";
    /// <summary>
    /// GamePlayController_1 reads this key with PlayerPrefs.GetInt and uses the result minus one as
    /// an index into its Levels array. Whatever writes it must therefore store an int of at least
    /// 1, because an unset key comes back as 0 and gives index -1.
    /// </summary>
    public static string CurrentLevelNo = "CurrentLevelNo";
    public static string ProTool = "ProTool";
    public static string SceneToBeLoaded = "SceneToBeLoaded";

    //MAIN BAR SCENE
    public static string isMainBarItem1Matched = "isMainBarItem1Matched";
    /// <summary>
    /// The five Matched keys here and the five StartPosition keys below number their items 1 to 5
    /// with no leading zero, while the level groups further down use 01 to 05. Code that builds key
    /// text from a number must follow each group's own pattern, or it will address entries nobody
    /// writes.
    /// </summary>
    public static string isMainBarItem2Matched = "isMainBarItem2Matched";
    public static string isMainBarItem3Matched = "isMainBarItem3Matched";
    public static string isMainBarItem4Matched = "isMainBarItem4Matched";
    public static string isMainBarItem5Matched = "isMainBarItem5Matched";

    /// <summary>
    /// GamePlayController_1 writes the string "false" into these five keys on every Start, so they
    /// hold text rather than ints. Each one must be read with GetString, because the int and string
    /// getters do not convert between each other's stored types.
    /// </summary>
    public static string isLevel01Item01Completed = "isLevel01Item01Completed";
    public static string isLevel01Item02Completed = "isLevel01Item02Completed";
    public static string isLevel01Item03Completed = "isLevel01Item03Completed";
    public static string isLevel01Item04Completed = "isLevel01Item04Completed";
    public static string isLevel01Item05Completed = "isLevel01Item05Completed";
    /// <summary>
    /// isLevel01Completed is not part of the reset in GamePlayController_1, so it keeps whatever
    /// value was last saved when that component starts.
    /// </summary>
    public static string isLevel01Completed = "isLevel01Completed";

    //GENERIC FIELDS
    public static string MainBarItem1StartPosition = "MainBarItem1StartPosition";
    /// <summary>
    /// PlayerPrefs stores only int, float and string values, so a Position key cannot hold a
    /// Vector3 as it is. The writer has to split the position into components or encode it as text,
    /// and every reader must undo that same encoding.
    /// </summary>
    public static string MainBarItem2StartPosition = "MainBarItem2StartPosition";
    public static string MainBarItem3StartPosition = "MainBarItem3StartPosition";
    public static string MainBarItem4StartPosition = "MainBarItem4StartPosition";
    public static string MainBarItem5StartPosition = "MainBarItem5StartPosition";

    //HAIR BRUSH SCENE
    public static string HairStyleBrushPosition = "HairStyleBrushPosition";
    public static string HairBrushReached = "HairBrushReached";
    public static string HairBrushTempPosition = "HairBrushTempPosition";
    public static string HairStyleID = "HairStyleID";
    public static string HairStyleCompleted = "HairStyleCompleted";
    public static string HairStyleSecondPopupClosed = "HairStyleSecondPopupClosed";
    /// <summary>
    /// The Dragging keys here and in later groups live in persistent storage, not in memory. A
    /// value written while a drag is in progress survives a scene change or a restart unless the
    /// code that set it also clears it.
    /// </summary>
    public static string isHairBrushDragging = "isHairBrushDragging";

    //SHOES LACE SCENE
    public static string isDeoRefillSarted = "isDeoRefillSarted";
    /// <summary>
    /// The stored text is exactly "isDeoRefillSarted", letter for letter. Only a caller that goes
    /// through this field is sure to reach the same entry as the others.
    /// </summary>
    public static string SmellRemoved = "SmellRemoved";
    public static string ShoesID = "ShoesID";
    public static string isBottomLacesDone = "isBottomLacesDone";
    public static string isMiddleLacesDone = "isMiddleLacesDone";
    public static string isTopLacesDone = "isTopLacesDone";
    public static string isShoesReadytoUse = "isShoesReadytoUse";
    public static string isDeoRefillStepCompleted = "isDeoRefillStepCompleted";
    public static string isDeoFull = "isDeoFull";
    /// <summary>
    /// isSmellRemoved and SmellRemoved above are two separate keys that differ only by the is
    /// prefix, so a value written to one is never seen by a read of the other.
    /// </summary>
    public static string isSmellRemoved = "isSmellRemoved";
    public static string isDeoDragging = "isDeoDragging";

    //BREAKFAST SCENE
    public static string Corn1Position = "Corn1Position";
    public static string Corn2Position = "Corn2Position";
    public static string Corn3Position = "Corn3Position";
    public static string MilkPosition = "MilkPosition";
    public static string SpoonPosition = "SpoonPosition";

    /// <summary>
    /// The breakfast objects have three parallel groups of keys, Position, ReachedBowl and Moving,
    /// each in the order Corn1, Corn2, Corn3, milk, spoon. In the Moving group the milk key is
    /// MilkBoxMoving, not MilkMoving.
    /// </summary>
    public static string Corn1ReachedBowl = "Corn1ReachedBowl";
    public static string Corn2ReachedBowl = "Corn2ReachedBowl";
    public static string Corn3ReachedBowl = "Corn3ReachedBowl";
    public static string MilkReachedBowl = "MilkReachedBowl";
    public static string SpoonReachedBowl = "SpoonReachedBowl";

    public static string Corn1Moving = "Corn1Moving";
    public static string Corn2Moving = "Corn2Moving";
    public static string Corn3Moving = "Corn3Moving";
    public static string MilkBoxMoving = "MilkBoxMoving";
    public static string SpoonMoving = "SpoonMoving";

    public static string ActiveCornNumber = "ActiveCornNumber";
    public static string isBreakFastPopupActive = "isBreakFastPopupActive";
    public static string isBreakFastReady = "isBreakFastReady";

    /// <summary>
    /// isSpoonDragging is a separate entry from SpoonMoving above. Nothing in this class ties the
    /// two together, so each has to be set and cleared on its own.
    /// </summary>
    public static string isSpoonDragging = "isSpoonDragging";

    //DRESS SCENE
    public static string isShirt1Matched = "isShirt1Matched";
    /// <summary>
    /// The shirt keys also number 1 to 5 without a leading zero, matching the main bar Matched keys
    /// rather than the level item keys.
    /// </summary>
    public static string isShirt2Matched = "isShirt2Matched";
    public static string isShirt3Matched = "isShirt3Matched";
    public static string isShirt4Matched = "isShirt4Matched";
    public static string isShirt5Matched = "isShirt5Matched";

    //COMMON FOR DRESS AND HAIRBRUSH SCENE
    public static string isReadyToWearDress = "isReadyToWearDress";

    //GENERIC FIELDS
    public static string isZoomInAnimationPlaying = "isZoomInAnimationPlaying";
    /// <summary>
    /// Zoom-in and zoom-out are two independent keys, so both can read as set at once if callers do
    /// not clear one when setting the other.
    /// </summary>
    public static string isZoomOutAnimationPlaying = "isZoomOutAnimationPlaying";
    public static string FromMiniGame = "FromMiniGame";

    //MAIN BAR LEVEL 02
    public static string RingSelectButtonPosition = "RingSelectButtonPosition";
    public static string isRingReachedRingBox = "isRingReachedRingBox";
    /// <summary>
    /// These five fields store under keys without the Level02 prefix. For example,
    /// Level02MainBarItem01Position maps to "MainBarItem01Position", so any literal use of these
    /// entries must use the shorter text. They do not collide with MainBarItem1StartPosition, whose
    /// text has no leading zero and ends in StartPosition.
    /// </summary>
    public static string Level02MainBarItem01Position = "MainBarItem01Position";
    public static string Level02MainBarItem02Position = "MainBarItem02Position";
    public static string Level02MainBarItem03Position = "MainBarItem03Position";
    public static string Level02MainBarItem04Position = "MainBarItem04Position";
    public static string Level02MainBarItem05Position = "MainBarItem05Position";

    /// <summary>
    /// Together with the level 1 and level 3 item keys, these are reset to "false" by
    /// GamePlayController_1. isLevel02Completed below is not reset.
    /// </summary>
    public static string isLevel02Item01Completed = "isLevel02Item01Completed";
    public static string isLevel02Item02Completed = "isLevel02Item02Completed";
    public static string isLevel02Item03Completed = "isLevel02Item03Completed";
    public static string isLevel02Item04Completed = "isLevel02Item04Completed";
    public static string isLevel02Item05Completed = "isLevel02Item05Completed";
    public static string isLevel02Completed = "isLevel02Completed";
    //CAR REVAMP
    public static string Mud01Reached = "Mud01Reached";
    /// <summary>
    /// Mud keys run 01 to 04, Dent keys 01 to 03 and Crack keys 01 to 04. A loop over one group
    /// needs that group's own upper bound: with a shared bound of 4, the Dent loop would build
    /// "Dent04Reached", which no field names.
    /// </summary>
    public static string Mud02Reached = "Mud02Reached";
    public static string Mud03Reached = "Mud03Reached";
    public static string Mud04Reached = "Mud04Reached";

    public static string Dent01Reached = "Dent01Reached";
    public static string Dent02Reached = "Dent02Reached";
    public static string Dent03Reached = "Dent03Reached";

    public static string Crack01Reached = "Crack01Reached";
    public static string Crack02Reached = "Crack02Reached";
    public static string Crack03Reached = "Crack03Reached";
    public static string Crack04Reached = "Crack04Reached";

    /// <summary>
    /// Of the level 2 main bar items, only items 04 and 05 have Reached keys.
    /// </summary>
    public static string Level02MainBarItem04Reached = "Level02MainBarItem04Reached";
    public static string Level02MainBarItem05Reached = "Level02MainBarItem05Reached";

    //COMMON FOR 6TH AND 7TH
    public static string isTowelDragging = "isTowelDragging";
    public static string isHammerDragging = "isHammerDragging";
    public static string isWeldingToolDragging = "isWeldingToolDragging";

    //CAKE ICE CREAM LEVEL
    public static string isLevel03Item01Completed = "isLevel03Item01Completed";
    /// <summary>
    /// The level 3 item keys are the last group that GamePlayController_1 resets. Item keys from
    /// level 4 onward keep their saved completion values when that component starts.
    /// </summary>
    public static string isLevel03Item02Completed = "isLevel03Item02Completed";
    public static string isLevel03Item03Completed = "isLevel03Item03Completed";
    public static string isLevel03Item04Completed = "isLevel03Item04Completed";
    public static string isLevel03Item05Completed = "isLevel03Item05Completed";

    /// <summary>
    /// Unlike the level 2 position keys, these keep their Level03 prefix in the stored text, so the
    /// two groups never share entries.
    /// </summary>
    public static string Level03MainBarItem01Position = "Level03MainBarItem01Position";
    public static string Level03MainBarItem02Position = "Level03MainBarItem02Position";
    public static string Level03MainBarItem03Position = "Level03MainBarItem03Position";
    public static string Level03MainBarItem04Position = "Level03MainBarItem04Position";
    public static string Level03MainBarItem05Position = "Level03MainBarItem05Position";

    public static string FruitDecoItem01Position = "FruitDecoItem01Position";
    public static string FruitDecoItem02Position = "FruitDecoItem02Position";
    public static string FruitDecoItem03Position = "FruitDecoItem03Position";
    public static string FruitDecoItem04Position = "FruitDecoItem04Position";
    public static string FruitDecoItem05Position = "FruitDecoItem05Position";

    public static string IcingDecoItem01Position = "IcingDecoItem01Position";
    public static string IcingDecoItem02Position = "IcingDecoItem02Position";
    public static string IcingDecoItem03Position = "IcingDecoItem03Position";

    /// <summary>
    /// There are eight FlavourJar position keys but only four Flavour Reached keys, so jar numbers
    /// and Reached numbers cannot both be driven by the same index range.
    /// </summary>
    public static string FlavourJar01Position = "FlavourJar01Position";
    public static string FlavourJar02Position = "FlavourJar02Position";
    public static string FlavourJar03Position = "FlavourJar03Position";
    public static string FlavourJar04Position = "FlavourJar04Position";
    public static string FlavourJar05Position = "FlavourJar05Position";
    public static string FlavourJar06Position = "FlavourJar06Position";
    public static string FlavourJar07Position = "FlavourJar07Position";
    public static string FlavourJar08Position = "FlavourJar08Position";

    /// <summary>
    /// Spoon01Position is a separate entry from SpoonPosition in the breakfast group and from
    /// PerfumeSpoonPosition below. Spoon02Active is a flag key, not a position.
    /// </summary>
    public static string Spoon01Position = "Spoon01Position";
    public static string Spoon02Active = "Spoon02Active";

    public static string Flavour01Reached = "Flavour01Reached";
    public static string Flavour02Reached = "Flavour02Reached";
    public static string Flavour03Reached = "Flavour03Reached";
    public static string Flavour04Reached = "Flavour04Reached";

    public static string FruitDeco01Reached = "FruitDeco01Reached";
    public static string FruitDeco02Reached = "FruitDeco02Reached";
    public static string FruitDeco03Reached = "FruitDeco03Reached";

    /// <summary>
    /// There are four IcingDeco Reached keys, 01 to 04, against three IcingDecoItem position keys,
    /// so these two groups also have different counts.
    /// </summary>
    public static string IcingDeco01Reached = "IcingDeco01Reached";
    public static string IcingDeco02Reached = "IcingDeco02Reached";
    public static string IcingDeco03Reached = "IcingDeco03Reached";
    public static string IcingDeco04Reached = "IcingDeco04Reached";

    public static string isTopDecoReached = "isTopDecoReached";

    public static string CandleReached = "CandleReached";

    //FLOWER HAIR CLIP
    public static string isLevel04Item01Completed = "isLevel04Item01Completed";
    /// <summary>
    /// Level 4 item keys follow the same five-item pattern as earlier levels. No code shown here
    /// resets them.
    /// </summary>
    public static string isLevel04Item02Completed = "isLevel04Item02Completed";
    public static string isLevel04Item03Completed = "isLevel04Item03Completed";
    public static string isLevel04Item04Completed = "isLevel04Item04Completed";
    public static string isLevel04Item05Completed = "isLevel04Item05Completed";

    public static string Level04MainBarItem01Position = "Level04MainBarItem01Position";
    public static string Level04MainBarItem02Position = "Level04MainBarItem02Position";
    public static string Level04MainBarItem03Position = "Level04MainBarItem03Position";
    public static string Level04MainBarItem04Position = "Level04MainBarItem04Position";
    public static string Level04MainBarItem05Position = "Level04MainBarItem05Position";

    //PERFUME LEVEL
    public static string TrimmerPosition = "TrimmerPosition";
    public static string RazorPosition = "RazorPosition";
    public static string ScissorPosition = "ScissorPosition";

    /// <summary>
    /// The eight perfume jar keys mirror the eight FlavourJar keys in count and numbering, but
    /// their text differs, so the two levels keep separate saved positions.
    /// </summary>
    public static string PerfumeJar01Position = "PerfumeJar01Position";
    public static string PerfumeJar02Position = "PerfumeJar02Position";
    public static string PerfumeJar03Position = "PerfumeJar03Position";
    public static string PerfumeJar04Position = "PerfumeJar04Position";
    public static string PerfumeJar05Position = "PerfumeJar05Position";
    public static string PerfumeJar06Position = "PerfumeJar06Position";
    public static string PerfumeJar07Position = "PerfumeJar07Position";
    public static string PerfumeJar08Position = "PerfumeJar08Position";

    public static string PerfumeSpoonPosition = "PerfumeSpoonPosition";

    public static string isLevel05Item01Completed = "isLevel05Item01Completed";
    public static string isLevel05Item02Completed = "isLevel05Item02Completed";
    public static string isLevel05Item03Completed = "isLevel05Item03Completed";
    public static string isLevel05Item04Completed = "isLevel05Item04Completed";
    public static string isLevel05Item05Completed = "isLevel05Item05Completed";

    public static string Level05MainBarItem01Position = "Level05MainBarItem01Position";
    public static string Level05MainBarItem02Position = "Level05MainBarItem02Position";
    public static string Level05MainBarItem03Position = "Level05MainBarItem03Position";
    public static string Level05MainBarItem04Position = "Level05MainBarItem04Position";
    public static string Level05MainBarItem05Position = "Level05MainBarItem05Position";

    //GLASS BOX LEVEL
    public static string isLevel06Item01Completed = "isLevel06Item01Completed";
    public static string isLevel06Item02Completed = "isLevel06Item02Completed";
    public static string isLevel06Item03Completed = "isLevel06Item03Completed";
    public static string isLevel06Item04Completed = "isLevel06Item04Completed";
    public static string isLevel06Item05Completed = "isLevel06Item05Completed";


    public static string Level06MainBarItem01Position = "Level06MainBarItem01Position";
    public static string Level06MainBarItem02Position = "Level06MainBarItem02Position";
    public static string Level06MainBarItem03Position = "Level06MainBarItem03Position";
    public static string Level06MainBarItem04Position = "Level06MainBarItem04Position";
    public static string Level06MainBarItem05Position = "Level06MainBarItem05Position";

    /// <summary>
    /// There are four BatteryFuse keys and three BulbPart keys, each numbered from 01.
    /// </summary>
    public static string BatteryFuse01Position = "BatteryFuse01Position";
    public static string BatteryFuse02Position = "BatteryFuse02Position";
    public static string BatteryFuse03Position = "BatteryFuse03Position";
    public static string BatteryFuse04Position = "BatteryFuse04Position";

    public static string BulbPart01Position = "BulbPart01Position";
    public static string BulbPart02Position = "BulbPart02Position";
    public static string BulbPart03Position = "BulbPart03Position";

    //DESERT EYESHADOW LEVEL
    public static string isLevel07Item01Completed = "isLevel07Item01Completed";
    public static string isLevel07Item02Completed = "isLevel07Item02Completed";
    public static string isLevel07Item03Completed = "isLevel07Item03Completed";
    public static string isLevel07Item04Completed = "isLevel07Item04Completed";
    public static string isLevel07Item05Completed = "isLevel07Item05Completed";

    public static string Level07MainBarItem01Position = "Level07MainBarItem01Position";
    public static string Level07MainBarItem02Position = "Level07MainBarItem02Position";
    public static string Level07MainBarItem03Position = "Level07MainBarItem03Position";
    public static string Level07MainBarItem04Position = "Level07MainBarItem04Position";
    public static string Level07MainBarItem05Position = "Level07MainBarItem05Position";

    //BUTTERFLY EYESHADOW LEVEL
    public static string isLevel08Item01Completed = "isLevel08Item01Completed";
    public static string isLevel08Item02Completed = "isLevel08Item02Completed";
    public static string isLevel08Item03Completed = "isLevel08Item03Completed";
    public static string isLevel08Item04Completed = "isLevel08Item04Completed";
    public static string isLevel08Item05Completed = "isLevel08Item05Completed";

    public static string Level08MainBarItem01Position = "Level08MainBarItem01Position";
    public static string Level08MainBarItem02Position = "Level08MainBarItem02Position";
    public static string Level08MainBarItem03Position = "Level08MainBarItem03Position";
    public static string Level08MainBarItem04Position = "Level08MainBarItem04Position";
    public static string Level08MainBarItem05Position = "Level08MainBarItem05Position";

    //GUITAR LEVEL
    public static string isLevel09Item01Completed = "isLevel09Item01Completed";
    public static string isLevel09Item02Completed = "isLevel09Item02Completed";
    public static string isLevel09Item03Completed = "isLevel09Item03Completed";
    public static string isLevel09Item04Completed = "isLevel09Item04Completed";
    public static string isLevel09Item05Completed = "isLevel09Item05Completed";

    /// <summary>
    /// isGuitarRepaired is a single flag for the whole level, separate from the five
    /// item-completion keys above it.
    /// </summary>
    public static string isGuitarRepaired = "isGuitarRepaired";

    public static string Level09GuitarPosition = "Level09GuitarPosition";
    public static string Level09MainBarItem01Position = "Level09MainBarItem01Position";
    public static string Level09MainBarItem02Position = "Level09MainBarItem02Position";
    public static string Level09MainBarItem03Position = "Level09MainBarItem03Position";
    public static string Level09MainBarItem04Position = "Level09MainBarItem04Position";
    public static string Level09MainBarItem05Position = "Level09MainBarItem05Position";

    //CUTLERY POPUP
    public static string CutleryPopup02Item01Position = "CutleryPopup02Item01Position";
    public static string CutleryPopup02Item02Position = "CutleryPopup02Item02Position";
    public static string CutleryPopup02Item03Position = "CutleryPopup02Item03Position";
    public static string CutleryPopup02Item04Position = "CutleryPopup02Item04Position";
    public static string CutleryPopup02Item05Position = "CutleryPopup02Item05Position";
    public static string CutleryPopup02Item06Position = "CutleryPopup02Item06Position";
    public static string CutleryPopup02Item07Position = "CutleryPopup02Item07Position";

    //BOUQUET LEVEL
    public static string isLevel10Item01Completed = "isLevel10Item01Completed";
    public static string isLevel10Item02Completed = "isLevel10Item02Completed";
    public static string isLevel10Item03Completed = "isLevel10Item03Completed";
    public static string isLevel10Item04Completed = "isLevel10Item04Completed";
    public static string isLevel10Item05Completed = "isLevel10Item05Completed";

    public static string Level10MainBarItem01Position = "Level10MainBarItem01Position";
    public static string Level10MainBarItem02Position = "Level10MainBarItem02Position";
    public static string Level10MainBarItem03Position = "Level10MainBarItem03Position";
    public static string Level10MainBarItem04Position = "Level10MainBarItem04Position";
    public static string Level10MainBarItem05Position = "Level10MainBarItem05Position";

    /// <summary>
    /// Five FlowerPart position keys, 01 to 05. ActivatedPanel below is one key with no level
    /// number in its text, so it is shared by every caller that uses it.
    /// </summary>
    public static string FlowerPart01Position = "FlowerPart01Position";
    public static string FlowerPart02Position = "FlowerPart02Position";
    public static string FlowerPart03Position = "FlowerPart03Position";
    public static string FlowerPart04Position = "FlowerPart04Position";
    public static string FlowerPart05Position = "FlowerPart05Position";

    public static string ActivatedPanel = "ActivatedPanel";

    //PAPER BLOCKS LEVEL
    public static string isLevel11Item01Completed = "isLevel11Item01Completed";
    public static string isLevel11Item02Completed = "isLevel11Item02Completed";
    public static string isLevel11Item03Completed = "isLevel11Item03Completed";
    public static string isLevel11Item04Completed = "isLevel11Item04Completed";
    public static string isLevel11Item05Completed = "isLevel11Item05Completed";

    /// <summary>
    /// Level 11 position keys use A1 to A3 with no leading zero, unlike the Item01 style of its
    /// completion keys.
    /// </summary>
    public static string Level11A1Position = "Level11A1Position";
    public static string Level11A2Position = "Level11A2Position";
    public static string Level11A3Position = "Level11A3Position";

    //SHAMPOO FACE SOAP LEVEL
    public static string isShampooReady = "isShampooReady";
    public static string isFaceSoapReady = "isFaceSoapReady";
    public static string isShampooCompleted = "isShampooCompleted";
    public static string isFaceSoapCompleted = "isFaceSoapCompleted";
    public static string isStreamReady = "isStreamReady";

    //EYE MAKEUP LEVEL
    public static string isEyeCircle01Removed = "isEyeCircle01Removed";
    public static string isEyeCircle02Removed = "isEyeCircle02Removed";
    public static string isMaskApplied = "isMaskApplied";

    /// <summary>
    /// The item count per level is not fixed from here on: levels 12, 13 and 17 have seven item
    /// keys, levels 14 and 15 have nine, and level 16 has eight. Any loop over a level's items
    /// needs that level's own count.
    /// </summary>
    public static string isLevel12Item01Completed = "isLevel12Item01Completed";
    public static string isLevel12Item02Completed = "isLevel12Item02Completed";
    public static string isLevel12Item03Completed = "isLevel12Item03Completed";
    public static string isLevel12Item04Completed = "isLevel12Item04Completed";
    public static string isLevel12Item05Completed = "isLevel12Item05Completed";
    public static string isLevel12Item06Completed = "isLevel12Item06Completed";
    public static string isLevel12Item07Completed = "isLevel12Item07Completed";

    //CAT EYE LEVEL
    public static string isLevel13Item01Completed = "isLevel13Item01Completed";
    public static string isLevel13Item02Completed = "isLevel13Item02Completed";
    public static string isLevel13Item03Completed = "isLevel13Item03Completed";
    public static string isLevel13Item04Completed = "isLevel13Item04Completed";
    public static string isLevel13Item05Completed = "isLevel13Item05Completed";
    public static string isLevel13Item06Completed = "isLevel13Item06Completed";
    public static string isLevel13Item07Completed = "isLevel13Item07Completed";

    /// <summary>
    /// BackFrom keys exist for items 01, 03 and 04 only. Building the text for any other item
    /// number gives a key with no field behind it.
    /// </summary>
    public static string L13_BackFromItem01 = "L13_BackFromItem01";
    public static string L13_BackFromItem03 = "L13_BackFromItem03";
    public static string L13_BackFromItem04 = "L13_BackFromItem04";

    //FUTURE STARRY HAIR LEVEL
    public static string isHairSelected = "isHairSelected";
    public static string isColorSelected = "isColorSelected";
    public static string isPatternSelected = "isPatternSelected";
    public static string isSpraySelected = "isSpraySelected";

    public static string isLevel14Item01Completed = "isLevel14Item01Completed";
    public static string isLevel14Item02Completed = "isLevel14Item02Completed";
    public static string isLevel14Item03Completed = "isLevel14Item03Completed";
    public static string isLevel14Item04Completed = "isLevel14Item04Completed";
    public static string isLevel14Item05Completed = "isLevel14Item05Completed";
    public static string isLevel14Item06Completed = "isLevel14Item06Completed";
    public static string isLevel14Item07Completed = "isLevel14Item07Completed";
    public static string isLevel14Item08Completed = "isLevel14Item08Completed";
    public static string isLevel14Item09Completed = "isLevel14Item09Completed";

    //NAIL ART LEVEL
    public static string isLevel15Item01Completed = "isLevel15Item01Completed";
    public static string isLevel15Item02Completed = "isLevel15Item02Completed";
    public static string isLevel15Item03Completed = "isLevel15Item03Completed";
    public static string isLevel15Item04Completed = "isLevel15Item04Completed";
    public static string isLevel15Item05Completed = "isLevel15Item05Completed";
    public static string isLevel15Item06Completed = "isLevel15Item06Completed";
    public static string isLevel15Item07Completed = "isLevel15Item07Completed";
    public static string isLevel15Item08Completed = "isLevel15Item08Completed";
    public static string isLevel15Item09Completed = "isLevel15Item09Completed";

    //PET CARE LEVEL
    public static string isLevel16Item01Completed = "isLevel16Item01Completed";
    public static string isLevel16Item02Completed = "isLevel16Item02Completed";
    public static string isLevel16Item03Completed = "isLevel16Item03Completed";
    public static string isLevel16Item04Completed = "isLevel16Item04Completed";
    public static string isLevel16Item05Completed = "isLevel16Item05Completed";
    public static string isLevel16Item06Completed = "isLevel16Item06Completed";
    public static string isLevel16Item07Completed = "isLevel16Item07Completed";
    public static string isLevel16Item08Completed = "isLevel16Item08Completed";

    //PAINT BRUSH LEVEL
    public static string isLevel17Item01Completed = "isLevel17Item01Completed";
    public static string isLevel17Item02Completed = "isLevel17Item02Completed";
    public static string isLevel17Item03Completed = "isLevel17Item03Completed";
    public static string isLevel17Item04Completed = "isLevel17Item04Completed";
    public static string isLevel17Item05Completed = "isLevel17Item05Completed";
    public static string isLevel17Item06Completed = "isLevel17Item06Completed";
    public static string isLevel17Item07Completed = "isLevel17Item07Completed";
    

    public static string SelectedCharacter = "SelectedCharacter";



    //PURCHASE
    public static string isAllLevelsPurchased = "isAllLevelsPurchased";
    public static string isAllProToolsPurchased = "isAllProToolsPurchased";
    public static string isAllDecorationsPurchased = "isAllDecorationsPurchased";
    public static string isNoAdsPurchased = "isNoAdsPurchased";
    public static string isFullPurchased = "isFullPurchased";

    //IN-GAME PURCHASE
    public static string isProTool01Unlocked = "isProTool01Unlocked";
    public static string isProTool02Unlocked = "isProTool02Unlocked";
    public static string isProTool03Unlocked = "isProTool03Unlocked";
    public static string isProTool04Unlocked = "isProTool04Unlocked";
    public static string isProTool05Unlocked = "isProTool05Unlocked";
    public static string isProTool06Unlocked = "isProTool06Unlocked";
    public static string isProTool07Unlocked = "isProTool07Unlocked";
    public static string isProTool08Unlocked = "isProTool08Unlocked";
    public static string isProTool09Unlocked = "isProTool09Unlocked";
    public static string isProTool10Unlocked = "isProTool10Unlocked";
    public static string isProTool11Unlocked = "isProTool11Unlocked";
    public static string isProTool12AUnlocked = "isProTool12AUnlocked";
    public static string isProTool12BUnlocked = "isProTool12BUnlocked";
    public static string isProTool13AUnlocked = "isProTool13AUnlocked";
    public static string isProTool13BUnlocked = "isProTool13BUnlocked";
    public static string isProTool14AUnlocked = "isProTool14AUnlocked";
    public static string isProTool14BUnlocked = "isProTool14BUnlocked";
    public static string isProTool15AUnlocked = "isProTool15AUnlocked";
    public static string isProTool15BUnlocked = "isProTool15BUnlocked";
    public static string isProTool16AUnlocked = "isProTool16AUnlocked";
    public static string isProTool16BUnlocked = "isProTool16BUnlocked";
    public static string isProTool17AUnlocked = "isProTool17AUnlocked";
    public static string isProTool17BUnlocked = "isProTool17BUnlocked";

    //LEVEL UNLOCK
    public static string isLevel02Unlocked = "isLevel02Unlocked";
    public static string isLevel03Unlocked = "isLevel03Unlocked";
    public static string isLevel04Unlocked = "isLevel04Unlocked";
    public static string isLevel05Unlocked = "isLevel05Unlocked";

    /// <summary>
    /// NoOfCompletedLevels and LevelsWon are two separate entries. Nothing here keeps them equal.
    /// </summary>
    public static string NoOfCompletedLevels = "NoOfCompletedLevels";
    public static string LevelsWon = "LevelsWon";

    /// <summary>
    /// FromAdsPopup and FromMiniGame above are separate keys, so each has its own saved value.
    /// </summary>
    public static string FromAdsPopup = "FromAdsPopup"; 

    /// <summary>
    /// Unlike every other member, this is an array of fourteen keys, "Level01" to "Level14", reached
    /// by index; index 0 means level 1, so a level number n maps to LockRemoved[n - 1], and a won
    /// level n writes LockRemoved[n], the next level's lock.
    /// </summary>
    public static string[] LockRemoved = { "Level01", "Level02", "Level03", "Level04", "Level05", "Level06", "Level07", "Level08", "Level09", "Level10", "Level11", "Level12", "Level13", "Level14" };


    //***************ADS******************
    public static string currentGameAdsCounter = "currentGameAdsCounter";
    public static string adOneID = "adOneID";
    public static string adTwoID = "adTwoID";
    public static string adThreeID = "adThreeID";
    public static string adFourID = "adFourID";
    public static string adFiveID = "adFiveID";
    public static string showThreeAds = "showThreeAds";
    public static string videoAdCounter = "videoAdCounter";

    public static string CBEnabled = "CBEnabled";
    public static string ALEnabled = "ALEnabled";
    /// <summary>
    /// The field is named UVEnabled but stores under "UAEnabled", so a literal written to match the
    /// field name would miss the saved entry.
    /// </summary>
    public static string UVEnabled = "UAEnabled";
    public static string LBEnabled = "LBEnabled";
    public static string LBVEnabled = "LBVEnabled";


    //************RATE US*************
    public static string rateCounter = "rateCounter";
    public static string SOcounter = "SOcounter";
    public static string alertcounterafterno = "alertcounterafterno";
    public static string comparableRateCounter = "comparableRateCounter";
    public static string canRate = "canRate";
    public static string rateUs = "rateUs";
    //***************Special Offer*************

    public static string gameOverCounter = "gameOverCounter";
    public static string canShowSpecialOffer = "canShowSpecialOffer";
    public static string gameOverCounterSO = "gameOverCounterSO";

    /// <summary>
    /// RemoveAds, RemoveAdsCounter and isNoAdsPurchased are three separate keys.
    /// </summary>
    public static string RemoveAds = "RemoveAds";

    public static string RemoveAdsCounter = "RemoveAdsCounter";

    //***************Change Versions START>
    //***************Change Versions START>
    //***************Change Versions START>
    public static string AdsCounter = "AdsCounter";
    public static string AdsPrefs = "AdsPrefs"; // Used to Select which Ad Service to run Chboost, Unity Ads

    /// <summary>
    /// The texts "CB", "AL" and "AM" are distinct from the CBEnabled and ALEnabled keys above, so
    /// code using them as keys reaches separate entries.
    /// </summary>
    public static string CB = "CB"; // To Select Chartboost ad as Priority
    public static string AL = "AL"; // To Select Applovin as Priority
    public static string AM = "AM"; // To Select Admob as Priority

    /// <summary>
    /// The field UnityAds_ID stores under "UnityAd_ID", without the s. These five fields hold only
    /// the names under which IDs are saved; no ID value appears in this class.
    /// </summary>
    public static string UnityAds_ID = "UnityAd_ID";
    public static string AppLovin_ID = "AppLovin_ID";
    public static string AdMobInterstitial_ID = "AdMobInterstitial_ID";
    public static string Chartboost_ID = "Chartboost_ID";
    public static string Chartboost_SIG = "Chartboost_SIG";

    public static string SBR_text = "SBR_text";
    /// <summary>
    /// The stored text begins with a capital L, unlike the field name, so any literal must copy
    /// "Levels1stOrder" exactly.
    /// </summary>
    public static string levels1stOrder = "Levels1stOrder";
    //***************Change Versions END>
    //***************Change Versions END>
    //***************Change Versions END>

    public static string rateUs1 = "rateUs1";
    public static string rateUs2 = "rateUs2";
    public static string didSBRFinish = "didSBRFinish";
}
