/*
 * Runs a refill popup for a deodorant item: each accepted press of the refill button animates for
 * 1.2 s, raises the popup's "Top" child by 42.3 units and adds about a third to a fill bar, and
 * the third refill marks it full. OnEnable plays a sound, empties the bar, schedules tutorial
 * pointer 5 and resets the position and the static flags. Update keeps starting a check that hides
 * the popup 1.5 s after isDeoFull becomes true. Hiding a full popup swaps the side-panel item to
 * the full sprite and makes it draggable. Other classes read the outcome through the static flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeoDorandPopup07 : MonoBehaviour {

    /// <summary>
    /// Local Y of the "Top" child. It starts at 40 and grows by 42.3 per refill, giving 82.3, 124.6
    /// and then 166.9.
    /// </summary>
    private float DeoTopPosY;
    public Canvas MyCanvas;

    public Sprite FullDeoImage;

    private int index;

    public GameObject LoadingBar;

    public GameObject Particles;
    /// <summary>
    /// Set 1.5 s after the top passes 165, and read by the close check that Update keeps starting.
    /// </summary>
    public static bool isDeoFull;
    /// <summary>
    /// canStartTutorial rises only when the popup closes full. isPopupClosed stays true only when
    /// it closes without being full.
    /// </summary>
    public static bool canStartTutorial;
    public static bool isPopupClosed;

    // Use this for initialization
    void Start()
    {
        DeoTopPosY = 40.0f;
        index = 0;
    }

    void OnEnable()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
        // Each refill adds about 0.34 to fillAmount, and Unity clamps the value to 1.
        LoadingBar.GetComponent<Image>().fillAmount = 0;
        StartCoroutine(TutorialManager07Popups.StartTutorialAfterDelay(5));

        // Runs on every enable, so reopening the popup starts again from an empty deodorant at Y
        // 40.
        ResetDeoDorant();
    }

    // Update is called once per frame
    void Update()
    {
        // A new check starts each frame, and a check only waits and hides once isDeoFull is true.
        StartCoroutine(ClosePopupAfterDeoDorantisReady());
    }

    public void HideDeoPopup()
    {
        Debug.Log("Level7: DeoDorand Popup Hidden.");
        TutorialManager07Popups.StopTutorial(5);
        this.MyCanvas.gameObject.transform.Find("DeoPopup").GetComponent<DeoRefillButtonAnim>().enabled = false;
        isPopupClosed = true;

        // When full, Item4a under SidePanel/PanelDrag/MainBarItem4 gets the full sprite and an
        // enabled drag handler, and its Button is switched off so it is dragged rather than
        // clicked. These Find names must match the hierarchy, or Find returns null.
        if(isDeoFull)
        {
            this.MyCanvas.gameObject.transform.Find("SidePanel").gameObject.transform.Find("PanelDrag").gameObject.transform.Find("MainBarItem4").gameObject.transform.Find("Item4a").GetComponent<Image>().sprite = FullDeoImage;
            this.MyCanvas.gameObject.transform.Find("SidePanel").gameObject.transform.Find("PanelDrag").gameObject.transform.Find("MainBarItem4").gameObject.transform.Find("Item4a").GetComponent<DragsHandler07>().enabled = true;
            this.MyCanvas.gameObject.transform.Find("SidePanel").gameObject.transform.Find("PanelDrag").gameObject.transform.Find("MainBarItem4").gameObject.transform.Find("Item4a").GetComponent<Button>().enabled = false;
            canStartTutorial = true;
            isPopupClosed = false;
        }
        else
        {
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        }
        this.gameObject.SetActive(false);
    }

    public void DeoRefillPressed()
    {
        // Presses count only while this PlayerPrefs string is "true". Setting it to "false"
        // ignores further presses until it is set back to "true".
        if(PlayerPrefs.GetString(SharedPreferences.isDeoRefillSarted) == "true")
        {
            Debug.Log("Level7: DeoDorand Refill Button Pressed.");
            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.DeoRefillPress);
            PlayerPrefs.SetString(SharedPreferences.isDeoRefillSarted, "false");
            TutorialManager07Popups.StopTutorial(5);
            // Stays "false" during the 1.2 s animation and becomes "true" when the animation ends.
            PlayerPrefs.SetString(SharedPreferences.isDeoRefillStepCompleted, "false");
            this.MyCanvas.gameObject.transform.Find("DeoPopup").GetComponent<DeoRefillButtonAnim>().enabled = true;
            StartCoroutine(StartRefillButtonAnimation());
        }
    }

    IEnumerator StartRefillButtonAnimation()
    {
        yield return new WaitForSeconds(1.2f);
        PlayerPrefs.SetString(SharedPreferences.isDeoRefillStepCompleted, "true");
        this.MyCanvas.gameObject.transform.Find("DeoPopup").GetComponent<DeoRefillButtonAnim>().enabled = false;

        // Trace from 40: the first two refills reach 82.3 and 124.6, and the third reaches 166.9.
        // Because the second test follows the first, the raise that crosses 165 is detected in the
        // same run.
        if (isDeoFull == false)
        {
            if (DeoTopPosY < 165.0f)
            {
                DeoTopPosY = DeoTopPosY + (42.3f);
                this.MyCanvas.gameObject.transform.Find("DeoPopup").gameObject.transform.Find("Top").gameObject.transform.localPosition = new Vector3(-4.499994f, DeoTopPosY, 0f);
                StartCoroutine(FillLoadingbar());
            }
            if (DeoTopPosY > 165.0f)
            {
                Debug.Log("Level7: DeoDorand is FULL.");
                Particles.SetActive(true);
                SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
                // isDeoFull is set only after this 1.5 s particle wait, so the close delay starts
                // after it.
                yield return new WaitForSeconds(1.5f);
                isDeoFull = true;
            }

        }

        StopCoroutine(StartRefillButtonAnimation());
    }

    IEnumerator ClosePopupAfterDeoDorantisReady()
    {
        if (isDeoFull == true)
        {
            yield return new WaitForSeconds(1.5f);
            HideDeoPopup();
        }
        
    }

    IEnumerator FillLoadingbar()
    {
        float loadingAmount = 0f;
        // Adds 0.02 every 0.05 s until the local total exceeds 0.33. That is 17 steps, about 0.34
        // of the bar over about 0.85 s.
        while (loadingAmount <= 0.33f)
        {
            yield return new WaitForSeconds(0.05f);
            LoadingBar.GetComponent<Image>().fillAmount = LoadingBar.GetComponent<Image>().fillAmount + 0.02f;
            loadingAmount += 0.02f;
        }
    }

    public void ResetDeoDorant()
    {
        isDeoFull = false;
        isPopupClosed = false;
        canStartTutorial = false;

        if (isDeoFull == false)
        {
            DeoTopPosY = 40.0f;
            this.MyCanvas.gameObject.transform.Find("DeoPopup").gameObject.transform.Find("Top").gameObject.transform.localPosition = new Vector3(-4.499994f, DeoTopPosY, 0f);
        }
    }

}
