using UnityEngine;

/// <summary>
/// Shows or hides the dress-up hint hands by id (1 to 9, one per category), as Level14Controller
/// and Level17Controller open and close each bar.
/// </summary>
public class TutorialManagerMain14 : MonoBehaviour {

	public static TutorialManagerMain14 Instance;
	public GameObject[] PointerHands;

	void Awake () {
		Instance = this;
	}

	public void StartTutorial (int id) {
		PointerHands [id - 1].SetActive (true);
	}

	public void StopTutorial (int id) {
		PointerHands [id - 1].SetActive (false);
	}
}
