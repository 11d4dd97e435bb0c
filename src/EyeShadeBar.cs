/*
 * Drives an eyeshade-and-pattern picker panel: two tabs swap which scroll map is shown, and
 * tapping an item sets both a preview sprite and the character's sprite. Items with ID 3 or higher
 * are gated by Decorations08.Level8Deco, and a locked tap asks the Decorations object to play a
 * rewarded ad for that slot instead of applying the item. OnEnable resets the tab, the button
 * scales and the selection flags. OnCompleteButton blanks whatever was not chosen, raises the
 * static completion flags and hides the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EyeShadeBar : MonoBehaviour {

	public GameObject MapEyeshades, MapPatterns, Particles;
	public Sprite[] EyeShadeImagesPopup, PatternImagesPopup;
	public Sprite[] EyeShadeImages, PatternsImages;
	public Sprite BlankImage;
	public GameObject SelectedEyeShadePopup, SelectedPatternPopup, MainCharacterEyeShade, MainCharacterPattern;

	/// <summary>
	/// Static so other scripts can poll for the panel finishing; ResetAllObjectsAtStart clears both
	/// and OnCompleteButton sets both.
	/// </summary>
	public static bool isEyeshadeCompleted;
	public static bool isBarClosed;
	private bool isEyeshadeSelected, isPatternSelected;

	/// <summary>
	/// Names the tab whose map is shown or about to be shown; the show coroutines compare it after
	/// their delay to drop a switch that a later tap replaced.
	/// </summary>
	private string CurrentScrollItems;
	private string ActiveBtn;

	void Start () {
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	
	void OnEnable () {
		CurrentScrollItems = "EyeShades";
		ActiveBtn = "EyeShadeBtn";
		
		MapEyeshades.SetActive(true);
		// Both buttons are scaled explicitly because a scale left from the last visit persists
		// while the panel is disabled.
		transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find("PatternBtn").gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find(ActiveBtn).gameObject.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
		
		ResetAllObjectsAtStart();
	
	}
	
	void Update () {
		
	}

	public void onBottomBarMainButtons (string ButtonName){
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);

		// The old button is shrunk before the switch; ActiveBtn is updated as each coroutine
		// starts, so a second tap within their 0.5 s wait finds the tab tapped last.
		transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find(ActiveBtn).gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

		switch (ButtonName)
		{
		case "EyeShadeBtn":
			StartCoroutine(ShowEyeShades());
			break;
		case "PatternBtn":
			StartCoroutine(ShowPatterns());
			break;
		}
		
		transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find(ButtonName).gameObject.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
		
	}
	
	IEnumerator ShowEyeShades () {
		ActiveBtn = "EyeShadeBtn";
		// Tapping the tab already shown changes nothing beyond the button scaling done by the
		// caller.
		if (CurrentScrollItems != "EyeShades") {
			MapPatterns.SetActive (false);
			CurrentScrollItems = "EyeShades";
			// During this half second both maps are hidden; if the other tab was tapped meanwhile,
			// CurrentScrollItems no longer matches and this map stays hidden.
			yield return new WaitForSeconds(0.5f);
			if (CurrentScrollItems != "EyeShades")
				yield break;
			MapEyeshades.SetActive (true);
		}
	}
	
	IEnumerator ShowPatterns () {
		ActiveBtn = "PatternBtn";
		if (CurrentScrollItems != "Patterns") {
			MapEyeshades.SetActive (false);
			CurrentScrollItems = "Patterns";
			yield return new WaitForSeconds(0.5f);
			if (CurrentScrollItems != "Patterns")
				yield break;
			MapPatterns.SetActive (true);
		}
	}

	public void onChangeEyeShade (int eyeshadeID) {
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		
		if (eyeshadeID > 2) {
			
			// IDs 1 and 2 are always free; higher IDs map to slot ID+27, so eyeshade 3 checks slot
			// 30, and the 46-slot array allows IDs up to 18.
			if(Decorations08.Level8Deco[eyeshadeID+27]) {
				
				SoundManager.Instance.PlayGirlRandomSounds();
				isEyeshadeSelected = true; 
				// Sprite arrays are zero-based while IDs start at 1, so eyeshade 3 uses element 2.
				SelectedEyeShadePopup.GetComponent<Image>().sprite = EyeShadeImagesPopup[eyeshadeID-1];
				MainCharacterEyeShade.GetComponent<Image>().sprite = EyeShadeImages[eyeshadeID-1];
				StartCoroutine(ShowParticles());
				
			} else {
				
				// GameObject.Find only returns active objects, so an active object named
				// Decorations carrying Decorations08 must exist when a locked item is tapped.
				GameObject.Find("Decorations").GetComponent<Decorations08>().ShowVideoAds(eyeshadeID+27);

			}
			
		} else {
			SoundManager.Instance.PlayGirlRandomSounds();
			isEyeshadeSelected = true; 
			SelectedEyeShadePopup.GetComponent<Image>().sprite = EyeShadeImagesPopup[eyeshadeID-1];
			MainCharacterEyeShade.GetComponent<Image>().sprite = EyeShadeImages[eyeshadeID-1];
			StartCoroutine(ShowParticles());
		}
		
	}

	public void onChangePattern (int PatternID) {
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		
		if(PatternID > 2) {
			
			// Patterns use an offset of 35, so pattern 3 checks slot 38, and the highest pattern
			// ID that fits the 46 slots is 10.
			if(Decorations08.Level8Deco[PatternID+35]) {
				
				SoundManager.Instance.PlayGirlRandomSounds();
				isPatternSelected = true; 
				// RemovePattern may have hidden the popup and the character pattern, so both are
				// reactivated before their sprites are set.
				SelectedPatternPopup.SetActive(true);
				SelectedPatternPopup.GetComponent<Image>().sprite = PatternImagesPopup[PatternID-1];
				MainCharacterPattern.SetActive(true);
				MainCharacterPattern.GetComponent<Image>().sprite = PatternsImages[PatternID-1];
				StartCoroutine(ShowParticles());
	
			} else {
				
				GameObject.Find("Decorations").GetComponent<Decorations08>().ShowVideoAds(PatternID+35);
				
			}
		
		} else {
			
			SoundManager.Instance.PlayGirlRandomSounds();
			isPatternSelected = true; 
			SelectedPatternPopup.SetActive(true);
			SelectedPatternPopup.GetComponent<Image>().sprite = PatternImagesPopup[PatternID-1];
			MainCharacterPattern.SetActive(true);
			MainCharacterPattern.GetComponent<Image>().sprite = PatternsImages[PatternID-1];
			StartCoroutine(ShowParticles());
		}
	
	}

	public void RemovePattern () {
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		
		SelectedPatternPopup.SetActive (false);
		MainCharacterPattern.SetActive (false);
	}

	public void OnCompleteButton () {
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[10]);
		
		// With no eyeshade chosen in this visit, the character gets the blank sprite instead of
		// one left from an earlier visit.
		if(!isEyeshadeSelected) {
			MainCharacterEyeShade.GetComponent<Image>().sprite = BlankImage;
			}

		if(!isPatternSelected) {
			MainCharacterPattern.SetActive (false);
		}
		
		isEyeshadeCompleted = true;
		isBarClosed = true;
		
		this.gameObject.SetActive (false);
	}

	public void ResetAllObjectsAtStart () {
		SelectedEyeShadePopup.GetComponent<Image>().sprite = BlankImage;
		// OnEnable has already shown the eyeshade map, so hiding the pattern map here makes the
		// panel open on the eyeshade tab.
		SelectedPatternPopup.SetActive (false);
		
		MapPatterns.SetActive (false);
		
		isEyeshadeCompleted = false;
		isEyeshadeSelected = isPatternSelected = false;
		isBarClosed = false;
		
		
	}

	IEnumerator ShowParticles () {
		Particles.SetActive(true);
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
		// Taps in quick succession share one Particles object, so an earlier run can hide it
		// before a later run's second has passed.
		yield return new WaitForSeconds (1f);
		Particles.SetActive(false);
	}
	}
