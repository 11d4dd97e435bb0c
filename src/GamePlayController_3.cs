using UnityEngine;



/// <summary>
/// Clears the stored completion flags for items 1 to 5 of levels 7 to 10. It then turns on the
/// level object for the saved level number, so Levels holds those four levels in order.
/// </summary>
public class GamePlayController_3 : MonoBehaviour {

    private int currentLevelNo;

    public GameObject[] Levels;

    void Start () {

        // The flags are cleared before the level is turned on, so the level starts with all of its
        // items marked incomplete.
        ResetAllPreviousCompletedItems();

        currentLevelNo = PlayerPrefs.GetInt(SharedPreferences.CurrentLevelNo);
        // Level 7 maps to Levels[0] and level 10 to Levels[3]. A saved number below 7 or above 10
        // falls outside this array.
        Levels[currentLevelNo - 7].SetActive (true);

	}
	
	void Update () {
	
	}

    /// <summary>
    /// Writes "false" for all five items of levels 7, 8, 9 and 10, which is twenty keys, on every
    /// Start. Levels from other groups are left as they are.
    /// </summary>
    public void ResetAllPreviousCompletedItems() {

        PlayerPrefs.SetString(SharedPreferences.isLevel07Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel07Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel07Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel07Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel07Item05Completed, "false");

        PlayerPrefs.SetString(SharedPreferences.isLevel08Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel08Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel08Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel08Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel08Item05Completed, "false");

        PlayerPrefs.SetString(SharedPreferences.isLevel09Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel09Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel09Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel09Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel09Item05Completed, "false");

        PlayerPrefs.SetString(SharedPreferences.isLevel10Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel10Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel10Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel10Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel10Item05Completed, "false");
    }
}
