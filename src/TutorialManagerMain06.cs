/*
 * Loops hint pointers for level 6. Each pass waits 0.1 s, hides pointers 1 to 5, then flashes the
 * pointer of the first item whose PlayerPrefs completion flag is not "true" for about 1.2 s. The
 * loop starts on enable and restarts itself after every pass, so hints follow progress as items
 * complete. Static StartTutorial and StopTutorial use the published array with 1-based ids.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialManagerMain06 : MonoBehaviour {
    public GameObject[] PointerHands;
    public static GameObject[] PointerHandsStatic;

    /// <summary>
    /// Setting delay to 10 skips both hiding and hinting, so each pass then only waits 0.1 s.
    /// </summary>
    public static int delay = 1;

    // Use this for initialization
    void Start ()
    {
        // Start runs after the first OnEnable, so delay returns to 1 on the first activation.
        delay = 1;
    }

    void OnEnable()
    {
        PointerHandsStatic = PointerHands;
        StartCoroutine(RunTutorial());
    }

    // Update is called once per frame
    void Update () {

    }

    public static void StartTutorial(int id)
    {
        PointerHandsStatic[id - 1].SetActive(true);
    }

    public static void StopTutorial(int id)
    {
        PointerHandsStatic[id - 1].SetActive(false);
    }

    IEnumerator RunTutorial()
    {
        yield return new WaitForSeconds(0.1f);

        if (delay != 10)
        {
            for (int i = 1; i <= 5; i++)
                StopTutorial(i);

            // Each pass shows at most one pointer. For example, with items 1 and 2 done and item 3
            // not: wait 1.5 s, show pointer 3 for 1.2 s, then hide it. With all five done, a pass
            // only hides the pointers.
            if (PlayerPrefs.GetString(SharedPreferences.isLevel06Item01Completed) != "true")
            {
                yield return new WaitForSeconds(1.3f);
                StartTutorial(1);
                yield return new WaitForSeconds(1.2f);
                StopTutorial(1);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel06Item02Completed) != "true")
            {
                yield return new WaitForSeconds(1.0f);
                StartTutorial(2);
                yield return new WaitForSeconds(1.2f);
                StopTutorial(2);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel06Item03Completed) != "true")
            {
                yield return new WaitForSeconds(1.5f);
                StartTutorial(3);
                yield return new WaitForSeconds(1.2f);
                StopTutorial(3);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel06Item04Completed) != "true")
            {
                yield return new WaitForSeconds(1.2f);
                StartTutorial(4);
                yield return new WaitForSeconds(1.2f);
                StopTutorial(4);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel06Item05Completed) != "true")
            {
                yield return new WaitForSeconds(1.5f);
                StartTutorial(5);
                yield return new WaitForSeconds(1.3f);
                StopTutorial(5);
            }
        }

        StopCoroutine(RunTutorial());
        // A fresh enumerator keeps the cycle going while the object stays active. Deactivation
        // stops it, and OnEnable starts it again.
        StartCoroutine(RunTutorial());
    }
}
