/*
 * Runs the fuse-fitting popup. Opening it clears the loading bar and the shared reached count,
 * stores the dragging fuses' positions in PlayerPrefs, and plays an intro that moves four fuses
 * into the bottom bar. It also starts a watcher that closes the popup. Each frame, Update polls
 * static Item06 flags and turns each raised flag into a fitted fuse and a quarter of the bar. The
 * watcher re-checks every 0.5 s; once four fuses are counted, it shows the electric effect, closes
 * the popup and sets the static closed flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BatteryPopup : MonoBehaviour
{

	public GameObject[] BatteryFuses;
	public GameObject[] DraggingFuses;
	public GameObject[] BottomBarMainItems;
	public GameObject[] AnimatedFuses;

	/// <summary>
	/// This field is static, so every instance shares it and other classes can read it. It is reset
	/// to zero on each opening and compared with 4 to finish.
	/// </summary>
	public static int NoofReachedFuses;

	public GameObject LoadingBar;
	public GameObject Particles;

	public static bool isPopupClosed;


	void Start ()
	{
		
	}

	void OnEnable ()
	{
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Popup_Open);
		LoadingBar.GetComponent<Image> ().fillAmount = 0;
		NoofReachedFuses = 0;
		SaveAllPositions ();
		isPopupClosed = false;
		StartCoroutine (BatteryPopupStartingAnimation ());
		StartCoroutine (CloseBatteryPopupAfterFixed ());
	}

	void Update ()
	{
		CheckFusesReached ();
	}


	/// <summary>
	/// Each flag is cleared as soon as it is seen, so one drop counts once. Several flags raised in
	/// the same frame are all handled, and each adds to the count and starts its own bar fill.
	/// </summary>
	public void CheckFusesReached ()
	{
		if (Item06.isFuse01Reached) {
			Item06.isFuse01Reached = false;
			StartCoroutine (ShowPopupParticles ());

			BatteryFuses [0].SetActive (true);
			DraggingFuses [0].SetActive (false);
			BottomBarMainItems [0].SetActive (false);
			NoofReachedFuses++;
			StartCoroutine (FillLoadingbar ());
		}
		if (Item06.isFuse02Reached) {
			Item06.isFuse02Reached = false;
			StartCoroutine (ShowPopupParticles ());

			BatteryFuses [1].SetActive (true);
			DraggingFuses [1].SetActive (false);
			BottomBarMainItems [1].SetActive (false);
			NoofReachedFuses++;
			StartCoroutine (FillLoadingbar ());
		}
		if (Item06.isFuse03Reached) {
			Item06.isFuse03Reached = false;
			StartCoroutine (ShowPopupParticles ());

			BatteryFuses [2].SetActive (true);
			DraggingFuses [2].SetActive (false);
			BottomBarMainItems [2].SetActive (false);
			NoofReachedFuses++;
			StartCoroutine (FillLoadingbar ());
		}
		if (Item06.isFuse04Reached) {
			Item06.isFuse04Reached = false;
			StartCoroutine (ShowPopupParticles ());

			BatteryFuses [3].SetActive (true);
			DraggingFuses [3].SetActive (false);
			BottomBarMainItems [3].SetActive (false);
			NoofReachedFuses++;
			StartCoroutine (FillLoadingbar ());
		}
	}

	/// <summary>
	/// Needs at least four entries in each array. Timing is 0.5 s, then four rounds of 0.25 s plus
	/// 0.8 s, so tutorial 12 starts about 4.7 s after opening.
	/// </summary>
	IEnumerator BatteryPopupStartingAnimation ()
	{
		for (int i = 0; i < 4; i++) {
			BottomBarMainItems [i].SetActive (false);
		}
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < 4; i++) {
			BatteryFuses [i].SetActive (true);
		}
		for (int i = 0; i < 4; i++) {
			yield return new WaitForSeconds (0.25f);
			AnimatedFuses [i].SetActive (true);
			BatteryFuses [i].SetActive (false);
			yield return new WaitForSeconds (0.8f);
			AnimatedFuses [i].SetActive (false);
			BottomBarMainItems [i].SetActive (true);
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Picked);
		}

		TutorialManager06Popup.StartTutorial (12);
	}

	IEnumerator CloseBatteryPopupAfterFixed ()
	{
		yield return new WaitForSeconds (0.5f);
		// Until the count reaches 4, the coroutine starts a new copy of itself, so the check
		// repeats every 0.5 s. The close comes 2.5 s after the check that first sees four fuses.
		if (NoofReachedFuses >= 4) {
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.ElectricityParticles);
			yield return new WaitForSeconds (0.5f);
			Particles.SetActive (true);
			yield return new WaitForSeconds (2f);
			CloseBatteryPopup ();
			yield break;
		}
		StopCoroutine (CloseBatteryPopupAfterFixed ());
		StartCoroutine (CloseBatteryPopupAfterFixed ());
	}


	public void CloseBatteryPopup ()
	{
		for (int i = 0; i < 4; i++) {
			BatteryFuses [i].SetActive (false);
		}
		TutorialManager06Popup.StopTutorial (12);
		isPopupClosed = true;
		Particles.SetActive (false);
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Adds 0.01 every 0.02 s while the running total is at most 0.25. That is 25 or 26 steps
	/// depending on float rounding, about half a second. Four fills bring the bar to about 1, and
	/// Unity clamps Image.fillAmount to the 0–1 range.
	/// </summary>
	IEnumerator FillLoadingbar ()
	{
		float loadingAmount = 0;
		int NoOfStepsToComplete = 4;
		float division = 1.0f / NoOfStepsToComplete;

		while (loadingAmount <= division) {
			yield return new WaitForSeconds (0.02f);
			LoadingBar.GetComponent<Image> ().fillAmount += 0.01f;
			loadingAmount += 0.01f;
		}
	}

	IEnumerator ShowPopupParticles ()
	{
		Particles.SetActive (true);
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Particles [0]);
		yield return new WaitForSeconds (1f);
		// After the fourth fuse the closing effect keeps the particles on.
		if (NoofReachedFuses < 4)
			Particles.SetActive (false);
	}

	/// <summary>
	/// Each position is stored as Vector3 text under its own key and captured when the popup opens.
	/// </summary>
	public void SaveAllPositions ()
	{
		PlayerPrefs.SetString (SharedPreferences.BatteryFuse01Position, DraggingFuses [0].transform.position.ToString ());
		PlayerPrefs.SetString (SharedPreferences.BatteryFuse02Position, DraggingFuses [1].transform.position.ToString ());
		PlayerPrefs.SetString (SharedPreferences.BatteryFuse03Position, DraggingFuses [2].transform.position.ToString ());
		PlayerPrefs.SetString (SharedPreferences.BatteryFuse04Position, DraggingFuses [3].transform.position.ToString ());
	}
}
