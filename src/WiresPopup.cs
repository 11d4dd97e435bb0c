/*
 * Runs a wire-matching popup with three colours of two wires each. Update polls six static flags
 * on Item06 every frame. Each set flag is cleared, shows its finished wire under FullWires, hides
 * and locks the dragged piece, and adds one to that colour's count. A self-restarting coroutine
 * turns each fuse on when its count reaches 2; once all three reach 2, it saves level 6 item 4 as
 * completed and runs the close sequence. Enabling resets every count, flag, sprite and piece.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class WiresPopup : MonoBehaviour
{
    /// <summary>
    /// Both fuse arrays are indexed 0 blue, 1 green, 2 red, and each needs three sprites.
    /// </summary>
    public Sprite[] FuseSwitchOnImages;
    public Sprite[] FuseSwitchOffImages;

    public GameObject Fuses;

    public GameObject WirePanel;

    public GameObject FullWires;

    public GameObject Particles;

    /// <summary>
    /// Per-colour counts of placed wires, from 0 to 2 after a reset. They are public static, so
    /// other classes can read them.
    /// </summary>
    public static int NoOfBlueWiresReached;
    public static int NoOfGreenWiresReached;
    public static int NoOfRedWiresReached;

    /// <summary>
    /// isPopupClosed is raised by either way of closing, while isWiresCompleted is raised only by
    /// finishing all six wires.
    /// </summary>
    public static bool isPopupClosed;
    public static bool isWiresCompleted;

    // Use this for initialization
    void Start()
    {
       
    }

    void OnEnable()
    {
        // Resets before anything reads the static counts, which otherwise keep their value of 2
        // from an earlier completion.
        ResetAllObjects();
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
        // Pointer hand 20 appears 1 s after opening.
        StartCoroutine(TutorialManager06Popup.StartTutorialAfterDelay(20));
        StartCoroutine(ChangeTheFusesAfterCompletion());
    }

    // Update is called once per frame
    void Update()
    {
        // Each flag is cleared when handled, so one placement counts once even though polling runs
        // every frame.
        CheckWiresReached();
    }

    public void CloseWiresPopup()
    {
        Debug.Log("Level06: Wires Popup Closed.");
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        TutorialManager06Popup.StopTutorial(20);
        isPopupClosed = true;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Example: the BlueRight and BlueLeft flags give NoOfBlueWiresReached 2, which turns the blue
    /// fuse on in the next coroutine pass. Activating FullWires reveals only the children already
    /// switched on.
    /// </summary>
    public void CheckWiresReached()
    {
        if(Item06.isWireRightBlueReached == true)
        {
            Item06.isWireRightBlueReached = false;
            FullWires.SetActive(true);
            FullWires.gameObject.transform.Find("BlueRight").gameObject.SetActive(true);
            // Disabling the drag handler and the Image hides the piece and stops it being dragged
            // again. The WireNN/ItemNN names must match the hierarchy.
            WirePanel.gameObject.transform.Find("Wire01").gameObject.transform.Find("Item01").gameObject.GetComponent<DragsHandler06>().enabled = false;
            WirePanel.gameObject.transform.Find("Wire01").gameObject.transform.Find("Item01").gameObject.GetComponent<Image>().enabled = false;

            NoOfBlueWiresReached = NoOfBlueWiresReached + 1;
        }
        if (Item06.isWireLeftBlueReached == true)
        {
            Item06.isWireLeftBlueReached = false;
            FullWires.SetActive(true);
            FullWires.gameObject.transform.Find("BlueLeft").gameObject.SetActive(true);
            WirePanel.gameObject.transform.Find("Wire02").gameObject.transform.Find("Item02").gameObject.GetComponent<DragsHandler06>().enabled = false;
            WirePanel.gameObject.transform.Find("Wire02").gameObject.transform.Find("Item02").gameObject.GetComponent<Image>().enabled = false;

            NoOfBlueWiresReached = NoOfBlueWiresReached + 1;
        }
        if (Item06.isWireRightGreenReached == true)
        {
            Item06.isWireRightGreenReached = false;
            FullWires.SetActive(true);
            FullWires.gameObject.transform.Find("GreenRight").gameObject.SetActive(true);
            WirePanel.gameObject.transform.Find("Wire03").gameObject.transform.Find("Item03").gameObject.GetComponent<DragsHandler06>().enabled = false;
            WirePanel.gameObject.transform.Find("Wire03").gameObject.transform.Find("Item03").gameObject.GetComponent<Image>().enabled = false;

            NoOfGreenWiresReached = NoOfGreenWiresReached + 1;
        }
        if (Item06.isWireLeftGreenReached == true)
        {
            Item06.isWireLeftGreenReached = false;
            FullWires.SetActive(true);
            FullWires.gameObject.transform.Find("GreenLeft").gameObject.SetActive(true);
            WirePanel.gameObject.transform.Find("Wire04").gameObject.transform.Find("Item04").gameObject.GetComponent<DragsHandler06>().enabled = false;
            WirePanel.gameObject.transform.Find("Wire04").gameObject.transform.Find("Item04").gameObject.GetComponent<Image>().enabled = false;

            NoOfGreenWiresReached = NoOfGreenWiresReached + 1;
        }
        if (Item06.isWireRightRedReached == true)
        {
            Item06.isWireRightRedReached = false;
            FullWires.SetActive(true);
            FullWires.gameObject.transform.Find("RedRight").gameObject.SetActive(true);
            WirePanel.gameObject.transform.Find("Wire05").gameObject.transform.Find("Item05").gameObject.GetComponent<DragsHandler06>().enabled = false;
            WirePanel.gameObject.transform.Find("Wire05").gameObject.transform.Find("Item05").gameObject.GetComponent<Image>().enabled = false;

            NoOfRedWiresReached = NoOfRedWiresReached + 1;
        }
        if (Item06.isWireLeftRedReached == true)
        {
            Item06.isWireLeftRedReached = false;
            FullWires.SetActive(true);
            FullWires.gameObject.transform.Find("RedLeft").gameObject.SetActive(true);
            WirePanel.gameObject.transform.Find("Wire06").gameObject.transform.Find("Item06").gameObject.GetComponent<DragsHandler06>().enabled = false;
            WirePanel.gameObject.transform.Find("Wire06").gameObject.transform.Find("Item06").gameObject.GetComponent<Image>().enabled = false;

            NoOfRedWiresReached = NoOfRedWiresReached + 1;
        }
    }

    /// <summary>
    /// Each pass takes 0.5 s plus 1 s for every colour already at 2, so up to 3.5 s. The on-sprites
    /// are reapplied on every pass.
    /// </summary>
    IEnumerator ChangeTheFusesAfterCompletion()
    {
        yield return new WaitForSeconds(0.5f);

        if (NoOfBlueWiresReached == 2)
        {
            yield return new WaitForSeconds(1.0f);
            Fuses.gameObject.transform.Find("Blue").GetComponent<Image>().sprite = FuseSwitchOnImages[0];
        }

        if (NoOfGreenWiresReached == 2)
        {
            yield return new WaitForSeconds(1.0f);
            Fuses.gameObject.transform.Find("Green").GetComponent<Image>().sprite = FuseSwitchOnImages[1];
        }

        if (NoOfRedWiresReached == 2)
        {
            yield return new WaitForSeconds(1.0f);
            Fuses.gameObject.transform.Find("Red").GetComponent<Image>().sprite = FuseSwitchOnImages[2];
        }

        // Checked after the fuse waits, so the last fuse shows as on before the close sequence
        // starts.
        if(NoOfBlueWiresReached == 2 && NoOfGreenWiresReached == 2 && NoOfRedWiresReached == 2)
        {
            PlayerPrefs.SetString(SharedPreferences.isLevel06Item04Completed, "true");

            StartCoroutine(CloseWiresPopupAfterCompletion());
        }

        StopCoroutine(ChangeTheFusesAfterCompletion());
        // Restarts with a fresh enumerator. Deactivating the popup stops the loop, and OnEnable
        // starts a new one.
        StartCoroutine(ChangeTheFusesAfterCompletion());
    }

    /// <summary>
    /// Shows particles for 2 s, then hides the popup, which stops the loop before its next 3.5 s
    /// pass can start this sequence again.
    /// </summary>
    IEnumerator CloseWiresPopupAfterCompletion()
    {
        Particles.SetActive(true);
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
        yield return new WaitForSeconds(2.0f);
        TutorialManager06Popup.StopTutorial(20);
        Particles.SetActive(false);
        isPopupClosed = true;
        isWiresCompleted = true;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns everything to the unplaced state: counts to zero, flags to false, fuses to their off
    /// sprites, finished wires hidden, and all six pieces visible and draggable.
    /// </summary>
    public void ResetAllObjects()
    {
        NoOfRedWiresReached = 0;
        NoOfGreenWiresReached = 0;
        NoOfBlueWiresReached = 0;

        isPopupClosed = false;
        isWiresCompleted = false;

        FullWires.SetActive(false);

        Fuses.gameObject.transform.Find("Blue").GetComponent<Image>().sprite = FuseSwitchOffImages[0];
        Fuses.gameObject.transform.Find("Green").GetComponent<Image>().sprite = FuseSwitchOffImages[1];
        Fuses.gameObject.transform.Find("Red").GetComponent<Image>().sprite = FuseSwitchOffImages[2];

        // Each group hides one finished wire and restores its dragged piece, in the same order as
        // CheckWiresReached.
        FullWires.gameObject.transform.Find("BlueRight").gameObject.SetActive(false);
        WirePanel.gameObject.transform.Find("Wire01").gameObject.transform.Find("Item01").gameObject.GetComponent<DragsHandler06>().enabled = true;
        WirePanel.gameObject.transform.Find("Wire01").gameObject.transform.Find("Item01").gameObject.GetComponent<Image>().enabled = true;

        FullWires.gameObject.transform.Find("BlueLeft").gameObject.SetActive(false);
        WirePanel.gameObject.transform.Find("Wire02").gameObject.transform.Find("Item02").gameObject.GetComponent<DragsHandler06>().enabled = true;
        WirePanel.gameObject.transform.Find("Wire02").gameObject.transform.Find("Item02").gameObject.GetComponent<Image>().enabled = true;

        FullWires.gameObject.transform.Find("GreenRight").gameObject.SetActive(false);
        WirePanel.gameObject.transform.Find("Wire03").gameObject.transform.Find("Item03").gameObject.GetComponent<DragsHandler06>().enabled = true;
        WirePanel.gameObject.transform.Find("Wire03").gameObject.transform.Find("Item03").gameObject.GetComponent<Image>().enabled = true;

        FullWires.gameObject.transform.Find("GreenLeft").gameObject.SetActive(false);
        WirePanel.gameObject.transform.Find("Wire04").gameObject.transform.Find("Item04").gameObject.GetComponent<DragsHandler06>().enabled = true;
        WirePanel.gameObject.transform.Find("Wire04").gameObject.transform.Find("Item04").gameObject.GetComponent<Image>().enabled = true;

        FullWires.gameObject.transform.Find("RedRight").gameObject.SetActive(false);
        WirePanel.gameObject.transform.Find("Wire05").gameObject.transform.Find("Item05").gameObject.GetComponent<DragsHandler06>().enabled = true;
        WirePanel.gameObject.transform.Find("Wire05").gameObject.transform.Find("Item05").gameObject.GetComponent<Image>().enabled = true;

        FullWires.gameObject.transform.Find("RedLeft").gameObject.SetActive(false);
        WirePanel.gameObject.transform.Find("Wire06").gameObject.transform.Find("Item06").gameObject.GetComponent<DragsHandler06>().enabled = true;
        WirePanel.gameObject.transform.Find("Wire06").gameObject.transform.Find("Item06").gameObject.GetComponent<Image>().enabled = true;

    }

}
