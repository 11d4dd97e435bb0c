/*
 * Drives the hair styling step: pick a hair, then a dye, then a pattern, then apply a spray, each
 * changing a layer image under MainCharacter. Each step stores a "true" flag in PlayerPrefs, and
 * Update polls those flags every frame to enable the next step's button, so ResetAllItemsAtStart
 * must clear them to lock the chain again. Even-numbered items in each bar are locked unless their
 * slot in the shared Decorations13.Level13Deco array is set, and a locked pick hands the slot
 * index to Decorations13 to offer an ad instead. Dye, pattern and spray sprites are loaded from
 * Resources folders keyed by the current HairID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HairSelectionController : MonoBehaviour {
	public GameObject MainCharacter;
	public GameObject MainSidePanel;
	public GameObject[] Particles;
	public GameObject Btn_Select, Btn_Dye, Btn_Pattern, Btn_Spray;
	public GameObject HairSelectionBar, HairDyeBar, HairPatternBar;
	/// <summary>
	/// HairID selects the per-hair resource folder for dye, pattern and spray, so it must be set by
	/// a hair pick before those steps draw anything.
	/// </summary>
	private int HairID, ColorID, PatternID;


	void Start () {
		// Reset runs first so the buttons start locked and flags left in PlayerPrefs don't
		// re-enable them on the first Update.
		ResetAllItemsAtStart ();
		MainSidePanel.SetActive (false);
	}

	void Update () {
		// Buttons are only ever switched on here; turning them back off happens in
		// ResetAllItemsAtStart.
		if (PlayerPrefs.GetString (SharedPreferences.isHairSelected) == "true") {
			Btn_Dye.GetComponent<Button>().interactable = true;
		}
		if (PlayerPrefs.GetString (SharedPreferences.isColorSelected) == "true") {
			Btn_Pattern.GetComponent<Button>().interactable = true;
		}
		if (PlayerPrefs.GetString (SharedPreferences.isPatternSelected) == "true") {
			Btn_Spray.GetComponent<Button>().interactable = true;
		}
	}

	/// <summary>
	/// BarName is matched by prefix, so any string starting with a bar's name opens it; the Spray
	/// choice has no bar and applies straight away. All bars are hidden first so only one is open.
	/// </summary>
	public void OpenSideBars(string BarName) {
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.click);
		MainSidePanel.SetActive (false);
		HideSideBars ();
		if (BarName.StartsWith ("HairSelect")) {
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Popup_Open);
			HairSelectionBar.SetActive (true);
		} else if (BarName.StartsWith ("HairDye")) {
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Popup_Open);
			HairDyeBar.SetActive (true);
		} else if (BarName.StartsWith ("Pattern")) {
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Popup_Open);
			HairPatternBar.SetActive (true);
		} else if (BarName.StartsWith ("Spray")) {
			SelectedSpray();
		}
	}
	public void HideSideBars() {
		if (HairSelectionBar.activeInHierarchy) {
			HairSelectionBar.SetActive (false);
		}
		if (HairDyeBar.activeInHierarchy) {
			HairDyeBar.SetActive (false);
		}
		if (HairPatternBar.activeInHierarchy) {
			HairPatternBar.SetActive (false);
		}
	}

	public void OnSelectHair(int id) {
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.click);
		// Hair sprites are named Hair_ plus the id, for example Hair_3 for id 3.
		Sprite newSprite = Resources.Load<Sprite> ("GamePlayScene/Level13/HairsNew/01_HairSelect/Hair_" + id);
		// Odd ids are always free; even ids map to unlock slot id + 51, except id 2, which maps to
		// 54 instead of 53. For example, id 4 checks slot 55 and id 6 checks slot 57.
		if (id % 2 == 0) {
			int Index = id + 51;
			if(id == 2) {
				Index = id + 52;
			}
			if (Decorations13.Level13Deco [Index]) {
				// Pattern and spray overlays come from the previous hair's folders, so they are
				// hidden when the hair changes.
				MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.SetActive (false);
				MainCharacter.gameObject.transform.Find ("HairsSpray").gameObject.SetActive (false);
				PlayGirlRandomVoice ();
				MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
				HairID = id;
				PlayerPrefs.SetString (SharedPreferences.isHairSelected, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else {
				// When locked, the slot index goes to the Decorations13 on the object named
				// Decorations, which saves it and opens the store; nothing is applied until the
				// slot is unlocked and the hair is picked again.
				GameObject.Find("Decorations").GetComponent<Decorations13>().ShowVideoAds(Index);
			}
		} else {
			PlayGirlRandomVoice ();
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.SetActive (false);
			MainCharacter.gameObject.transform.Find ("HairsSpray").gameObject.SetActive (false);
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			HairID = id;
			PlayerPrefs.SetString (SharedPreferences.isHairSelected, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	public void OnSelectDye(int id) {
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.click);
		if (id % 2 == 0) {
			// Dye slots use id + 59, with id 2 mapped to 62 instead of 61; id 4 checks slot 63.
			int Index = id + 59;
			if(id == 2) {
				Index = id + 60;
			}
			if (Decorations13.Level13Deco [Index]) {
				PlayGirlRandomVoice ();
				SelectedColor (id);
				ColorID = id;
				PlayerPrefs.SetString (SharedPreferences.isColorSelected, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations13>().ShowVideoAds(Index);
			}
		} else {
			PlayGirlRandomVoice ();
			SelectedColor (id);
			ColorID = id;
			PlayerPrefs.SetString (SharedPreferences.isColorSelected, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}
	private void SelectedColor(int id) {
		// The path combines the current hair and the dye id, so hair 3 with dye 5 loads hair
		// colors/3/5. The Hairs image changes only when HairID is 1 to 10, so with no hair chosen
		// (HairID 0) nothing is drawn.
		Sprite newSprite = Resources.Load<Sprite> ("GamePlayScene/Level13/HairsNew/02_HairPaint/hair colors/" + HairID + "/" + id);
		switch (HairID) {
		case 1:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 2:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 3:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 4:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 5:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 6:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 7:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 8:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 9:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 10:
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		}
	}

	public void OnSelectPattern(int id) {
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.click);
		if (id % 2 == 0) {
			// Pattern slots use id + 67, with id 2 mapped to 70 instead of 69; id 4 checks slot
			// 71.
			int Index = id + 67;
			if(id == 2) {
				Index = id + 68;
			}
			if (Decorations13.Level13Deco [Index]) {
				PlayGirlRandomVoice ();
				SeletedPattern (id);
				PatternID = id;
				PlayerPrefs.SetString (SharedPreferences.isPatternSelected, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations13>().ShowVideoAds(Index);
			}
		} else {
			PlayGirlRandomVoice ();
			SeletedPattern (id);
			PatternID = id;
			PlayerPrefs.SetString (SharedPreferences.isPatternSelected, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	private void SeletedPattern(int id) {
		Sprite newSprite = Resources.Load<Sprite> ("GamePlayScene/Level13/HairsNew/03_HairPattern/" + HairID + "/" + id);
		// The pattern layer is switched on before the switch, so it shows even when HairID is
		// outside 1 to 10 and its sprite is left unchanged.
		MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.SetActive (true);
		switch (HairID) {
		case 1:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 2:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 3:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 4:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 5:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 6:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 7:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 8:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 9:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		case 10:
			MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
			break;
		}
	}

	private void SelectedSpray() {
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.click);
		PlayGirlRandomVoice ();
		// Spray has one sprite per hair, named by HairID alone.
		Sprite newSprite = Resources.Load<Sprite> ("GamePlayScene/Level13/HairsNew/04_HairSpray/" + HairID);
		PlayerPrefs.SetString (SharedPreferences.isSpraySelected, "true");
		MainCharacter.gameObject.transform.Find ("HairsSpray").gameObject.SetActive (true);
		MainCharacter.gameObject.transform.Find ("HairsSpray").gameObject.transform.GetComponent<Image> ().sprite = newSprite;
		StartCoroutine (ShowPopUpParticles ());	
		// Records the level item as completed in PlayerPrefs once a spray is applied.
		PlayerPrefs.SetString (SharedPreferences.isLevel13Item07Completed, "true");
	}

	public void PlayGirlRandomVoice() {
		// Each result number plays a fixed entry of SoundManager.Instance.GirlVoice, so that array
		// must hold every index used below.
		int RandomNo = Random.Range (1, 5);
		switch (RandomNo) {
		case 1:
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.GirlVoice [4]);
			break;
		case 2:
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.GirlVoice [1]);
			break;
		case 3:
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.GirlVoice [7]);
			break;
		case 4:
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.GirlVoice [6]);
			break;
		case 5:
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.GirlVoice [2]);
			break;
		default:
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.GirlVoice [12]);
			break;
		}
	}
	/// <summary>
	/// WaitForSeconds counts scaled time, so while an AppLovin ad sets timeScale to 0 the particles
	/// stay on screen until time resumes.
	/// </summary>
	IEnumerator ShowPopUpParticles() {
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Particles [4]);
		Particles [0].SetActive (true);
		yield return new WaitForSeconds (1);
		Particles [0].SetActive (false);
	}

	public void ResetAllItemsAtStart() {
		// Clears the step flags and relocks the later buttons; otherwise Update would re-enable
		// them from flags left by an earlier visit.
		HairID = ColorID = PatternID = 0;
		PlayerPrefs.SetString (SharedPreferences.isHairSelected, "false");
		PlayerPrefs.SetString (SharedPreferences.isColorSelected, "false");
		PlayerPrefs.SetString (SharedPreferences.isPatternSelected, "false");
		PlayerPrefs.SetString (SharedPreferences.isSpraySelected, "false");
		Btn_Dye.GetComponent<Button>().interactable = false;
		Btn_Pattern.GetComponent<Button>().interactable = false;
		Btn_Spray.GetComponent<Button>().interactable = false;

		// Only the overlay layers are hidden; the base Hairs sprite keeps whatever was last
		// assigned.
		MainCharacter.gameObject.transform.Find ("HairsPattern").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("HairsSpray").gameObject.SetActive (false);
	}
}
