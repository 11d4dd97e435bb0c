/*
 * Acts as a static switch for popup pointer hands, using the inspector array published on enable.
 * Ids start at 12, so id 20, which the wires popup uses, is element 8 and needs nine entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager06Popup : MonoBehaviour {

    public GameObject[] PointerHands;
    public static GameObject[] PointerHandsStatic;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        PointerHandsStatic = PointerHands;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void StartTutorial(int id)
    {
        PointerHandsStatic[id - 12].SetActive(true);
    }

    public static void StopTutorial(int id)
    {
        PointerHandsStatic[id - 12].SetActive(false);
    }

    /// <summary>
    /// Waits 1 s before showing the hand. Callers run it with StartCoroutine.
    /// </summary>
    public static IEnumerator StartTutorialAfterDelay(int id)
    {
        yield return new WaitForSeconds(1.0f);
        StartTutorial(id);
    }
}
