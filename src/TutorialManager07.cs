/*
 * Publishes the inspector arrow and hand arrays through static fields, so the static StartTutorial
 * and StopTutorial can show or hide a pointer by hint ID.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager07 : MonoBehaviour {

	public GameObject[] PointerArrows, PointerHands;
	public static GameObject[] PointerArrowsStatic, PointerHandsStatic;

	void Start () {

	}

	void OnEnable () {
		PointerArrowsStatic = PointerArrows;
		PointerHandsStatic = PointerHands;
	}

	void Update () {

	}

	public static void StartTutorial (int id) {
		// IDs 1 to 4 pick arrows 0 to 3, and IDs from 5 pick hands, so ID 6 shows
		// PointerHandsStatic[1].
		if (id <= 4) {
			PointerArrowsStatic [id - 1].SetActive (true);
		} else {
			PointerHandsStatic[id - 5].SetActive (true);
		}
	}

	public static void StopTutorial (int id) {
		if (id <= 4) {
			PointerArrowsStatic [id - 1].SetActive (false);
		} else {
			PointerHandsStatic[id - 5].SetActive (false);
		}
	}
	/// <summary>
	/// Callers start this on their own MonoBehaviour, so deactivating the caller within the 0.5 s
	/// cancels the hint.
	/// </summary>
	public static IEnumerator StartTutorialAfterDelay (int id) {
		yield return new WaitForSeconds(0.5f);
		StartTutorial(id);
	}

}
