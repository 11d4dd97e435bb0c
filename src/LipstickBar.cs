/*
 * Drives a makeup bar with two tabs, lipsticks and patterns, that change sprites on a character
 * and on a preview popup. Enabling resets the selection state, opens the lipstick tab, enlarges
 * its button and shows the popup after one second. Tab buttons call onBottomBarMainButtons, which
 * rescales the buttons and switches maps through short coroutines. Item buttons call
 * onChangeLipstick or onChangePattern with a 1-based ID, and IDs above 2 are gated by flags in
 * Decorations08.Level8Deco. OnCompleteButton fills in defaults for items not chosen, sets the
 * static flags and hides the bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LipstickBar : MonoBehaviour
{
    public GameObject MapLipsticks;
    public GameObject MapPatterns;
    public GameObject Particles;
    public Sprite[] LipstickImagesPopup;
    public Sprite[] PatternImagesPopup;
    public Sprite[] LipsticksImages;
    public Sprite[] PatternsImages;
    public GameObject LipstickPopup;
    public GameObject MakeupKitBar;
    public GameObject SelectedLipstickPopup, SelectedPatternPopup;
    public GameObject MainCharacterLipstick, MainCharacterPattern;
    /// <summary>
    /// Both flags are set by OnCompleteButton. isBarClosed is cleared again on enable, but
    /// isLipstickCompleted is not cleared anywhere in this class.
    /// </summary>
    public static bool isLipstickCompleted;
    public static bool isBarClosed;
    bool isLipstickSelected, isPatternSelected;
    /// <summary>
    /// Holds "Lipsticks" or "Patterns" for the map being shown. The delayed show coroutines compare
    /// against it to abandon switches that a later tap has replaced.
    /// </summary>
    string CurrentScrollItems;
    /// <summary>
    /// Must match the name of a child under BottomBar/Buttons, because Find looks that child up to
    /// scale it.
    /// </summary>
    string ActiveBtn;
	// Use this for initialization
	void Start ()
    {
	}

    void OnEnable()
    {
        // Earlier choices are forgotten each time the bar opens. The lipstick preview goes back to
        // its first sprite and the pattern preview is hidden, but the character keeps the sprites
        // it already had.
        isLipstickSelected = isPatternSelected = false;
        SelectedPatternPopup.SetActive(false);
        isBarClosed = false;
        SelectedLipstickPopup.GetComponent<Image>().sprite = LipstickImagesPopup[0];
        CurrentScrollItems = "Lipsticks";
        ActiveBtn = "LipstickBtn";
        MapLipsticks.SetActive(true);
        MapPatterns.SetActive(false);
        // The active tab button is shown at 1.15 scale. onBottomBarMainButtons shrinks it to 0.9
        // when another tab is chosen; a pattern tab left open when the bar closed is shrunk here.
        transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find("PatternBtn").gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find(ActiveBtn).gameObject.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
        StartCoroutine(ShowLipstickPopup());
    }
	
	// Update is called once per frame
    void Update()
    {
        
	}

    IEnumerator ShowLipstickPopup()
    {

        // The popup appears one second after enabling. If the bar is disabled before then, this
        // coroutine stops with it.
        yield return new WaitForSeconds(1.0f);
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
        LipstickPopup.SetActive(true);
    }
    public void onBottomBarMainButtons(string ButtonName)
    {
       
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        // Shrinks the previous tab first. StartCoroutine runs each show coroutine up to its first
        // wait at once, so ActiveBtn already holds the new name by the time the tapped button is
        // enlarged below.
        transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find(ActiveBtn).gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        switch (ButtonName)
        {

            case "LipstickBtn":
                {
                    StartCoroutine(ShowLipstickColors());
                    break;
                }
            case "PatternBtn":
                {
                    StartCoroutine(ShowPatterns());
                    break;
                }
        }
        transform.Find("BottomBar").gameObject.transform.Find("Buttons").gameObject.transform.Find(ButtonName).gameObject.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
    }
   

    IEnumerator ShowLipstickColors()
    {
        ActiveBtn = "LipstickBtn";
        // Tapping the tab already shown only updates ActiveBtn and changes no map.
        if (CurrentScrollItems != "Lipsticks")
        {
            // The old map is hidden at once and the new one appears 0.5 s later, unless another
            // tab was tapped in between.
            MapPatterns.SetActive(false);
            CurrentScrollItems = "Lipsticks";
            yield return new WaitForSeconds(0.5f);
            if (CurrentScrollItems != "Lipsticks")
                yield break;
            LipstickPopup.SetActive(true);
            MapLipsticks.SetActive(true);
        }
    }

    IEnumerator ShowPatterns()
    {
        ActiveBtn = "PatternBtn";
        if (CurrentScrollItems != "Patterns")
        {
            MapLipsticks.SetActive(false);
            CurrentScrollItems = "Patterns";
            yield return new WaitForSeconds(0.5f);
            if (CurrentScrollItems != "Patterns")
                yield break;
            LipstickPopup.SetActive(true);
            MapPatterns.SetActive(true);
        }
    }
    public void onChangeLipstick(int lipstickID)
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        // IDs 1 and 2 need no flag, and ID n always uses sprite index n-1. From ID 3 on, ID n is
        // gated by Level8Deco[n-3]; for example, ID 3 checks index 0 and shows sprite index 2.
        if (lipstickID > 2)
        {
                       
               if(Decorations08.Level8Deco[lipstickID - 3])
                {
                    SoundManager.Instance.PlayGirlRandomSounds();
                    isLipstickSelected=true;
                    SelectedLipstickPopup.GetComponent<Image>().sprite = LipstickImagesPopup[lipstickID-1];
                    MainCharacterLipstick.GetComponent<Image>().sprite = LipsticksImages[lipstickID-1];
                    StartCoroutine(ShowParticles());
                }
                else
                {
                    // When the flag is false, nothing is applied. Instead, ShowVideoAds is called
                    // with the same index on the Decorations08 found on the object named
                    // Decorations.
                    GameObject.Find("Decorations").GetComponent<Decorations08>().ShowVideoAds(lipstickID - 3);
                }
        }
        else
        {
            SoundManager.Instance.PlayGirlRandomSounds();
            isLipstickSelected=true;
            SelectedLipstickPopup.GetComponent<Image>().sprite = LipstickImagesPopup[lipstickID-1];
            MainCharacterLipstick.GetComponent<Image>().sprite = LipsticksImages[lipstickID-1];
            StartCoroutine(ShowParticles());
        }
    }
    public void onChangePattern(int PatternID)
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        // Patterns use a different part of the same flag array: from ID 3 on, ID n checks index
        // n+5, so ID 3 checks index 8, and ShowVideoAds receives that same index.
        if (PatternID > 2)
        {
            
              if(Decorations08.Level8Deco[PatternID + 5])
                {
                    SoundManager.Instance.PlayGirlRandomSounds();
                    isPatternSelected=true;
                    // Both the preview and the character pattern are shown again, since
                    // RemovePattern or OnEnable may have hidden them.
                    SelectedPatternPopup.SetActive(true);
                    SelectedPatternPopup.GetComponent<Image>().sprite= PatternImagesPopup[PatternID-1];
                    MainCharacterPattern.SetActive(true);
                    MainCharacterPattern.GetComponent<Image>().sprite=PatternsImages[PatternID-1];
                    StartCoroutine(ShowParticles());
                }
                else
                {
                    GameObject.Find("Decorations").GetComponent<Decorations08>().ShowVideoAds(PatternID + 5);
                }
        }
        else
        {
            SoundManager.Instance.PlayGirlRandomSounds();
            isPatternSelected=true;
            SelectedPatternPopup.SetActive(true);
            SelectedPatternPopup.GetComponent<Image>().sprite = PatternImagesPopup[PatternID-1];
            MainCharacterPattern.SetActive(true);
            MainCharacterPattern.GetComponent<Image>().sprite=PatternsImages[PatternID-1];
            StartCoroutine(ShowParticles());
        }
    }
    public void OnCompleteButton()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[9]);
        // If no lipstick was chosen, the character gets the first lipstick sprite. If no pattern
        // was chosen, its pattern layer is hidden.
        if(!isLipstickSelected)
        {
            MainCharacterLipstick.GetComponent<Image>().sprite=LipsticksImages[0];
        }
        if (!isPatternSelected)
        {
            MainCharacterPattern.SetActive(false);
        }
        isLipstickCompleted=true;
        isBarClosed = true;
        gameObject.SetActive(false);
      

    }
    public void RemovePattern()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
			// Hides the pattern on both the character and the preview, and leaves
			// isPatternSelected unchanged.
			MainCharacterPattern.SetActive(false);
			SelectedPatternPopup.SetActive(false);
			
		}

    IEnumerator ShowParticles()
    {
        // All bursts share one Particles object, so the first to finish its second hides it for
        // the others.
        Particles.SetActive(true);
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
        yield return new WaitForSeconds(1.0f);
        Particles.SetActive(false);
    }

}
