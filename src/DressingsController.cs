/*
 * Plays a dressing screen. Each time it is enabled, it reveals the background, character,
 * scrollbar and complete button in turn, about 3.5 seconds in all. Pressing complete starts
 * particles and saves level progress to PlayerPrefs. After 4.5 seconds it hides the gameplay
 * canvas and shows the game-over canvas, from which the spin wheel opens.
 */
using UnityEngine;
using System.Collections;

public class DressingsController : MonoBehaviour {

	public GameObject BG;
    public GameObject Character;
    public GameObject Scrollbar;
    public GameObject completeBtn;
    public GameObject spinwheel;
    public Canvas GamePlayCanvas;
    public Canvas GameOverCanvas;

    /// <summary>
    /// Start runs only once, so the opening sound plays on the first enable, while OnEnable replays
    /// the reveal every time.
    /// </summary>
    private void Start()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.DressingOpen);
    }

    void OnEnable()
    {
        StartCoroutine(StartAnimation());
    }

    void Update()
    {

    }

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(1);
        BG.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        Character.SetActive(true);

        yield return new WaitForSeconds(1);
        Scrollbar.SetActive(true);

        yield return new WaitForSeconds(1);
        completeBtn.SetActive(true);
    }

    public void onCompleteButton()
    {
        StartCoroutine(Level4Controller.StartTheParticlesAnim(1 , false));
        StartCoroutine(ShowSpinWheelAfterLevelCompletion());
    }

    IEnumerator ShowSpinWheelAfterLevelCompletion()
    {
        // Progress is saved before the wait, so it persists even if this object is disabled during
        // the delay.
        PlayerPrefs.SetInt(SharedPreferences.NoOfCompletedLevels, 4);
        PlayerPrefs.SetInt(SharedPreferences.LevelsWon, 4);
        PlayerPrefs.SetString(SharedPreferences.LockRemoved[4], "true");
        yield return new WaitForSeconds(4.5f);
        ShowGameOver();
    }

    public void ShowGameOver()
    {
        GamePlayCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        GamePlayCanvas.gameObject.SetActive(false);
        GameOverCanvas.gameObject.SetActive(true);
    }
    public void onSpinWheel()
    {
        GameObject.Find("Level4").gameObject.SetActive(false);
        spinwheel.SetActive(true);
    }
}
