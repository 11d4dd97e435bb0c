/*
 * Loops a hint for the level's next unfinished item while the object is enabled. OnEnable
 * publishes the pointer hands through a static array and starts RunTutorial. Each run hides all
 * five hands, briefly shows the hand of the first item whose PlayerPrefs completion key is not
 * "true", then starts itself again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManagerMain08 : MonoBehaviour {

    public GameObject[] PointerHands;
    public static GameObject[] PointerHandsStatic;
    /// <summary>
    /// Static, and reset to 1 in Start. When it equals 10, a pass skips hiding and showing hands
    /// but still schedules the next run.
    /// </summary>
    public static int delay = 1;
	// Use this for initialization
	void Start () 
    {
        delay = 1;
    }
	
    void OnEnable()
    {
        PointerHandsStatic = PointerHands;
        StartCoroutine(RunTutorial());
    }

    // Update is called once per frame
    void Update()
    {
	
	}
    public static void StartTutorial(int id)
    {
        id = id-1;
        PointerHandsStatic[id].SetActive(true);
    }
    public static void StopTutorial(int id)
    {
       id = id-1;
        PointerHandsStatic[id].SetActive(false);
    }

  
    IEnumerator RunTutorial()
    {
        yield return new WaitForSeconds(0.1f);
        // Each pass takes 0.1 s plus the wait and show time of the chosen item. For example, with
        // item 1 unfinished, one cycle lasts 0.1 + 1.3 + 1.2 = 2.6 s.
        if (delay != 10)
        {
            for (int i = 1; i <= 5; i++)
            {
                StopTutorial(i);
            }
            // A missing key returns an empty string, which counts as unfinished. Items 2, 4 and 5
            // show no hand while their popup's canStartTutorial flag is set, and the items after
            // them are then not tried in that pass.
            if (PlayerPrefs.GetString(SharedPreferences.isLevel08Item01Completed) != "true")
            {
                yield return new WaitForSeconds(1.3f);
                StartTutorial(1);
                yield return new WaitForSeconds(1.2f);
                StopTutorial(1);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel08Item02Completed) != "true")
            {
                if (!JuicePopup.canStartTutorial)
                {
                    yield return new WaitForSeconds(1.2f);
                    StartTutorial(2);
                    yield return new WaitForSeconds(1.2f);
                    StopTutorial(2);
                }
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel08Item03Completed) != "true")
            {
                yield return new WaitForSeconds(1.5f);
                StartTutorial(3);
                yield return new WaitForSeconds(1.1f);
                StopTutorial(3);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel08Item04Completed) != "true")
            {
                if (!DeoDorandPopup07.canStartTutorial)
                {
                    yield return new WaitForSeconds(1.2f);
                    StartTutorial(4);
                    yield return new WaitForSeconds(0.9f);
                    StopTutorial(4);
                }
            }
            else if (PlayerPrefs.GetString(SharedPreferences.isLevel08Item05Completed) != "true")
            {
                if (!SandwichPopup.canStartTutorial)
                {
                    yield return new WaitForSeconds(1.5f);
                    StartTutorial(5);
                    yield return new WaitForSeconds(1.0f);
                    StopTutorial(5);
                }
            }
          
        }
        // Starting a new run keeps the cycle going. Disabling the object stops it, and OnEnable
        // starts a fresh one.
        StopCoroutine(RunTutorial());
        StartCoroutine(RunTutorial());
    }
   
}
