/*
 * Runs a popup mini-game in which the player drags a perfume jar to a bowl, watches it pour, drags
 * a spoon, and ends with a capped bottle and a draggable hair spray icon. Drop detection lives in
 * other scripts, which raise static flags on Item13 and SpoonAnim. Update starts
 * CheckWhichJarReachedBowl every frame, and that coroutine consumes whichever flag is set and
 * plays the matching timed sequence. The jar picks, through index, the sprites used both for the
 * pour and later for the filled bottle. Opening the popup saves the drag start positions and
 * resets every visual, and finishing or closing it sets static flags that other code can read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SprayPopup : MonoBehaviour
{
    /// <summary>
    /// All six sprite arrays are indexed by the same jar slot 0..7, so each needs at least eight
    /// sprites.
    /// </summary>
    public Sprite[] FinalJarFlavourImages;
    public Sprite[] PouringJarImages;
    public Sprite[] PouringLiqiudImages;
    public Sprite[] SpoonLiquidImages;
    public Sprite[] FinalBottleNoCapImages;
    public Sprite[] FinalBottleCapImages;

    public GameObject PouringJar;
    public GameObject PouringLiquid;
    public GameObject Spoon;
    public GameObject FinalJar;
    public GameObject FinalBottle;
    public GameObject HairSprayIcon;
    public GameObject Particles;

    public GameObject[] DraggingJars;
    /// <summary>
    /// Jars[0..5] switch between a Button when locked and a DragsHandler13 when unlocked; see
    /// Update and ResetAllObjects.
    /// </summary>
    public GameObject[] Jars;
    public Sprite EmptyBottle;

    /// <summary>
    /// Slot of the last jar poured; it is kept after the pour so the spoon step can pick the bottle
    /// sprites for the same jar.
    /// </summary>
    int index = 0;

    /// <summary>
    /// Jar number plus one, 1..8; 0 after ResetAllObjects means nothing has been poured yet.
    /// </summary>
    public static int FlavourID = 0;
    /// <summary>
    /// isSpoon02Active goes true when the second spoon appears, isHairSprayReady when the bottle is
    /// done, and isPopupClosed when the popup hides itself. This class clears only isPopupClosed,
    /// in ResetAllObjects.
    /// </summary>
    public static bool isSpoon02Active;
    public static bool isHairSprayReady = false;
    public static bool isPopupClosed = false;

    public GameObject Hand01, Hand02;
    // Start is called before the first frame update
    void Start()
    {
       
    }
    private void OnEnable()
    {
        // Positions are saved before the reset, and Hand01 is switched on after it, because
        // ResetAllObjects turns both hands off.
        SaveAllPositions();
        ResetAllObjects();
        Hand01.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        // A new coroutine starts each frame but does nothing unless a flag is set. Each branch
        // clears its flag before its first yield, so the coroutine started on a later frame cannot
        // run the same sequence twice.
        StartCoroutine(CheckWhichJarReachedBowl());


        // Jars 0..5 map to Level13Deco slots 8..13, and an unlocked slot turns its jar into a drag
        // item without a button; e.g. Level13Deco[10] true unlocks Jars[2].
        for (int i = 0; i < 6; i++)
        {
            if (Decorations13.Level13Deco[i+8] == true)
            {
                Jars[i].GetComponent<DragsHandler13>().enabled = true;
                Jars[i].GetComponent<Button>().enabled = false;
            }
        }
        
    }

    /// <summary>
    /// Each jar branch sets that jar's spoon, pour-jar and liquid sprites and waits 0.1 s. It then
    /// shows the pour for 1.5 s and fills the final jar, waits 0.5 s, hides the pour and turns the
    /// jar's Item image back on. After another 0.5 s it shows the spoon and the Hand02 hint, about
    /// 2.6 s in all. The spoon and completion checks follow in the same call.
    /// </summary>
    IEnumerator CheckWhichJarReachedBowl()
    {
        if (Item13.PerfumeJar01Reached == true)
        {
           
            Hand01.SetActive(false);
            index = 0;
            FlavourID = 1;
            
            Item13.PerfumeJar01Reached = false;
            // Sprites are set before the pouring jar is shown, so its first visible frame already
            // uses this jar's images.
            gameObject.transform.Find("Spoon02").gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = SpoonLiquidImages[index];
            PouringJar.GetComponent<Image>().sprite = PouringJarImages[index];
            PouringLiquid.GetComponent<Image>().sprite = PouringLiqiudImages[index];
            yield return new WaitForSeconds(0.1f);
            PouringJar.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            FinalJar.gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = FinalJarFlavourImages[index];
            FinalJar.gameObject.transform.Find("Flavour").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            PouringJar.SetActive(false);
            // Each branch uses its own PanelDrag/JarNN/ItemNa path; if one of those children is
            // renamed, Find returns null and this line throws.
            gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar01").gameObject.transform.Find("Item1a").GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(0.5f);
            Spoon.SetActive(true);
            Hand02.SetActive(true);
        }

        
        
        // Branches for jars 2 to 8 repeat the first one and differ only in the flag, index,
        // FlavourID and child names, so a change to the sequence has to be made in all eight.
        if (Item13.PerfumeJar02Reached == true)
        {
            Hand01.SetActive(false);
            index = 1;
            FlavourID = 2;

            Item13.PerfumeJar02Reached = false;
            gameObject.transform.Find("Spoon02").gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = SpoonLiquidImages[index];
            PouringJar.GetComponent<Image>().sprite = PouringJarImages[index];
            PouringLiquid.GetComponent<Image>().sprite = PouringLiqiudImages[index];
            yield return new WaitForSeconds(0.1f);
            PouringJar.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            FinalJar.gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = FinalJarFlavourImages[index];
            FinalJar.gameObject.transform.Find("Flavour").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            PouringJar.SetActive(false);
            gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar02").gameObject.transform.Find("Item2a").GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(0.5f);
            Spoon.SetActive(true);
            Hand02.SetActive(true);
        }

        
        
        if (Item13.PerfumeJar03Reached == true)
        {
            Hand01.SetActive(false);
            index = 2;
            FlavourID = 3;

            Item13.PerfumeJar03Reached = false;
            gameObject.transform.Find("Spoon02").gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = SpoonLiquidImages[index];
            PouringJar.GetComponent<Image>().sprite = PouringJarImages[index];
            PouringLiquid.GetComponent<Image>().sprite = PouringLiqiudImages[index];
            yield return new WaitForSeconds(0.1f);
            PouringJar.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            FinalJar.gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = FinalJarFlavourImages[index];
            FinalJar.gameObject.transform.Find("Flavour").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            PouringJar.SetActive(false);
            gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar03").gameObject.transform.Find("Item3a").GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(0.5f);
            Spoon.SetActive(true);
            Hand02.SetActive(true);
        }
        if (Item13.PerfumeJar04Reached == true)
        {
            Hand01.SetActive(false);
            index = 3;
            FlavourID = 4;

            Item13.PerfumeJar04Reached = false;
            gameObject.transform.Find("Spoon02").gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = SpoonLiquidImages[index];
            PouringJar.GetComponent<Image>().sprite = PouringJarImages[index];
            PouringLiquid.GetComponent<Image>().sprite = PouringLiqiudImages[index];
            yield return new WaitForSeconds(0.1f);
            PouringJar.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            FinalJar.gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = FinalJarFlavourImages[index];
            FinalJar.gameObject.transform.Find("Flavour").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            PouringJar.SetActive(false);
            gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar04").gameObject.transform.Find("Item4a").GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(0.5f);
            Spoon.SetActive(true);
            Hand02.SetActive(true);
        }

        if (Item13.PerfumeJar05Reached == true)
        {
            Hand01.SetActive(false);
            index = 4;
            FlavourID = 5;

            Item13.PerfumeJar05Reached = false;
            gameObject.transform.Find("Spoon02").gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = SpoonLiquidImages[index];
            PouringJar.GetComponent<Image>().sprite = PouringJarImages[index];
            PouringLiquid.GetComponent<Image>().sprite = PouringLiqiudImages[index];
            yield return new WaitForSeconds(0.1f);
            PouringJar.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            FinalJar.gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = FinalJarFlavourImages[index];
            FinalJar.gameObject.transform.Find("Flavour").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            PouringJar.SetActive(false);
            gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar05").gameObject.transform.Find("Item5a").GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(0.5f);
            Spoon.SetActive(true);
            Hand02.SetActive(true);
        }
        if (Item13.PerfumeJar06Reached == true)
        {
            Hand01.SetActive(false);
            index = 5;
            FlavourID = 6;

            Item13.PerfumeJar06Reached = false;
            gameObject.transform.Find("Spoon02").gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = SpoonLiquidImages[index];
            PouringJar.GetComponent<Image>().sprite = PouringJarImages[index];
            PouringLiquid.GetComponent<Image>().sprite = PouringLiqiudImages[index];
            yield return new WaitForSeconds(0.1f);
            PouringJar.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            FinalJar.gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = FinalJarFlavourImages[index];
            FinalJar.gameObject.transform.Find("Flavour").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            PouringJar.SetActive(false);
            gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar06").gameObject.transform.Find("Item6a").GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(0.5f);
            Spoon.SetActive(true);
            Hand02.SetActive(true);
        }
        if (Item13.PerfumeJar07Reached == true)
        {
            Hand01.SetActive(false);
            index = 6;
            FlavourID = 7;

            Item13.PerfumeJar07Reached = false;
            gameObject.transform.Find("Spoon02").gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = SpoonLiquidImages[index];
            PouringJar.GetComponent<Image>().sprite = PouringJarImages[index];
            PouringLiquid.GetComponent<Image>().sprite = PouringLiqiudImages[index];
            yield return new WaitForSeconds(0.1f);
            PouringJar.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            FinalJar.gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = FinalJarFlavourImages[index];
            FinalJar.gameObject.transform.Find("Flavour").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            PouringJar.SetActive(false);
            gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar07").gameObject.transform.Find("Item7a").GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(0.5f);
            Spoon.SetActive(true);
            Hand02.SetActive(true);
        }

        if (Item13.PerfumeJar08Reached == true)
        {
            Hand01.SetActive(false);
            index = 7;
            FlavourID = 8;

            Item13.PerfumeJar08Reached = false;
            gameObject.transform.Find("Spoon02").gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = SpoonLiquidImages[index];
            PouringJar.GetComponent<Image>().sprite = PouringJarImages[index];
            PouringLiquid.GetComponent<Image>().sprite = PouringLiqiudImages[index];
            yield return new WaitForSeconds(0.1f);
            PouringJar.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            FinalJar.gameObject.transform.Find("Flavour").GetComponent<Image>().sprite = FinalJarFlavourImages[index];
            FinalJar.gameObject.transform.Find("Flavour").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            PouringJar.SetActive(false);
            gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar08").gameObject.transform.Find("Item8a").GetComponent<Image>().enabled = true;
            yield return new WaitForSeconds(0.5f);
            Spoon.SetActive(true);
            Hand02.SetActive(true);
        }

        // Raised when the spoon is dropped: the hint hides, and Spoon02 appears 0.1 s later.
        if (Item13.PerfumeSpoonReached == true)
        {
            Item13.PerfumeSpoonReached = false;
            Hand02.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            gameObject.transform.Find("Spoon02").gameObject.SetActive(true);
            isSpoon02Active = true;
        }
        // Raised when the Spoon02 animation ends. The bottle shows this jar's uncapped sprite,
        // switches to the capped one 1 s later, the dragged spoon's image returns, and the closing
        // sequence starts. index still holds the earlier jar, so after jar 3 both bottle sprites
        // come from slot 2.
        if (SpoonAnim.isSpoon02AnimCompleted == true)
        {
            SpoonAnim.isSpoon02AnimCompleted = false;
            FinalBottle.GetComponent<Image>().sprite = FinalBottleNoCapImages[index];
            yield return new WaitForSeconds(1f);
            FinalBottle.GetComponent<Image>().sprite = FinalBottleCapImages[index];
            gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Spoon").gameObject.transform.Find("Spoon").GetComponent<Image>().enabled = true;
            // The same spoon path is also looked up from the scene root under
            // Level13/Canvas/HairSprayPopup; GameObject.Find returns only active objects, so
            // Level13 must be active here.
            GameObject.Find("Level13").gameObject.transform.Find("Canvas").gameObject.transform.Find("HairSprayPopup").gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Spoon").gameObject.transform.Find("Spoon").GetComponent<Image>().enabled = true;

            StartCoroutine(ClosePerfumePopupAfterCompletion());
        }
        
    }

    /// <summary>
    /// Forwards to the level 13 decorations with the item number shifted by 5, so JarID 3 stores
    /// item 8. GameObject.Find needs an active object named Decorations.
    /// </summary>
    public void ShowVideoAds(int JarID)
    {
        GameObject.Find("Decorations").GetComponent<Decorations13>().ShowVideoAds(JarID+5);
    }

    /// <summary>
    /// Returns the popup to its opening state: no jar chosen, empty bottle, and spoon, pour jar,
    /// flavour, Spoon02 and both hands hidden. Jars 0..5 go back to button mode, and Update
    /// re-enables the unlocked ones on the next frame.
    /// </summary>
    public void ResetAllObjects()
    {
        index = 0;
        FlavourID = 0;
        isPopupClosed = false;
        Spoon.SetActive(false);
        PouringJar.SetActive(false);
        FinalBottle.GetComponent<Image>().sprite = EmptyBottle;
        FinalJar.gameObject.transform.Find("Flavour").gameObject.SetActive(false);
        gameObject.transform.Find("Spoon02").gameObject.SetActive(false);
        Hand01.SetActive(false);
        Hand02.SetActive(false);
        for (int i = 0;i < 6;i++)
        {
            Jars[i].GetComponent<DragsHandler13>().enabled = false;
            Jars[i].GetComponent<Button>().enabled = true;
        }

        
    }
    public void HideHairSprayPopup()
    {
        // Deactivating this object stops its running coroutines, so closing mid-pour leaves that
        // sequence unfinished until OnEnable resets the visuals.
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);

        isPopupClosed = true;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Plays the Particles[4] sound and effect for 1 s. It then marks the spray ready, turns
    /// HairSprayIcon from a button into a drag item, starts tutorial step 8 and closes the popup.
    /// </summary>
    IEnumerator ClosePerfumePopupAfterCompletion()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
        Particles.SetActive(true);
        yield return new WaitForSeconds(1);
        isHairSprayReady = true;
        HairSprayIcon.GetComponent<DragsHandler13>().enabled = true;
        HairSprayIcon.GetComponent<Button>().enabled = false;
        Particles.SetActive(false);
        TutorialManagerMain13.Instance.StartTutorial(8);
        HideHairSprayPopup();
    }
    public void ResetAllObjectsAtStart()
    {
        
    }
    /// <summary>
    /// Stores the world position of each jar's dragging child and of the spoon's as Vector3 text
    /// under SharedPreferences keys. Because this runs on every enable, the values read at each
    /// opening replace the earlier ones.
    /// </summary>
    public void SaveAllPositions()
    {
        PlayerPrefs.SetString(SharedPreferences.PerfumeJar01Position, gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar01").gameObject.transform.Find("Item1a").gameObject.transform.Find("Item1aDragging").transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.PerfumeJar02Position, gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar02").gameObject.transform.Find("Item2a").gameObject.transform.Find("Item2aDragging").transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.PerfumeJar03Position, gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar03").gameObject.transform.Find("Item3a").gameObject.transform.Find("Item3aDragging").transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.PerfumeJar04Position, gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar04").gameObject.transform.Find("Item4a").gameObject.transform.Find("Item4aDragging").transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.PerfumeJar05Position, gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar05").gameObject.transform.Find("Item5a").gameObject.transform.Find("Item5aDragging").transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.PerfumeJar06Position, gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar06").gameObject.transform.Find("Item6a").gameObject.transform.Find("Item6aDragging").transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.PerfumeJar07Position, gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar07").gameObject.transform.Find("Item7a").gameObject.transform.Find("Item7aDragging").transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.PerfumeJar08Position, gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Jar08").gameObject.transform.Find("Item8a").gameObject.transform.Find("Item8aDragging").transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.PerfumeSpoonPosition, gameObject.transform.Find("PanelDrag").gameObject.transform.Find("Spoon").gameObject.transform.Find("Spoon").gameObject.transform.Find("SpoonDragging").transform.position.ToString());

    }
}
