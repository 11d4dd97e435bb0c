/*
 * Shows the stored current level when its scene starts. Start first writes "false" into the
 * item-completion keys of levels 1 to 3, then reads the level number saved under
 * SharedPreferences.CurrentLevelNo and activates the matching entry of Levels.
 */
using UnityEngine;

public class GamePlayController_1 : MonoBehaviour {

    private int currentLevelNo;
    public GameObject[] Levels;

    private void Start()
    {
        ResetAllPreviousCompletedItems();

        // A missing key reads as 0 and Levels is indexed from zero, so the saved number must be 1
        // to Levels.Length. A saved 3 activates Levels[2], a saved 0 throws, and other entries
        // keep the active state set in the scene.
        currentLevelNo = PlayerPrefs.GetInt(SharedPreferences.CurrentLevelNo);
        Levels[currentLevelNo -  1].SetActive(true);
    }

    void Update()
    {

    }

    public void ResetAllPreviousCompletedItems()
    {
        // Values go in as text, so readers must use GetString and compare against "false". The
        // per-level completed keys are left as they were.
        PlayerPrefs.SetString(SharedPreferences.isLevel01Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel01Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel01Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel01Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel01Item05Completed, "false");

        PlayerPrefs.SetString(SharedPreferences.isLevel02Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel02Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel02Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel02Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel02Item05Completed, "false");

        PlayerPrefs.SetString(SharedPreferences.isLevel03Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel03Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel03Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel03Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel03Item05Completed, "false");
    }
}
