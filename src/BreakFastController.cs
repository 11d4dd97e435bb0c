using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;



/// <summary>
/// Runs the breakfast popup, where the player moves a corn box, then milk, then a spoon into a
/// bowl. OnEnable saves the start positions, resets the scene and starts ChangeImagesWhileMoving,
/// which polls the Corn1/2/3, Milk and Spoon "ReachedBowl" flags in PlayerPrefs about every 0.1
/// seconds. Each flag it finds swaps the bowl sprite, shows the next item and moves the tutorial
/// hand on. It then clears the flag so that step runs once. The milk step plays a five-frame pour,
/// the spoon step sets isBreakFastReady and the popup closes itself a second later. Update unlocks
/// corn boxes 2 and 3 from Decorations01.Level1Deco.
/// </summary>
public class BreakFastController : MonoBehaviour {



    public GameObject Corn1Box, Corn1Pouring;

    public GameObject Corn2Box, Corn2Pouring;

    public GameObject Corn3Box, Corn3Pouring;

    public GameObject MilkBox, MilkPouring;  

    public GameObject Spoon;

    public GameObject Bowl;

    public GameObject PouringMilkObj;

    /// <summary>
    /// The corn sprite arrays are indexed by active corn number minus one, so they need slots 0 to
    /// 2. PouringMilkImages needs at least five frames.
    /// </summary>
    public Sprite[] CornsWithoutMilk, CornsWithMilk, CornsWithSpoon,  PouringMilkImages;

    /// <summary>
    /// index is set when the milk arrives and is read again for the spoon sprite, so the spoon
    /// picture matches the corn chosen earlier. pouringMilkIndex counts pour frames.
    /// </summary>
    private int index, pouringMilkIndex;

    /// <summary>
    /// True only when the popup was closed before breakfast was ready; ResetAllObjectsatStart
    /// clears it on every enable.
    /// </summary>
    public static bool isBreakFastPopupClosed;

    void Start () {		

	}

    /// <summary>
    /// Positions are saved before the reset, so they record where the items sit when the popup
    /// opens.
    /// </summary>
    void OnEnable() {
        // Marks the popup as open for other scripts; onCloseBreakFastPopup writes "false" back.
        PlayerPrefs.SetString(SharedPreferences.isBreakFastPopupActive, "true");

        saveAllPositions();
        ResetAllObjectsatStart();

        StartCoroutine(TutorialManager01Hands.StartTutorialAfterDelay(2));

        StartCoroutine(ChangeImagesWhileMoving());
    }

    // Update is called once per frame
    void Update () {

        // Level1Deco slots 9 and 10 unlock corn boxes 2 and 3. Because this is checked every
        // frame, an unlock granted while the popup is open makes the box draggable at once and
        // turns off its button.
        if (Decorations01.Level1Deco[9] == true)
        {
            Corn2Box.GetComponent<DragsHandlerBreakFast>().enabled = true;
            Corn2Box.GetComponent<Button>().enabled = false;
        }

        if (Decorations01.Level1Deco[10] == true)
        {
            Corn3Box.GetComponent<DragsHandlerBreakFast>().enabled = true;
            Corn3Box.GetComponent<Button>().enabled = false;
        }

    }



    /// <summary>
    /// Stops tutorial hands 2 to 4 and particle effect 5, then hides the popup, which also ends its
    /// coroutines.
    /// </summary>
    public void onCloseBreakFastPopup() {

        PlayerPrefs.SetString(SharedPreferences.isBreakFastPopupActive, "false");

        TutorialManager01Hands.StopTutorial(2);
        TutorialManager01Hands.StopTutorial(3);
        TutorialManager01Hands.StopTutorial(4);
        Level1Controller.StopParticles(5);

        // The static flag records only an early close; a finished breakfast leaves it false.
        if (PlayerPrefs.GetString(SharedPreferences.isBreakFastReady) != "true")
            isBreakFastPopupClosed = true;      

        gameObject.SetActive(false);

    }


    /// <summary>
    /// Corn boxes 2 and 3 start locked on every open. Update unlocks them again if their Level1Deco
    /// slot is already true.
    /// </summary>
    public void ResetAllObjectsatStart() {

        isBreakFastPopupClosed = false; 

        PouringMilkObj.SetActive(false);

        Corn2Box.GetComponent<DragsHandlerBreakFast>().enabled = false;
        Corn3Box.GetComponent<DragsHandlerBreakFast>().enabled = false;
        Corn2Box.GetComponent<Button>().enabled = true;
        Corn3Box.GetComponent<Button>().enabled = true;

        // Once breakfast is ready, the finished bowl is left as it is on later opens instead of
        // being reset.
        if (PlayerPrefs.GetString(SharedPreferences.isBreakFastReady) != "true")
        {
            Corn1Box.SetActive(true);
            Corn2Box.SetActive(true);
            Corn3Box.SetActive(true);

            Bowl.gameObject.transform.Find("CornsNoMilk").gameObject.SetActive(false);
            Bowl.gameObject.transform.Find("CornswithMilk").gameObject.SetActive(false);
            Bowl.gameObject.transform.Find("CornswithSpoon").gameObject.SetActive(false);

            MilkBox.SetActive(false);
            Spoon.SetActive(false);          

            Level1Controller.StopParticles(5);

            PlayerPrefs.SetString(SharedPreferences.Corn1ReachedBowl, "false");
            PlayerPrefs.SetString(SharedPreferences.Corn2ReachedBowl, "false");
            PlayerPrefs.SetString(SharedPreferences.Corn3ReachedBowl, "false");
            PlayerPrefs.SetString(SharedPreferences.MilkReachedBowl, "false");
            PlayerPrefs.SetString(SharedPreferences.SpoonReachedBowl, "false");
            // Corn 1 is the default, so without a corn flag a later milk step uses sprite slot 0.
            PlayerPrefs.SetInt(SharedPreferences.ActiveCornNumber, 1);
        }

    }


    /// <summary>
    /// Each position is stored as the Vector3 text form. The method runs again after every
    /// completed step, so the stored values follow the current layout.
    /// </summary>
    public void saveAllPositions() {
        PlayerPrefs.SetString(SharedPreferences.Corn1Position, Corn1Box.transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.Corn2Position, Corn2Box.transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.Corn3Position, Corn3Box.transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.MilkPosition, MilkBox.transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.SpoonPosition, Spoon.transform.position.ToString());       
    }

    /// <summary>
    /// Turns off the milk and spoon Animators three seconds after it is started; startAllAnimations
    /// turns them back on.
    /// </summary>
    IEnumerator stopAllAnimations()
    {
        yield return new WaitForSeconds(3f);
        MilkBox.transform.GetComponent<Animator>().enabled = false;
        Spoon.transform.GetComponent<Animator>().enabled = false;    
    }

    public void startAllAnimations() {
        MilkBox.transform.GetComponent<Animator>().enabled = true;
        Spoon.transform.GetComponent<Animator>().enabled = true;     
    }


    /// <summary>
    /// Handles one polling pass. Each block reads a PlayerPrefs flag, plays its step and then
    /// clears the flag, so a single drop is handled only once.
    /// </summary>
    IEnumerator ChangeImagesWhileMoving()
    {
        yield return new WaitForSeconds(0.1f);

        // For corn 1 the bowl shows CornsWithoutMilk[0]. The milk box appears after 1 second and
        // tutorial hand 3 after another 0.5 seconds.
        if (PlayerPrefs.GetString(SharedPreferences.Corn1ReachedBowl) == "true")
        {
            PlayerPrefs.SetInt(SharedPreferences.ActiveCornNumber, 1);
            Bowl.gameObject.transform.Find("CornsNoMilk").gameObject.SetActive(true);
            Bowl.gameObject.transform.Find("CornsNoMilk").GetComponent<Image>().sprite = CornsWithoutMilk[0];
            yield return new WaitForSeconds(1f);
            MilkBox.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            TutorialManager01Hands.StartTutorial(3);

            saveAllPositions();
            PlayerPrefs.SetString(SharedPreferences.Corn1ReachedBowl, "false");
        }
        if (PlayerPrefs.GetString(SharedPreferences.Corn2ReachedBowl) == "true")
        {
            PlayerPrefs.SetInt(SharedPreferences.ActiveCornNumber, 2);
            Bowl.gameObject.transform.Find("CornsNoMilk").gameObject.SetActive(true);
            Bowl.gameObject.transform.Find("CornsNoMilk").GetComponent<Image>().sprite = CornsWithoutMilk[1];
            yield return new WaitForSeconds(1f);
            MilkBox.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            TutorialManager01Hands.StartTutorial(3);

            saveAllPositions();
            PlayerPrefs.SetString(SharedPreferences.Corn2ReachedBowl, "false");
        }
        if (PlayerPrefs.GetString(SharedPreferences.Corn3ReachedBowl) == "true")
        {
            PlayerPrefs.SetInt(SharedPreferences.ActiveCornNumber, 3);
            Bowl.gameObject.transform.Find("CornsNoMilk").gameObject.SetActive(true);
            Bowl.gameObject.transform.Find("CornsNoMilk").GetComponent<Image>().sprite = CornsWithoutMilk[2];
            yield return new WaitForSeconds(1f);
            MilkBox.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            TutorialManager01Hands.StartTutorial(3);

            saveAllPositions();
            PlayerPrefs.SetString(SharedPreferences.Corn3ReachedBowl, "false");
        }        

        if (PlayerPrefs.GetString(SharedPreferences.MilkReachedBowl) == "true")
        {
            // The slot comes from the stored corn number. For example, corn 3 gives
            // ActiveCornNumber 3, so index is 2 and the milk and spoon sprites use slot 2.
            index = PlayerPrefs.GetInt(SharedPreferences.ActiveCornNumber) - 1;
            MilkBox.SetActive(false);
            PouringMilkObj.SetActive(true);
            // The pour runs as its own coroutine, so polling carries on while the frames play.
            StartCoroutine(StartMilkPouringAnim());
            PlayerPrefs.SetString(SharedPreferences.MilkReachedBowl, "false");
        }



        // The spoon step finishes breakfast. It shows CornsWithSpoon[index], sets isBreakFastReady
        // to "true" and plays the ready sound.
        if (PlayerPrefs.GetString(SharedPreferences.SpoonReachedBowl) == "true")
        {
            TutorialManager01Hands.StopTutorial(4);

            Bowl.gameObject.transform.Find("CornswithMilk").gameObject.SetActive(false);
            Bowl.gameObject.transform.Find("CornswithSpoon").gameObject.SetActive(true);
            Bowl.gameObject.transform.Find("CornswithSpoon").GetComponent<Image>().sprite = CornsWithSpoon[index];

            Spoon.SetActive(false);
            PlayerPrefs.SetString(SharedPreferences.SpoonReachedBowl, "false");
            PlayerPrefs.SetString(SharedPreferences.isBreakFastReady, "true");

            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.ReadyBreakfast);

            StartCoroutine(ClosePopupAfterBreakFastisReady());
        }

        // Starting a new copy of this coroutine keeps the polling going for as long as the object
        // is active.
        StopCoroutine(ChangeImagesWhileMoving());
        StartCoroutine(ChangeImagesWhileMoving());
    }

      /// <summary>
      /// Shows PouringMilkImages[0] to [4], one frame every 0.22 seconds, which is about 1.1
      /// seconds in all. The pouring sound plays before frames 0 and 3, where pouringMilkIndex % 3
      /// is 0.
      /// </summary>
      IEnumerator StartMilkPouringAnim() {

        pouringMilkIndex = 0;

        while (pouringMilkIndex < 5)
        {

            if(pouringMilkIndex % 3 == 0)
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.PouringMilk);

            yield return new WaitForSeconds(0.22f);

            PouringMilkObj.GetComponent<Image>().sprite = PouringMilkImages[pouringMilkIndex];

            pouringMilkIndex++;
        }

        if (pouringMilkIndex >= 5) {

            // After the pour, the milk-covered corn sprite replaces the dry one and the spoon
            // appears. One second later tutorial hand 4 starts.
            PouringMilkObj.SetActive(false);

            Bowl.gameObject.transform.Find("CornsNoMilk").gameObject.SetActive(false);
            Bowl.gameObject.transform.Find("CornswithMilk").gameObject.SetActive(true);           
            Bowl.gameObject.transform.Find("CornswithMilk").GetComponent<Image>().sprite = CornsWithMilk[index];          

            TutorialManager01Hands.StopTutorial(3);
            Spoon.SetActive(true);

            yield return new WaitForSeconds(1f);

            TutorialManager01Hands.StopTutorial(3);
            TutorialManager01Hands.StartTutorial(4);

            saveAllPositions();
        }
    }

  

    /// <summary>
    /// Maps a corn box to its Level1Deco slot by adding 7. Corn 2 becomes item 9 and corn 3 becomes
    /// item 10, which are the slots Update checks.
    /// </summary>
    public void ShowVideoAds(int CornId) {
        GameObject.Find("Decorations").GetComponent<Decorations01>().ShowVideoAds(CornId + 7);
    }

    /// <summary>
    /// Waits one second after the spoon step, then starts tutorial 8 on iPhone or tutorial 10 on
    /// other devices, and closes the popup.
    /// </summary>
    IEnumerator ClosePopupAfterBreakFastisReady()
    {
        yield return new WaitForSeconds(1f);

        if (MainMenuController.CheckDeviceType() == "iphone")
            TutorialManager01Hands.StartTutorial(8);
        else
            TutorialManager01Hands.StartTutorial(10);

        onCloseBreakFastPopup();
    }

}
