/*
 * Shows and hides pointer arrows by 1-based id through static methods, so other scripts can call
 * them without a reference. OnEnable publishes the inspector array to the static field, and that
 * must happen before any call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager06 : MonoBehaviour {

    public GameObject[] PointerArrows;
    public static GameObject[] PointerArrowsStatic;

	// Use this for initialization
	void Start ()
    {
	
	}

    void OnEnable()
    {
        PointerArrowsStatic = PointerArrows;
    }

    // Update is called once per frame
    void Update () {
	
	}

    public static void StartTutorial(int id)
    {
        // id 1 maps to element 0.
        PointerArrowsStatic[id - 1].SetActive(true);
    }

    public static void StopTutorial(int id)
    {
        PointerArrowsStatic[id - 1].SetActive(false);
    }

    public static IEnumerator StartTutorialAfterDelay(int id)
    {
        yield return new WaitForSeconds(1.0f);
        StartTutorial(id);
    }
}
