/*
 * Runs the seven-piece version of the cutlery drag-and-drop popup. When enabled, it resets state
 * and picks one of three sprite sets from Level9Controller.SelectedCutlery_ID. It applies that set
 * to the bar, the draggable pieces and the numbered slots under OffCutlery, saves the pieces'
 * starting positions and shows the tutorial arrow after a delay. Update consumes the static Item09
 * drop flags; each drop hides its bar slot, reveals its slot, raises the shared counter and adds a
 * step to the loading bar. Once seven are counted, a delayed check shows particles, saves the
 * completion key, sets isPopupClosed and deactivates the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CutleryPopup03 : MonoBehaviour {

    public GameObject[] BottomBarDragging;
    public GameObject[] BottomBarMainItems;
    public Sprite[] OffCutleryImages;
    /// <summary>
    /// Three sprite sets of seven sprites each. SetTheRequiredCutleryImages chooses one of them by
    /// the selected cutlery ID.
    /// </summary>
    public Sprite[] BottomBarImages01, BottomBarImages02, BottomBarImages03;
    /// <summary>
    /// Static, so it is shared by every instance. It is reset to 0 on enable and compared against 7
    /// to finish.
    /// </summary>
    public static int NoofReachedCutleryItems;
    public GameObject OffCutlery;
    public GameObject LoadingBar;
    public GameObject Particles;
    public static bool isPopupClosed;
    /// <summary>
    /// Set by the first completion check that passes, so later checks skip the particles, sound and
    /// save. It is cleared in ResetAllObjectsAtStart.
    /// </summary>
    bool isClosing;
	// Use this for initialization
	void Start ()
    {
        // Start runs once, after the first OnEnable, so this only repeats the counter and bar
        // reset for the first showing.
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	LoadingBar.GetComponent<Image>().fillAmount=0f;
        NoofReachedCutleryItems=0; 
	}

    void OnEnable()
    {
        // Images are applied after the reset has reactivated the slots, and positions are saved
        // after both steps.
        ResetAllObjectsAtStart();
        SetTheRequiredCutleryImages();
        SaveAllPositions();
        StartCoroutine(StartTutorial());
    }
	// Update is called once per frame
	void Update ()
    {
        // Polls the drop flags every frame and starts a delayed completion check every frame;
        // only the first check that finds all seven placed closes the popup.
        CheckCutleryItemsReached();
        StartCoroutine(HideAfterCompletion());
        if (NoofReachedCutleryItems >= 5)
        {
        }

	}
    IEnumerator StartTutorial()
    {
        yield return new WaitForSeconds(0.8f);
	transform.Find("TutorialArrow").gameObject.SetActive(true);
    }
    public void CheckCutleryItemsReached()
    {
        // The seven blocks are independent, so if several pieces are dropped in one frame, all of
        // them are counted in this call. Flag n maps to bar index n-1 and to the OffCutlery child
        // named n.
        if(Item09.isCutleryPopup02Item01Reached)
        {
        	Item09.isCutleryPopup02Item01Reached=false;
        	transform.Find("TutorialArrow").gameObject.SetActive(false);
        	OffCutlery.gameObject.transform.Find("1").gameObject.SetActive(true);
        	BottomBarDragging[0].SetActive(false);
        	BottomBarMainItems[0].SetActive(false);
	    NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
        }
        if(Item09.isCutleryPopup02Item02Reached)
            {
            	Item09.isCutleryPopup02Item02Reached=false;
        	transform.Find("TutorialArrow").gameObject.SetActive(false);
        	OffCutlery.gameObject.transform.Find("2").gameObject.SetActive(true);
        	BottomBarDragging[1].SetActive(false);
        	BottomBarMainItems[1].SetActive(false);
	    NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
            }
        if(Item09.isCutleryPopup02Item03Reached){
            	Item09.isCutleryPopup02Item03Reached=false;
        	transform.Find("TutorialArrow").gameObject.SetActive(false);
        	OffCutlery.gameObject.transform.Find("3").gameObject.SetActive(true);
        	BottomBarDragging[2].SetActive(false);
        	BottomBarMainItems[2].SetActive(false);
	    NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
            }
        if(Item09.isCutleryPopup02Item04Reached){
           	Item09.isCutleryPopup02Item04Reached=false;
        	transform.Find("TutorialArrow").gameObject.SetActive(false);
        	OffCutlery.gameObject.transform.Find("4").gameObject.SetActive(true);
        	BottomBarDragging[3].SetActive(false);
        	BottomBarMainItems[3].SetActive(false);
	    NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
           }
        if(Item09.isCutleryPopup02Item05Reached){
            Item09.isCutleryPopup02Item05Reached=false;
        	transform.Find("TutorialArrow").gameObject.SetActive(false);
        	OffCutlery.gameObject.transform.Find("5").gameObject.SetActive(true);
        	BottomBarDragging[4].SetActive(false);
        	BottomBarMainItems[4].SetActive(false);
	    NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
            }
         // Pieces 6 and 7 are handled the same way as pieces 1 to 5, which is why both game object
         // arrays and the OffCutlery children must cover seven entries.
         if(Item09.isCutleryPopup02Item06Reached){
            
                Item09.isCutleryPopup02Item06Reached=false;
                transform.Find("TutorialArrow").gameObject.SetActive(false);
                OffCutlery.gameObject.transform.Find("6").gameObject.SetActive(true);
                BottomBarDragging[5].SetActive(false);
                BottomBarMainItems[5].SetActive(false);
                NoofReachedCutleryItems++;
                StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
            }
        if(Item09.isCutleryPopup02Item07Reached){
            Item09.isCutleryPopup02Item07Reached=false;
            transform.Find("TutorialArrow").gameObject.SetActive(false);
            OffCutlery.gameObject.transform.Find("7").gameObject.SetActive(true);
            BottomBarDragging[6].SetActive(false);
            BottomBarMainItems[6].SetActive(false);
            NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
        }
    }
    public void SetTheRequiredCutleryImages()
    {
        // BottomBarImages01 is the fallback. Any ID other than 2, 3 or 4 uses it and leaves the
        // OffCutlery base sprite as it was. For example, ID 3 selects BottomBarImages02 and
        // OffCutleryImages[1].
        Sprite[] BottomBarImages = BottomBarImages01;
        switch(Level9Controller.SelectedCutlery_ID){
            case 2:
                BottomBarImages = BottomBarImages01;
                OffCutlery.GetComponent<Image>().sprite = OffCutleryImages[0];
                break;
            case 3:
                BottomBarImages = BottomBarImages02;
                OffCutlery.GetComponent<Image>().sprite = OffCutleryImages[1];
                break;
            case 4:
                BottomBarImages = BottomBarImages03;
                OffCutlery.GetComponent<Image>().sprite = OffCutleryImages[2];
                break;
        }
        
        // The chosen sprite array must hold seven sprites, and BottomBarDragging and
        // BottomBarMainItems must each hold seven objects.
        for (int i = 0; i < 7; i++)
        {
            BottomBarDragging[i].GetComponent<Image>().sprite = BottomBarImages[i];
            BottomBarMainItems[i].GetComponent<Image>().sprite = BottomBarImages[i];
            BottomBarMainItems[i].SetActive(true);
            
        }
		// Each slot child n gets the same sprite as the piece dropped onto it, which is index n-1.
		OffCutlery.gameObject.transform.Find ("1").GetComponent<Image> ().sprite = BottomBarImages [0];
		OffCutlery.gameObject.transform.Find ("2").GetComponent<Image> ().sprite = BottomBarImages [1];
		OffCutlery.gameObject.transform.Find ("3").GetComponent<Image> ().sprite = BottomBarImages [2];
		OffCutlery.gameObject.transform.Find ("4").GetComponent<Image> ().sprite = BottomBarImages [3];
		OffCutlery.gameObject.transform.Find ("5").GetComponent<Image> ().sprite = BottomBarImages [4];
            OffCutlery.gameObject.transform.Find("6").GetComponent<Image>().sprite = BottomBarImages[5];
            OffCutlery.gameObject.transform.Find("7").GetComponent<Image>().sprite = BottomBarImages[6];
	}
    IEnumerator HideAfterCompletion()
    {
        yield return new WaitForSeconds(0.5f);
        // All seven must be counted. With the counter at 6 this check does nothing, and a later
        // frame's check tries again.
        if (NoofReachedCutleryItems >= 7 && !isClosing)
        {
            isClosing = true;
            Particles.SetActive(true);
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
            PlayerPrefs.SetString(SharedPreferences.isLevel09Item03Completed, "true");
            yield return new WaitForSeconds(1.0f);
            Particles.SetActive(false);
            HideCutleryPopup02();
        }
    }
    public void HideCutleryPopup02()
    {
        Debug.Log("Level09: Cutlery Popup03 Closed.");
        isPopupClosed = true;
        transform.Find("TutorialArrow").gameObject.SetActive(false);
        // Deactivation stops all coroutines on this component, including pending bar fills and
        // completion checks.
        gameObject.SetActive(false);
    }
    IEnumerator FillLoadingbar()
    {
        // Each drop adds 0.01 every 0.02 s while the local total is at most 1/7 ≈ 0.1429. Totals
        // 0.00 through 0.14 pass, so 15 ticks add 0.15 over about 0.3 s.
        float loadingAmount=0;
        int NoOfStepsToComplete = 7;
        float division = 1.0f / NoOfStepsToComplete;
        while(loadingAmount <= division)
        {
        	yield return new WaitForSeconds(0.02f);
        	LoadingBar.GetComponent<Image>().fillAmount = LoadingBar.GetComponent<Image>().fillAmount + 0.01f;
        	loadingAmount = loadingAmount+ 0.01f;
        }
        
	    }
    public void ResetAllObjectsAtStart()
    {
        isPopupClosed = false;
        // Without clearing isClosing here, a reopened popup would skip its closing sequence after
        // all seven drops.
        isClosing = false;
        NoofReachedCutleryItems = 0;
        LoadingBar.GetComponent<Image>().fillAmount = 0.0f;
        for (int i = 0; i < 7; i++)
        {
            BottomBarMainItems[i].SetActive(true);
            BottomBarDragging[i].SetActive(true);
        }
        // All seven slot children start hidden and are revealed one by one as their flags arrive.
        OffCutlery.gameObject.transform.Find("1").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("2").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("3").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("4").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("5").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("6").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("7").gameObject.SetActive(false);
    }
    public void SaveAllPositions()
    {
        // The first five keys are the same keys the five-piece popup writes, so whichever popup
        // was enabled last holds those stored positions.
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item01Position, BottomBarDragging[0].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item02Position, BottomBarDragging[1].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item03Position, BottomBarDragging[2].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item04Position, BottomBarDragging[3].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item05Position, BottomBarDragging[4].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item06Position, BottomBarDragging[5].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item07Position, BottomBarDragging[6].transform.position.ToString());
    }
    IEnumerator ShowPopupParticles()
    {
        // All bursts share one Particles object, so the earliest burst to end hides it, even while
        // a later burst is still timing.
        Particles.SetActive(true);
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
        yield return new WaitForSeconds(1.0f);
        Particles.SetActive(false);
    }
}
