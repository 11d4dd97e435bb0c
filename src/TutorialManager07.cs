using UnityEngine;
using System.Collections;

/// <summary>
/// Pointer hints addressed by ids from 1: ids 1 to 4 pick PointerArrows[0..3], ids 5 and above pick
/// PointerHands[id - 5].
/// </summary>
public class TutorialManager07 : MonoBehaviour {

	public GameObject[] PointerArrows, PointerHands;
	public static GameObject[] PointerArrowsStatic, PointerHandsStatic;

	void Start () {

	}

	/// <summary>
	/// The statics point at this instance's arrays, so static calls fail until the object has been
	/// enabled once.
	/// </summary>
	void OnEnable () {
		PointerArrowsStatic = PointerArrows;
		PointerHandsStatic = PointerHands;
	}

	void Update () {

	}

	public static void StartTutorial (int id) {
		int ID = id - 1;
		if (id <= 4) {
			PointerArrowsStatic [ID].SetActive (true);
		} else {
			ID = id - 5;
			PointerHandsStatic[ID].SetActive (true);
		}
	}

	public static void StopTutorial (int id) {
		int ID = id - 1;
		if (id <= 4) {
			PointerArrowsStatic [ID].SetActive (false);
		} else {
			ID = id - 5;
			PointerHandsStatic[ID].SetActive (false);
		}
	}
	public static IEnumerator StartTutorialAfterDelay (int id) {
		yield return new WaitForSeconds(0.5f);
		StartTutorial(id);
	}

}
