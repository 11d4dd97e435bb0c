/*
 * Holds the popup pointer hands in a static array, filled on enable, so static calls can show or
 * hide a hand by hint ID minus 5.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager07Popups : MonoBehaviour {

	public GameObject[] PointerHands;
	public static GameObject[] PointerHandsStatic;

	void Start () {
	
	}
	
	void OnEnable () {
		PointerHandsStatic = PointerHands;
	}

	void Update () {
	
	}

	
	public static void StartTutorial (int id) {
		// IDs start at 5, so ID 7 shows element 2.
		PointerHandsStatic[id - 5].SetActive (true);
	}
	
	public static void StopTutorial (int id) {
		PointerHandsStatic[id - 5].SetActive (false);
	}

	public static IEnumerator StartTutorialAfterDelay (int id) {
		yield return new WaitForSeconds(0.8f);
		StartTutorial(id);
	}
	
}
