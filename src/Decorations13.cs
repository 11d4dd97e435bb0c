/*
 * Tracks which of 78 decoration slots are unlocked, in a static bool array that other scripts
 * read, and unlocks one slot when the player watches an ad. A locked pick goes through
 * ShowVideoAds, which saves the slot index in PlayerPrefs and opens the store panel. ShowAds reads
 * that index back and shows a Unity Ads video or, failing that, a preloaded AppLovin interstitial,
 * and RewardLockedItem sets the slot's flag from those ad paths. Every frame each slot's ad badge
 * is shown or hidden to match its flag, and a stored all-purchased flag unlocks every slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
   
public class Decorations13 : MonoBehaviour {
	/// <summary>
	/// Static so other scripts can check slots without a reference; it is replaced with a fresh
	/// array in Start and on each enable, so unlocks last only while this object stays enabled.
	/// </summary>
	public static bool[] Level13Deco;
	public GameObject[] AdImages;
	private int CurrentItemNo;
	private int TotalDecos;

	public GameObject noVideoPopup;
	public GameObject DecoStore;

	void Start () {        
		TotalDecos = 78;
		Level13Deco = new bool[TotalDecos];
		if (Advertisement.isSupported) {
			Advertisement.Initialize (GameData.Instance.kUnityAdID, false);
		} else {
			Debug.Log ("Platform not supported");
		}
		AppLovin.SetSdkKey (GameData.Instance.kAppLovinID);
		// Routes AppLovin's events to this object's onAppLovinEventReceived.
		AppLovin.SetUnityAdListener (gameObject.name);
		AppLovin.InitializeSdk ();
		AppLovin.PreloadInterstitial ();
	}

	void OnEnable () {
		// On the first enable this runs before Start, while TotalDecos is still 0, so the 78-entry
		// array comes from Start.
		Level13Deco = new bool[TotalDecos];
		ResetAllItemsAtStart ();
	}

	void Update () {
		RemoveAdImages ();
	}

	public void ResetAllItemsAtStart() {
		CurrentItemNo = 100;
		noVideoPopup.SetActive (false);
		if (PlayerPrefs.GetString (SharedPreferences.isAllDecorationsPurchased) == "true") {
			for(int i = 0; i < TotalDecos; i++) {
				Level13Deco[i] = true;
			}
		} else {
			for(int i = 0; i < TotalDecos; i++) {
				Level13Deco[i] = false;
			}
		}
	}

	/// <summary>
	/// Runs every frame from Update, so AdImages must hold at least TotalDecos entries, one badge
	/// per slot index.
	/// </summary>
	public void RemoveAdImages() {
		if (PlayerPrefs.GetString (SharedPreferences.isAllDecorationsPurchased) == "true") {
			for(int i = 0; i < TotalDecos; i++) {
				Level13Deco[i] = true;
				AdImages[i].SetActive(false);
			}
		} else {
			for(int i = 0; i < TotalDecos; i++) {
				if(Level13Deco[i]) {
					AdImages[i].SetActive(false);
				} else {
					AdImages[i].SetActive(true);
				}
			}
		}
	}

	public void ShowVideoAds(int ItemNo) {
		PlayerPrefs.SetInt ("DecoItemNo",ItemNo);
		DecoStore.SetActive (true);
	}
	public void ShowAds() {
		Advertisement.Initialize (GameData.Instance.kUnityAdID, false);
		
		AppLovin.SetSdkKey (GameData.Instance.kAppLovinID);
		AppLovin.InitializeSdk ();
		AppLovin.PreloadInterstitial ();

		// Falls back to slot 1 when no index has been saved.
		CurrentItemNo = PlayerPrefs.GetInt ("DecoItemNo",1);
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackhanler;
		if (Advertisement.IsReady ()) {
			Debug.Log ("- Advertisement.IsReady is True ");
			Advertisement.Show(null, options);
		} else if(AppLovin.HasPreloadedInterstitial()) {
			Debug.Log ("-AppLovin is Ready. ");
			AppLovin.ShowInterstitial ();
			RewardLockedItem();
		} else {
			ShowNoVideoPopup();
		}
	}

	private void AdCallbackhanler(ShowResult result) {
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
	
	private void onAppLovinEventReceived(string ev) {
		Debug.Log (ev);
		// The event text is split on '|', and fields 1 and 2 are read as revenue and network name.
		if (ev.Contains ("REWARDAPPROVEDINFO")) {
			char[] separator = new char[]{ '|' };
			string[] adInfo = ev.Split (separator);
			
			double revenue = System.Double.Parse (adInfo [1]);
			string network = adInfo [2];
		}
		// Game time and audio are paused while an AppLovin ad is on screen and restored when it
		// closes.
		if (string.Equals (ev, "DISPLAYEDINTER") || string.Equals (ev, "VIDEOBEGAN")) {
			Time.timeScale = 0;
			AudioListener.pause = true;
			Debug.LogError("AppLovin Starts");
		}
		if (string.Equals (ev, "HIDDENINTER") || string.Equals (ev, "VIDEOSTOPPED")) {
			Time.timeScale = 1;
			AudioListener.pause = false;
			Debug.LogError("AppLovin Ends");
			RewardLockedItem();
		}
		if (string.Equals (ev, "LOADEDINTER")) {            
		}
		if (string.Equals (ev, "LOADFAILED")) {         
		}
	}

	public void RewardLockedItem() {
		Level13Deco [CurrentItemNo] = true;
	}

	public void ShowNoVideoPopup() {
		noVideoPopup.SetActive (true);
	}
}
