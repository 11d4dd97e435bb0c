/*
 * Drives the makeup tabs of a dress-up screen: four tab buttons switch between lipstick, eyeshade,
 * blush-on and pattern lists, and item taps put the chosen sprite on the character or on the
 * popup. ActiveBtn and CurrentScrollItems hold the highlighted button and the list on show, and
 * each Show coroutine updates both before its first wait. Items with IDs above 2 are gated by
 * Decorations05.Level5Deco, and a tap on a locked one asks the object named "Decorations" to show
 * a video ad for that slot. While this object is enabled, a blink coroutine loops on the
 * character's eyes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Level05BottomBar : MonoBehaviour
{
	public GameObject SelectedLipstick;
	public GameObject SelectedEyeshade;
	public GameObject SelectedBlushOn;
	public GameObject SelectedPattern;

	public GameObject MapLipsticks;
	public GameObject MapEyeshades;
	public GameObject MapBlushOn;
	public GameObject MapPatterns;
	public Sprite[] LipsticksImages;
	public Sprite[] EyeshadeImages;
	public Sprite[] BlushOnImages;
	public Sprite[] PatternsImages;
	public Sprite[] EyesImages;
	public Sprite[] LipstickImagesPopup;
	public Sprite[] PatternImagesPopup;

	public GameObject Character;
	public GameObject LipstickPopup;
	public GameObject MakeupKitBar;
	public GameObject Particles;


	public GameObject SelectedLipstickPopup;
	public GameObject SelectedPatternPopup;


	/// <summary>
	/// CurrentScrollItems holds one of "Lipsticks", "Eyeshades", "BlushOns" or "Patterns", and
	/// ActiveBtn holds the name of the enlarged child under BottomBar/Buttons. The switch
	/// statements and Find calls match on these exact strings.
	/// </summary>
	private string CurrentScrollItems, ActiveBtn ;
	// Use this for initialization
	void Start()
	{
		
	}

	/// <summary>
	/// Every enable resets the screen to the lipstick tab: its list shows at once and its button is
	/// scaled up, while the popup appears one second later through ShowLipstickPopup. The other
	/// lists are not hidden here.
	/// </summary>
	void OnEnable()
	{
		

		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.MakeUpBar);

		CurrentScrollItems = "Lipsticks";
		ActiveBtn = "LipstickBtn";
		MapLipsticks.SetActive(true);
		gameObject.transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find(ActiveBtn).gameObject.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
		StartCoroutine(ShowLipstickPopup());
		StartCoroutine(RunEyesAnimation());

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// The two half-second waits add up to a one-second delay before the popup appears.
	/// </summary>
	IEnumerator ShowLipstickPopup()
	{
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.5f);

		LipstickPopup.SetActive(true);
	}

	/// <summary>
	/// Every 5 seconds this shows EyesImages[1] for 0.35 seconds, then starts a fresh run of
	/// itself, so the blink repeats about every 5.35 seconds while the object is active. EyesImages
	/// needs at least two sprites, and Character needs a child named "Eyes".
	/// </summary>
	IEnumerator RunEyesAnimation()
	{
		yield return new WaitForSeconds(5f);
		Character.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = EyesImages[1];

		yield return new WaitForSeconds(0.35f);
		Character.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = EyesImages[0];

		StopCoroutine(RunEyesAnimation());
		StartCoroutine(RunEyesAnimation());
	}

	/// <summary>
	/// Shrinks the old tab button to 0.9, then starts the tab coroutine, which sets ActiveBtn
	/// before its first wait, and finally scales the tapped button to 1.15. Because of this, the
	/// next tap shrinks this button. ButtonName must match both a case below and a child of
	/// BottomBar/Buttons. Only blush-on plays an extra sound.
	/// </summary>
	public void onBottomBarMainButtons(string ButtonName)
	{
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		gameObject.transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find(ActiveBtn).gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		switch (ButtonName)
		{
			case "LipstickBtn":
				StartCoroutine(ShowLipstickColors());
				break;

			case "EyeshadeBtn":
				StartCoroutine(ShowEyeshades());
				break;

			case "BlushOnBtn":
				SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Adorable);
				StartCoroutine(ShowBlushOns());
				break;

			case "PatternBtn":
				StartCoroutine(ShowPatterns());
				break;
		}
		gameObject.transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find(ButtonName).gameObject.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
	}

	IEnumerator ShowLipstickColors()
	{
		ActiveBtn = "LipstickBtn";
		// Tapping the tab that is already shown leaves the view as it is.
		if (CurrentScrollItems != "Lipsticks")
		{
			switch (CurrentScrollItems)
			{
				case "Eyeshades":
					MapEyeshades.SetActive(false);
					break;

				case "Patterns":
					MapPatterns.SetActive(false);
					break;
				case "BlushOns":
					MapBlushOn.SetActive(false);
					break;
			}

			// The two half-second waits stagger hiding the old list, swapping between character
			// and popup view, and showing the new list. The new tab counts at once, so a tap on
			// another tab during the waits hides the right list and ends this transition.
			CurrentScrollItems = "Lipsticks";
			yield return new WaitForSeconds(0.5f);
			Character.SetActive(false);

			yield return new WaitForSeconds(0.5f);
			if (CurrentScrollItems != "Lipsticks")
				yield break;
			LipstickPopup.SetActive(true);
			MapLipsticks.SetActive(true);
		}
	}

	IEnumerator ShowEyeshades()
	{
		ActiveBtn = "EyeshadeBtn";
		// Eyeshades use the character view: the popup is hidden after half a second, and the
		// character and list return after the full second unless another tab was picked in the
		// meantime.
		if (CurrentScrollItems != "Eyeshades")
		{
			switch (CurrentScrollItems)
			{
				case "Lipsticks":
					MapLipsticks.SetActive(false);
					break;

				case "Patterns":
					MapPatterns.SetActive(false);
					break;

				case "BlushOns":
					MapBlushOn.SetActive(false);
					break;
			}

			CurrentScrollItems = "Eyeshades";
			yield return new WaitForSeconds(0.5f);
			LipstickPopup.SetActive(false);

			yield return new WaitForSeconds(0.5f);
			if (CurrentScrollItems != "Eyeshades")
				yield break;
            Character.SetActive(true);
			MapEyeshades.SetActive(true);
		}
	}

	IEnumerator ShowBlushOns()
	{
		ActiveBtn = "BlushOnBtn";
		// Follows the same flow as the eyeshade tab and ends on the blush-on list in the character
		// view.
		if (CurrentScrollItems != "BlushOns")
		{
			switch (CurrentScrollItems)
			{
				case "Lipsticks":
					MapLipsticks.SetActive(false);
					break;

				case "Patterns":
					MapPatterns.SetActive(false);
					break;

				case "Eyeshades":
					MapEyeshades.SetActive(false);
					break;				
			}

			CurrentScrollItems = "BlushOns";
			yield return new WaitForSeconds(0.5f);
			LipstickPopup.SetActive(false);

			yield return new WaitForSeconds(0.5f);
			if (CurrentScrollItems != "BlushOns")
				yield break;
			Character.SetActive(true);
			MapBlushOn.SetActive(true);
		}
	}


	IEnumerator ShowPatterns()
	{
		ActiveBtn = "PatternBtn";
		// Patterns use the popup view, as lipsticks do: the character hides after half a second,
		// and the popup and pattern list appear after one second if this tab is still current.
		if (CurrentScrollItems != "Patterns")
		{
			switch (CurrentScrollItems)
			{
				case "BlushOns":
					MapBlushOn.SetActive(false);
					break;

				case "Eyeshades":
					MapEyeshades.SetActive(false);
					break;

				case "Lipsticks":
					MapLipsticks.SetActive(false);
					break;

			}

			CurrentScrollItems = "Patterns";
			yield return new WaitForSeconds(0.5f);
			Character.SetActive(false);

			yield return new WaitForSeconds(0.5f);
			if (CurrentScrollItems != "Patterns")
				yield break;
			LipstickPopup.SetActive(true);
			MapPatterns.SetActive(true);
		}
	}

	/// <summary>
	/// IDs 1 and 2 are always free; higher IDs check the shared unlock flag at lipstickID + 5, so
	/// ID 3 reads slot 8. Sprites are taken at lipstickID - 1, so ID 3 shows element 2 of both
	/// arrays. A locked tap only requests the ad for that slot; once a reward sets the flag, the
	/// player must tap the item again to apply it.
	/// </summary>
	public void onChangeLipstick(int lipstickID)
	{
		if (lipstickID > 2)
		{
			if (Decorations05.Level5Deco[lipstickID + 5])
			{
				SoundManager.Instance.PlayGirlRandomSounds();
				SelectedLipstickPopup.GetComponent<Image>().sprite = LipstickImagesPopup[lipstickID - 1];
				SelectedLipstick.GetComponent<Image>().sprite = LipsticksImages[lipstickID - 1];
				StartCoroutine(ShowParticles());
			}
			else
			{
				SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
				GameObject.Find("Decorations").GetComponent<Decorations05>().ShowVideoAds(lipstickID + 5);
			}
		}
		else
		{
			SoundManager.Instance.PlayGirlRandomSounds();
			SelectedLipstickPopup.GetComponent<Image>().sprite = LipstickImagesPopup[lipstickID - 1];
			SelectedLipstick.GetComponent<Image>().sprite = LipsticksImages[lipstickID - 1];
			StartCoroutine(ShowParticles());
		}
	}

	/// <summary>
	/// Pattern slots are PatternID + 13, so ID 3 maps to slot 16. Picking a pattern also re-shows
	/// both pattern images that RemovePattern hides.
	/// </summary>
	public void onChangePattern(int PatternID)
	{
		if (PatternID > 2)
		{
			if (Decorations05.Level5Deco[PatternID + 13])
			{
				SoundManager.Instance.PlayGirlRandomSounds();
				SelectedPattern.SetActive(true);
				SelectedPatternPopup.SetActive(true);
				SelectedPatternPopup.GetComponent<Image>().sprite = PatternImagesPopup[PatternID - 1];
				SelectedPattern.GetComponent<Image>().sprite = PatternsImages[PatternID - 1];
				StartCoroutine(ShowParticles());
			}
			else
			{
				SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
				GameObject.Find("Decorations").GetComponent<Decorations05>().ShowVideoAds(PatternID + 13);
			}
		}
		else
		{
			SoundManager.Instance.PlayGirlRandomSounds();
			SelectedPattern.SetActive(true);
			SelectedPatternPopup.SetActive(true);
			SelectedPatternPopup.GetComponent<Image>().sprite = PatternImagesPopup[PatternID - 1];
			SelectedPattern.GetComponent<Image>().sprite = PatternsImages[PatternID - 1];
			StartCoroutine(ShowParticles());
		}
	}
	/// <summary>
	/// Blush-on slots are BlushonID + 21, so ID 3 maps to slot 24. Only the character image
	/// changes; there is no popup sprite.
	/// </summary>
	public void onChangeBlushOn(int BlushonID)
	{
		if (BlushonID > 2)
		{
			if (Decorations05.Level5Deco[BlushonID + 21])
			{
				SoundManager.Instance.PlayGirlRandomSounds();
				SelectedBlushOn.GetComponent<Image>().sprite = BlushOnImages[BlushonID - 1];
				StartCoroutine(ShowParticles());
			}
			else
			{
				SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
				GameObject.Find("Decorations").GetComponent<Decorations05>().ShowVideoAds(BlushonID + 21);
			}

		}
		else
		{
			SoundManager.Instance.PlayGirlRandomSounds();
			SelectedBlushOn.GetComponent<Image>().sprite = BlushOnImages[BlushonID - 1];
			StartCoroutine(ShowParticles());
		}
	}
	/// <summary>
	/// Eyeshade slots are EyeshadeID + 29, so ID 3 maps to slot 32. Level5Deco holds 40 entries, so
	/// IDs up to 10 stay in range.
	/// </summary>
	public void onChangeEyeshade(int EyeshadeID)
	{
		if (EyeshadeID > 2)
		{
			if (Decorations05.Level5Deco[EyeshadeID + 29])
			{
				SoundManager.Instance.PlayGirlRandomSounds();
				SelectedEyeshade.GetComponent<Image>().sprite = EyeshadeImages[EyeshadeID - 1];
				StartCoroutine(ShowParticles());
			}
			else
			{
				SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
				GameObject.Find("Decorations").GetComponent<Decorations05>().ShowVideoAds(EyeshadeID + 29);
			}

		}
		else
		{
			SoundManager.Instance.PlayGirlRandomSounds();
			SelectedEyeshade.GetComponent<Image>().sprite = EyeshadeImages[EyeshadeID - 1];
			StartCoroutine(ShowParticles());
		}
	}

	/// <summary>
	/// Hides the pattern on both the character and the popup; the next pattern pick shows them
	/// again.
	/// </summary>
	public void RemovePattern()
	{
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		SelectedPattern.SetActive(false);
		SelectedPatternPopup.SetActive(false);
	}

	/// <summary>
	/// Shows the particles for one second. A second pick within that second plays the sound again,
	/// but the earlier run still hides the particles at its own one-second mark.
	/// </summary>
	IEnumerator ShowParticles()
	{
		Particles.SetActive(true);
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
		yield return new WaitForSeconds(1f);
		Particles.SetActive(false);
	}
}
