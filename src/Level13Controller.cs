/*
 * Runs one makeover level. It builds the side panel and the character, polls static flags that
 * drag handlers and popups set, shows the result of each step, and stores seven step results as
 * "true"/"false" strings in PlayerPrefs. OnEnable clears those keys and the static makeup IDs. It
 * then starts a group of coroutines that restart themselves, so each one polls at a fixed interval
 * of 0.1 to 0.5 s while the object stays active. Each step finished here sets its key, pulses the
 * target button and moves the tutorial manager to a later tutorial number. When LevelCompleted
 * sees all seven keys true, it plays the win effects and swaps to the game-over canvas; the target
 * book reads the same keys to draw its ticks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level13Controller : MonoBehaviour
{
    public Canvas Level13Canvas, GameOverCanvas;
    public GameObject MainSidePanel, MainCharacter, MakeUp, ProToolStore;
    /// <summary>
    /// TargetBookTicks and MainSidePanelItems are indexed 0 to 6 by fixed seven-step loops, so each
    /// needs at least seven entries. Particles[0] is the short popup burst and Particles[1] is the
    /// win effect.
    /// </summary>
    public GameObject[] TargetBookTicks, Particles, MainSidePanelItems;
    /// <summary>
    /// Static copy of Particles, assigned in every OnEnable, so code that has no reference to this
    /// instance can still reach the same objects.
    /// </summary>
    public static GameObject[] ParticlesStatic;

    public Sprite EmptySpray;

    /// <summary>
    /// Each flag is set once its eyebrow is drawn; ApplyEyeBrows completes step 05 only when both
    /// are true and then clears both.
    /// </summary>
    public bool isLeftEyeBrowActive, isRightEyeBrowActive;
    /// <summary>
    /// Pointer position in viewport units (0 to 1 on each axis), refreshed every frame by Update
    /// and tested against the eyebrow zones.
    /// </summary>
    Vector3 mousePos;
    /// <summary>
    /// Static, so the values outlive this instance; 10 means "nothing chosen", and
    /// ResetAllItemsAtStart sets all four to 10.
    /// </summary>
    public static int Lipstick_ID, Pattern_ID, Eyeshadow_ID, Blushon_ID;
    public static string SelectedBottomBarName;

    /// <summary>
    /// Start runs once, after the first OnEnable, so the render mode and the looping background
    /// track are set only on the first activation.
    /// </summary>
    void Start()
    {
        Debug.LogError("Level13 is Activated.");

        Level13Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;

        MusicBase.Instance.GetComponent<AudioSource>().loop = true;
        MusicBase.Instance.GetComponent<AudioSource>().clip = MusicBase.Instance.Background[2];
        MusicBase.Instance.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Runs on every activation. It stores level 13 as the current level, picks the tutorial layout
    /// by device, resets every step, and only then starts the polling loops, so none of them can
    /// see step keys left from an earlier run.
    /// </summary>
    void OnEnable()
    {
        PlayerPrefs.SetInt(SharedPreferences.CurrentLevelNo, 13);
        ParticlesStatic = Particles;

        if (MainMenuController.CheckDeviceType() == "iphone")
        {
            Level13Canvas.gameObject.transform.Find("MainTutorial").gameObject.transform.Find("iPhone").gameObject.SetActive(true);
        }
        else
        {
            Level13Canvas.gameObject.transform.Find("MainTutorial").gameObject.transform.Find("iPad").gameObject.SetActive(true);
        }

        ResetAllItemsAtStart();
        HideLevel13Story();

        StartCoroutine(ShowHelpImages());
        StartCoroutine(RunEyesAnimation());
        StartCoroutine(SetMakeupItemsToCharacter());
        StartCoroutine(UpdateHairSprayIconAfterCompletion());
        StartCoroutine(DragHairSpray());
        StartCoroutine(ApplyEyeBrows());
        StartCoroutine(ShowWaxStripSidebar());
        StartCoroutine(ShowHairDyeSideBar());
        StartCoroutine(LevelCompleted());
    }
    void Update()
    {
        // Moves this controller's own transform to the pointer's viewport coordinates; the cached
        // copy is what the eyebrow check reads.
        transform.position = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        mousePos = transform.position;
    }
    /// <summary>
    /// Blinks the character every 5 s, with the eyes shut for 0.35 s, then starts a fresh copy of
    /// itself to repeat.
    /// </summary>
    IEnumerator RunEyesAnimation()
    {
        yield return new WaitForSeconds(5f);

        MainCharacter.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = Resources.Load <Sprite>("GamePlayScene/Level13/Girl/eyes_closed");

        yield return new WaitForSeconds(0.35f);

        MainCharacter.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level13/Girl/eyes_open");

        StopCoroutine(RunEyesAnimation());
        StartCoroutine(RunEyesAnimation());
    }
    /// <summary>
    /// Hides the character first, then the panel and bars 0.5 s later, and opens the makeup bar
    /// after another 0.5 s, about 1 s in total.
    /// </summary>
    IEnumerator ShowMakeUpBar()
    {
        StopAllMainTutorials();
        MainCharacter.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        MainSidePanel.SetActive(false);
        Level13Canvas.gameObject.transform.Find("TopBar").gameObject.SetActive(false);
        Level13Canvas.gameObject.transform.Find("TargetButton").gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        MakeUp.SetActive(true);
    }
    /// <summary>
    /// Shows the panel, top bar and target button at once, then hands off to
    /// ShowSidePanelAndCharacter for the staged reveal.
    /// </summary>
    public void HideLevel13Story()
    {
        MainSidePanel.SetActive(true);
        Level13Canvas.gameObject.transform.Find("TopBar").gameObject.SetActive(true);
        Level13Canvas.gameObject.transform.Find("TargetButton").gameObject.SetActive(true);

        StartCoroutine(ShowSidePanelAndCharacter());
    }
    /// <summary>
    /// Id 1 is the home button: it stores "LevelScreenScene" as the next scene and loads
    /// "SpecialScene". Any other id opens the store popup.
    /// </summary>
    public void onTopBarButtons(int id)
    {
        if (id == 1)
        {
            Debug.Log("Level13: HomeButton Pressed.");
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);

            PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelScreenScene");
            Application.LoadLevel("SpecialScene");
        }
        else
        {
            Debug.Log("Level13: StoreButton Pressed.");
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);

            Level13Canvas.gameObject.transform.Find("StorePopup").gameObject.SetActive(true);
        }
    }
    public void showTargetBook()
    {
        Debug.Log("Level13: TargetBook Opened.");
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        StartCoroutine(OpenTargetBook());
    }
    /// <summary>
    /// Waits 0.5 s, opens the book, then adds one tick per completed step with a 0.2 s gap each.
    /// With steps 01 and 03 done, tick 0 shows at 0.7 s and tick 2 at 0.9 s. Step N maps to
    /// TargetBookTicks[N-1].
    /// </summary>
    IEnumerator OpenTargetBook()
    {
        yield return new WaitForSeconds(0.5f);

        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
        Level13Canvas.gameObject.transform.Find("TargetBook").gameObject.SetActive(true);

        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item01Completed) == "true")
        {
            yield return new WaitForSeconds(0.2f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Tick);
            TargetBookTicks[0].SetActive(true);
        }
        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item02Completed) == "true")
        {
            yield return new WaitForSeconds(0.2f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Tick);
            TargetBookTicks[1].SetActive(true);
        }
        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item03Completed) == "true")
        {
            yield return new WaitForSeconds(0.2f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Tick);
            TargetBookTicks[2].SetActive(true);
        }
        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item04Completed) == "true")
        {
            yield return new WaitForSeconds(0.2f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Tick);
            TargetBookTicks[3].SetActive(true);
        }
        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item05Completed) == "true")
        {
            yield return new WaitForSeconds(0.2f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Tick);
            TargetBookTicks[4].SetActive(true);
        }
        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item06Completed) == "true")
        {
            yield return new WaitForSeconds(0.2f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Tick);
            TargetBookTicks[5].SetActive(true);
        }
        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item07Completed) == "true")
        {
            yield return new WaitForSeconds(0.2f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Tick);
            TargetBookTicks[6].SetActive(true);
        }

        // The win particles play here only when all seven keys are "true", 0.5 s after the last
        // tick.
        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item01Completed) == "true" 
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item02Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item03Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item04Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item05Completed) == "true" 
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item06Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item07Completed) == "true")
        {
            yield return new WaitForSeconds(0.5f);
            Particles[1].SetActive(true);
        }
    }
    public void HideTargetBook()
    {
        Debug.Log("Level13: TargetBook Closed.");
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        // Hides every tick so the next opening replays the tick sequence from empty.
        for (var i = 0; i < 7; i++)
        {
            TargetBookTicks[i].SetActive(false);
        }
        Level13Canvas.gameObject.transform.Find("TargetBook").gameObject.SetActive(false);
    }
    /// <summary>
    /// Staged reveal: 0.5 s, then the seven panel items at 0.25 s each, then 1 s, so the character
    /// appears about 3.25 s in. Positions are saved only after the panel items are active, and
    /// tutorial 1 starts last.
    /// </summary>
    IEnumerator ShowSidePanelAndCharacter()
    {
        MainSidePanel.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        MainSidePanel.gameObject.transform.Find("BG").gameObject.SetActive(true);
        for (var i = 0; i < 7; i++)
        {
            yield return new WaitForSeconds(0.25f);
            MainSidePanelItems[i].SetActive(true);
        }

        yield return new WaitForSeconds(1f);

        MainCharacter.SetActive(true);

        SaveAllPositions();

        TutorialManagerMain13.Instance.StartTutorial(1);
    }
    public void OnEyeShadeTool()
    {
        // Each tool handler records which bar to show before starting the shared ShowMakeUpBar
        // sequence.
        SelectedBottomBarName = "Eyeshades";
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        StartCoroutine(ShowMakeUpBar());
    }
    public void OnBlushOnTool()
    {
        SelectedBottomBarName = "BlushOns";
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        StartCoroutine(ShowMakeUpBar());
    }
    public void OnLipstickTool()
    {
        SelectedBottomBarName = "Lipsticks";
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        StartCoroutine(ShowMakeUpBar());
    }
    /// <summary>
    /// Restores the panel, top bar and target button immediately; BackToMainScreen then staggers
    /// the panel items and the character back in.
    /// </summary>
    public void HideMakeUpBar()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        MakeUp.SetActive(false);
        Debug.Log("Level13: MakeUpBar Closed.");

        MainSidePanel.SetActive(true);
        Level13Canvas.gameObject.transform.Find("TopBar").gameObject.SetActive(true);
        Level13Canvas.gameObject.transform.Find("TargetButton").gameObject.SetActive(true);

        StartCoroutine(BackToMainScreen());
    }
    /// <summary>
    /// Faster replay of the reveal: 0.1 s, seven items at 0.15 s each, then 0.5 s, about 1.65 s in
    /// total. Only the first return flag found true is handled, and it is set back to "false", so
    /// its follow-up tutorial fires once. Item01 leads to tutorial 2, item03 to 4 and item04 to 5.
    /// </summary>
    IEnumerator BackToMainScreen()
    {
        MainSidePanel.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        MainSidePanel.gameObject.transform.Find("BG").gameObject.SetActive(true);
        for (var i = 0; i < 7; i++)
        {
            yield return new WaitForSeconds(0.15f);
            MainSidePanelItems[i].SetActive(true);
        }

        yield return new WaitForSeconds(0.5f);

        MainCharacter.SetActive(true);

        if (PlayerPrefs.GetString(SharedPreferences.L13_BackFromItem01) == "true")
        {
            PlayerPrefs.SetString(SharedPreferences.L13_BackFromItem01, "false");
            StopAllMainTutorials();
            TutorialManagerMain13.Instance.StartTutorial(2);
        }
        else if (PlayerPrefs.GetString(SharedPreferences.L13_BackFromItem03) == "true")
        {
            PlayerPrefs.SetString(SharedPreferences.L13_BackFromItem03, "false");
            StopAllMainTutorials();
            TutorialManagerMain13.Instance.StartTutorial(4);
        }
        else if (PlayerPrefs.GetString(SharedPreferences.L13_BackFromItem04) == "true")
        {
            PlayerPrefs.SetString(SharedPreferences.L13_BackFromItem04, "false");
            StopAllMainTutorials();
            TutorialManagerMain13.Instance.StartTutorial(5);
        }
    }
    /// <summary>
    /// Every 0.5 s, reapplies the chosen makeup sprites from the Level5 resource folders, using the
    /// static IDs plus one as file numbers. An ID of 10 skips pattern, eyeshadow and blush, leaving
    /// their current sprites.
    /// </summary>
    IEnumerator SetMakeupItemsToCharacter()
    {
        yield return new WaitForSeconds(0.5f);

        // A lipstick ID of 10 falls back to file 1, so the lips always get a sprite. Example:
        // Lipstick_ID 3 loads "lip 4_full img", and Lipstick_ID 10 loads "lip 1_full img".
        int lipID = Lipstick_ID + 1;
        if (Lipstick_ID== 10)
        {
            lipID = 1;
        }
        Sprite lipstick = Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Lips Colour/lip " + lipID + "_full img");
        int PatID = Pattern_ID + 1;
        if(Pattern_ID != 10)
        {
            Sprite pattern = Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Pattern's/Pattern Full Image/pattern_" + PatID + " full img");
            MainCharacter.gameObject.transform.Find("Lips").gameObject.transform.Find("Pattern").GetComponent<Image>().sprite = pattern;
        }

        int eyeID = Eyeshadow_ID + 1;
        if (Eyeshadow_ID != 10)
        {
            Sprite eyeShadow = Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Eyeshadow/E_" + eyeID);
            MainCharacter.gameObject.transform.Find("EyeShade").gameObject.GetComponent<Image>().sprite = eyeShadow;
        }

        int blushOnID = Blushon_ID + 1;
        if (Blushon_ID != 10)
        {
            Sprite blushOn = Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Blush on/B-on_" + blushOnID);
            MainCharacter.gameObject.transform.Find("BlushOn").gameObject.GetComponent<Image>().sprite = blushOn;
        }

        // The lips sprite is set after the pattern child has been updated. The lipstick asset was
        // loaded earlier in the pass.
        MainCharacter.gameObject.transform.Find("Lips").gameObject.GetComponent<Image>().sprite = lipstick;

        StopCoroutine(SetMakeupItemsToCharacter());
        StartCoroutine(SetMakeupItemsToCharacter());
    }
    /// <summary>
    /// Opens the spray popup that is expected to set SprayPopup.FlavourID and isHairSprayReady,
    /// which the polling loops below read.
    /// </summary>
    public void ShowHairSprayPopup()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
        Level13Canvas.gameObject.transform.Find("HairSprayPopup").gameObject.SetActive(true);
    }
    /// <summary>
    /// Polls every 0.4 s. When the popup reports a ready spray, it clears the flag so the icons
    /// update once, then loads Perfume_2 as the slot icon and Perfume_3 as the drag image from the
    /// chosen flavour folder. For example, FlavourID 3 reads from "F3".
    /// </summary>
    IEnumerator UpdateHairSprayIconAfterCompletion()
    {
        yield return new WaitForSeconds(0.4f);

        if (SprayPopup.isHairSprayReady)
        {
            SprayPopup.isHairSprayReady = false;

            Sprite readyIcon = Resources.Load<Sprite>("GamePlayScene/Level4/Perfume Flavour/F" + SprayPopup.FlavourID + "/Perfume_2");
            Sprite readySpray = Resources.Load<Sprite>("GamePlayScene/Level4/Perfume Flavour/F" + SprayPopup.FlavourID + "/Perfume_3");

            MainSidePanelItems[1].GetComponent<Image>().sprite = readyIcon;
            MainSidePanelItems[1].gameObject.transform.Find("Item2aDragging").GetComponent<Image>().sprite = readySpray;
        }

        StopCoroutine(UpdateHairSprayIconAfterCompletion());
        StartCoroutine(UpdateHairSprayIconAfterCompletion());
    }
    /// <summary>
    /// Polls every 0.1 s for the spray reaching the character, and clears the flag first so one
    /// drop runs the sequence once. The spray sound plays three times across 2.5 s, then the step
    /// is finished.
    /// </summary>
    IEnumerator DragHairSpray()
    {
        yield return new WaitForSeconds(0.1f);

        if (Item13.isHairSprayReached)
        {
            Item13.isHairSprayReached = false;

            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Spray);

            Sprite SprayBottle = Resources.Load<Sprite>("GamePlayScene/Level4/Perfume Flavour/F" + SprayPopup.FlavourID + "/Perfume_4");

            Level13Canvas.gameObject.transform.Find("HairSprayAnim").gameObject.SetActive(true);
            Level13Canvas.gameObject.transform.Find("HairSprayAnim").GetComponent<Image>().sprite = SprayBottle;

            yield return new WaitForSeconds(1f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Spray);

            yield return new WaitForSeconds(1f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Spray);
            yield return new WaitForSeconds(0.5f);

            // Hide Spray Effect
            Level13Canvas.gameObject.transform.Find("HairSprayAnim").gameObject.SetActive(false);

            // Show Wow Popup Particles with Sound
            StartCoroutine(ShowPopUpParticles());

            // Hide HairSpray form Sidebar
            MainSidePanelItems[1].gameObject.transform.Find("Item2aDragging").gameObject.transform.position = MainSidePanelItems[1].gameObject.transform.position;
            // Puts the drag image back on its slot, shows the empty bottle, and turns the slot
            // back into a plain button with dragging off, the same state ResetAllItemsAtStart
            // sets.
            MainSidePanelItems[1].GetComponent<Image>().sprite = EmptySpray;
            MainSidePanelItems[1].GetComponent<DragsHandler13>().enabled = false;
            MainSidePanelItems[1].GetComponent<Button>().enabled = true;

            // Step 02 is complete, and the level moves on to tutorial 3.
            PlayerPrefs.SetString(SharedPreferences.isLevel13Item02Completed, "true");

            StartCoroutine(StartTargetButtonAnim());
            StopAllMainTutorials();
            TutorialManagerMain13.Instance.StartTutorial(3);
        }

        StopCoroutine(DragHairSpray());
        StartCoroutine(DragHairSpray());
    }
    /// <summary>
    /// Polls every 0.3 s while the pencil is being dragged. The left brow zone is x 0.2 to 0.5 and
    /// the right is x 0.5 to 0.7, both with y 0.3 to 0.4 in viewport units. A pointer at (0.35,
    /// 0.35) hits only the left zone, while x exactly 0.5 hits both. Each hit waits 2 s before that
    /// brow appears.
    /// </summary>
    IEnumerator ApplyEyeBrows()
    {
        yield return new WaitForSeconds(0.3f);

        if (DragsHandler13.isPencilDragging)    // Pencil is Dragging.
        {
            // Check Left Arc Position
            if (mousePos.x >= 0.20f && mousePos.x <= 0.5f && mousePos.y >= 0.3f && mousePos.y <= 0.4f)
            {
                yield return new WaitForSeconds(2f);
                MainCharacter.gameObject.transform.Find("EyeBrowLeft").gameObject.SetActive(true);
                isLeftEyeBrowActive = true;
            }

            // Check Right Arc Position
            if (mousePos.x >= 0.50f && mousePos.x <= 0.7f && mousePos.y >= 0.3f && mousePos.y <= 0.4f)
            {
                yield return new WaitForSeconds(2f);
                MainCharacter.gameObject.transform.Find("EyeBrowRight").gameObject.SetActive(true);
                isRightEyeBrowActive = true;
            }
        }

        // Completion is checked on every pass, so both brows may be drawn during separate drags.
        // The flags are cleared so step 05 and tutorial 6 fire once.
        if (isLeftEyeBrowActive && isRightEyeBrowActive)
        {
            PlayGirlRandomVoice();

            StartCoroutine(StartTargetButtonAnim());
            isLeftEyeBrowActive = isRightEyeBrowActive = false;
            PlayerPrefs.SetString(SharedPreferences.isLevel13Item05Completed, "true");

            StopAllMainTutorials();
            TutorialManagerMain13.Instance.StartTutorial(6);
        }

        StopCoroutine(ApplyEyeBrows());
        StartCoroutine(ApplyEyeBrows());
    }
    /// <summary>
    /// Polls every 0.3 s for the wax strip reaching the face, ignoring it once step 06 is done. It
    /// shows the strip, hides the panel after 0.5 s, and opens the strip bar 1 s later with its top
    /// button disabled. The reach flag is cleared only at the end of that sequence.
    /// </summary>
    IEnumerator ShowWaxStripSidebar()
    {
        yield return new WaitForSeconds(0.3f);

        if (Item13.isWaxStripReached && PlayerPrefs.GetString(SharedPreferences.isLevel13Item06Completed) != "true")
        {
            MainCharacter.gameObject.transform.Find("waxStrip").gameObject.SetActive(true);

            yield return new WaitForSeconds(0.5f);
            MainSidePanel.SetActive(false);

            yield return new WaitForSeconds(1f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
            Level13Canvas.gameObject.transform.Find("WaxStripsSideBar").gameObject.SetActive(true);
            Level13Canvas.gameObject.transform.Find("WaxStripsSideBar").gameObject.transform.Find("Top").GetComponent<Button>().interactable = false;

            Item13.isWaxStripReached = false;
        }

        StopCoroutine(ShowWaxStripSidebar());
        StartCoroutine(ShowWaxStripSidebar());
    }
    /// <summary>
    /// Button id N loads sticker file N-1, so id 1 shows wax_sticker_0. Odd ids apply at once. Even
    /// ids must be unlocked in Decorations13.Level13Deco; otherwise a video ad is requested for
    /// that slot instead.
    /// </summary>
    public void OnClickWaxStrips(int id)
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        MainCharacter.gameObject.transform.Find("RemoveStripBtn").GetComponent<Button>().enabled = true;

        int newID = id - 1;
        Sprite Strip = Resources.Load<Sprite>("GamePlayScene/Level5/Wax Stickers/wax_sticker_" + newID);

        if (id % 2 == 0)
        {
            // The unlock index is id+35, with id 2 moved to 38 instead of 37. So id 2 checks 38,
            // id 4 checks 39 and id 6 checks 41.
            int checkID = id + 35;
            if (id == 2)
            {
                checkID = id + 36;
            }
            if(Decorations13.Level13Deco[checkID])
            {
                MainCharacter.gameObject.transform.Find("waxStrip").gameObject.transform.GetComponent<Image>().sprite = Strip;
                TutorialManagerMain13.Instance.StartTutorial(9);
                StartCoroutine(ShowPopUpParticles());
            }
            else {
                // On a locked slot only the ad is requested; the face sprite and tutorial 9 wait
                // for a later click once the slot is unlocked.
                GameObject.Find("Decorations").GetComponent<Decorations13>().ShowVideoAds(checkID);
            }
        }
        else
        {
            MainCharacter.gameObject.transform.Find("waxStrip").gameObject.transform.GetComponent<Image>().sprite = Strip;

            TutorialManagerMain13.Instance.StartTutorial(9);
            StartCoroutine(ShowPopUpParticles());
        }
    }
    /// <summary>
    /// The strip comes off only on the second press. The count is kept in PlayerPrefs under
    /// "pressCount", which ResetAllItemsAtStart sets to 0: press 1 stores 1 and returns, and press
    /// 2 stores 2 and runs the removal.
    /// </summary>
    public void RemoveStripFromFace()
    {
        int count = PlayerPrefs.GetInt("pressCount");
        count++;

        PlayerPrefs.SetInt("pressCount", count);

        if (count >= 2)
        {
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[3]);
            MainCharacter.gameObject.transform.Find("waxStrip").gameObject.SetActive(false);
            MainCharacter.gameObject.transform.Find("Moustache").gameObject.SetActive(false);
            PlayGirlRandomVoice();

            PlayerPrefs.SetString(SharedPreferences.isLevel13Item06Completed, "true");

            StartCoroutine(ShowPopUpParticles());

            // The counter goes back to 0 and the remove button is disabled, so further presses
            // cannot repeat step 06.
            count = 0;
            PlayerPrefs.SetInt("pressCount", count);

            HideWaxStripBar();
            StartCoroutine(StartTargetButtonAnim());
            MainCharacter.gameObject.transform.Find("RemoveStripBtn").GetComponent<Button>().enabled = false;

            StopAllMainTutorials();
            TutorialManagerMain13.Instance.StartTutorial(7);
        }
    }
    /// <summary>
    /// Timed variant of the removal: the strip hides after 2 s and the moustache 1 s later, then
    /// step 06 is marked and tutorial 7 starts, with no press counting.
    /// </summary>
    IEnumerator RemoveStrip()
    {
        yield return new WaitForSeconds(2f);
        MainCharacter.gameObject.transform.Find("waxStrip").gameObject.SetActive(false);

        yield return new WaitForSeconds(1f);
        MainCharacter.gameObject.transform.Find("Moustache").gameObject.SetActive(false);


        PlayerPrefs.SetString(SharedPreferences.isLevel13Item06Completed, "true");

        StopAllMainTutorials();
        TutorialManagerMain13.Instance.StartTutorial(7);
    }
    public void HideWaxStripBar()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        Level13Canvas.gameObject.transform.Find("WaxStripsSideBar").gameObject.SetActive(false);
        MainSidePanel.SetActive(true);
    }
    /// <summary>
    /// Polls every 0.3 s for the dye brush reaching the hair. It clears the flag at once, hides the
    /// panel after 0.5 s, and opens the dye bar 0.75 s later with its top button disabled.
    /// </summary>
    IEnumerator ShowHairDyeSideBar()
    {
        yield return new WaitForSeconds(0.3f);

        if (Item13.isHairDyeBrushReached)
        {
            Item13.isHairDyeBrushReached = false;

            yield return new WaitForSeconds(0.5f);
            MainSidePanel.SetActive(false);

            yield return new WaitForSeconds(0.75f);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
            Level13Canvas.gameObject.transform.Find("HairDyeSideBar").gameObject.SetActive(true);
            Level13Canvas.gameObject.transform.Find("HairDyeSideBar").gameObject.transform.Find("Top").GetComponent<Button>().interactable = false;
        }

       StopCoroutine(ShowHairDyeSideBar());
        StartCoroutine(ShowHairDyeSideBar());
    }
    public void OnClickHairDye(int id)
    {
    }
    public void HideHairDyeSideBar()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);

        // Closing the dye bar is itself what marks step 07, so the key reads "true" right after
        // and the target button animation runs on every close.
        PlayerPrefs.SetString(SharedPreferences.isLevel13Item07Completed, "true");
        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item07Completed) == "true")
        {
            StartCoroutine(StartTargetButtonAnim());
        }

        Level13Canvas.gameObject.transform.Find("HairDyeSideBar").gameObject.SetActive(false);
        MainSidePanel.SetActive(true);
    }
    /// <summary>
    /// The hair bottom bar opens only if this tool or the all-tools bundle is recorded as bought.
    /// Otherwise "item2" is stored as the pro tool to offer and the store panel opens.
    /// </summary>
    public void ShowHairBottomBar()
    {
        StopAllMainTutorials();

        if (PlayerPrefs.GetString(SharedPreferences.isProTool13BUnlocked) == "true"
           || PlayerPrefs.GetString(SharedPreferences.isAllProToolsPurchased) == "true")
        {
            Level13Canvas.gameObject.transform.Find("TargetButton").gameObject.SetActive(false);
            Level13Canvas.gameObject.transform.Find("HairBottomBar").gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetString(SharedPreferences.ProTool, "item2");
            this.ProToolStore.SetActive(true);
        }
    }
    /// <summary>
    /// Polls every 0.1 s and shows the hint that matches the current drag. The checks run in order,
    /// so with two drags active the later one wins; for example, pencil plus dye brush shows
    /// Help07. With no drag, the hint is hidden.
    /// </summary>
    IEnumerator ShowHelpImages()
    {
        yield return new WaitForSeconds(0.1f);

        if (DragsHandler13.isPencilDragging || DragsHandler13.isWaxStripDragging || DragsHandler13.isHairDyeBrushDragging)
        {
            if (DragsHandler13.isPencilDragging)
            {
                Level13Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level13/Help/level13_Help05");
            }
            if (DragsHandler13.isWaxStripDragging)
            {
                Level13Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level13/Help/level13_Help06");
            }
            if (DragsHandler13.isHairDyeBrushDragging)
            {
                Level13Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level13/Help/level13_Help07");
            }

            Level13Canvas.gameObject.transform.Find("Help").gameObject.SetActive(true);
        }
        else
        {
            Level13Canvas.gameObject.transform.Find("Help").gameObject.SetActive(false);
        }

        StopCoroutine(ShowHelpImages());
        StartCoroutine(ShowHelpImages());
    }
    /// <summary>
    /// Manual completion path: shows the win effect, records level 13 as won, sets the unlock flag
    /// at index 13, then goes to game over after the same 7 s + 0.5 s as the automatic path.
    /// </summary>
    public void LevelCompleteButtonPressed()
    {
        Particles[1].SetActive(true);
        PlayerPrefs.SetInt(SharedPreferences.LevelsWon, 13);
        PlayerPrefs.SetString(SharedPreferences.LockRemoved[13], "true");

        StartCoroutine(ShowSpinWheelAfterLevelCompletion());
    }
    /// <summary>
    /// Polls every 0.1 s for all seven step keys. On a match, it first sets step 01 back to "false"
    /// so the next pass fails and the win runs once. It then waits 1.5 s for the effect and win
    /// sound, runs the effect for 7 s, and shows game over 0.5 s later, about 9 s after the last
    /// step.
    /// </summary>
    IEnumerator LevelCompleted()
    {
        yield return new WaitForSeconds(0.1f);

        if (PlayerPrefs.GetString(SharedPreferences.isLevel13Item01Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item02Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item03Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item04Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item05Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item06Completed) == "true"
            && PlayerPrefs.GetString(SharedPreferences.isLevel13Item07Completed) == "true")
        {
            PlayerPrefs.SetString(SharedPreferences.isLevel13Item01Completed, "false");

            yield return new WaitForSeconds(1.5f);
            Particles[1].SetActive(true);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GameWin);
            PlayerPrefs.SetInt(SharedPreferences.LevelsWon, 13);

            yield return new WaitForSeconds(7f);
            Particles[1].SetActive(false);

            yield return new WaitForSeconds(0.5f);
            ShowGameOver();
        }

        StopCoroutine(LevelCompleted());
        StartCoroutine(LevelCompleted());
    }
    IEnumerator ShowSpinWheelAfterLevelCompletion()
    {
        yield return new WaitForSeconds(7f);
        Particles[1].SetActive(false);

        yield return new WaitForSeconds(0.5f);
        ShowGameOver();
    }
    /// <summary>
    /// Puts the level canvas back to overlay mode, the reverse of Start, before hiding it and
    /// showing the game-over canvas.
    /// </summary>
    public void ShowGameOver()
    {
        Level13Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.LevelCompleted);
        Level13Canvas.gameObject.SetActive(false);
        GameOverCanvas.gameObject.SetActive(true);
    }
    public void onSpinWheel()
    {
    }
    /// <summary>
    /// One-second burst on Particles[0] with a sound, started after individual steps and not waited
    /// on by any caller.
    /// </summary>
    IEnumerator ShowPopUpParticles()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
        Particles[0].SetActive(true);
        yield return new WaitForSeconds(1f);
        Particles[0].SetActive(false);
    }
    /// <summary>
    /// After a 1.2 s delay, enables the target button's animation component for 3.5 s, then
    /// disables it again.
    /// </summary>
    IEnumerator StartTargetButtonAnim()
    {
        yield return new WaitForSeconds(1.2f);

        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[3]);
        Level13Canvas.gameObject.transform.Find("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = true;

        yield return new WaitForSeconds(3.5f);
        Level13Canvas.gameObject.transform.Find("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = false;
    }
    /// <summary>
    /// Stops tutorial ids 1 to 9. It is static, so it relies only on the tutorial manager singleton
    /// and touches no instance state.
    /// </summary>
    public static void StopAllMainTutorials()
    {
        for (var i = 1; i < 10; i++)
        {
            TutorialManagerMain13.Instance.StopTutorial(i);
        }
    }
    public void StartMatch3Game()
    {
    }

    // Save every dragging item's original position
    public void SaveAllPositions()
    {
        // Each position is stored as the text of Vector3.ToString under the Level05 item keys, for
        // slots 1 to 5 of the panel's drag layer.
        PlayerPrefs.SetString(SharedPreferences.Level05MainBarItem01Position, MainSidePanel.gameObject.transform.Find("PanelDrag").gameObject.transform.Find("MainBarItem1").gameObject.transform.Find("Item1a").gameObject.transform.Find("Item1aDragging").position.ToString());
        PlayerPrefs.SetString(SharedPreferences.Level05MainBarItem02Position, MainSidePanel.gameObject.transform.Find("PanelDrag").gameObject.transform.Find("MainBarItem2").gameObject.transform.Find("Item2a").gameObject.transform.Find("Item2aDragging").position.ToString());
        PlayerPrefs.SetString(SharedPreferences.Level05MainBarItem03Position, MainSidePanel.gameObject.transform.Find("PanelDrag").gameObject.transform.Find("MainBarItem3").gameObject.transform.Find("Item3a").gameObject.transform.Find("Item3aDragging").position.ToString());
        PlayerPrefs.SetString(SharedPreferences.Level05MainBarItem04Position, MainSidePanel.gameObject.transform.Find("PanelDrag").gameObject.transform.Find("MainBarItem4").gameObject.transform.Find("Item4a").gameObject.transform.Find("Item4aDragging").position.ToString());
        PlayerPrefs.SetString(SharedPreferences.Level05MainBarItem05Position, MainSidePanel.gameObject.transform.Find("PanelDrag").gameObject.transform.Find("MainBarItem5").gameObject.transform.Find("Item5a").gameObject.transform.Find("Item5aDragging").position.ToString());
    }
    /// <summary>
    /// Picks one girl voice clip at random and plays it once over the sound manager's source.
    /// </summary>
    public void PlayGirlRandomVoice()
    {
        // The integer overload of Random.Range excludes its upper bound, so this yields 1 to 4.
        // These map to clips 4, 1, 7 and 6.
        int RandomVoiceIndex = Random.Range(1, 5);
        switch (RandomVoiceIndex)
        {
            case 1:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[4]);
                break;
            case 2:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[1]);
                break;
            case 3:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[7]);
                break;
            case 4:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[6]);
                break;
            default:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[12]);
                break;
            case 5:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[2]);
                break;
        }
    }
    /// <summary>
    /// Returns the level to its opening state: all seven step keys become "false", the press
    /// counter and the wax-strip reach flag are cleared, and overlays and tutorials are hidden.
    /// </summary>
    public void ResetAllItemsAtStart()
    {
        PlayerPrefs.SetString(SharedPreferences.isLevel13Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel13Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel13Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel13Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel13Item05Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel13Item06Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel13Item07Completed, "false");

        PlayerPrefs.SetInt("pressCount", 0);
        Item13.isWaxStripReached = false;


        GameOverCanvas.gameObject.SetActive(false);
        Level13Canvas.gameObject.transform.Find("Help").gameObject.SetActive(false);
        MakeUp.SetActive(false);

        StopAllMainTutorials();

        MainCharacter.gameObject.transform.Find("RemoveStripBtn").GetComponent<Button>().enabled = false;

        SelectedBottomBarName = "Eyeshades";
        // Sets all four makeup IDs to the "none" value 10, so the first makeup pass applies only
        // lipstick file 1.
        Lipstick_ID = Pattern_ID = Eyeshadow_ID = Blushon_ID = 10;
        SprayPopup.isPopupClosed = false;

        // The spray slot starts as a clickable button with dragging off; DragHairSpray puts it
        // back into the same state after spraying.
        MainSidePanelItems[1].GetComponent<DragsHandler13>().enabled = false;
        MainSidePanelItems[1].GetComponent<Button>().enabled = true;
        MainCharacter.gameObject.transform.Find("EyeBrowLeft").gameObject.SetActive(false);
        MainCharacter.gameObject.transform.Find("EyeBrowRight").gameObject.SetActive(false);
        isLeftEyeBrowActive = isRightEyeBrowActive = false;

        // Clears the return flags so BackToMainScreen does not fire a stale follow-up tutorial
        // after a restart.
        PlayerPrefs.SetString(SharedPreferences.L13_BackFromItem01, "false");
        PlayerPrefs.SetString(SharedPreferences.L13_BackFromItem03, "false");
        PlayerPrefs.SetString(SharedPreferences.L13_BackFromItem04, "false");
    }
}
