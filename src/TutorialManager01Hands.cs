using UnityEngine;
using System.Collections;

/// <summary>
/// Level 1's hint hands, as TutorialManager05: ids are 1-based, id N shows PointerHands[N-1]
/// (ids 1 to 11: the deodorant button, the breakfast steps and the layout hints after them).
/// </summary>
public class TutorialManager01Hands : MonoBehaviour {

	public GameObject[] PointerHands;
	public static GameObject[] PointerHandsStatic;

	void OnEnable () {
		PointerHandsStatic = PointerHands;
	}

	public static void StartTutorial (int id) {
		PointerHandsStatic[id - 1].SetActive(true);
	}

	public static void StopTutorial (int id) {
		PointerHandsStatic[id - 1].SetActive(false);
	}

	public static IEnumerator StartTutorialAfterDelay (int id) {
		yield return new WaitForSeconds(1f);
		StartTutorial(id);
	}
}
