/*
 * Runs the pimple-removal popup. On opening, it restores the first sprites and loops a two-frame
 * hands animation until the pimple is pressed. A press plays a sound, steps through five pimple
 * frames, removes the pimple chosen by Item05.PimpleID and closes the popup. The removed flags are
 * instance fields that opening does not reset, so they build up over several openings. Closing
 * with all three set saves level completion and raises the static isAllPimplesRemoved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RemovePimplePopup : MonoBehaviour
{
	public Sprite[] HandsImages;
	public Sprite[] PimpleImages;
	public GameObject MainCharacterPimples;
	public GameObject Particles;

	private bool isPimplePressed;
	private bool isPimple01Removed, isPimple02Removed, isPimple03Removed;

	public static bool isAllPimplesRemoved = false;

	void Start ()
	{

	}

	void OnEnable ()
	{
		isPimplePressed = false;
		isAllPimplesRemoved = false;
		ResetAllImages ();
		StartCoroutine (RunHandsAnimation ());
	}

	void Update ()
	{

	}

	public void ResetAllImages ()
	{
		this.gameObject.transform.Find ("HandsAnim").gameObject.transform.GetComponent<Image> ().sprite = HandsImages [1];
		this.gameObject.transform.Find ("PimpleAnim").gameObject.transform.GetComponent<Image> ().sprite = PimpleImages [0];
	}

	/// <summary>
	/// Each pass takes 1.15 s. The pressed flag is read only at the start of a pass, so a press
	/// mid-pass lets that pass finish on HandsImages[1] before the loop ends.
	/// </summary>
	IEnumerator RunHandsAnimation ()
	{
		if (!isPimplePressed) {
			yield return new WaitForSeconds (0.8f);
			this.gameObject.transform.Find ("HandsAnim").gameObject.transform.GetComponent<Image> ().sprite = HandsImages [0];
			yield return new WaitForSeconds (0.35f);
			this.gameObject.transform.Find ("HandsAnim").gameObject.transform.GetComponent<Image> ().sprite = HandsImages [1];
			StopCoroutine (RunHandsAnimation ());
			StartCoroutine (RunHandsAnimation ());
		}
	}

	public void PimplePressed ()
	{
		isPimplePressed = true;
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.GirlOoch [0]);
		StartCoroutine (RunPimpleAnimations ());
	}

	/// <summary>
	/// Needs five PimpleImages. IDs 1, 2 and 3 map to Pimple01–03 and tutorials 10–12. Any other ID
	/// keeps the default name, which hides Pimple01 without marking a pimple removed. The popup
	/// closes about 3.95 s after the press: 0.2 + 5 × 0.35 + 1 + 1.
	/// </summary>
	IEnumerator RunPimpleAnimations ()
	{
		string pimple = "Pimple01";
		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i < 5; i++) {
			yield return new WaitForSeconds (0.35f);
			this.gameObject.transform.Find ("PimpleAnim").gameObject.transform.GetComponent<Image> ().sprite = PimpleImages [i];
		}
		yield return new WaitForSeconds (1f);

		if (Item05.PimpleID == 1) {
			pimple = "Pimple01";
			isPimple01Removed = true;
			StartCoroutine (ShowParticles ());
			TutorialManager05.StopTutorial (10);
		} else if (Item05.PimpleID == 2) {
			pimple = "Pimple02";
			isPimple02Removed = true;
			StartCoroutine (ShowParticles ());
			TutorialManager05.StopTutorial (11);
		} else if (Item05.PimpleID == 3) {
			pimple = "Pimple03";
			isPimple03Removed = true;
			StartCoroutine (ShowParticles ());
			TutorialManager05.StopTutorial (12);
		}
		MainCharacterPimples.gameObject.transform.Find (pimple).gameObject.SetActive (false);

		yield return new WaitForSeconds (1f);
		HideMagnifierPopup ();
	}

	public void HideMagnifierPopup ()
	{
		if (isPimple01Removed && isPimple02Removed && isPimple03Removed) {
			PlayerPrefs.SetString (SharedPreferences.isLevel05Item05Completed, "true");
			isAllPimplesRemoved = true;
		}
		this.gameObject.SetActive (false);
	}

	IEnumerator ShowParticles ()
	{
		Particles.SetActive (true);
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Particles [0]);
		yield return new WaitForSeconds (1f);
		Particles.SetActive (false);
	}
}
