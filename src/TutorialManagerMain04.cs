/*
 * Loops a hint that flashes a pointer hand over the first unfinished level 4 item, checking the
 * PlayerPrefs flags for items one to five in order. OnEnable copies the inspector array into a
 * static field so the static StartTutorial and StopTutorial can reach it without an instance, then
 * starts RunTutorial, which restarts itself after each pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManagerMain04 : MonoBehaviour
{
	public GameObject[] PointerHands;
	public static GameObject[] PointerHandsStatic;
	/// <summary>
	/// While delay equals 10, each pass only waits 0.1 seconds and shows no hand; Start sets it
	/// back to 1.
	/// </summary>
	public static int delay = 1; 
	// Use this for initialization
	void Start()
	{
		delay = 1; 
	}

	void OnEnable()
	{  
		PointerHandsStatic = PointerHands; 

		StartCoroutine(RunTutorial());
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// The id is 1-based, so id 1 toggles PointerHands[0].
	/// </summary>
	public static void StartTutorial(int id)
	{
		PointerHandsStatic[id - 1].SetActive(true);
	}

	public static void StopTutorial(int id)
	{
		PointerHandsStatic[id - 1].SetActive(false);
	}

	IEnumerator RunTutorial()
	{
		yield return new WaitForSeconds(0.1f);

		if (delay != 10)
		{
			// Hides all five hands first, so at most one hand shows per pass; PointerHands needs
			// at least five entries.
			for (int i = 1; i <= 5; i++)
			{
				StopTutorial(i);
			}

			if (PlayerPrefs.GetString(SharedPreferences.isLevel04Item01Completed) != "true")
			{
				yield return new WaitForSeconds(1.3f);
				StartTutorial(1);
				yield return new WaitForSeconds(1f);
				StopTutorial(1);
			}
			else if (PlayerPrefs.GetString(SharedPreferences.isLevel04Item02Completed) != "true")
			{
				yield return new WaitForSeconds(1f);
				StartTutorial(2);
				yield return new WaitForSeconds(0.8f);
				StopTutorial(2);
			}

			else if (PlayerPrefs.GetString(SharedPreferences.isLevel04Item03Completed) != "true")
			{
				yield return new WaitForSeconds(1.5f);
				StartTutorial(3);
				yield return new WaitForSeconds(2.5f);
				StopTutorial(3);
			}
			else if (PlayerPrefs.GetString(SharedPreferences.isLevel04Item04Completed) != "true")
			{
				yield return new WaitForSeconds(1f);
				StartTutorial(4);
				yield return new WaitForSeconds(0.8f);
				StopTutorial(4);
			}
			else if (PlayerPrefs.GetString(SharedPreferences.isLevel04Item05Completed) != "true")
			{
				yield return new WaitForSeconds(1.5f);
				StartTutorial(5);
				yield return new WaitForSeconds(1f);
				StopTutorial(5);
			}
		}


		// Starts a fresh pass, so the hint keeps repeating; once every flag is "true", each pass
		// only hides the hands.
		StopCoroutine(RunTutorial());
		StartCoroutine(RunTutorial());
	}
}
