using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Decorations05 : MonoBehaviour
{

	public GameObject[] AdImages;
	private int CurrentItemNo;
	private int TotalDecos;
	public GameObject noVideoPopup;
	public static bool[] Level5Deco;
	// Use this for initialization
	void Start()
	{
		TotalDecos = 40;
		Level5Deco = new bool[TotalDecos];

		#if UNITY_ANDROID
		if (Advertisement.isSupported)
		{
			Advertisement.Initialize(GameData.Instance.kUnityAdID,false);
		}
		else
		{
		Debug.Log("Platform not supported");
		}
		#endif


		AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
		// Routes AppLovin's events to this object's onAppLovinEventReceived.
		AppLovin.SetUnityAdListener(gameObject.name);
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
	}
	void OnEnable()
	{
		Level5Deco = new bool[TotalDecos];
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
		noVideoPopup.SetActive(false);

		if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
		{
			for (int i = 0; i < TotalDecos; i++)
			{
				Level5Deco[i] = true;
			}
		}
		else
		{
			for (int i = 0; i < TotalDecos; i++)
			{
				Level5Deco[i] = false;
			}
		}
	}

	public void RemoveAdImages()
	{
		if (PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true")
		{
			for (int i = 0; i < TotalDecos; i++)
			{
				Level5Deco[i] = true;
				AdImages[i].SetActive(false);	
			
			}
		}
		else
		{
			for (int i = 0; i < TotalDecos; i++)
			{
				if (Level5Deco[i])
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
		#if UNITY_ANDROID
		Advertisement.Initialize(GameData.Instance.kUnityAdID,false);
		#endif

		#if UNITY_IOS
		Advertisement.Initialize(GameData.Instance.kUnityAdID,false);
		#endif

		AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
		CurrentItemNo = ItemNo;
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhanler;

		#if UNITY_ANDROID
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
		else
		{
			ShowNoVideoPopup();
		}
		#endif

		#if UNITY_IOS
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
		else
		{
			ShowNoVideoPopup();
		}
		#endif



	}

	private void AdCallbackhanler(ShowResult result)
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
	#region Checking events

	private void onAppLovinEventReceived(string ev)
	{

		Debug.Log(ev);

		if (ev.Contains("REWARDAPPROVEDINFO"))
		{
			char[] delimitedChars = {'|'};
			string[] words = ev.Split(delimitedChars);
			double amount = double.Parse(words[1]);
			string currency = words[2];
		}

		// Pause your game when an ad is shown.
		if (string.Equals(ev, "DISPLAYEDINTER") || string.Equals(ev, "VIDEOBEGAN"))
		{
			Time.timeScale = 0;
			AudioListener.pause = true;
			Debug.LogError("AppLovin Starts");
		}
		// Resume your game when an ad is closed.
		if (string.Equals(ev, "HIDDENINTER") || string.Equals(ev, "VIDEOSTOPPED"))
		{
			Time.timeScale = 1;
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

	#endregion
	public void RewardLockedItem()
	{
		Level5Deco[CurrentItemNo] = true;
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
