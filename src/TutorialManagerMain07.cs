/*
 * Repeats a pointer hint for the first unfinished of five level-7 items while the object is
 * enabled. Each pass of RunTutorial checks the stored completion flags in order 1 to 5, flashes
 * the hand for the first unfinished item, then starts another pass. The static delay gates every
 * pass: Start sets it to 1, and any value other than 10 lets a pass show hints.
 */
using UnityEngine;
using System.Collections;

public class TutorialManagerMain07 : MonoBehaviour {
	public static int delay = 1;
	public GameObject[] PointerHands;
	public static GameObject[] PointerHandsStatic;
	void Start ()
	{
		delay = 1;
	}

	void OnEnable ()
	{
		PointerHandsStatic = PointerHands;
		StartCoroutine (RunTutorial());
	}
	
	void Update ()
	{
	
	}
	
	public static void StartTutorial (int id) {
		// IDs 1 to 5 map to hands 0 to 4.
		PointerHandsStatic [id-1].SetActive (true);
	}
	
	public static void StopTutorial (int id) {
		PointerHandsStatic [id-1].SetActive (false);
	}

	IEnumerator RunTutorial () {
		yield return new WaitForSeconds(0.1f);
		if (delay != 10) 
		{
		
			// Every hand is hidden first so no hint from an earlier pass stays visible.
			for (int j=1; j<=5; j++) 
			{
				StopTutorial(j);
			}
			
			if(PlayerPrefs.GetString(SharedPreferences.isLevel07Item01Completed) != "true")
			{
				yield return new WaitForSeconds(1.3f);
				
				StartTutorial(1);
				
				yield return new WaitForSeconds(1.2f);
				
				StopTutorial(1);
			}

			else if(PlayerPrefs.GetString(SharedPreferences.isLevel07Item02Completed) != "true")
				{
				// Items 2, 4 and 5 skip their hint while the matching popup has set
				// canStartTutorial, which SandwichPopup does once the sandwich is finished.
				if (!JuicePopup.canStartTutorial) {
				
					yield return new WaitForSeconds (1.2f);
				
					StartTutorial (2);
				
					yield return new WaitForSeconds (2.2f);
				
					StopTutorial (2);
				}
				}

			else if(PlayerPrefs.GetString(SharedPreferences.isLevel07Item03Completed) != "true")
			{
				yield return new WaitForSeconds(1.5f);
				
				StartTutorial(3);
				
				yield return new WaitForSeconds(1.2f);

				StopTutorial(3);
			}
			
			else if(PlayerPrefs.GetString(SharedPreferences.isLevel07Item04Completed) != "true")
			{
				if (!DeoDorandPopup07.canStartTutorial) {	
					yield return new WaitForSeconds (1.2f);
			
					StartTutorial (4);
			
					yield return new WaitForSeconds (2.2f);

					StopTutorial (4);
				}
			}
			
			else if(PlayerPrefs.GetString(SharedPreferences.isLevel07Item05Completed) != "true")
			{	if (!SandwichPopup.canStartTutorial) {
					yield return new WaitForSeconds (1.5f);
			
					StartTutorial (5);
			
					yield return new WaitForSeconds (2.3f);
			
					StopTutorial (5);
				}
			}
		}
		StopCoroutine (RunTutorial ());
		// Each pass ends by starting the next, which waits 0.1 s before its checks, so the loop
		// continues until the object is disabled.
		StartCoroutine (RunTutorial ());
}
}
