using UnityEngine;

/// <summary>
/// Level 3: FruitID and IcingID (1 to 5) are the topping sets chosen before the fruit and icing
/// popups open; StopMainTutorials hides the level's main hints when a popup opens.
/// </summary>
public class Level3Controller : MonoBehaviour {

	public static int FruitID = 1;
	public static int IcingID = 1;

	public GameObject[] PointerHands;
	public static GameObject[] PointerHandsStatic;

	void OnEnable () {
		PointerHandsStatic = PointerHands;
	}

	public static void StopMainTutorials () {
		for (int i = 0; i < PointerHandsStatic.Length; i++) {
			PointerHandsStatic [i].SetActive (false);
		}
	}
}
