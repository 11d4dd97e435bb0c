using UnityEngine;

/// <summary>
/// Shows or hides level 13's hint hands by id (1 to 9), as Level13Controller and SprayPopup open
/// and close each step.
/// </summary>
public class TutorialManagerMain13 : MonoBehaviour
{
	public static TutorialManagerMain13 Instance;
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
