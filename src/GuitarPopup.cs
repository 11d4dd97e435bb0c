/*
 * Runs a guitar repair popup in which six wires are each fixed by tapping their button twice.
 * OnClickWireButtons advances a per-wire progress value from 0 to 2 and swaps that wire's wire and
 * button sprites to match. Update and two coroutines move the tutorial arrows along a set order,
 * from right top down to left bottom. Each time the popup is enabled, all progress is reset, and a
 * coroutine checks every half second whether all six wires are done. When they are, it sets
 * isGuitarRepaired, shows particles and hides the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuitarPopup : MonoBehaviour
{
    /// <summary>
    /// Each array is indexed by a wire's progress value (0, 1 or 2), so each needs at least three
    /// sprites. RightButtons and LeftButtons are shared by the three wires on their side.
    /// </summary>
    public Sprite[] RightTop,RightMiddle,RightBottom,LeftTop,LeftMiddle,LeftBottom,RightButtons,LeftButtons;
    public GameObject Wires,Buttons,Particles;

    
    /// <summary>
    /// Progress per wire: 0 is untouched, 1 is after one tap, 2 is repaired. Taps never raise a
    /// value past 2.
    /// </summary>
    int RightTopIndex;
    int RightMiddleIndex;
    int RightBottomIndex ;
    int LeftTopIndex ;
    int LeftMiddleIndex ;
    int LeftBottomIndex;

    /// <summary>
    /// Static flags, cleared in ResetAllObjectsAtStart each time the popup is enabled.
    /// </summary>
    public static bool isGuitarRepaired;
    public static bool isPopupClosed;

    // Guitar Tutorial Arrows
    public GameObject[] TutorialPointers;




    // Use this for initialization
    void Start()
    {
        // Start runs only on the first activation, so this sound plays once. Later reopenings go
        // through OnEnable only.
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
    }

    void OnEnable()
    {
        // Resets before the polling coroutine starts, so values of 2 left from an earlier session
        // cannot close the popup straight away.
        ResetAllObjectsAtStart();
        StartCoroutine(CloseGuitarPopupAfterCompletion());

    }


    void Update()
    {
        // Starts a fresh coroutine every frame. Each one acts 0.25 s later, so the next wire's
        // arrow appears about a quarter second after the previous wire reaches 2.
        StartCoroutine(RunGuitaarTutorial());


        // Keep arrows off if particular wire is repaired indiviually
        if(RightTopIndex >=2)
        {
            // Arrows of repaired wires are forced off every frame, which overrides any coroutine
            // that turned them back on.
            TutorialPointers[0].SetActive(false);
        }
        if (RightMiddleIndex >= 2)
        {
            TutorialPointers[1].SetActive(false);
        }
        if (RightBottomIndex >= 2)
        {
            TutorialPointers[2].SetActive(false);
        }
        if (LeftTopIndex >= 2)
        {
            TutorialPointers[3].SetActive(false);
        }
        if (LeftMiddleIndex >= 2)
        {
            TutorialPointers[4].SetActive(false);
        }
        if (LeftBottomIndex >= 2)
        {
            TutorialPointers[5].SetActive(false);
        }

    }


    /// <summary>
    /// Btn_ID 1 to 6 maps to right top, right middle, right bottom, left top, left middle and left
    /// bottom, matching TutorialPointers 0 to 5. Any other value only hides the arrows.
    /// </summary>
    public void OnClickWireButtons(int Btn_ID)
    {

        // Hide all tutorial arrows

        for (int i = 0; i < 6; i++)
        {
            // After the first tap on a wire, StartTutorial turns its arrow back on for the second
            // tap. After the second tap, it stays off and RunGuitaarTutorial points to the next
            // wire.
            TutorialPointers[i].SetActive(false);
        }


        switch (Btn_ID)
        {
            case 1:                 // Right Top
                {
                    if (RightTopIndex < 2)
                    {
                        PlayRandomGuitarBtnSounds();
                        // Example: first tap on right top takes 0 to 1 and shows sprites [1]. A
                        // second tap takes it to 2 and shows sprites [2]. A third tap does
                        // nothing, not even a sound.
                        RightTopIndex++;

                        // Transform.Find looks up a child by name, so the children of Buttons and
                        // Wires must be named exactly RightTop, RightMiddle and so on.
                        Buttons.gameObject.transform.Find("RightTop").GetComponent<Image>().sprite = RightButtons[RightTopIndex];
                        Wires.gameObject.transform.Find("RightTop").GetComponent<Image>().sprite = RightTop[RightTopIndex];

                        if (RightTopIndex == 1)
                        {
                            
                            StartCoroutine(StartTutorial(0));
                        }
                    }
                    break;
                }


            case 2:                 // Right middle
                {
                    if (RightMiddleIndex < 2)
                    {
                        PlayRandomGuitarBtnSounds();
                        RightMiddleIndex++;

                        Buttons.gameObject.transform.Find("RightMiddle").GetComponent<Image>().sprite = RightButtons[RightMiddleIndex];
                        Wires.gameObject.transform.Find("RightMiddle").GetComponent<Image>().sprite = RightMiddle[RightMiddleIndex];

                        if (RightMiddleIndex == 1)
                        {
                            StartCoroutine(StartTutorial(1));

                        }
                    }

                    break;
                }


            case 3:                 // Right bottom
                {
                    if (RightBottomIndex < 2)
                    {
                        PlayRandomGuitarBtnSounds();
                        RightBottomIndex++;

                        Buttons.gameObject.transform.Find("RightBottom").GetComponent<Image>().sprite = RightButtons[RightBottomIndex];
                        Wires.gameObject.transform.Find("RightBottom").GetComponent<Image>().sprite = RightBottom[RightBottomIndex];

                        if (RightBottomIndex == 1)
                        {
                            StartCoroutine(StartTutorial(2));
                        }
                    }

                    break;
                }


            case 4:                 // Left top
                {
                    if (LeftTopIndex < 2)
                    {
                        PlayRandomGuitarBtnSounds();
                        LeftTopIndex++;

                        Buttons.gameObject.transform.Find("LeftTop").GetComponent<Image>().sprite = LeftButtons[LeftTopIndex];
                        Wires.gameObject.transform.Find("LeftTop").GetComponent<Image>().sprite = LeftTop[LeftTopIndex];

                        if (LeftTopIndex == 1)
                        {
                            StartCoroutine(StartTutorial(3));
                        }
                    }

                    break;

                }


            case 5:                 // Left middle
                {
                    if (LeftMiddleIndex < 2)
                    {
                        PlayRandomGuitarBtnSounds();
                        LeftMiddleIndex++;

                        Buttons.gameObject.transform.Find("LeftMiddle").GetComponent<Image>().sprite = LeftButtons[LeftMiddleIndex];
                        Wires.gameObject.transform.Find("LeftMiddle").GetComponent<Image>().sprite = LeftMiddle[LeftMiddleIndex];

                        if (LeftMiddleIndex == 1)
                        {
                            StartCoroutine(StartTutorial(4));
                        }
                    }

                    break;

                }


            case 6:                 // Left bottom
                {
                    if (LeftBottomIndex < 2)
                    {
                        PlayRandomGuitarBtnSounds();
                        LeftBottomIndex++;

                        Buttons.gameObject.transform.Find("LeftBottom").GetComponent<Image>().sprite = LeftButtons[LeftBottomIndex];
                        Wires.gameObject.transform.Find("LeftBottom").GetComponent<Image>().sprite = LeftBottom[LeftBottomIndex];

                        if (LeftBottomIndex == 1)
                        {
                            StartCoroutine(StartTutorial(5));
                        }
                    }

                    break;

                }


        } // End of Switch
    }  // End of Button Click Function




    IEnumerator RunGuitaarTutorial()
    {

        
        // The delay lets any arrow hiding done by a click happen before the next arrow is shown.
        yield return new WaitForSeconds(0.25f);

        // Each check shows wire k+1's arrow once wire k is repaired and wire k+1 is not. Right
        // top's arrow is turned on in ResetAllObjectsAtStart instead.
        if (RightTopIndex >= 2 && RightMiddleIndex < 2)
        {
            TutorialPointers[1].SetActive(true);
        }
        if (RightMiddleIndex >= 2 && RightBottomIndex < 2)
        {
            TutorialPointers[2].SetActive(true);
        }
        if (RightBottomIndex >= 2 && LeftTopIndex < 2)
        {
            TutorialPointers[3].SetActive(true);
        }
        if (LeftTopIndex >= 2 && LeftMiddleIndex < 2)
        {
            TutorialPointers[4].SetActive(true);
        }
        if (LeftMiddleIndex >= 2 && LeftBottomIndex < 2)
        {
            TutorialPointers[5].SetActive(true);
        }
   
    }



    IEnumerator StartTutorial(int id)
    {
        yield return new WaitForSeconds(0.25f);
        // The delay lets the hide-all loop in the same click finish before this arrow returns.
        TutorialPointers[id].SetActive(true);

    }





    // Waiting for all wires to be repaired. 
    IEnumerator CloseGuitarPopupAfterCompletion()
    {
        // Checks the wires every 0.5 s, so completion is noticed up to half a second after the
        // last tap.
        yield return new WaitForSeconds(0.5f);


        // Completion requires every wire to be exactly 2. Clicks cap them at 2, so this matches
        // all six being repaired.
        if (RightTopIndex == 2 && RightMiddleIndex == 2 && RightBottomIndex == 2 && LeftTopIndex == 2 && LeftMiddleIndex == 2 && LeftBottomIndex == 2)
        {
            isGuitarRepaired = true;
            Particles.SetActive(true);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
            // Keeps the particles visible for 0.8 s before the popup closes.
            yield return new WaitForSeconds(0.8f);
            Particles.SetActive(false);
            OnCloseGuitarPopup();
            yield break;

        }


        // If the wires are not all done, the coroutine starts a new copy of itself, which checks
        // again 0.5 s later. The loop ends on completion or when the object is deactivated, since
        // Unity stops a GameObject's coroutines when it is deactivated.
        StopCoroutine(CloseGuitarPopupAfterCompletion());
        StartCoroutine(CloseGuitarPopupAfterCompletion());

    }



    public void OnCloseGuitarPopup()                                      // OnCloseButton Pressed
    {

        // Set both on a manual close and on automatic close after repair. isGuitarRepaired tells
        // the two apart.
        isPopupClosed = true;
        for(int i=0; i < 6; i++)
        {
            TutorialPointers[i].SetActive(false);
        }

        // Deactivating ends the polling loop and the per-frame coroutines. The next OnEnable
        // resets the state and starts polling again.
        this.gameObject.SetActive(false);

    }



    public void ResetAllObjectsAtStart()                                    // Called on Enable
    {

     
        isGuitarRepaired = false;
        isPopupClosed = false;

        // All Wire Images to Zero Index
        RightTopIndex = 0;
        RightMiddleIndex = 0;
        RightBottomIndex = 0;
        LeftTopIndex = 0;
        LeftMiddleIndex = 0;
        LeftBottomIndex = 0;

        // All Images to Default at start
        Wires.gameObject.transform.Find("RightTop").GetComponent<Image>().sprite = RightTop[0];
        Wires.gameObject.transform.Find("RightMiddle").GetComponent<Image>().sprite = RightMiddle[0];
        Wires.gameObject.transform.Find("RightBottom").GetComponent<Image>().sprite = RightBottom[0];
        Wires.gameObject.transform.Find("LeftTop").GetComponent<Image>().sprite = LeftTop[0];
        Wires.gameObject.transform.Find("LeftMiddle").GetComponent<Image>().sprite = LeftMiddle[0];
        Wires.gameObject.transform.Find("LeftBottom").GetComponent<Image>().sprite = LeftBottom[0];

        // All Buttons to Default at start
        Buttons.gameObject.transform.Find("RightTop").GetComponent<Image>().sprite = RightButtons[0];
        Buttons.gameObject.transform.Find("RightMiddle").GetComponent<Image>().sprite = RightButtons[0];
        Buttons.gameObject.transform.Find("RightBottom").GetComponent<Image>().sprite = RightButtons[0];
        Buttons.gameObject.transform.Find("LeftTop").GetComponent<Image>().sprite = LeftButtons[0];
        Buttons.gameObject.transform.Find("LeftMiddle").GetComponent<Image>().sprite = LeftButtons[0];
        Buttons.gameObject.transform.Find("LeftBottom").GetComponent<Image>().sprite = LeftButtons[0];


        // Only the first arrow is turned on here. The later arrows follow in order through
        // RunGuitaarTutorial.
        TutorialPointers[0].SetActive(true);      // Turn on tutorial for Right Top button
        
    }



    public void PlayRandomGuitarBtnSounds()
    {
        // The integer Random.Range excludes its upper bound, so n is 1 or 2 and the index is 0 or
        // 1. GuitarBtn needs at least two clips.
        int n = Random.Range(1, 3); // 1 to 2
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GuitarBtn[n-1]);
    }


}
