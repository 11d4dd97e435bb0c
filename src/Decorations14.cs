/*
 * Tracks which of 72 level 14 decorations are unlocked, keeps an ad image over each locked one,
 * and unlocks one item after the player watches an ad. ShowVideoAds stores the chosen item number
 * in PlayerPrefs and opens DecoStore; ShowAds later reads it back and tries Unity Ads, then an
 * AppLovin interstitial, and otherwise shows a popup. Both the Unity Ads callback and AppLovin's
 * events lead to RewardLockedItem. Update redraws the ad images every frame, and a stored
 * all-purchased flag overrides the array there.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Decorations14 : MonoBehaviour
{
    /// <summary>
    /// Static, so one array is shared by all instances; slot i is decoration i and matches
    /// AdImages[i].
    /// </summary>
    public static bool[] Level14Deco;

    public GameObject[] AdImages;
    int CurrentItemNo;
    int TotalDecos;
    public GameObject noVideoPopup;
    public GameObject DecoStore;
    // Start is called before the first frame update
    void Start()
    {
        // Unity calls OnEnable before Start on first activation, when this is still 0, so the
        // array allocated next replaces the empty one made there.
        TotalDecos = 72;
        Level14Deco = new bool[TotalDecos];
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(GameData.Instance.kUnityAdID, false);
        }
        else
        {
            Debug.Log(string.Format("Platform not supported"));
        }
        AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
        // Routes AppLovin's events to this object's onAppLovinEventReceived.
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
    }
    void OnEnable()
    {
        // Re-enabling drops the unlocks earned from ads; only the all-purchased flag is restored
        // by the call below.
        Level14Deco = new bool[TotalDecos];
        ResetAllItemsAtStart();
    }
    // Update is called once per frame
    void Update()
    {
        RemoveAdImages();
    }
    public void ResetAllItemsAtStart()
    {
        // ShowAds replaces 100 with the stored item number before it shows an ad.
        CurrentItemNo = 100;
        noVideoPopup.SetActive(false);
        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level14Deco[i] = true;
            }
        }
        else
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level14Deco[i] = false;
            }
        }
            

    }
    /// <summary>
    /// Called every frame, so an unlock or purchase shows up on the next frame; AdImages needs at
    /// least TotalDecos entries.
    /// </summary>
    public void RemoveAdImages()
    {
        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level14Deco[i] = true;
                AdImages[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                if (Level14Deco[i] == true)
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

    public void ShowVideoAds(int ItemNo)
    {
        // Kept in PlayerPrefs so that ShowAds can read it back later; ShowAds falls back to 1 if
        // the key is missing.
        PlayerPrefs.SetInt("DecoItemNo", ItemNo);    
        DecoStore.SetActive(true);
    }
    public void ShowAds()
    {
        Advertisement.Initialize(GameData.Instance.kUnityAdID, false);
        AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        CurrentItemNo = PlayerPrefs.GetInt("DecoItemNo", 1);
        var options = new ShowOptions { resultCallback = AdCallbackhanler };
        // On the Unity path the reward waits for AdCallbackhanler; on the AppLovin path the item
        // unlocks right after the interstitial is shown.
        if (Advertisement.IsReady())
        {
            Debug.Log(string.Format("- Advertisement.IsReady is True "));
            Advertisement.Show(options: options);
        }
        else if (AppLovin.HasPreloadedInterstitial())
        {
            Debug.Log(string.Format("-AppLovin is Ready. "));
            AppLovin.ShowInterstitial();
            RewardLockedItem();
        }
        else
        {
            ShowNoVideoPopup();             
        }
    }
    /// <summary>
    /// Only a Finished result unlocks the item; Skipped and Failed only log.
    /// </summary>
    void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log(string.Format("-- Ad Finished. Rewarding player..."));
                RewardLockedItem();
                break;
            case ShowResult.Skipped:
                Debug.Log(string.Format("-- Ad Skipped"));
                break;
            case ShowResult.Failed:
                Debug.Log(string.Format("-- Ad failed"));
                break;
        }
    }
    void onAppLovinEventReceived(string ev)
    {
        Debug.Log(ev);
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            //in case of rewarded video, we can model reward data
            //REWARDAPPROVEDINFO|{Amount}|{Type}
            char[] delimiterChars = { '|' };
            string[] words = ev.Split(delimiterChars);
            double amount = double.Parse(words[1]);
            string type = words[2];
        }
        // A display or video-start event freezes game time and audio; a hide or video-stop event
        // restores both and unlocks the current item.
        if (string.Equals(ev, "DISPLAYEDINTER") || string.Equals(ev, "VIDEOBEGAN"))
        {
            //pause game
            Time.timeScale = 0;
            AudioListener.pause = true;
            Debug.LogError("AppLovin Starts");
        }
        if (string.Equals(ev, "HIDDENINTER") || string.Equals(ev, "VIDEOSTOPPED"))
        {
            //unpause game
            Time.timeScale = 1;
            AudioListener.pause = false;
            Debug.LogError("AppLovin Ends");
            RewardLockedItem();
        }
        if (string.Equals(ev, "LOADEDINTER"))
        {
            //inter loaded
        }
        if (string.Equals(ev, "LOADFAILED"))
        {
            //inter failed
        }
    }
    public void RewardLockedItem()
    {
        Level14Deco[CurrentItemNo] = true;        
    }
    
    public void ShowNoVideoPopup()
    {
        noVideoPopup.SetActive(true);
    }
    public void OKButtonPressed()
    {
        noVideoPopup.SetActive(false);
    }
}
