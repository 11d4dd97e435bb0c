using System;



using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Advertisements;





/// <summary>
/// Keeps the level's unlock state as eleven static flags in Level1Deco, which other scripts such as
/// BreakFastController read. Each frame it hides the ad badge over every unlocked item. When all
/// decorations are bought, it sets every flag to true. ShowVideoAds records the chosen item and
/// tries Unity Ads first, then an AppLovin interstitial, and shows a "no video" popup if neither is
/// ready. A finished Unity ad, or an AppLovin hide or stop event, unlocks the recorded item.
/// </summary>
public class Decorations01 : MonoBehaviour {



    public static bool[] Level1Deco;

    public GameObject[] AdImages;

    private int CurrentItemNo;

    public GameObject noVideoPopup;





    // Use this for initialization

    void Start () {

        // Unity calls OnEnable before Start, so on first activation this replaces the array
        // OnEnable filled with all-false values. In the bought case, RemoveAdImages sets it back
        // to true on the next frame.
        Level1Deco = new bool [11];



        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(GameData.Instance.kUnityAdID, false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
        AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
        // Routes AppLovin's events to this object's onAppLovinEventReceived.
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.InitializeSdk();



        AppLovin.PreloadInterstitial();
    }

    void OnEnable() {
        Level1Deco = new bool[11];
        ResetAllItemsAtStart();
    }

   

    void Update () {

        RemoveAdImages();
    }

    public void ResetAllItemsAtStart() {
        CurrentItemNo = 100;
        noVideoPopup.SetActive(false);

        // The purchase flag decides the starting state: all eleven items unlocked, or all locked.
        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
        {
            for (int i = 0; i < 11; i++)
                Level1Deco[i] = true;
        }
        else
        {
            for (int i = 0; i < 11; i++)
                Level1Deco[i] = false;
        }
    }

    /// <summary>
    /// Runs every frame and keeps AdImages[i] visible only while Level1Deco[i] is false, so
    /// AdImages needs eleven entries.
    /// </summary>
    public void RemoveAdImages() {

        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
        {
            for (int i = 0; i < 11; i++)
            {
                Level1Deco[i] = true;
                AdImages[i].SetActive(false);
            }
        }
        else {
            for (int i = 0; i < 11; i++)
            {
                if (Level1Deco[i] == true)
                    AdImages[i].SetActive(false);
                else
                    AdImages[i].SetActive(true);
            }
        }
    }



    /// <summary>
    /// Both SDKs are set up again before each show, and the item number is stored first so the
    /// later reward callback knows which slot to unlock.
    /// </summary>
    public void ShowVideoAds(int ItemNo) {

        Advertisement.Initialize(GameData.Instance.kUnityAdID, false);
        AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();

        CurrentItemNo = ItemNo;

        var options = new ShowOptions();
        options.resultCallback = AdCallbackhanler;

        if (Advertisement.IsReady())
        {
            Debug.Log("- Advertisement.IsReady is True ");
            Advertisement.Show(null, options);
        }
        else if (AppLovin.HasPreloadedInterstitial())
        {
            Debug.Log("-AppLovin is Ready. ");
            AppLovin.ShowInterstitial();
        }
        else {
            ShowNoVideoPopup();
        }
        
    }



    /// <summary>
    /// Only a Finished result unlocks the item; a skipped or failed ad leaves it locked.
    /// </summary>
    void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("-- Ad Finished. Rewarding player...");
                RewardLockedItem();
                break;
            case ShowResult.Skipped:
                Debug.Log("-- Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("-- Ad failed");
                break;
        }

    }

    private void onAppLovinEventReceived(string ev)
    {
        Debug.Log(ev);

        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            var parts = ev.Split('|');

            var amount = double.Parse(parts[1]);
            var currency = parts[2];
        }

        // Pauses game time and audio while an AppLovin ad is on screen.
        if (string.Equals(ev, "DISPLAYEDINTER") || string.Equals(ev, "VIDEOBEGAN"))
        {
            Time.timeScale = 0.0f;
            AudioListener.pause = true;
            Debug.LogError("AppLovin Starts");
        }

        // Resumes time and audio and unlocks the stored item. A second hide or stop event for the
        // same item just sets the same flag to true again.
        if (string.Equals(ev, "HIDDENINTER") || string.Equals(ev, "VIDEOSTOPPED"))
        {
            Time.timeScale = 1.0f;
            AudioListener.pause = false;
            Debug.LogError("AppLovin Ends");
            RewardLockedItem();

        }
    }





    public void RewardLockedItem() {
        Level1Deco[CurrentItemNo] = true;
    }



    public void ShowNoVideoPopup() {
        noVideoPopup.SetActive(true);
    }

    public void OKButtonPressed() {
        noVideoPopup.SetActive(false);

    }

  
}
