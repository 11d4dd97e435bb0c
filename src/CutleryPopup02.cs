/*
 * Runs a drag-and-drop popup in which five cutlery pieces are moved from a bottom bar onto a
 * layout. Drops are reported through static flags on Item09, which Update polls every frame. Each
 * consumed flag hides that piece's bar slots, shows the matching numbered child under OffCutlery,
 * raises the shared static counter and adds one step to the loading bar. A delayed check, started
 * from Update, closes the popup once the counter reaches five, saves the completion key and sets
 * isPopupClosed. OnEnable resets everything and stores the pieces' starting positions in
 * PlayerPrefs, so each reopening starts from the same state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CutleryPopup02 : MonoBehaviour
{

    public GameObject[] BottomBarDragging;
    public GameObject[] BottomBarMainItems;
    public Sprite[] BottomBarImages;
    /// <summary>
    /// Static, so shared by every instance. It counts consumed drop flags since the last reset, and
    /// the completion check closes the popup once it reaches 5.
    /// </summary>
    public static int NoofReachedCutleryItems;
    public GameObject OffCutlery;
    public GameObject LoadingBar;
    public GameObject Particles;
    /// <summary>
    /// Cleared when the popup is enabled and set when it hides itself, so other code can poll it to
    /// learn the popup has finished.
    /// </summary>
    public static bool isPopupClosed;
    // Use this for initialization
    void Start()
    {
        // Start runs once, after the first OnEnable, so this repeat of the counter and bar reset
        // only affects the first showing; later reopenings rely on ResetAllObjectsAtStart.
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
        LoadingBar.GetComponent<Image>().fillAmount = 0f;
        NoofReachedCutleryItems = 0;
    }

    void OnEnable()
    {
        // The reset runs first, so the counter and bar are cleared and all pieces are active again
        // before their positions are saved and before the next Update polls any drop flag.
        ResetAllObjectsAtStart();
        SaveAllPositions();
        StartCoroutine(StartTutorial());
    }
    // Update is called once per frame
    void Update()
    {
        CheckCutleryItemsReached();
        // A new wait-and-check coroutine starts every frame. When one of them hides the popup,
        // deactivating the object stops all the others still waiting.
        StartCoroutine(HideAfterCompletion());
        if (NoofReachedCutleryItems >= 5)
        {
        }

    }
    IEnumerator StartTutorial()
    {
        yield return new WaitForSeconds(0.8f);
        // Transform.Find with a plain name searches only direct children, so the arrow must be a
        // direct child named exactly TutorialArrow.
        transform.Find("TutorialArrow").gameObject.SetActive(true);
    }
    public void CheckCutleryItemsReached()
    {
        // Each block clears its flag before acting, so one drop is counted once. If several flags
        // are set in the same frame, this one call consumes all of them, and each adds a count, a
        // particle burst and a bar step.
        if(Item09.isCutleryPopup02Item01Reached)
        {
            Item09.isCutleryPopup02Item01Reached = false;
            transform.Find("TutorialArrow").gameObject.SetActive(false);
            OffCutlery.gameObject.transform.Find("1").gameObject.SetActive(true);
            BottomBarDragging[0].SetActive(false);
            BottomBarMainItems[0].SetActive(false);
            NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
        }
        if (Item09.isCutleryPopup02Item02Reached)
        {
            Item09.isCutleryPopup02Item02Reached = false;
            transform.Find("TutorialArrow").gameObject.SetActive(false);
            OffCutlery.gameObject.transform.Find("2").gameObject.SetActive(true);
            BottomBarDragging[1].SetActive(false);
            BottomBarMainItems[1].SetActive(false);
            NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
        }
        if (Item09.isCutleryPopup02Item03Reached)
        {
            Item09.isCutleryPopup02Item03Reached = false;
            transform.Find("TutorialArrow").gameObject.SetActive(false);
            OffCutlery.gameObject.transform.Find("3").gameObject.SetActive(true);
            BottomBarDragging[2].SetActive(false);
            BottomBarMainItems[2].SetActive(false);
            NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
        }
        if (Item09.isCutleryPopup02Item04Reached)
        {
            Item09.isCutleryPopup02Item04Reached = false;
            transform.Find("TutorialArrow").gameObject.SetActive(false);
            OffCutlery.gameObject.transform.Find("4").gameObject.SetActive(true);
            BottomBarDragging[3].SetActive(false);
            BottomBarMainItems[3].SetActive(false);
            NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
        }
        if (Item09.isCutleryPopup02Item05Reached)
        {
            Item09.isCutleryPopup02Item05Reached = false;
            transform.Find("TutorialArrow").gameObject.SetActive(false);
            OffCutlery.gameObject.transform.Find("5").gameObject.SetActive(true);
            BottomBarDragging[4].SetActive(false);
            BottomBarMainItems[4].SetActive(false);
            NoofReachedCutleryItems++;
            StartCoroutine(ShowPopupParticles());
            StartCoroutine(FillLoadingbar());
        }
    }
    public void SetTheRequiredCutleryImages()
    {
        // Gives the draggable piece and the fixed slot at index i the same sprite i and shows the
        // slot, so BottomBarImages needs at least five entries.
        for (int i = 0; i < 5; i++)
        {
            BottomBarDragging[i].GetComponent<Image>().sprite = BottomBarImages[i];
            BottomBarMainItems[i].GetComponent<Image>().sprite = BottomBarImages[i];
            BottomBarMainItems[i].SetActive(true);
        }


    }
    IEnumerator HideAfterCompletion()
    {
        yield return new WaitForSeconds(0.5f);
        // The counter is read after the 0.5 s wait, so any pending check whose wait ends after the
        // fifth drop passes; the first one to finish its extra second hides the popup.
        if (NoofReachedCutleryItems >= 5)
        {
            Particles.SetActive(true);
            PlayerPrefs.SetString(SharedPreferences.isLevel09Item03Completed, "true");
            yield return new WaitForSeconds(1.0f);
            Particles.SetActive(false);
            HideCutleryPopup02();
        }
    }
    public void HideCutleryPopup02()
    {
        Debug.Log("Level09: Cutlery Popup02 Closed.");
        isPopupClosed = true;
        transform.Find("TutorialArrow").gameObject.SetActive(false);
        // Deactivating also stops every coroutine on this component, including pending completion
        // checks and bar fills. OnEnable runs again when the object is reactivated.
        gameObject.SetActive(false);
    }
    IEnumerator FillLoadingbar()
    {
        // Adds 0.01 to the bar every 0.02 s while the local total is at most 1/5 = 0.2, so one
        // drop adds about 0.2 over roughly 0.4 s, and five drops bring the bar to about full.
        // Fills started close together run in parallel and their amounts add up.
        float loadingAmount = 0;
        int NoOfStepsToComplete = 5;
        float division = 1.0f / NoOfStepsToComplete;
        while (loadingAmount <= division)
        {
            yield return new WaitForSeconds(0.02f);
            LoadingBar.GetComponent<Image>().fillAmount = LoadingBar.GetComponent<Image>().fillAmount + 0.01f;
            loadingAmount = loadingAmount + 0.01f;
        }
    }
    public void ResetAllObjectsAtStart()
    {
        isPopupClosed = false;
        NoofReachedCutleryItems = 0;
        LoadingBar.GetComponent<Image>().fillAmount = 0.0f;
        for (int i = 0; i < 5; i++)
        {
            BottomBarMainItems[i].SetActive(true);
            BottomBarDragging[i].SetActive(true);
        }
        OffCutlery.gameObject.transform.Find("1").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("2").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("3").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("4").gameObject.SetActive(false);
        OffCutlery.gameObject.transform.Find("5").gameObject.SetActive(false);
    }
    public void SaveAllPositions()
    {
        // Each piece's starting world position is saved as Vector3.ToString text under its own
        // key, in bar order from index 0 to 4.
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item01Position, BottomBarDragging[0].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item02Position, BottomBarDragging[1].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item03Position, BottomBarDragging[2].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item04Position, BottomBarDragging[3].transform.position.ToString());
        PlayerPrefs.SetString(SharedPreferences.CutleryPopup02Item05Position, BottomBarDragging[4].transform.position.ToString());
    }

    IEnumerator ShowPopupParticles()
    {
        // Overlapping bursts share one Particles object, so the first to finish its second hides
        // it even if a later burst has started since.
        Particles.SetActive(true);
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
        yield return new WaitForSeconds(1.0f);
        Particles.SetActive(false);
    }
}
