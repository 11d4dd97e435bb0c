/*
 * Runs one dress-up level, in which the player picks one option in each of nine categories for a
 * character and the level ends once all nine are done. When the object is enabled, OnEnable clears
 * the saved progress flags, resets the outfit and opens the side panel, which in turn starts the
 * first tutorial step. It also starts two coroutines that run until stopped: a blink loop and a
 * completion poll. A main-bar button opens a category bar, each OnClick handler applies a sprite
 * and writes that category's "true" flag to PlayerPrefs, and HideActiveBar closes the bar and
 * moves on to the next tutorial step. PlayerPrefs string flags are the only shared progress state:
 * the handlers write them, and OpenTargetBook, HideActiveBar and LevelCompleted read them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class Level14Controller : MonoBehaviour {
	public Canvas Level14Canvas;
	public Canvas GameOverCanvas;
	public GameObject MainSidePanel;
	public GameObject MainCharacter;
	public GameObject ProToolStore;
	/// <summary>
	/// One tick per category, indexed 0 to 8 in the same order as the Item01 to Item09 flags;
	/// OpenTargetBook and HideTargetBook both assume at least nine entries.
	/// </summary>
	public GameObject[] TargetBookTicks;
	/// <summary>
	/// Index 0 is the short burst shown after each pick, and index 1 is the longer effect for a
	/// finished set.
	/// </summary>
	public GameObject[] Particles;
	/// <summary>
	/// Entries are revealed one at a time by ShowSidePanelAndCharacter, which reads indices 0 to 8.
	/// </summary>
	public GameObject[] MainSidePanelItems;
	/// <summary>
	/// Assigned from Particles in OnEnable, so it holds the array of whichever instance was enabled
	/// most recently.
	/// </summary>
	public static GameObject[] ParticlesStatic;

	private Vector3 mousePos;
	/// <summary>
	/// Start runs once, after the first OnEnable, so the render mode and looping music are set only
	/// on the first activation. ShowGameOver later switches the canvas back to overlay.
	/// </summary>
	void Start () {
		Debug.LogError("Level14 is Activated.");
		// Camera space is used while the level is playing. ShowGameOver switches the canvas back
		// to overlay before hiding it.
		Level14Canvas.gameObject.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
		MusicBase.Instance.gameObject.GetComponent<AudioSource>().loop = true;
		// Background[2] is the track for this level. Setting loop before Play keeps it repeating
		// for the rest of the scene.
		MusicBase.Instance.gameObject.GetComponent<AudioSource>().clip = MusicBase.Instance.Background[2];
		MusicBase.Instance.gameObject.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// The order matters here. The flags are reset before LevelCompleted starts polling, so flags
	/// left at "true" by an earlier run cannot end the level as soon as it opens.
	/// </summary>
	void OnEnable () {
		// Records 14 as the current level, so code outside this class can tell which level is
		// active.
		PlayerPrefs.SetInt(SharedPreferences.CurrentLevelNo, 14);
		ParticlesStatic = Particles;
		// Only the tutorial child that matches the device type is activated; the other child is
		// not touched here.
		if(MainMenuController.CheckDeviceType() == "iphone")
			Level14Canvas.gameObject.transform.Find("MainTutorial").gameObject.transform.Find("iPhone").gameObject.SetActive(true);
		else
			Level14Canvas.gameObject.transform.Find("MainTutorial").gameObject.transform.Find("iPad").gameObject.SetActive(true);
		ResetAllItemsAtStart();
		HideLevel14Story();
		StartCoroutine(RunEyesAnimation());
		StartCoroutine(LevelCompleted());
	}
	void Update () {
		// Each frame this object's position is set to the mouse in viewport coordinates, where
		// (0,0) is bottom-left and (1,1) is top-right, and the same value is copied to mousePos.
		transform.position = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		mousePos = transform.position;
	}
	/// <summary>
	/// Blinks after a five-second wait: the eyes are closed for 0.35 seconds and then opened, and
	/// the coroutine starts itself again, giving a cycle of about 5.35 seconds for as long as the
	/// object stays active.
	/// </summary>
	private IEnumerator RunEyesAnimation(){
		yield return new WaitForSeconds (5f);
		// Sprites are loaded by Resources path, so the closed and open eye images must sit under a
		// Resources folder at these paths.
		MainCharacter.gameObject.transform.Find ("Eyes").gameObject.transform.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("GamePlayScene/Level14/Character/eyes_close");
		yield return new WaitForSeconds (0.35f);
		MainCharacter.gameObject.transform.Find ("Eyes").gameObject.transform.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("GamePlayScene/Level14/Character/eyes_open");
		StopCoroutine (RunEyesAnimation ());
		StartCoroutine (RunEyesAnimation ());
	}

	/// <summary>
	/// Shows the side panel, top bar and target button, then starts the staggered reveal of the
	/// panel items.
	/// </summary>
	public void HideLevel14Story(){
		MainSidePanel.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("TopBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("TargetButton").gameObject.SetActive (true);
		StartCoroutine (ShowSidePanelAndCharacter());
	}
	/// <summary>
	/// Only id 1 means Back. Every other id, not only a Store id, opens the StorePopup.
	/// </summary>
	public void onTopBarButtons(int id){
		if (id == 1) {//Back
			SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
			Debug.Log("Level14: HomeButton Pressed.");
			// The target scene name is saved before SpecialScene loads, so code in that scene can
			// read it and move on to the level screen.
			PlayerPrefs.SetString (SharedPreferences.SceneToBeLoaded, "LevelScreenScene");
			Application.LoadLevel ("SpecialScene");
		} else {//Store
			SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
			Debug.Log("Level14: StoreButton Pressed.");
			Level14Canvas.gameObject.transform.Find("StorePopup").gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Plays the click at once. The book itself opens half a second later, inside OpenTargetBook.
	/// </summary>
	public void showTargetBook(){
		Debug.Log("Level14: TargetBook Opened.");
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		StartCoroutine(OpenTargetBook());
	}

	/// <summary>
	/// Opens the book after 0.5 seconds, then shows a tick for each category whose flag is "true",
	/// waiting 0.2 seconds before each one. With three items done the last tick appears at 0.5 + 3
	/// × 0.2 = 1.1 seconds.
	/// </summary>
	private IEnumerator OpenTargetBook(){
		yield return new WaitForSeconds (0.5f);
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
		Level14Canvas.gameObject.transform.Find("TargetBook").gameObject.SetActive(true);

		// Flags are compared with the exact string "true". A missing key returns an empty string
		// from GetString, so it counts as not done.
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item01Completed) == "true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[0].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item02Completed) == "true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[1].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item03Completed) == "true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[2].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item04Completed) == "true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[3].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item05Completed) == "true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[4].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item06Completed) == "true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[5].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item07Completed) == "true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[6].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item08Completed) == "true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[7].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item09Completed) == "true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[8].SetActive(true);
		}
		// The nine flags are read again here. Only when all nine are "true" does the completion
		// effect play, half a second after the last tick.
		if(PlayerPrefs.GetString(SharedPreferences.isLevel14Item01Completed) == "true" && PlayerPrefs.GetString(SharedPreferences.isLevel14Item02Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel14Item03Completed) == "true" && PlayerPrefs.GetString(SharedPreferences.isLevel14Item04Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel14Item05Completed) == "true" && PlayerPrefs.GetString(SharedPreferences.isLevel14Item06Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel14Item07Completed) == "true" && PlayerPrefs.GetString(SharedPreferences.isLevel14Item08Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel14Item09Completed) == "true"){
			yield return new WaitForSeconds(0.5f);
			Particles[1].SetActive(true);
		}
	}
	/// <summary>
	/// Hides all nine ticks so the next OpenTargetBook shows the staggered reveal again instead of
	/// already-visible ticks.
	/// </summary>
	public void HideTargetBook(){
		Debug.Log("Level14: TargetBook Closed.");
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		for(int i =0;i< 9;i++)
			TargetBookTicks[i].SetActive(false);
		Level14Canvas.gameObject.transform.Find("TargetBook").gameObject.SetActive(false);
	}

	/// <summary>
	/// Timing: 0.5 seconds, then the background and popup sound, then nine items 0.15 seconds apart
	/// (1.35 seconds), then a further second. The character appears and tutorial step 1 starts
	/// about 2.85 seconds after the call.
	/// </summary>
	private IEnumerator ShowSidePanelAndCharacter(){
		MainSidePanel.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		MainSidePanel.gameObject.transform.Find ("BG").gameObject.SetActive (true);
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
		for (int i = 0; i < 9; i++) {
			yield return new WaitForSeconds (0.15f);
			MainSidePanelItems [i].SetActive (true);
		}
		yield return new WaitForSeconds (1f);
		MainCharacter.SetActive (true);
		// Step 1 starts only after the character is visible. Later steps are started by
		// HideActiveBar as each bar closes.
		TutorialManagerMain14.Instance.StartTutorial (1);
	}

	/// <summary>
	/// Called by the main-bar buttons with names "Item1a" to "Item9a". Any running tutorial step is
	/// stopped before a bar opens, and a name not in the switch does nothing after the click and
	/// the stop.
	/// </summary>
	public void OnMainBarButtons(string btnName){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		StopAllMainTutorials ();
		switch (btnName) {
		case "Item1a":
			StartCoroutine (ShowDressBar ());
			break;
		case "Item2a":
			StartCoroutine (ShowHairBar ());
			break;
		case "Item3a":
			StartCoroutine (ShowHairBandBar ());
			break;
		case "Item4a":
			StartCoroutine (ShowNecklaceBar ());
			break;
		case "Item5a":
			// Item 5 opens only if its own unlock flag or the all-tools flag is "true". Otherwise
			// "item1" is written to the ProTool key and the ProToolStore panel is shown instead of
			// the bar.
			if(PlayerPrefs.GetString(SharedPreferences.isProTool14AUnlocked) == "true" || PlayerPrefs.GetString(SharedPreferences.isAllProToolsPurchased) == "true"){
				StartCoroutine (ShowBraceletBar ());
			}else{
				PlayerPrefs.SetString(SharedPreferences.ProTool, "item1");
				ProToolStore.SetActive(true);
			}
			break;
		case "Item6a":
			StartCoroutine (ShowHandbagBar ());
			break;
		case "Item7a":
			// Same gate as item 5, but it uses the 14B unlock and the value "item2", so the store
			// can tell which locked item was asked for.
			if(PlayerPrefs.GetString(SharedPreferences.isProTool14BUnlocked) == "true" || PlayerPrefs.GetString(SharedPreferences.isAllProToolsPurchased) == "true"){
				StartCoroutine (ShowShoesBar ());
			}else{
				PlayerPrefs.SetString(SharedPreferences.ProTool, "item2");
				ProToolStore.SetActive(true);
			}
			break;
		case "Item8a":
			StartCoroutine (ShowVeilBar ());
			break;
		case "Item9a":
			StartCoroutine (ShowFlowerBar ());
			break;
		}
	}
	/// <summary>
	/// All nine Show*Bar coroutines follow the same pattern. They hide the main panel after 0.1
	/// seconds, show the named bar 0.75 seconds later and turn off that bar's "Top" button. Each
	/// bar child must have a "Top" child with a Button.
	/// </summary>
	private IEnumerator ShowDressBar(){
		yield return new WaitForSeconds (0.1f);
		MainSidePanel.SetActive (false);
		yield return new WaitForSeconds(0.75f);
		Level14Canvas.gameObject.transform.Find ("DressSideBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("DressSideBar").gameObject.transform.Find ("Top").GetComponent<Button> ().interactable = false;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	private IEnumerator ShowHairBar(){
		yield return new WaitForSeconds (0.1f);
		MainSidePanel.SetActive (false);
		yield return new WaitForSeconds(0.75f);
		Level14Canvas.gameObject.transform.Find ("HairSideBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("HairSideBar").gameObject.transform.Find ("Top").GetComponent<Button> ().interactable = false;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	private IEnumerator ShowHairBandBar(){
		yield return new WaitForSeconds (0.1f);
		MainSidePanel.SetActive (false);
		yield return new WaitForSeconds(0.75f);
		Level14Canvas.gameObject.transform.Find ("HairBandSideBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("HairBandSideBar").gameObject.transform.Find ("Top").GetComponent<Button> ().interactable = false;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	private IEnumerator ShowNecklaceBar(){
		yield return new WaitForSeconds (0.1f);
		MainSidePanel.SetActive (false);
		yield return new WaitForSeconds(0.75f);
		Level14Canvas.gameObject.transform.Find ("NecklaceSideBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("NecklaceSideBar").gameObject.transform.Find ("Top").GetComponent<Button> ().interactable = false;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	private IEnumerator ShowBraceletBar(){
		yield return new WaitForSeconds (0.1f);
		MainSidePanel.SetActive (false);
		yield return new WaitForSeconds(0.75f);
		Level14Canvas.gameObject.transform.Find ("BraceletSideBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("BraceletSideBar").gameObject.transform.Find ("Top").GetComponent<Button> ().interactable = false;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	private IEnumerator ShowHandbagBar(){
		yield return new WaitForSeconds (0.1f);
		MainSidePanel.SetActive (false);
		yield return new WaitForSeconds(0.75f);
		Level14Canvas.gameObject.transform.Find ("HandBagSideBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("HandBagSideBar").gameObject.transform.Find ("Top").GetComponent<Button> ().interactable = false;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	private IEnumerator ShowShoesBar(){
		yield return new WaitForSeconds (0.1f);
		MainSidePanel.SetActive (false);
		yield return new WaitForSeconds(0.75f);
		Level14Canvas.gameObject.transform.Find ("ShoesSideBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("ShoesSideBar").gameObject.transform.Find ("Top").GetComponent<Button> ().interactable = false;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	private IEnumerator ShowVeilBar(){
		yield return new WaitForSeconds (0.1f);
		MainSidePanel.SetActive (false);
		yield return new WaitForSeconds(0.75f);
		Level14Canvas.gameObject.transform.Find ("VeilSideBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("VeilSideBar").gameObject.transform.Find ("Top").GetComponent<Button> ().interactable = false;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	private IEnumerator ShowFlowerBar(){
		yield return new WaitForSeconds (0.1f);
		MainSidePanel.SetActive (false);
		yield return new WaitForSeconds(0.75f);
		Level14Canvas.gameObject.transform.Find ("FlowerSideBar").gameObject.SetActive (true);
		Level14Canvas.gameObject.transform.Find ("FlowerSideBar").gameObject.transform.Find ("Top").GetComponent<Button> ().interactable = false;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
	}
	/// <summary>
	/// Odd ids are applied at once. Even ids are applied only when their Level14Deco entry is true;
	/// otherwise that index goes to ShowVideoAds and nothing is applied.
	/// </summary>
	public void OnClickDress(int id){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		var dress = Resources.Load<Sprite>("GamePlayScene/Level14/1_Dresses/Dress_" + id);
		// The deco index for an even id is id - 3, except that id 2 uses 0. So id 2 gives 0, id 4
		// gives 1 and id 6 gives 3.
		if ((id % 2) == 0) {
			var decoID = id - 3;
			if (id == 2)
				decoID = id - 2;
			if (Decorations14.Level14Deco [decoID]) {
				MainCharacter.gameObject.transform.Find ("Dress").gameObject.transform.GetComponent<Image> ().sprite = dress;
				SoundManager.Instance.PlayGirlRandomSounds ();
				// Writing the flag here is enough for the target book and for the completion poll.
				// The bar does not need to be closed first.
				PlayerPrefs.SetString (SharedPreferences.isLevel14Item01Completed, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else
				GameObject.Find ("Decorations").GetComponent<Decorations14> ().ShowVideoAds (decoID);
		} else {
			MainCharacter.gameObject.transform.Find ("Dress").gameObject.transform.GetComponent<Image> ().sprite = dress;
			SoundManager.Instance.PlayGirlRandomSounds ();
			PlayerPrefs.SetString (SharedPreferences.isLevel14Item01Completed, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	/// <summary>
	/// Same gating as OnClickDress, but this category uses deco indices from 8 upward.
	/// </summary>
	public void OnClickHair(int id){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		var hair = Resources.Load<Sprite>("GamePlayScene/Level14/2_Hair/hair_" + id);
		if ((id % 2) == 0) {
			// For example, id 2 gives 2 + 6 = 8, id 4 gives 4 + 5 = 9 and id 6 gives 11.
			var decoID = id + 5;
			if (id == 2)
				decoID = id + 6;
			if (Decorations14.Level14Deco [decoID]) {
				MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = hair;
				SoundManager.Instance.PlayGirlRandomSounds ();
				PlayerPrefs.SetString (SharedPreferences.isLevel14Item02Completed, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else
				GameObject.Find ("Decorations").GetComponent<Decorations14> ().ShowVideoAds (decoID);
		} else {
			MainCharacter.gameObject.transform.Find ("Hairs").gameObject.transform.GetComponent<Image> ().sprite = hair;
			SoundManager.Instance.PlayGirlRandomSounds ();
			PlayerPrefs.SetString (SharedPreferences.isLevel14Item02Completed, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	/// <summary>
	/// The HairBand layer is hidden by ResetAllItemsAtStart, so it is activated as well as given
	/// its sprite.
	/// </summary>
	public void OnClickHairBand(int id){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		// The file name has a space ("hair band_"), and the Resources path must match it exactly,
		// or Load returns null.
		var hairband = Resources.Load<Sprite>("GamePlayScene/Level14/3_HairBand/hair band_" + id);
		if ((id % 2) == 0) {
			// For example, id 2 gives 16, id 4 gives 17 and id 6 gives 19.
			var decoID = id + 13;
			if (id == 2)
				decoID = id + 14;
			if (Decorations14.Level14Deco [decoID]) {
				MainCharacter.gameObject.transform.Find ("HairBand").gameObject.SetActive (true);
				MainCharacter.gameObject.transform.Find ("HairBand").gameObject.transform.GetComponent<Image> ().sprite = hairband;
				SoundManager.Instance.PlayGirlRandomSounds ();
				PlayerPrefs.SetString (SharedPreferences.isLevel14Item03Completed, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else
				GameObject.Find ("Decorations").GetComponent<Decorations14> ().ShowVideoAds (decoID);
		} else {
			MainCharacter.gameObject.transform.Find ("HairBand").gameObject.SetActive (true);
			MainCharacter.gameObject.transform.Find ("HairBand").gameObject.transform.GetComponent<Image> ().sprite = hairband;
			SoundManager.Instance.PlayGirlRandomSounds ();
			PlayerPrefs.SetString (SharedPreferences.isLevel14Item03Completed, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	/// <summary>
	/// Deco indices for this category start at 24: id 2 gives 24, id 4 gives 25 and id 6 gives 27.
	/// </summary>
	public void OnClickNecklace(int id){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		var necklace = Resources.Load<Sprite>("GamePlayScene/Level14/4_Necklace/Necklace_" + id);
		if ((id % 2) == 0) {
			var decoID = id + 21;
			if (id == 2)
				decoID = id + 22;
			if (Decorations14.Level14Deco [decoID]) {
				MainCharacter.gameObject.transform.Find ("Necklace").gameObject.SetActive (true);
				MainCharacter.gameObject.transform.Find ("Necklace").gameObject.transform.GetComponent<Image> ().sprite = necklace;
				SoundManager.Instance.PlayGirlRandomSounds ();
				PlayerPrefs.SetString (SharedPreferences.isLevel14Item04Completed, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else
				GameObject.Find ("Decorations").GetComponent<Decorations14> ().ShowVideoAds (decoID);
		} else {
			MainCharacter.gameObject.transform.Find ("Necklace").gameObject.SetActive (true);
			MainCharacter.gameObject.transform.Find ("Necklace").gameObject.transform.GetComponent<Image> ().sprite = necklace;
			SoundManager.Instance.PlayGirlRandomSounds ();
			PlayerPrefs.SetString (SharedPreferences.isLevel14Item04Completed, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	/// <summary>
	/// Deco indices start at 32 (id 2 gives 32, id 4 gives 33). This bar can only be reached
	/// through the pro-tool gate for item 5.
	/// </summary>
	public void OnClickBracelet(int id){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		var bracelet = Resources.Load<Sprite>("GamePlayScene/Level14/5_Bracelet/Bracelet_" + id);
		if ((id % 2) == 0) {
			var decoID = id + 29;
			if (id == 2)
				decoID = id + 30;
			if (Decorations14.Level14Deco [decoID]) {
				MainCharacter.gameObject.transform.Find ("Bracelet").gameObject.SetActive (true);
				MainCharacter.gameObject.transform.Find ("Bracelet").gameObject.transform.GetComponent<Image> ().sprite = bracelet;
				SoundManager.Instance.PlayGirlRandomSounds ();
				PlayerPrefs.SetString (SharedPreferences.isLevel14Item05Completed, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else
				GameObject.Find ("Decorations").GetComponent<Decorations14> ().ShowVideoAds (decoID);
		} else {
			MainCharacter.gameObject.transform.Find ("Bracelet").gameObject.SetActive (true);
			MainCharacter.gameObject.transform.Find ("Bracelet").gameObject.transform.GetComponent<Image> ().sprite = bracelet;
			SoundManager.Instance.PlayGirlRandomSounds ();
			PlayerPrefs.SetString (SharedPreferences.isLevel14Item05Completed, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	/// <summary>
	/// Deco indices start at 40 (id 2 gives 40, id 4 gives 41). The HandBag layer is activated
	/// because the reset hides it.
	/// </summary>
	public void OnClickHandBag(int id){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		var handBag = Resources.Load<Sprite>("GamePlayScene/Level14/6_HandBag/handbag_" + id);
		if ((id % 2) == 0) {
			var decoID = id + 37;
			if (id == 2)
				decoID = id + 38;
			if (Decorations14.Level14Deco [decoID]) {
				MainCharacter.gameObject.transform.Find ("HandBag").gameObject.SetActive (true);
				MainCharacter.gameObject.transform.Find ("HandBag").gameObject.transform.GetComponent<Image> ().sprite = handBag;
				SoundManager.Instance.PlayGirlRandomSounds ();
				PlayerPrefs.SetString (SharedPreferences.isLevel14Item06Completed, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else
				GameObject.Find ("Decorations").GetComponent<Decorations14> ().ShowVideoAds (decoID);
		} else {
			MainCharacter.gameObject.transform.Find ("HandBag").gameObject.SetActive (true);
			MainCharacter.gameObject.transform.Find ("HandBag").gameObject.transform.GetComponent<Image> ().sprite = handBag;
			SoundManager.Instance.PlayGirlRandomSounds ();
			PlayerPrefs.SetString (SharedPreferences.isLevel14Item06Completed, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	/// <summary>
	/// Deco indices start at 48 (id 2 gives 48, id 4 gives 49). Shoes, like dress and hair, always
	/// keep a sprite and are never hidden, so no SetActive call is needed.
	/// </summary>
	public void OnClickShoes(int id){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		var shoes = Resources.Load<Sprite>("GamePlayScene/Level14/7_Shoes/Shoes_" + id);
		if ((id % 2) == 0) {
			var decoID = id + 45;
			if (id == 2)
				decoID = id + 46;
			if (Decorations14.Level14Deco [decoID]) {
				MainCharacter.gameObject.transform.Find ("Shoes").gameObject.transform.GetComponent<Image> ().sprite = shoes;
				SoundManager.Instance.PlayGirlRandomSounds ();
				PlayerPrefs.SetString (SharedPreferences.isLevel14Item07Completed, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else
				GameObject.Find ("Decorations").GetComponent<Decorations14> ().ShowVideoAds (decoID);
		} else {
			MainCharacter.gameObject.transform.Find ("Shoes").gameObject.transform.GetComponent<Image> ().sprite = shoes;
			SoundManager.Instance.PlayGirlRandomSounds ();
			PlayerPrefs.SetString (SharedPreferences.isLevel14Item07Completed, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	/// <summary>
	/// The sprite path here is only the number, with no file-name prefix. Deco indices start at 56
	/// (id 2 gives 56, id 4 gives 57).
	/// </summary>
	public void OnClickVeil(int id){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		var veil = Resources.Load<Sprite>("GamePlayScene/Level14/8_Veil/" + id);
		if ((id % 2) == 0) {
			var decoID = id + 53;
			if (id == 2)
				decoID = id + 54;
			if (Decorations14.Level14Deco [decoID]) {
				MainCharacter.gameObject.transform.Find ("Veil").gameObject.SetActive (true);
				MainCharacter.gameObject.transform.Find ("Veil").gameObject.transform.GetComponent<Image> ().sprite = veil;
				SoundManager.Instance.PlayGirlRandomSounds ();
				PlayerPrefs.SetString (SharedPreferences.isLevel14Item08Completed, "true");
				StartCoroutine (ShowPopUpParticles ());
			} else
				GameObject.Find ("Decorations").GetComponent<Decorations14> ().ShowVideoAds (decoID);
		} else {
			MainCharacter.gameObject.transform.Find ("Veil").gameObject.SetActive (true);
			MainCharacter.gameObject.transform.Find ("Veil").gameObject.transform.GetComponent<Image> ().sprite = veil;
			SoundManager.Instance.PlayGirlRandomSounds ();
			PlayerPrefs.SetString (SharedPreferences.isLevel14Item08Completed, "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	/// <summary>
	/// Deco indices start at 64 (id 2 gives 64, id 4 gives 65). Unlike the other categories, a pick
	/// sets the separate "FlowerPicked" key instead of the Item09 flag.
	/// </summary>
	public void OnClickFlower(int id){
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		var flower = Resources.Load<Sprite>("GamePlayScene/Level14/9_flower/" + id);
		if ((id % 2) == 0) {
			var decoID = id + 61;
			if (id == 2)
				decoID = id + 62;
			if (Decorations14.Level14Deco [decoID]) {
				MainCharacter.gameObject.transform.Find ("Flower").gameObject.SetActive (true);
				MainCharacter.gameObject.transform.Find ("Flower").gameObject.transform.GetComponent<Image> ().sprite = flower;
				SoundManager.Instance.PlayGirlRandomSounds ();
				// The Item09 flag is written only later, when HideActiveBar closes the flower bar
				// and finds this key set to "true".
				PlayerPrefs.SetString ("FlowerPicked", "true");
				StartCoroutine (ShowPopUpParticles ());
			} else
				GameObject.Find ("Decorations").GetComponent<Decorations14> ().ShowVideoAds (decoID);
		} else {
			MainCharacter.gameObject.transform.Find ("Flower").gameObject.SetActive (true);
			MainCharacter.gameObject.transform.Find ("Flower").gameObject.transform.GetComponent<Image> ().sprite = flower;
			SoundManager.Instance.PlayGirlRandomSounds ();
			PlayerPrefs.SetString ("FlowerPicked", "true");
			StartCoroutine (ShowPopUpParticles ());
		}
	}

	/// <summary>
	/// Checks the bars in a fixed order and closes only the first one it finds active. If that
	/// category's flag is "true", the target button pulse starts, and the tutorial step numbered
	/// one more than the item is started.
	/// </summary>
	public void HideActiveBar(){
		if (Level14Canvas.gameObject.transform.Find ("DressSideBar").gameObject.activeInHierarchy) {
			Level14Canvas.gameObject.transform.Find ("DressSideBar").gameObject.SetActive (false);
			if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item01Completed) == "true") {
				StartCoroutine (StartTargetButtonAnim ());
			}
			StopAllMainTutorials ();
			// Closing the dress bar, which is item 1, moves the tutorial to step 2. Each later
			// branch likewise starts step item number + 1.
			TutorialManagerMain14.Instance.StartTutorial (2);
		} else if (Level14Canvas.gameObject.transform.Find ("HairSideBar").gameObject.activeInHierarchy) {
			Level14Canvas.gameObject.transform.Find ("HairSideBar").gameObject.SetActive (false);
			if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item02Completed) == "true") {
				StartCoroutine (StartTargetButtonAnim ());
			}
			StopAllMainTutorials ();
			TutorialManagerMain14.Instance.StartTutorial (3);
		} else if (Level14Canvas.gameObject.transform.Find ("HairBandSideBar").gameObject.activeInHierarchy) {
			Level14Canvas.gameObject.transform.Find ("HairBandSideBar").gameObject.SetActive (false);
			if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item03Completed) == "true") {
				StartCoroutine (StartTargetButtonAnim ());
			}
			StopAllMainTutorials ();
			TutorialManagerMain14.Instance.StartTutorial (4);
		} else if (Level14Canvas.gameObject.transform.Find ("NecklaceSideBar").gameObject.activeInHierarchy) {
			Level14Canvas.gameObject.transform.Find ("NecklaceSideBar").gameObject.SetActive (false);
			if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item04Completed) == "true") {
				StartCoroutine (StartTargetButtonAnim ());
			}
			StopAllMainTutorials ();
			TutorialManagerMain14.Instance.StartTutorial (5);
		} else if (Level14Canvas.gameObject.transform.Find ("BraceletSideBar").gameObject.activeInHierarchy) {
			Level14Canvas.gameObject.transform.Find ("BraceletSideBar").gameObject.SetActive (false);
			if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item05Completed) == "true") {
				StartCoroutine (StartTargetButtonAnim ());
			}
			StopAllMainTutorials ();
			TutorialManagerMain14.Instance.StartTutorial (6);
		} else if (Level14Canvas.gameObject.transform.Find ("HandBagSideBar").gameObject.activeInHierarchy) {
			Level14Canvas.gameObject.transform.Find ("HandBagSideBar").gameObject.SetActive (false);
			if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item06Completed) == "true") {
				StartCoroutine (StartTargetButtonAnim ());
			}
			StopAllMainTutorials ();
			TutorialManagerMain14.Instance.StartTutorial (7);
		} else if (Level14Canvas.gameObject.transform.Find ("ShoesSideBar").gameObject.activeInHierarchy) {
			Level14Canvas.gameObject.transform.Find ("ShoesSideBar").gameObject.SetActive (false);
			if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item07Completed) == "true") {
				StartCoroutine (StartTargetButtonAnim ());
			}
			StopAllMainTutorials ();
			TutorialManagerMain14.Instance.StartTutorial (8);
		} else if (Level14Canvas.gameObject.transform.Find ("VeilSideBar").gameObject.activeInHierarchy) {
			Level14Canvas.gameObject.transform.Find ("VeilSideBar").gameObject.SetActive (false);
			if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item08Completed) == "true") {
				StartCoroutine (StartTargetButtonAnim ());
			}
			StopAllMainTutorials ();
			TutorialManagerMain14.Instance.StartTutorial (9);
		} else if (Level14Canvas.gameObject.transform.Find ("FlowerSideBar").gameObject.activeInHierarchy) {
			Level14Canvas.gameObject.transform.Find ("FlowerSideBar").gameObject.SetActive (false);
			// FlowerPicked is copied into the Item09 flag and then cleared, so the flower counts
			// as done only once its bar is closed. No tutorial step is started in this branch.
			if (PlayerPrefs.GetString ("FlowerPicked") == "true") {
				PlayerPrefs.SetString ("FlowerPicked", "false");
				PlayerPrefs.SetString (SharedPreferences.isLevel14Item09Completed, "true");
			}
			if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item09Completed) == "true") {
				StartCoroutine (StartTargetButtonAnim ());
			}
		}

		// Runs whether or not a bar was closed, so the main panel is always visible after this
		// call.
		MainSidePanel.SetActive (true);
	}
	/// <summary>
	/// Polls every 0.1 seconds and starts itself again after each check. When all nine flags are
	/// "true" it runs the win sequence: 1.5 seconds, then the win sound and effect, 7 seconds of
	/// effect, 0.5 seconds more, then ShowGameOver. That is about 9.1 seconds from detection.
	/// </summary>
	private IEnumerator LevelCompleted(){
		yield return new WaitForSeconds(0.1f);
		if (PlayerPrefs.GetString (SharedPreferences.isLevel14Item01Completed) == "true"
			&& PlayerPrefs.GetString (SharedPreferences.isLevel14Item02Completed) == "true"
			&& PlayerPrefs.GetString (SharedPreferences.isLevel14Item03Completed) == "true"
			&& PlayerPrefs.GetString (SharedPreferences.isLevel14Item04Completed) == "true"
			&& PlayerPrefs.GetString (SharedPreferences.isLevel14Item05Completed) == "true"
			&& PlayerPrefs.GetString (SharedPreferences.isLevel14Item06Completed) == "true"
			&& PlayerPrefs.GetString (SharedPreferences.isLevel14Item07Completed) == "true"
			&& PlayerPrefs.GetString (SharedPreferences.isLevel14Item08Completed) == "true"
			&& PlayerPrefs.GetString (SharedPreferences.isLevel14Item09Completed) == "true") {
			// Setting flag 2 back to "false" before the waits makes the polls after this one fail
			// the nine-flag check, so the win sequence does not start again while this one is
			// still running.
			PlayerPrefs.SetString (SharedPreferences.isLevel14Item02Completed, "false");
			yield return new WaitForSeconds(1.5f);
			SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GameWin);
			Particles[1].SetActive(true);
			// Saves 14 as the LevelsWon value for code outside this class, and does so before the
			// game-over screen appears.
			PlayerPrefs.SetInt(SharedPreferences.LevelsWon, 14);
			yield return new WaitForSeconds(7f);
			Particles[1].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			ShowGameOver();
		}
		StopCoroutine(LevelCompleted());
		StartCoroutine(LevelCompleted());
	}
	/// <summary>
	/// The canvas is set back to overlay mode before it is hidden, which undoes the camera mode set
	/// in Start.
	/// </summary>
	public void ShowGameOver(){
		Level14Canvas.gameObject.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
		Level14Canvas.gameObject.SetActive(false);
		GameOverCanvas.gameObject.SetActive(true);
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GameOver);
	}
	public void onSpinWheel(){
		// Finds the object named "Level14" by name and deactivates it. Find searches only active
		// objects, so the call needs that object to be active.
		GameObject.Find ("Level14").gameObject.SetActive(false);
	}
	/// <summary>
	/// Shows the pick effect and sound for one second. Each call hides the effect one second after
	/// its own start, even if a later call is still running.
	/// </summary>
	private IEnumerator ShowPopUpParticles(){
		Particles [0].SetActive (true);
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
		yield return new WaitForSeconds (1f);
		Particles [0].SetActive (false);
	}

	/// <summary>
	/// Enables the TargetButtonAnim component on the target button for 3.5 seconds, after a
	/// 0.2-second delay, then disables it again.
	/// </summary>
	private IEnumerator StartTargetButtonAnim(){
		yield return new WaitForSeconds (0.2f);
		Level14Canvas.gameObject.transform.Find ("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim> ().enabled = true;
		SoundManager.Instance.gameObject.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[1]);
		yield return new WaitForSeconds (3.5f);
		Level14Canvas.gameObject.transform.Find ("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim> ().enabled = false;
	}

	/// <summary>
	/// Tutorial steps are numbered 1 to 9, matching the range started by ShowSidePanelAndCharacter
	/// and HideActiveBar.
	/// </summary>
	public void StopAllMainTutorials(){
		for (int i = 1; i <= 9; i++) {
			TutorialManagerMain14.Instance.StopTutorial (i);
		}
	}
	public void StartMatch3Game(){

	}
	/// <summary>
	/// Sets all nine category flags and FlowerPicked to "false", hides the game-over canvas and
	/// stops all tutorial steps. It then restores the default outfit: Dress_5, hair_1 and Shoes_3,
	/// with the six optional layers hidden.
	/// </summary>
	public void ResetAllItemsAtStart(){
		PlayerPrefs.SetString(SharedPreferences.isLevel14Item01Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel14Item02Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel14Item03Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel14Item04Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel14Item05Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel14Item06Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel14Item07Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel14Item08Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel14Item09Completed,"false");
		PlayerPrefs.SetString("FlowerPicked","false");

		GameOverCanvas.gameObject.SetActive(false);
		StopAllMainTutorials();

		// Dress, hair and shoes get a default sprite instead of being hidden, so the character
		// always has these three layers visible.
		MainCharacter.gameObject.transform.Find("Dress").gameObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level14/1_Dresses/Dress_5");
		MainCharacter.gameObject.transform.Find("Hairs").gameObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level14/2_Hair/hair_1");
		MainCharacter.gameObject.transform.Find ("HairBand").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("Necklace").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("Bracelet").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("HandBag").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("Veil").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("Flower").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find("Shoes").gameObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level14/7_Shoes/Shoes_3");
	}
}
