/*
 * Tracks which of 46 level-8 decoration slots are unlocked in the static Level8Deco array, which
 * EyeShadeBar reads and a rewarded ad writes. ShowVideoAds records the requested slot and tries
 * Unity Ads first, then an AppLovin interstitial, then a no-video popup. Unity Ads grants the slot
 * through AdCallbackhanler on a finished view, and AppLovin through onAppLovinEventReceived when
 * its ad is hidden or its video stops. Every frame RemoveAdImages hides the ad badge of each
 * unlocked slot, and a stored all-decorations purchase unlocks every slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Decorations08 : MonoBehaviour {

	/// <summary>
	/// Static so EyeShadeBar can read it and RewardLockedItem can set it; Start and every OnEnable
	/// replace it with a fresh all-false array.
	/// </summary>
	public static bool[] Level8Deco;
	/// <summary>
	/// One badge per slot, indexed like Level8Deco, so it needs at least TotalDecos entries.
	/// </summary>
	public GameObject[] AdImages;
	private int CurrentItemNo, TotalDecos;

	public GameObject noVideoPopup;
	
	void Start () {
		TotalDecos = 46;
		Level8Deco = new bool[TotalDecos];

		if (Advertisement.isSupported) {
			Advertisement.Initialize (GameData.Instance.kUnityAdID, false);
		} else {
			Debug.Log("Platform not supported");
		}

		AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
		// Routes AppLovin's events to this object's onAppLovinEventReceived.
		AppLovin.SetUnityAdListener(gameObject.name);
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
	}

	void OnEnable () {
		// Unity calls OnEnable before Start, so on the first enable TotalDecos is still 0 and this
		// array stays empty until Start allocates the 46 slots.
		Level8Deco = new bool[TotalDecos];
		ResetAllItemsAtStart();
	}

	void Update () {
		RemoveAdImages ();	
	}

	public void ResetAllItemsAtStart () { 
		CurrentItemNo = 100;
		noVideoPopup.SetActive (false);
		
		// The purchase is stored as a string compared with "true"; any other stored value leaves
		// every slot locked.
		if (PlayerPrefs.GetString (SharedPreferences.isAllDecorationsPurchased) == "true") {
			for (int i = 0; i < TotalDecos; i++) {
				Level8Deco [i] = true;
			}
		} else {
			for (int i = 0; i < TotalDecos; i++) {
				Level8Deco [i] = false;
			}
		}
	}

	public void RemoveAdImages () {

		// Because this runs every frame from Update, the purchase flag also re-unlocks slots that
		// a reset or a new array has just cleared.
		if(PlayerPrefs.GetString(SharedPreferences.isAllDecorationsPurchased) == "true") {
			for (int i = 0; i < TotalDecos; i++) {
				Level8Deco [i] = true;
				AdImages[i].SetActive(false);
			}
		} else {
			for (int i = 0; i < TotalDecos; i++) {
				if(Level8Deco[i]) {
					AdImages [i].SetActive (false);
				} else {
					AdImages [i].SetActive (true);
				}
			}
		}

	}

	//Show Unity Video Ads
	
	public void ShowVideoAds (int ItemNo) {

		Advertisement.Initialize (GameData.Instance.kUnityAdID, false);
		
		AppLovin.SetSdkKey(GameData.Instance.kAppLovinID);
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
		
		// The reward step runs later from an ad callback, and this field is the only record of
		// which slot the ad was for.
		CurrentItemNo = ItemNo;
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackhanler;
		if (Advertisement.IsReady ()) {
			Debug.Log ("- Advertisement.IsReady is True ");
			// Passing null shows the default placement; only a Finished result reaches
			// RewardLockedItem.
			Advertisement.Show (null, options);
		} else {
			if(AppLovin.HasPreloadedInterstitial()) {
				Debug.Log ("-AppLovin is Ready. ");
				AppLovin.ShowInterstitial();
			} else {
			ShowNoVideoPopup();
			}
		}
	}

	void AdCallbackhanler (ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("-- Ad Finished. Rewarding player...");
			RewardLockedItem();
			break;
		case ShowResult.Skipped:
			Debug.Log ("-- Ad Skipped");				
			break;
		case ShowResult.Failed:
			Debug.Log ("-- Ad failed");
			break;
		}
	}
	
	// - - - - - - - - - - - - App Lovin Video Ad - - - - - - - - - - - - 
	
	void onAppLovinEventReceived (string ev) {
		Debug.Log (ev);
		if (ev.Contains ("REWARDAPPROVEDINFO")) {
			char[] delimiterChars = { '|' };
			string[] split = ev.Split(delimiterChars);     
			double revenue = double.Parse(split[1]);
			string Currency = split[2];         
		}
		if (string.Equals (ev, "DISPLAYEDINTER") || string.Equals (ev, "VIDEOBEGAN")) {
			// Freezes scaled time and all audio while the AppLovin ad is up; the hide and stop
			// events below restore both.
			Time.timeScale = 0f;
			AudioListener.pause = true;
			Debug.LogError ("AppLovin Starts");
		}
		if (string.Equals (ev, "HIDDENINTER") || string.Equals (ev, "VIDEOSTOPPED")) {
			Time.timeScale = 1f;
			AudioListener.pause = false;
			Debug.LogError ("AppLovin Ends");

			// On this path the slot is granted whenever the ad closes or its video stops, however
			// long it was watched.
			RewardLockedItem();
		}
		if (string.Equals (ev, "LOADEDINTER")) {
		}
		if (string.Equals (ev, "LOADFAILED")) {
		}		
	}	
	
	public void RewardLockedItem () {		
		// Only the flag changes here; the tapped item is not applied, so the player taps it again
		// to use it.
		Level8Deco[CurrentItemNo] = true;
	}

	public void ShowNoVideoPopup () {
		noVideoPopup.SetActive (true);
	}

	public void OKButtonPressed () {
		noVideoPopup.SetActive (false);
	}
	}
