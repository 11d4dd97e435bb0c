/*
 * Publishes the pointer hands through a static array on enable and loops a hint that flashes the
 * hand for the first unfinished level-5 item. StartTutorial and StopTutorial map id n to element
 * n−1, so ids 1 to 5 need five hands.
 */
using UnityEngine;
using System.Collections;

public class TutorialManagerMain05 : MonoBehaviour
{
	public GameObject[] PointerHands;
	public static GameObject[] PointerHandsStatic;

	/// <summary>
	/// This field is static and set back to 1 in Start. RunTutorial skips its hints while it equals
	/// 10.
	/// </summary>
	public static int delay = 1;


	void Start ()
	{
		delay = 1;
	}

	void OnEnable ()
	{
		PointerHandsStatic = PointerHands;
		StartCoroutine (RunTutorial ());
	}

	void Update ()
	{
		
	}

	public static void StartTutorial (int id)
	{
		PointerHandsStatic [id - 1].SetActive (true);
	}

	public static void StopTutorial (int id)
	{
		PointerHandsStatic [id - 1].SetActive (false);
	}

	/// <summary>
	/// Each pass waits 0.1 s, hides all five hands and checks the completion keys in order. A
	/// missing key reads as an empty string, which counts as unfinished. With item 1 open, a pass
	/// lasts 2.4 s. While delay is 10, passes only repeat every 0.1 s; once all five items are
	/// done, they just hide the hands.
	/// </summary>
	IEnumerator RunTutorial ()
	{
		yield return new WaitForSeconds (0.1f);
		if (delay != 10) {
			for (int i = 1; i <= 5; i++) {
				StopTutorial (i);
			}

			if (PlayerPrefs.GetString (SharedPreferences.isLevel05Item01Completed) != "true") {
				yield return new WaitForSeconds (1.3f);
				StartTutorial (1);
				yield return new WaitForSeconds (1f);
				StopTutorial (1);
			} else if (PlayerPrefs.GetString (SharedPreferences.isLevel05Item02Completed) != "true") {
				yield return new WaitForSeconds (1f);
				StartTutorial (2);
				yield return new WaitForSeconds (0.8f);
				StopTutorial (2);
			} else if (PlayerPrefs.GetString (SharedPreferences.isLevel05Item03Completed) != "true") {
				yield return new WaitForSeconds (1.5f);
				StartTutorial (3);
				yield return new WaitForSeconds (2.5f);
				StopTutorial (3);
			} else if (PlayerPrefs.GetString (SharedPreferences.isLevel05Item04Completed) != "true") {
				yield return new WaitForSeconds (1f);
				StartTutorial (4);
				yield return new WaitForSeconds (0.8f);
				StopTutorial (4);
			} else if (PlayerPrefs.GetString (SharedPreferences.isLevel05Item05Completed) != "true") {
				yield return new WaitForSeconds (1.5f);
				StartTutorial (5);
				yield return new WaitForSeconds (1f);
				StopTutorial (5);
			} 
		}
		StopCoroutine (RunTutorial ());
		StartCoroutine (RunTutorial ());
	}
}
