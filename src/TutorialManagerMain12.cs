using UnityEngine;

/// <summary>
/// Level 12's hint hands; Level12Controller shows and hides hand id (1 to 7) through Instance.
/// </summary>
public class TutorialManagerMain12 : MonoBehaviour {

	public static TutorialManagerMain12 Instance;
	public GameObject[] PointerHands;

	// Set in Awake: the level's OnEnable already stops every hint.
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
