using UnityEngine;

/// <summary>
/// Shows or hides level 15's hint hands by id (1 to 9, one per tool), as Level15Controller opens
/// and closes each step.
/// </summary>
public class TutorialManagerMain15 : MonoBehaviour
{
	public static TutorialManagerMain15 Instance;
	public GameObject[] PointerHands;

	void Awake ()
	{
		Instance = this;
	}

	public void StartTutorial (int id)
	{
		PointerHands [id - 1].SetActive (true);
	}

	public void StopTutorial (int id)
	{
		PointerHands [id - 1].SetActive (false);
	}
}
