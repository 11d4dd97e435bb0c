using UnityEngine;

/// <summary>
/// The main hint hands of levels 12 to 15 and 17, shown and hidden by id (1 up) through Instance;
/// each level's TutorialManagerMainNN names its own.
/// </summary>
public class TutorialManagerMain<T> : MonoBehaviour where T : TutorialManagerMain<T> {

	public static T Instance;
	public GameObject[] PointerHands;

	// Set in Awake: the levels' OnEnable already stops every hint.
	void Awake () {
		Instance = (T)this;
	}

	public void StartTutorial (int id) {
		PointerHands [id - 1].SetActive (true);
	}

	public void StopTutorial (int id) {
		PointerHands [id - 1].SetActive (false);
	}
}
