using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;





/// <summary>
/// Runs the deodorant refill popup. DeoRefillButton sets isDeoRefillSarted on press, and Update
/// polls that flag each frame through DeoRefillPressed. Each press plays a 1.2-second button
/// animation, then raises the can's top by 42.3 units and adds about a third to the loading bar.
/// Once the top passes 165, a particle effect plays and isDeoFull is set. Update also checks
/// isDeoFull, and once it is set it waits 1.5 seconds, starts the next tutorial and hides the
/// popup.
/// </summary>
public class DeoDorandPopup : MonoBehaviour {

    /// <summary>
    /// Height of the can's top, starting at 40. Its value sets how many refills are needed.
    /// </summary>
    private float DeoTopPosY;

    public Canvas MyCanvas;

    private int index;

    public Sprite FullDeoImage;

    public GameObject LoadingBar;

    /// <summary>
    /// True only when the popup is hidden before the deodorant is full.
    /// </summary>
    public static bool isDeoPopupClosed;



    void Start () {

        DeoTopPosY = 40f;

        index = 0;
    }
	
    /// <summary>
    /// The loading bar is emptied on every open, but the top is put back only when isDeoFull is
    /// "false".
    /// </summary>
    void OnEnable() {
        LoadingBar.GetComponent<Image>().fillAmount = 0f;
        StartCoroutine(TutorialManager01Hands.StartTutorialAfterDelay(1));
        ResetDeoDorant();
    }

    /// <summary>
    /// Every frame starts the close check and polls the refill flag.
    /// </summary>
    void Update () {

        StartCoroutine(ClosePopupAfterDeoDorantisReady());

        DeoRefillPressed();
    }

    public void HideDeoPopup() {

        Debug.Log("Level1: DeoDorand Popup Hidden.");

        TutorialManager01Hands.StopTutorial(1);
        MyCanvas.gameObject.transform.Find("DeoPopup").GetComponent<DeoRefillButtonAnim>().enabled = false;

        // A full can updates the side panel's Item3a sprite; otherwise the early-close flag is
        // set.
        if (PlayerPrefs.GetString(SharedPreferences.isDeoFull) == "true")
            MyCanvas.gameObject.transform.Find("SidePanel").gameObject.transform.Find("PanelDrag").gameObject.transform.Find("MainBarItem3").gameObject.transform.Find("Item3a").GetComponent<Image>().sprite = FullDeoImage;
        else
            isDeoPopupClosed =  true;

        gameObject.SetActive(false);
    }



    public void DeoRefillPressed()
    {        
        if (PlayerPrefs.GetString(SharedPreferences.isDeoRefillSarted) == "true")
        {
            Debug.Log("Level1: DeoDorand Refill Button Pressed.");

            SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.DeoRefillPress);

            // The flag is cleared at once so one press is handled only once.
            PlayerPrefs.SetString(SharedPreferences.isDeoRefillSarted, "false");

            TutorialManager01Hands.StopTutorial(1);

            // Marking the step incomplete keeps DeoRefillButtonAnim cycling its sprites until
            // StartRefillButtonAnimation sets it back to "true".
            PlayerPrefs.SetString(SharedPreferences.isDeoRefillStepCompleted, "false");
            MyCanvas.gameObject.transform.Find("DeoPopup").GetComponent<DeoRefillButtonAnim>().enabled = true;
            StartCoroutine(StartRefillButtonAnimation());
        }
    }

   
    IEnumerator StartRefillButtonAnimation() {

        yield return new WaitForSeconds(1.2f);

        PlayerPrefs.SetString(SharedPreferences.isDeoRefillStepCompleted, "true");
        MyCanvas.gameObject.transform.Find("DeoPopup").GetComponent<DeoRefillButtonAnim>().enabled = false;

        if (PlayerPrefs.GetString(SharedPreferences.isDeoFull) != "true") {

            // Worked through from 40, the top goes to 82.3, then 124.6, then 166.9. So the third
            // refill moves the top and also passes the second check in the same call.
            if (DeoTopPosY < 165f)
            {

                TutorialManager01Hands.StartTutorial(1);

                DeoTopPosY = DeoTopPosY + 42.3f;
                MyCanvas.gameObject.transform.Find("DeoPopup").gameObject.transform.Find("Top").gameObject.transform.localPosition = new Vector3(-4.499994f, DeoTopPosY, 0f);
                StartCoroutine(FillLoadingbar());
            }

            if (DeoTopPosY > 165f)
            {

                Debug.Log("Level1: DeoDorand is FULL.");

                TutorialManager01Hands.StopTutorial(1);
                // The flag is set only after a 1.5-second pause, so the close check waits for the
                // particle effect to start first.
                StartCoroutine(Level1Controller.StartTheParticlesAnim(5, true));

                yield return new WaitForSeconds(1.5f);
                PlayerPrefs.SetString(SharedPreferences.isDeoFull, "true");
            }

        }

        StopCoroutine(StartRefillButtonAnimation());
    }


    /// <summary>
    /// Does nothing until isDeoFull is "true". It then starts tutorial 9 on iPhone or tutorial 11
    /// on other devices and hides the popup.
    /// </summary>
    IEnumerator ClosePopupAfterDeoDorantisReady()
    {

        if(PlayerPrefs.GetString(SharedPreferences.isDeoFull) == "true")
        {
            yield return new WaitForSeconds(1.5f);

            if (MainMenuController.CheckDeviceType() == "iphone")
                TutorialManager01Hands.StartTutorial(9);
            else
                TutorialManager01Hands.StartTutorial(11);

            HideDeoPopup();
        }
            
    }

    /// <summary>
    /// Adds 0.02 every 0.05 seconds and stops once the running total passes 0.33. That is 17 steps,
    /// or 0.34 per refill, so three refills add about 1.02.
    /// </summary>
    IEnumerator FillLoadingbar() {

        float loadingAmount = 0;

        while (loadingAmount <= 0.33f)
        {
            yield return new WaitForSeconds(0.05f);

            LoadingBar.GetComponent<Image>().fillAmount = LoadingBar.GetComponent<Image>().fillAmount + 0.02f;
            loadingAmount = loadingAmount + 0.02f;
        }
    }

    public void ResetDeoDorant() {

        isDeoPopupClosed = false;

        PlayerPrefs.SetString(SharedPreferences.isDeoRefillSarted, "false");      

        // Only an explicit "false" resets the top. A missing key returns an empty string here and
        // leaves the top where it was.
        if (PlayerPrefs.GetString(SharedPreferences.isDeoFull) == "false")
        {
            DeoTopPosY = 40f;
            MyCanvas.gameObject.transform.Find("DeoPopup").gameObject.transform.Find("Top").gameObject.transform.localPosition = new Vector3(-4.499994f, DeoTopPosY, 0f);
        }
    }

   
}
