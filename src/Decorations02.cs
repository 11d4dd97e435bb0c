/*
 * Tracks which of 27 decorations are unlocked in the static Level2Deco array that
 * BottomBarController reads, and unlocks one by playing an ad. ShowVideoAds records the requested
 * index and then tries a Unity Ads video, then an AppLovin interstitial, and otherwise shows a
 * no-video popup. A finished Unity ad or a hidden AppLovin ad calls RewardLockedItem on that
 * index. Each frame, RemoveAdImages hides the ad badge over every unlocked item, and a stored
 * purchase flag of "true" unlocks them all.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Decorations02 : MonoBehaviour
{
	/// <summary>
	/// Static so BottomBarController can check locks without a reference to this object.
	/// </summary>
	public static bool[] Level2Deco;
	public GameObject[] AdImages;


    int CurrentItemNo;
    int TotalDecos;
	public GameObject noVideoPopup;
	// Use this for initialization
	void Start()
	{
        // OnEnable runs before Start, so on the first enable TotalDecos is still 0 and Level2Deco
        // is empty. This allocation replaces it with 27 false flags; only later re-enables go
        // through the PlayerPrefs reset.
        TotalDecos = 27;

        Level2Deco = new bool[TotalDecos];
		noVideoPopup.SetActive(false);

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

    private void OnEnable()
    {
        Level2Deco = new bool[TotalDecos];
        ResetAllItemsAtStart();
    }


    // Update is called once per frame
    void Update()
	{
		RemoveAdImages();
	}


    public void ResetAllItemsAtStart()
    {
        CurrentItemNo = 100;

        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level2Deco[i] = true;
            }
        }
        else
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level2Deco[i] = false;
            }
        }
    }

    /// <summary>
    /// Runs every frame, so AdImages needs at least TotalDecos entries, matched by index to
    /// Level2Deco.
    /// </summary>
    public void RemoveAdImages()
    {
        if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                Level2Deco[i] = true;
                AdImages[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < TotalDecos; i++)
            {
                if (Level2Deco[i] == true)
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

		Advertisement.Initialize(GameData.Instance.kUnityAdID, false);

		AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();


		// Kept so the asynchronous reward callbacks know which flag to set.
		CurrentItemNo = ItemNo;

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhanler;

		if (Advertisement.IsReady())
		{
            Debug.Log("- Advertisement.IsReady is True ");
			Advertisement.Show(options: options);
		}
		else if (AppLovin.HasPreloadedInterstitial())
		{
            Debug.Log("-AppLovin is Ready. ");
			AppLovin.ShowInterstitial();
		}
		else
		{
			ShowNoVideoPopup();
		}
	}

	void AdCallbackhanler(ShowResult result)
	{

		switch (result)
		{
			// Only a fully watched Unity ad unlocks the item.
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

	void onAppLovinEventReceived(string ev)
	{
        Debug.Log(ev);

		if (ev.Contains("REWARDAPPROVEDINFO"))
		{
			var parts = ev.Split('|');
			var amt = double.Parse(parts[1]); // Useless in this example, but may be important to your app's logic if the currency amount can change server side.
			var type = parts[2];


		}
		if (string.Equals(ev, "DISPLAYEDINTER") || string.Equals(ev, "VIDEOBEGAN"))
		{

			Time.timeScale = 0; // Pause the game
			AudioListener.pause = true;
			Debug.LogError("AppLovin Starts");
		}
		// Any hide or video stop resumes the time and audio paused above and unlocks the stored
		// item.
		if (string.Equals(ev, "HIDDENINTER") || string.Equals(ev, "VIDEOSTOPPED"))
		{

			Time.timeScale = 1; // Resume the game
			AudioListener.pause = false;
			Debug.LogError("AppLovin Ends");
			RewardLockedItem();
		}
		if (string.Equals(ev, "LOADEDINTER"))
		{

		}
		if (string.Equals(ev, "LOADFAILED"))
		{

		}
	}


	public void RewardLockedItem()
	{
        Level2Deco[CurrentItemNo] = true;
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
