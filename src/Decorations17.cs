/*
 * Tracks which of 56 level-17 decorations are unlocked and shows a lock/ad image over each locked
 * one. An item counts as unlocked either through a stored all-decorations purchase flag or by
 * watching a video ad. ShowVideoAds records the item number, then tries Unity Ads first and
 * AppLovin second, and each network's completion path calls RewardLockedItem to set that item's
 * flag. Update re-syncs the ad images every frame from the static Level17Deco array, which
 * OnEnable recreates, so ad unlocks are cleared whenever the object is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;

public class Decorations17 : MonoBehaviour
{

    /// <summary>
    /// Static so other classes can read unlock state; the index is the decoration number and true
    /// means unlocked.
    /// </summary>
    public static bool[] Level17Deco;
    /// <summary>
    /// Parallel to Level17Deco: AdImages[i] covers decoration i, so it needs at least 56 entries.
    /// </summary>
    public GameObject[] AdImages;
    /// <summary>
    /// Item waiting for an ad reward; set by ShowVideoAds and read by RewardLockedItem.
    /// </summary>
    private int CurrentItemNo;
    private int TotalDecos;
    public GameObject noVideoPopup;

    // Use this for initialization
    void Start()
    {
        TotalDecos = 56;
        Level17Deco = new bool[TotalDecos];
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(GameData.Instance.kUnityAdID, false);
        }
        else
        {
            UnityEngine.Debug.Log("Platform not supported");
        }
        AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
        // Routes AppLovin's events to this object's onAppLovinEventReceived.
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
    }
    void OnEnable()
    {
        // On the first activation this runs before Start while TotalDecos is still 0, so the array
        // is empty until Start replaces it; on later enables it is 56 long and earlier ad unlocks
        // are lost.
        Level17Deco = new bool[TotalDecos];
        ResetAllItemsAtStart();
    }


    // Update is called once per frame
    void Update()
    {
        // Runs every frame so the overlays follow unlocks from either ad path without an explicit
        // refresh.
        RemoveAdImages();
    }

    public void ResetAllItemsAtStart()
    {
        CurrentItemNo = 100;
        noVideoPopup.SetActive(false);
        // The purchase flag is stored as the string "true"; any other value, including a missing
        // key, leaves every item locked.
        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level17Deco[i] = true;
            }
        }
        else
        {
            for (int j = 0; j < TotalDecos; j++)
            {
                Level17Deco[j] = false;
            }
        }
    }


    public void RemoveAdImages()
    {
        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level17Deco[i] = true;
                AdImages[i].SetActive(false);
            }
        }
        else
        {
            for (int j = 0; j < TotalDecos; j++)
            {
                if (Level17Deco[j])
                {
                    AdImages[j].SetActive(false);
                }
                else
                {
                    AdImages[j].SetActive(true);
                }
            }
        }
    }

    public void ShowVideoAds(int ItemNo)
    {
        // Both networks are re-initialized on each request before readiness is checked.
        Advertisement.Initialize(GameData.Instance.kUnityAdID, false);
        AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();

        CurrentItemNo = ItemNo;
        ShowOptions options = new ShowOptions();
        // Only Unity Ads invokes this callback; AppLovin results arrive through
        // onAppLovinEventReceived instead.
        options.resultCallback = AdCallbackhanler;

        if (Advertisement.IsReady())
        {
            UnityEngine.Debug.Log("- Advertisement.IsReady is True ");
            Advertisement.Show(null, options);
        }
        else if (AppLovin.HasPreloadedInterstitial())
        {
            UnityEngine.Debug.Log("-AppLovin is Ready. ");
            AppLovin.ShowInterstitial();
        }
        else
        {
            ShowNoVideoPopup();
        }
    }
    /// <summary>
    /// Only Finished grants the reward; Skipped or Failed leaves the item locked and shows no
    /// popup.
    /// </summary>
    void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                UnityEngine.Debug.Log("-- Ad Finished. Rewarding player...");
                RewardLockedItem();
                break;
            case ShowResult.Skipped:
                UnityEngine.Debug.Log("-- Ad Skipped");
                break;
            case ShowResult.Failed:
                UnityEngine.Debug.Log("-- Ad failed");

                break;
        }
    }

    private void onAppLovinEventReceived(string ev)
    {
        UnityEngine.Debug.Log(ev);
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            string[] tokens = ev.Split('|');
            double amount = double.Parse(tokens[1]);
            string label = tokens[2];
        }
        if (ev.Equals("DISPLAYEDINTER") || ev.Equals("VIDEOBEGAN"))
        {
            // Freezes game time and audio while the AppLovin interstitial is on screen.
            Time.timeScale = 0;
            AudioListener.pause = true; Debug.LogError("AppLovin Starts");
        }
        if (ev.Equals("HIDDENINTER") || ev.Equals("VIDEOSTOPPED"))
        {
            Time.timeScale = 1;
            AudioListener.pause = false; Debug.LogError("AppLovin Ends");
            // The reward is granted whenever the interstitial hides or the video stops, with no
            // completion check.
            RewardLockedItem();
        }
        if (ev.Equals("LOADEDINTER"))
        {
        }
        if (ev.Equals("LOADFAILED"))
        {
        }
    }

    public void RewardLockedItem()
    {
        // Uses the item number stored by the most recent ShowVideoAds call.
        Level17Deco[CurrentItemNo] = true;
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
