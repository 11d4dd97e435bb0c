/*
 * Drives a level-16 tutorial that shows one pointer arrow at a time, for the first of eight steps
 * whose PlayerPrefs completion flag is not "true". A coroutine started in OnEnable repeatedly
 * hides every other arrow, waits a step-specific delay, then shows the current arrow unless a
 * DragsHandler16 drag flag or a stored reached/applied flag shows the player already acting.
 * Arrows are reached through a static copy of the inspector array, so the static
 * Start/StopTutorial helpers can be called from other classes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager16 : MonoBehaviour
{
    /// <summary>
    /// Ordered by step: element 0 is step 1 through element 7 for step 8, so at least eight entries
    /// are needed.
    /// </summary>
    public GameObject[] PointerArrows;

    public static GameObject[] PointerArrowsStatic;
    /// <summary>
    /// While this equals 10 the loop skips all arrow logic; Start resets it to 1.
    /// </summary>
    public static int delay = 1;

    void Start()
    {
        delay = 1;
        // Hides all eight arrows at scene start.
        for (int i = 1; i <= 8; i++)
        {
            TutorialManager16.StopTutorial(i);
        }
    }

    void OnEnable()
    {
        // Must be set before the coroutine or Start calls the static helpers; OnEnable runs before
        // Start on first activation.
        PointerArrowsStatic = PointerArrows;
        StartCoroutine(RunTutorial());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static void StartTutorial(int id)
    {
        // id is 1-based: StartTutorial(3) shows PointerArrows[2].
        PointerArrowsStatic[id - 1].SetActive(true);
    }

    public static void StopTutorial(int id)
    {
        PointerArrowsStatic[id - 1].SetActive(false);
    }

    IEnumerator RunTutorial()
    {
        // Short pause each pass, so when no step is pending or delay is 10 the check repeats about
        // ten times a second.
        yield return new WaitForSeconds(0.1f);
        if (TutorialManager16.delay != 10)
        {
            if (PlayerPrefs.GetString(SharedPreferences.isLevel16Item01Completed) != "true")
            {
                StopAllOthers(1);
                yield return new WaitForSeconds(4.5f);
                // Checked after the wait, so the arrow stays hidden if the player started dragging
                // the soap during it.
                if (!DragsHandler16.isSoapDragging)
                    StartTutorial(1);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel16Item02Completed) != "true")
            {
                StopAllOthers(2);
                yield return new WaitForSeconds(1f);
                if (!DragsHandler16.isShowerDragging)
                    StartTutorial(2);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel16Item03Completed) != "true")
            {
                StopAllOthers(3);
                yield return new WaitForSeconds(1.5f);
                if (!DragsHandler16.isWaxDragging)
                    StartTutorial(3);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel16Item04Completed) != "true")
            {
                StopAllOthers(4);
                yield return new WaitForSeconds(1f);
                // Step 4 also stays hidden once the wax strip is stored as applied.
                if (!DragsHandler16.isWaxStripDragging && PlayerPrefs.GetString("WaxStripApplied") != "true")
                    StartTutorial(4);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel16Item05Completed) != "true")
            {
                StopAllOthers(5);
                yield return new WaitForSeconds(1.5f);
                if (!DragsHandler16.isRazorDragging)
                    StartTutorial(5);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel16Item06Completed) != "true")
            {
                StopAllOthers(6);
                yield return new WaitForSeconds(1.5f);
                if (!DragsHandler16.isLotionDragging && !Item16.isLotionReached)
                    StartTutorial(6);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel16Item07Completed) != "true")
            {
                StopAllOthers(7);
                yield return new WaitForSeconds(1.5f);
                if (!DragsHandler16.isCreamDragging && PlayerPrefs.GetString("CreamReached") != "true")
                    StartTutorial(7);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel16Item08Completed) != "true")
            {
                StopAllOthers(8);
                yield return new WaitForSeconds(1.5f);
                if (!DragsHandler16.isDropperDragging && PlayerPrefs.GetString("DropperReached") != "true")
                    StartTutorial(8);
            }
        }
        // Launching a new instance makes the check repeat indefinitely.
        StopCoroutine(RunTutorial());
        StartCoroutine(RunTutorial());
    }

    /// <summary>
    /// Hides every arrow except currentindex, whose visibility is left unchanged.
    /// </summary>
    private void StopAllOthers(int currentindex)
    {
        for (int i = 1; i <= 8; i++)
        {
            if (i != currentindex)
            {
                TutorialManager16.StopTutorial(i);
            }
        }
    }
}
