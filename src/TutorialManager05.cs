/*
 * Publishes the arrows and hand set in the inspector through static fields on enable, so the
 * static StartTutorial and StopTutorial can show or hide them from any class. Id 13 is the hand,
 * and any other id n is arrow n−1; for example, 10 is element 9.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager05 : MonoBehaviour
{
	public GameObject[] PointerArrows;
	public static GameObject[] PointerArrowsStatic;

	public GameObject Hand;
	public static GameObject HandStatic;

	void Start ()
	{

	}

	void OnEnable ()
	{
		PointerArrowsStatic = PointerArrows;
		HandStatic = Hand;
	}

	void Update ()
	{
		
	}

	public static void StartTutorial (int id)
	{
		if (id == 13) {
			HandStatic.SetActive (true);
		} else {
			PointerArrowsStatic [id - 1].SetActive (true);
		}
	}

	public static void StopTutorial (int id)
	{
		if (id == 13) {
			HandStatic.SetActive (false);
		} else {
			PointerArrowsStatic [id - 1].SetActive (false);
		}
	}

	public static IEnumerator StartTutorialAfterDelay (int id)
	{
		yield return new WaitForSeconds (1f);
		StartTutorial (id);
	}
}
