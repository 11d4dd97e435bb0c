using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Screen for nine decorations that are locked until a rewarded video is watched, or all unlocked
/// when the purchase flag in PlayerPrefs is "true".
/// </summary>
public class Decorations09 : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every instance and replaced with a fresh all-false array on each
    /// enable; unlocks gained by watching ads are not kept once the screen is shown again.
    /// </summary>
    public static bool[] Level9Deco;           // Array to refer the locked items Given by any player
    public GameObject[] AdImages;              // All Adimages to be enabled once the items are unlocked via ADS


    int CurrentItemNo;
    int TotalDecos;

    public GameObject noVideoPopup;



    // Use this for initialization
    void Start()
    {
        // Must match the length of AdImages, because RemoveAdImages indexes
        // AdImages[0..TotalDecos-1] every frame.
        TotalDecos = 9;
        Level9Deco = new bool[TotalDecos];

        // For Unity Ads
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(GameData.Instance.kUnityAdID, false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }

        // For AppLOVIN AD

        AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
        // Routes AppLovin's events to this object's onAppLovinEventReceived.
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.InitializeSdk();

        // Set Video Ready to show users
        AppLovin.PreloadInterstitial();
    }


    void OnEnable()
    {
        // OnEnable can run before Start on the first activation, when TotalDecos is still 0, which
        // gives an empty array here; Start then replaces it with the full nine-slot array.
        Level9Deco = new bool[TotalDecos];
        ResetAllItemsAtStart();
    }


    void Update()
    {
        // Runs every frame, so the overlays follow Level9Deco as soon as an ad callback flips a
        // slot.
        RemoveAdImages();
    }

    public void ResetAllItemsAtStart()
    {
        // 100 is outside 0..8, so a reward that arrives before any ShowVideoAds call throws an
        // IndexOutOfRangeException in RewardLockedItem rather than unlocking the wrong item.
        CurrentItemNo = 100;                                    // aasign bad value at start.
        noVideoPopup.SetActive(false);
        
        // Only the exact string "true" counts; a missing key or any other value leaves every item
        // locked.
        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")          // If NoAds , unlock all decoration items at once
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level9Deco[i] = true;                             //---------------------------mark decoartion item true
            }
        }
        else
        {
            for (int i = 0; i < TotalDecos; i++)                   // For all other normal cases where the player can watch the ads to unlock the items ------ LOCKED BY DEFAULT
            {
                Level9Deco[i] = false;
            }
        }

    }

    public void RemoveAdImages()
    {
        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")          // If NoAds , unlock all decoration items at once
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level9Deco[i] = true;                             //---------------------------mark decoartion item true
                AdImages[i].SetActive(false);                    //---------------------------disable all the UnlockThroughADS Overlay images
            }
        }
        else
        {
            for (int i = 0; i < TotalDecos; i++)                   // For all other normal cases where the player can watch the ads to unlock the items ------ LOCKED BY DEFAULT
            {
                if (Level9Deco[i])
                {
                    AdImages[i].SetActive(false);
                }
                else
                {
                    AdImages[i].SetActive(true);
                }
            }
        }
    }



    /// <summary>
    /// ItemNo must be 0..8 because it becomes the index used when the reward arrives. Unity Ads is
    /// tried first, AppLovin second, and the popup is shown only when neither has an ad ready.
    /// </summary>
    public void ShowVideoAds(int ItemNo)                           //=============================== Call Video Ad according to ItemID ============================= 
    {
        // For Unity Ads
        Advertisement.Initialize(GameData.Instance.kUnityAdID, false);

        // For AppLOVIN AD

        AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
        AppLovin.InitializeSdk();

        // Set Video Ready to show users
        AppLovin.PreloadInterstitial();




        // Set before showing, because both callbacks read CurrentItemNo to choose which slot to
        // unlock.
        CurrentItemNo = ItemNo;                                         // Set the current item No to refer when Ad calls back to Rewardfunction


        // For Unity Ads
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler;


        if (Advertisement.IsReady())
        {
            Debug.Log("- Advertisement.IsReady is True ");
            Advertisement.Show(null, options);                            // Call Unity Ads
        }
        else if (AppLovin.HasPreloadedInterstitial())
        {
            Debug.Log("-AppLovin is Ready. ");
            AppLovin.ShowInterstitial();                                 // Call AppLOvin Ad
        }
        else
        {
            ShowNoVideoPopup();                                          // Call NO Ad Popup
        }

    } // End OF Show ADS





    /// <summary>
    /// Only Finished grants the reward; Skipped and Failed leave the item locked.
    /// </summary>
    void AdCallbackhanler(ShowResult result)                      // Call Back Function called after UNITY Ad is Finished
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("-- Ad Finished. Rewarding player...");
                RewardLockedItem();                                                                                             //CALL UNLOCK FUNCTION
                break;
            case ShowResult.Skipped:
                Debug.Log("-- Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("-- Ad failed");
                break;
        }

    }





    /// <summary>
    /// String events from AppLovin. Pausing time and audio on display and restoring them on hide
    /// keeps gameplay frozen while the ad covers the screen.
    /// </summary>
    void onAppLovinEventReceived(string ev)                               // APP LOVIN AD Call BackS
    {

        Debug.Log(ev);
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            char[] separator = { '|' };
            var splitEvents = ev.Split(separator);
            // Expects an event shaped like "REWARDAPPROVEDINFO|amount|type"; fewer fields or a
            // non-numeric amount throws here.
            double amount = double.Parse(splitEvents[1]);           //amount given
            string type = splitEvents[2];                     //string type of reward
        }

        if (string.Equals(ev, "DISPLAYEDINTER") || string.Equals(ev, "VIDEOBEGAN"))
        {
            Time.timeScale = 0;                                 // Stop the clock
            AudioListener.pause = true;                             // Stop the audio
            Debug.LogError("AppLovin Starts");
        }

        if (string.Equals(ev, "HIDDENINTER") || string.Equals(ev, "VIDEOSTOPPED"))              // Callback called when the Ad Ends. Restart the game clock here
        {
            Time.timeScale = 1;                          //Start the clock once again
            AudioListener.pause = false;                 // Start the audio at the end of the Ad
            Debug.LogError("AppLovin Ends");
            // The reward is given whenever the ad is hidden or the video stops, with no check that
            // it was watched to the end.
            RewardLockedItem();

        }

        if (string.Equals(ev, "LOADEDINTER"))
        {

        }

        if (string.Equals(ev, "LOADFAILED"))
        {

        }


    }






    public void RewardLockedItem()                                    // Called back when Ad callback says Finished. Unlock the Item.
    {
        Level9Deco[CurrentItemNo] = true;

    }

    public void ShowNoVideoPopup()                                   //Show popup if no video available
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
        noVideoPopup.SetActive(true);
    }

    public void OKButtonPressed()
    {
        SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        noVideoPopup.SetActive(false);
    }


} // END OF CLASS
