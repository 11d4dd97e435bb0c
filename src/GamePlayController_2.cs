using UnityEngine;



/// <summary>
/// Clears the stored completion flags for items 1 to 5 of levels 4 to 6. It then turns on the level
/// object for the saved level number, so Levels holds those three levels in order.
/// </summary>
public class GamePlayController_2 : MonoBehaviour {

    private int currentLevelNo;

    public GameObject[] Levels;

    void Start () {

        ResetAllPreviousCompletedItems();

        currentLevelNo = PlayerPrefs.GetInt(SharedPreferences.CurrentLevelNo);
        // Level 4 maps to Levels[0] and level 6 to Levels[2]. A saved number below 4 or above 6
        // falls outside this array.
        Levels[currentLevelNo - 4].SetActive (true);

	}
	
	void Update () {
	
	}

    /// <summary>
    /// Writes "false" for all five items of levels 4, 5 and 6 on every Start, so progress within
    /// these levels is not kept between scene loads.
    /// </summary>
    public void ResetAllPreviousCompletedItems() {
        PlayerPrefs.SetString(SharedPreferences.isLevel04Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel04Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel04Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel04Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel04Item05Completed, "false");

        PlayerPrefs.SetString(SharedPreferences.isLevel05Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel05Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel05Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel05Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel05Item05Completed, "false");

        PlayerPrefs.SetString(SharedPreferences.isLevel06Item01Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel06Item02Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel06Item03Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel06Item04Completed, "false");
        PlayerPrefs.SetString(SharedPreferences.isLevel06Item05Completed, "false");
    }
}
