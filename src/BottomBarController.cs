/*
 * Runs a bottom bar for decorating a ring. Three tabs switch between scrolling lists of ring
 * colors, diamonds and patterns, and taps on list entries tint or reskin the chosen pieces.
 * CurrentScrollItems records which list is showing, and ActiveItem records which image a color tap
 * tints; the Show coroutines update both around a half-second swap. Entries past the first two are
 * locked by the static Decorations02.Level2Deco flags. A locked tap passes its flag index to the
 * Decorations object's ShowVideoAds, which sets that flag once an ad rewards it, so the next tap
 * applies the item. Every applied change plays a random voice clip and a one-second particle
 * burst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BottomBarController : MonoBehaviour
{
    /// <summary>
    /// The Selected objects are the images on the ring being decorated; the Map objects are the
    /// three scrolling lists, and only one of them is shown at a time.
    /// </summary>
    public GameObject SelectedRing, SelectedDiamond, SelectedPattern, MapColors, MapDiamonds, MapPatterns;
    /// <summary>
    /// Diamonds and Patterns are indexed by item ID minus one, and Rings is indexed by
    /// Level2Controller.RingID.
    /// </summary>
    public Sprite[] Rings, Diamonds, Patterns;
    /// <summary>
    /// The image that onChangeColor tints and that RemovePattern turns back to white.
    /// </summary>
    GameObject ActiveItem;
    public GameObject PopupParticles;

    /// <summary>
    /// Holds "RingColors", "Diamonds" or "Patterns", naming the list that is shown or about to be
    /// shown.
    /// </summary>
    string CurrentScrollItems;

    // Use this for initialization
    void Start()
    {
        // Starts on the ring color list, to match the MapColors activation below; the ring sprite
        // comes from a static ID that is set elsewhere.
        CurrentScrollItems = "RingColors";
        ActiveItem = SelectedRing;

        MapColors.SetActive(true);
      
        SelectedRing.GetComponent<Image>().sprite = Rings[Level2Controller.RingID];
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called by the three tab buttons with their names, and any other name does nothing. Each tab
    /// runs as a coroutine because the list swap waits half a second.
    /// </summary>
    public void onBottomBarMainButtons(string ButtonName)
    {
        switch (ButtonName)
        {
            case "RingBtn":
                StartCoroutine(ShowRingColors());
                break;

            case "DiamondBtn":
                StartCoroutine(ShowDiamonds());
                break;

            case "PatternBtn":
                StartCoroutine(ShowPatterns());
                break;
        }

    }

    IEnumerator ShowRingColors()
    {
        // Tapping the tab that is already shown skips the swap but still points ActiveItem back at
        // the ring.
        if (CurrentScrollItems != "RingColors")
        {
            switch (CurrentScrollItems)
            {
                case "Diamonds":
                    MapDiamonds.SetActive(false);
                    break;

                case "Patterns":
                    MapPatterns.SetActive(false);
                    break;
            }

            // The new list appears 0.5 s after the old one is hidden, and CurrentScrollItems
            // changes before that wait. A second tap during the wait therefore hides the right
            // list and ends this transition.
            CurrentScrollItems = "RingColors";
            yield return new WaitForSeconds(0.5f);
            if (CurrentScrollItems != "RingColors")
                yield break;

            MapColors.SetActive(true);
        }

        ActiveItem = SelectedRing;
    }

    IEnumerator ShowDiamondColors()
    {
        if (CurrentScrollItems != "RingColors")
        {
            switch (CurrentScrollItems)
            {
                case "Diamonds":
                    MapDiamonds.SetActive(false);
                    break;

                case "Patterns":
                    MapPatterns.SetActive(false);
                    break;
            }

            yield return new WaitForSeconds(0.5f);

            MapColors.SetActive(true);
            CurrentScrollItems = "RingColors";

            ActiveItem = SelectedDiamond;
        }
    }

    IEnumerator ShowDiamonds()
    {
        if (CurrentScrollItems != "Diamonds")
        {
            switch (CurrentScrollItems)
            {
                case "RingColors":
                    MapColors.SetActive(false);
                    break;

                case "Patterns":
                    MapPatterns.SetActive(false);
                    break;
            }

            // Marked before the wait, as in ShowRingColors, so a later tab tap cancels this swap.
            CurrentScrollItems = "Diamonds";
            yield return new WaitForSeconds(0.5f);
            if (CurrentScrollItems != "Diamonds")
                yield break;

            MapDiamonds.SetActive(true);
            // From here on, color taps tint the diamond instead of the ring.
            ActiveItem = SelectedDiamond;
        }
    }

    IEnumerator ShowPatterns()
    {
        if (CurrentScrollItems != "Patterns")
        {
            switch (CurrentScrollItems)
            {
                case "Diamonds":
                    MapDiamonds.SetActive(false);
                    break;

                case "RingColors":
                    MapColors.SetActive(false);
                    break;
            }

            CurrentScrollItems = "Patterns";
            yield return new WaitForSeconds(0.5f);
            if (CurrentScrollItems != "Patterns")
                yield break;

            // ActiveItem is left unchanged, so color taps still tint whichever piece was active
            // before the Patterns tab.
            MapPatterns.SetActive(true);
        }
    }


    /// <summary>
    /// IDs 1 and 2 are free. Higher IDs map to flag index ID + 3, so colorID 3 checks Level2Deco[6]
    /// and colorID 7 checks Level2Deco[10]. A locked ID starts an ad instead of applying the color.
    /// An unlocked ID outside the listed cases still plays the feedback but changes no color.
    /// </summary>
    public void onChangeColor(int colorID)
    {
        if (colorID > 2)
        {
            int TempX = colorID + 3;

            if (Decorations02.Level2Deco[TempX] == true)
            {
                PlayGirlRandomVoices();
                StartCoroutine(ShowPopUpParticles());



                switch (colorID)
                {
                    case 3:
                        ActiveItem.GetComponent<Image>().color = new Color32(204, 89, 251, 255);
                        break;
                    case 4:
                        ActiveItem.GetComponent<Image>().color = new Color32(71, 210, 15, 255);
                        break;
                    case 5:
                        ActiveItem.GetComponent<Image>().color = new Color32(253, 179, 52, 255);
                        break;
                    case 6:
                        ActiveItem.GetComponent<Image>().color = new Color32(110, 236, 247, 255);
                        break;
                    case 7:
                        ActiveItem.GetComponent<Image>().color = new Color32(255, 99, 190, 255);
                        break;
                }

            }
            else
            {
                // Decorations02 stores this index and unlocks it when the ad reports completion,
                // so repeating the tap then applies the color.
                GameObject.Find("Decorations").GetComponent<Decorations02>().ShowVideoAds(TempX);
            }
        }
        else
        {
            PlayGirlRandomVoices();
            StartCoroutine(ShowPopUpParticles());


            switch (colorID)
            {
                case 1:
                    ActiveItem.GetComponent<Image>().color = new Color32(100, 200, 247, 255);
                    break;
                case 2:
                    ActiveItem.GetComponent<Image>().color = new Color32(254, 149, 91, 255);
                    break;
            }
        }
    }

    /// <summary>
    /// Diamond flags use index ID + 8, so DiamondID 3 checks Level2Deco[11]. The sprite index is ID
    /// - 1, so DiamondID 3 shows Diamonds[2].
    /// </summary>
    public void onChangeDiamond(int DiamondID)
    {
		if (DiamondID > 2)
		{
			int TempX = DiamondID + 8;

			if (Decorations02.Level2Deco[TempX] == true)
			{
				PlayGirlRandomVoices();
				StartCoroutine(ShowPopUpParticles());

              

				// The image is activated first, so it becomes visible even if it was inactive, and
				// then it gets the chosen sprite.
				SelectedDiamond.SetActive(true);
				SelectedDiamond.GetComponent<Image>().sprite = Diamonds[DiamondID - 1];

			}
			else
			{
				GameObject.Find("Decorations").GetComponent<Decorations02>().ShowVideoAds(TempX);
			}
		}
		else
		{
			PlayGirlRandomVoices();
			StartCoroutine(ShowPopUpParticles());


            SelectedDiamond.SetActive(true);
            SelectedDiamond.GetComponent<Image>().sprite = Diamonds[DiamondID - 1];
        }

    }

    /// <summary>
    /// Patterns are drawn on a child named "Pattern" under SelectedDiamond. Locked flags use index
    /// ID + 16, so PatternID 3 checks Level2Deco[19]; with 27 flags, the highest lockable ID is 10.
    /// </summary>
    public void onChangePattenr(int PatternID)
    {
		if (PatternID > 2)
		{
			int TempX = PatternID + 16;

			if (Decorations02.Level2Deco[TempX] == true)
			{
				PlayGirlRandomVoices();
				StartCoroutine(ShowPopUpParticles());

				SelectedDiamond.gameObject.transform.Find("Pattern").gameObject.SetActive(true);
				SelectedDiamond.gameObject.transform.Find("Pattern").gameObject.transform.GetComponent<Image>().sprite = Patterns[PatternID - 1];

			}
			else
			{
				GameObject.Find("Decorations").GetComponent<Decorations02>().ShowVideoAds(TempX);
			}
		}
		else
		{
			PlayGirlRandomVoices();
			StartCoroutine(ShowPopUpParticles());

            SelectedDiamond.gameObject.transform.Find("Pattern").gameObject.SetActive(true);
            SelectedDiamond.gameObject.transform.Find("Pattern").gameObject.transform.GetComponent<Image>().sprite = Patterns[PatternID - 1];

        }

    }

    /// <summary>
    /// Clears the piece that belongs to the list on screen. On the ring color list it resets
    /// ActiveItem's tint to white; on the other lists it hides the diamond's Pattern child.
    /// </summary>
    public void RemovePattern()
    {
        if (CurrentScrollItems == "RingColors")
        {
            ActiveItem.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            SelectedDiamond.gameObject.transform.Find("Pattern").gameObject.SetActive(false);
        }

    }

    public void PlayGirlRandomVoices()
    {
        // Random.Range with int arguments excludes the upper bound, so rand is 1 to 4; for
        // example, rand 3 plays GirlVoice[7].
        int rand = Random.Range(1, 5);

        switch (rand)
        {
            case 1:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[4]);
                break;

            case 2:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[1]);
                break;

            case 3:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[7]);
                break;

            case 4:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[6]);
                break;

            case 5:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[2]);
                break;

            default:
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[12]);
                break;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the hide is delayed while Time.timeScale is 0 during an
    /// AppLovin ad.
    /// </summary>
    IEnumerator ShowPopUpParticles()
    {
        PopupParticles.SetActive(true);
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);

        yield return new WaitForSeconds(1);
        PopupParticles.SetActive(false);
    }

}
