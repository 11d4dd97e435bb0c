/*
 * Runs a leg-care mini-game in which eight side-panel tools are unlocked one at a time. Progress
 * is kept in PlayerPrefs completion keys and counters, plus a few private flags. OnEnable resets
 * that progress and starts a set of self-restarting coroutines. Every 0.1–0.5 s they poll the
 * static drag and reach flags on DragsHandler16 and Item16, and the pointer position that Update
 * keeps in viewport space. When a step's condition holds, its coroutine plays a timed sprite
 * sequence, marks the item complete and enables the next tool's DragsHandler16 and Button. The
 * final dropper step plays a win effect and switches to the game-over canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using System;


public class Level16Controller : MonoBehaviour {

	/// <summary>
	/// OnEnable copies Particles into this static field, so the array can be reached through the
	/// class without an instance. In this class, index 0 is the short pop-up effect and index 1 is
	/// the all-complete and win effect.
	/// </summary>
	public static GameObject[] ParticlesStatic;
	/// <summary>
	/// Assigned from TutManagerMain and activated every time the component is enabled.
	/// </summary>
	public static GameObject TutManagerMainStatic;

	/// <summary>
	/// Pointer position in viewport space, 0..1 on each axis with the origin at bottom-left. Update
	/// refreshes it every frame, and the rubbing coroutines read it to test whether the pointer is
	/// over the lower-right of the screen.
	/// </summary>
	private Vector3 mousePos; 
	/// <summary>
	/// isSoapActive becomes true on the fifth soap rub and stays true until the shower has washed
	/// the soap off. isSoapRemoved passes that wash's result to its completion block within one
	/// pass. canShowParticles is shared by the soap and wax steps and is cleared as each completion
	/// begins, so each completion runs once.
	/// </summary>
	private bool isSoapActive = false, isSoapRemoved = false, isWaxActive = false, canShowParticles = false;
	/// <summary>
	/// One entry per wax strip, set true only when that strip's animation has finished. The strip
	/// coroutine plays the lowest false index next and clears the whole array once all eight are
	/// true.
	/// </summary>
	private bool[] isWaxStripApplied;

	/// <summary>
	/// Level UI root. Children are looked up by name: TopBar, TargetButton, TargetBook, StorePopup
	/// and Help. It uses Screen Space - Camera during play and Overlay after game over.
	/// </summary>
	public Canvas Level16Canvas;
	public Canvas GameOverCanvas;

	public GameObject MainSidePanel;
	public GameObject MainCharacter;
	/// <summary>
	/// Eight ticks; tick i mirrors the completion key of item i+1.
	/// </summary>
	public GameObject[] TargetBookTicks;
	public GameObject[] Particles;
	/// <summary>
	/// Completing each step enables the next index: soap enables 1, shower 2, wax 3, strips 4,
	/// razor 5, lotion 6 and cream 7. ResetAllItemsAtStart disables indices 1 to 7 and leaves only
	/// index 0 untouched.
	/// </summary>
	public GameObject[] MainSidePanelItems;
	public GameObject TutManagerMain;

	/// <summary>
	/// Index 0 is the resting sprite; RunEyesAnimation shows index 1 for 0.25 s every 5 s.
	/// </summary>
	public Sprite[] EyesImages;
	/// <summary>
	/// Index 0 is the resting sprite, index 1 is shown for 1 s after a step succeeds, and index 2
	/// is shown while a wax strip or the razor sequence runs.
	/// </summary>
	public Sprite[] LipsImages;
	/// <summary>
	/// Indices read by the code: SoapImages 0..4, walked up by the soap step and down by the shower
	/// step. WaterImages 0..2, WaxImages 0..4, WaxStripImages 0..5. FullWaxImages 0..7 (one per
	/// strip) and 8 (after wax). SoothingCreamImages 0..3, DropperImages 0..3, DropperLiquidImages
	/// 0..2.
	/// </summary>
	public Sprite[] SoapImages,WaterImages,WaxImages,WaxStripImages,FullWaxImages,SoothingCreamImages,DropperImages,DropperLiquidImages;

	// Use this for initialization
	void Start () {
		Debug.LogError("Level16 is Activated.");
		// ShowGameOver switches the canvas back to ScreenSpaceOverlay.
		Level16Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
		// The looping background track is the music singleton's third background clip.
		MusicBase.Instance.GetComponent<AudioSource>().loop = true;
		MusicBase.Instance.GetComponent<AudioSource>().clip = MusicBase.Instance.Background[2];
		MusicBase.Instance.GetComponent<AudioSource>().Play();
		// Start runs after the first OnEnable, so this replaces the array allocated there with a
		// fresh, all-false one.
		isWaxStripApplied = new bool[8];
	}

	/// <summary>
	/// On each enable, records level 16 as the current level, resets all progress, shows the
	/// tutorial manager and starts every polling coroutine.
	/// </summary>
	void OnEnable()
	{
		// Stored under the shared current-level key, so other scenes can read which level was last
		// entered.
		PlayerPrefs.SetInt(SharedPreferences.CurrentLevelNo,16);
		ParticlesStatic = Particles;
		// Must exist before ResetAllItemsAtStart runs, because that method writes all eight
		// entries.
		isWaxStripApplied = new bool[8];
		ResetAllItemsAtStart();
		TutManagerMainStatic = TutManagerMain;
		TutManagerMainStatic.SetActive(true);
		// Each of these coroutines starts a fresh instance of itself at the end of every pass, so
		// starting them once here keeps them polling while the object runs.
		StartCoroutine(RunEyesAnimation());
		StartCoroutine(ShowHelpImages());
		// Shows the top bar and target button and begins the staggered side-panel reveal.
		HideLevel16Story();
		StartCoroutine(ShowSoapWhileRubbing());
		StartCoroutine(ShowWaterOnShower());
		StartCoroutine(RemoveSoapWithShower());
		StartCoroutine(ApplyWaxOnLegs());
		StartCoroutine(ApplyWaxStripOnLegs());
		StartCoroutine(RemoveShaveWithRazor());
		StartCoroutine(ApplyLotionAfterShave());
		StartCoroutine(ApplySoothingCream());
		StartCoroutine(UseDropperOnLegs());
	}

	// Update is called once per frame
	void Update () {
		// ScreenToViewportPoint maps pixels to 0..1. On a 1920×1080 screen, a pointer at (1440,
		// 270) becomes (0.75, 0.25), which lies inside the soap area of x ≥ 0.7 and y ≤ 0.3. This
		// object's own transform is moved to that point, and mousePos reads it back.
		transform.position = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		mousePos = transform.position;

		if (Input.GetKeyDown(KeyCode.Mouse0)) {
		}
	}

	/// <summary>
	/// Waits 5 s, shows EyesImages[1] for 0.25 s, then restores index 0. Starting a new instance at
	/// the end repeats the cycle every 5.25 s.
	/// </summary>
	private IEnumerator RunEyesAnimation()
	{
		yield return new WaitForSeconds(5f);
		MainCharacter.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = EyesImages[1];
		yield return new WaitForSeconds(0.25f);
		MainCharacter.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = EyesImages[0];
		StopCoroutine(RunEyesAnimation());
		StartCoroutine(RunEyesAnimation());
	}

	/// <summary>
	/// Called from OnEnable; it activates the side panel, top bar and target button before the
	/// timed reveal starts.
	/// </summary>
	public void HideLevel16Story()
	{
		MainSidePanel.SetActive (true);
		Level16Canvas.gameObject.transform.Find ("TopBar").gameObject.SetActive (true);
		Level16Canvas.gameObject.transform.Find ("TargetButton").gameObject.SetActive (true);
		StartCoroutine(ShowSidePanelAndCharacter());
	}

	/// <summary>
	/// An id of 1 is Home: the scene name LevelScreenScene is stored under SceneToBeLoaded before
	/// SpecialScene is loaded. Any other id plays the click and opens StorePopup.
	/// </summary>
	public void onTopBarButtons(int id)
	{
		if(id == 1)
		{
			Debug.Log("Level16: HomeButton Pressed.");
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelScreenScene");
			Application.LoadLevel("SpecialScene");
		}
		else
		{
			Debug.Log("Level16: StoreButton Pressed.");
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
			Level16Canvas.gameObject.transform.Find ("StorePopup").gameObject.SetActive (true);
		}
	}

	public void showTargetBook()
	{
		Debug.Log("Level15: TargetBook Opened.");
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		// The book itself appears 0.5 s later, inside OpenTargetBook.
		StartCoroutine(OpenTargetBook());
	}

	/// <summary>
	/// Shows the book, then reveals ticks 0.2 s apart, only for items whose key reads "true". With
	/// three items done, the ticks fill in over 0.6 s. If all eight keys are "true", Particles[1]
	/// is shown after a further 0.5 s and is not turned off here.
	/// </summary>
	private IEnumerator OpenTargetBook()
	{
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
		Level16Canvas.gameObject.transform.Find ("TargetBook").gameObject.SetActive (true);

		if (PlayerPrefs.GetString (SharedPreferences.isLevel16Item01Completed) == "true") {
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[0].SetActive(true);
		}
		if (PlayerPrefs.GetString (SharedPreferences.isLevel16Item02Completed) == "true") {
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[1].SetActive(true);
		}
		if (PlayerPrefs.GetString (SharedPreferences.isLevel16Item03Completed) == "true") {
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[2].SetActive(true);
		}
		if (PlayerPrefs.GetString (SharedPreferences.isLevel16Item04Completed) == "true") {
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[3].SetActive(true);
		}
		if (PlayerPrefs.GetString (SharedPreferences.isLevel16Item05Completed) == "true") {
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[4].SetActive(true);
		}
		if (PlayerPrefs.GetString (SharedPreferences.isLevel16Item06Completed) == "true") {
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[5].SetActive(true);
		}
		if (PlayerPrefs.GetString (SharedPreferences.isLevel16Item07Completed) == "true") {
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[6].SetActive(true);
		}
		if (PlayerPrefs.GetString (SharedPreferences.isLevel16Item08Completed) == "true") {
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[7].SetActive(true);
		}
		if (PlayerPrefs.GetString (SharedPreferences.isLevel16Item01Completed) == "true" && PlayerPrefs.GetString (SharedPreferences.isLevel16Item02Completed) == "true" && PlayerPrefs.GetString (SharedPreferences.isLevel16Item03Completed) == "true" && PlayerPrefs.GetString (SharedPreferences.isLevel16Item04Completed) == "true" && PlayerPrefs.GetString (SharedPreferences.isLevel16Item05Completed) == "true" && PlayerPrefs.GetString (SharedPreferences.isLevel16Item06Completed) == "true" && PlayerPrefs.GetString (SharedPreferences.isLevel16Item07Completed) == "true" && PlayerPrefs.GetString (SharedPreferences.isLevel16Item08Completed) == "true") {
			yield return new WaitForSeconds(0.5f);
			Particles[1].SetActive (true);
		}
	}

	/// <summary>
	/// Hiding every tick makes the next opening rebuild them from the current completion keys.
	/// </summary>
	public void HideTargetBook()
	{
		Debug.Log("Level16: TargetBook Closed.");
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		for (int i = 0; i < 8; i++) {
			TargetBookTicks[i].SetActive(false);
		}
		Level16Canvas.gameObject.transform.Find ("TargetBook").gameObject.SetActive (false);
	}

	/// <summary>
	/// The reveal takes 0.5 s for the background, 8 × 0.25 s for the tools and 1 s more before the
	/// character appears, 3.5 s in all.
	/// </summary>
	private IEnumerator ShowSidePanelAndCharacter()
	{
		MainSidePanel.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		MainSidePanel.gameObject.transform.Find ("BG").gameObject.SetActive (true);

		for (int i = 0; i < 8; i++) {
			yield return new WaitForSeconds(0.25f);
			MainSidePanelItems[i].SetActive(true);
		}

		yield return new WaitForSeconds(1f);
		MainCharacter.SetActive (true);
	}

	/// <summary>
	/// Every 0.1 s, sets the Help image to the sprite for the dragged tool, loaded from Resources
	/// by path, or hides Help when nothing is dragged. The checks are separate ifs, so when two
	/// flags are true the later one wins: soap and wax dragged together give Help03.
	/// </summary>
	private IEnumerator ShowHelpImages()
	{
		yield return new WaitForSeconds(0.1f);
		if (DragsHandler16.isSoapDragging || DragsHandler16.isShowerDragging || DragsHandler16.isWaxDragging || DragsHandler16.isWaxStripDragging || DragsHandler16.isRazorDragging || DragsHandler16.isLotionDragging || DragsHandler16.isCreamDragging || DragsHandler16.isDropperDragging) 
		{
			if(DragsHandler16.isSoapDragging)
			{
				Level16Canvas.gameObject.transform.Find ("Help").GetComponent<Image>().sprite = Resources.Load<Sprite> ("GamePlayScene/Level16/HelpImages/Help01");
			}
			if(DragsHandler16.isShowerDragging)
			{
				Level16Canvas.gameObject.transform.Find ("Help").GetComponent<Image>().sprite = Resources.Load<Sprite> ("GamePlayScene/Level16/HelpImages/Help02");
			}
			if(DragsHandler16.isWaxDragging)
			{
				Level16Canvas.gameObject.transform.Find ("Help").GetComponent<Image>().sprite = Resources.Load<Sprite> ("GamePlayScene/Level16/HelpImages/Help03");
			}
			if(DragsHandler16.isWaxStripDragging)
			{
				Level16Canvas.gameObject.transform.Find ("Help").GetComponent<Image>().sprite = Resources.Load<Sprite> ("GamePlayScene/Level16/HelpImages/Help04");
			}
			if(DragsHandler16.isRazorDragging)
			{
				Level16Canvas.gameObject.transform.Find ("Help").GetComponent<Image>().sprite = Resources.Load<Sprite> ("GamePlayScene/Level16/HelpImages/Help05");
			}
			if(DragsHandler16.isLotionDragging)
			{
				Level16Canvas.gameObject.transform.Find ("Help").GetComponent<Image>().sprite = Resources.Load<Sprite> ("GamePlayScene/Level16/HelpImages/Help06");
			}
			if(DragsHandler16.isCreamDragging)
			{
				Level16Canvas.gameObject.transform.Find ("Help").GetComponent<Image>().sprite = Resources.Load<Sprite> ("GamePlayScene/Level16/HelpImages/Help07");
			}
			if(DragsHandler16.isDropperDragging)
			{
				Level16Canvas.gameObject.transform.Find ("Help").GetComponent<Image>().sprite = Resources.Load<Sprite> ("GamePlayScene/Level16/HelpImages/Help08");
			}
			Level16Canvas.gameObject.transform.Find ("Help").gameObject.SetActive (true);
		} 
		else 
		{
			Level16Canvas.gameObject.transform.Find ("Help").gameObject.SetActive (false);
		}
		StopCoroutine (ShowHelpImages ());
		StartCoroutine (ShowHelpImages ());
	}

	/// <summary>
	/// Soap step. A pass counts only while the soap is dragged and moving with the pointer at x ≥
	/// 0.7 and y ≤ 0.3. Each such pass waits 0.6 s, shows SoapImages[count] and stores count + 1.
	/// Starting from 0, five passes show frames 0 to 4, and the fifth sets the soap flags and
	/// unlocks the shower.
	/// </summary>
	private IEnumerator ShowSoapWhileRubbing()
	{
		yield return new WaitForSeconds(0.1f);
		if (DragsHandler16.isSoapDragging && !isSoapActive && PlayerPrefs.GetString(SharedPreferences.isLevel16Item01Completed) != "true") {
			if(DragsHandler16.isSoapMoving && mousePos.x >= 0.7f && mousePos.y <= 0.3f){
				SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.Towel);
				MainCharacter.gameObject.transform.Find ("Soap").gameObject.SetActive (true);
				// The count lives in PlayerPrefs under "soaponlegs" rather than in a field;
				// ResetAllItemsAtStart and the completion block below set it back to 0.
				int rubCount = PlayerPrefs.GetInt("soaponlegs",0);
				yield return new WaitForSeconds(0.6f);
				MainCharacter.gameObject.transform.Find ("Soap").GetComponent<Image>().sprite = SoapImages[rubCount];
				rubCount++;
				PlayerPrefs.SetInt("soaponlegs",rubCount);
				if(rubCount == 5)
				{
					isSoapActive = true;
					canShowParticles = true;
					MainSidePanelItems[1].GetComponent<DragsHandler16>().enabled = true;
					MainSidePanelItems[1].GetComponent<Button>().interactable = true;
				}
			}
		} 
		else if(canShowParticles && isSoapActive)
		{
			canShowParticles = false;
			PlayerPrefs.SetString(SharedPreferences.isLevel16Item01Completed,"true");
			PlayGirlRandomVoice();
			yield return new WaitForSeconds(0.2f);
			// Hides the soap tool's dragged image once the step is complete.
			MainSidePanelItems[0].gameObject.transform.Find ("Item1aDragging").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.35f);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
			StartCoroutine(ShowPopUpParticles());
			PlayerPrefs.SetInt("soaponlegs",0);
		}
		StopCoroutine (ShowSoapWhileRubbing ());
		StartCoroutine (ShowSoapWhileRubbing ());
	}

	/// <summary>
	/// Every 0.5 s, while the shower is being dragged, animates the water sprite on the shower
	/// tool's dragged image with WaterImages frames.
	/// </summary>
	private IEnumerator ShowWaterOnShower()
	{
		yield return new WaitForSeconds(0.5f);
		if (DragsHandler16.isShowerDragging) {
			for (int i = 0; i < 3; i++) {
				yield return new WaitForSeconds(0.15f);
				MainSidePanelItems[1].gameObject.transform.Find("Item2aDragging").gameObject.transform.Find("Water").GetComponent<Image>().sprite = WaterImages[i];
				if(i == 2)
				{
					i = 0;
				}
			}
		}
		StopCoroutine (ShowWaterOnShower ());
		StartCoroutine (ShowWaterOnShower ());
	}

	/// <summary>
	/// Shower step, possible only while isSoapActive is true. Each pass with the shower dragged and
	/// moving, and the pointer at x ≥ 0.6 and y ≤ 0.4, waits 0.5 s, shows SoapImages[count] and
	/// decrements "showeronlegs". Starting at 4 it shows frames 4, 3, 2, 1, 0; after the fifth pass
	/// the count is −1, the soap is hidden and isSoapRemoved is set.
	/// </summary>
	private IEnumerator RemoveSoapWithShower()
	{
		yield return new WaitForSeconds(0.5f);
		if (DragsHandler16.isShowerDragging && isSoapActive && DragsHandler16.isShowerMoving && mousePos.x >= 0.6f && mousePos.y <= 0.4f) {
			int rubCount = PlayerPrefs.GetInt("showeronlegs",4);
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find ("Soap").GetComponent<Image>().sprite = SoapImages[rubCount];
			rubCount--;
			PlayerPrefs.SetInt("showeronlegs",rubCount);
			if(rubCount < 0)
			{
				MainCharacter.gameObject.transform.Find ("Soap").gameObject.SetActive(false);
				isSoapRemoved = true;
			}
		}
		// Runs in the same pass that removed the soap. Clearing isSoapActive stops this step and
		// the soap completion from running again, and the counter goes back to 4 for a replay.
		if (isSoapRemoved) {
			isSoapRemoved = false;
			isSoapActive = false;
			PlayerPrefs.SetString(SharedPreferences.isLevel16Item02Completed,"true");
			MainSidePanelItems[2].GetComponent<DragsHandler16>().enabled = true;
			MainSidePanelItems[2].GetComponent<Button>().interactable = true;
			yield return new WaitForSeconds(0.2f);
			MainSidePanelItems[1].gameObject.transform.Find ("Item2aDragging").gameObject.SetActive(false);
			PlayGirlRandomVoice();
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(ChangeCharacterMoodToHappy());
			StartCoroutine(ShowPopUpParticles());
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
			StartCoroutine(StartTargetButtonAnim());
			PlayerPrefs.SetInt("showeronlegs",4);
		}
		StopCoroutine (RemoveSoapWithShower ());
		StartCoroutine (RemoveSoapWithShower ());
	}

	/// <summary>
	/// Wax step. A pass counts while the wax is dragged and moving, the pointer is at x ≥ 0.65 and
	/// y ≤ 0.35, and item 3 is incomplete. Each pass waits 0.6 s, shows WaxImages[count] on Hairs
	/// and stores count + 1 under "waxonlegs". The fifth pass sets isWaxActive and unlocks index 3.
	/// </summary>
	private IEnumerator ApplyWaxOnLegs()
	{
		yield return new WaitForSeconds(0.1f);
		if (DragsHandler16.isWaxDragging && PlayerPrefs.GetString(SharedPreferences.isLevel16Item03Completed) != "true") 
		{
			if(DragsHandler16.isWaxMoving && mousePos.x >= 0.65f && mousePos.y <= 0.35f){
				int rubCount = PlayerPrefs.GetInt("waxonlegs",0);
				yield return new WaitForSeconds(0.6f);
				MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = WaxImages[rubCount];
				rubCount++;
				PlayerPrefs.SetInt("waxonlegs",rubCount);
				if(rubCount == 5)
				{
					isWaxActive = true;
					canShowParticles = true;
					MainSidePanelItems[3].GetComponent<DragsHandler16>().enabled = true;
					MainSidePanelItems[3].GetComponent<Button>().interactable = true;
				}
			}
			// Sits inside the dragging branch, so completion follows right after the fifth rub in
			// the same pass. Hairs is replaced with FullWaxImages[8], and the completion key then
			// blocks further passes.
			if(isWaxActive && canShowParticles)
			{
				canShowParticles = false;
				MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = FullWaxImages[8];
				PlayerPrefs.SetString(SharedPreferences.isLevel16Item03Completed,"true");
				MainSidePanelItems[2].gameObject.transform.Find ("Item3aDragging").gameObject.SetActive(false);
				yield return new WaitForSeconds(0.2f);
				StartCoroutine(ChangeCharacterMoodToHappy());
				PlayGirlRandomVoice();
				PlayerPrefs.SetInt("waxonlegs",0);
			}
		}
		StopCoroutine (ApplyWaxOnLegs ());
		StartCoroutine (ApplyWaxOnLegs ());
	}

	/// <summary>
	/// Strip step. Item16.isStripReached is a static signal; while item 4 is incomplete, each true
	/// signal is cleared and the lowest strip not yet finished is played. With strips 1 and 2 done,
	/// the next signal plays strip 3. Entries are set only when an animation ends, so the choice is
	/// based on finished strips.
	/// </summary>
	private IEnumerator ApplyWaxStripOnLegs()
	{
		yield return new WaitForSeconds(0.1f);
		if(PlayerPrefs.GetString(SharedPreferences.isLevel16Item04Completed) != "true")
		{
			if(Item16.isStripReached && !isWaxStripApplied[0])
			{
				Item16.isStripReached = false;
				StartCoroutine(PlayWaxStripAnimation(1));
			}
			else if(Item16.isStripReached && !isWaxStripApplied[1])
			{
				Item16.isStripReached = false;
				StartCoroutine(PlayWaxStripAnimation(2));
			}
			else if(Item16.isStripReached && !isWaxStripApplied[2])
			{
				Item16.isStripReached = false;
				StartCoroutine(PlayWaxStripAnimation(3));
			}
			else if(Item16.isStripReached && !isWaxStripApplied[3])
			{
				Item16.isStripReached = false;
				StartCoroutine(PlayWaxStripAnimation(4));
			}
			else if(Item16.isStripReached && !isWaxStripApplied[4])
			{
				Item16.isStripReached = false;
				StartCoroutine(PlayWaxStripAnimation(5));
			}
			else if(Item16.isStripReached && !isWaxStripApplied[5])
			{
				Item16.isStripReached = false;
				StartCoroutine(PlayWaxStripAnimation(6));
			}
			else if(Item16.isStripReached && !isWaxStripApplied[6])
			{
				Item16.isStripReached = false;
				StartCoroutine(PlayWaxStripAnimation(7));
			}
			else if(Item16.isStripReached && !isWaxStripApplied[7])
			{
				Item16.isStripReached = false;
				StartCoroutine(PlayWaxStripAnimation(8));
			}
		}
		// When all eight strips have finished, marks item 4, celebrates, unlocks index 4 and
		// clears the array. Clearing the array makes this block run once, and the completion key
		// prevents the strips from being replayed.
		if(isWaxStripApplied[0] && isWaxStripApplied[1] && isWaxStripApplied[2] && isWaxStripApplied[3] && isWaxStripApplied[4] && isWaxStripApplied[5] && isWaxStripApplied[6] && isWaxStripApplied[7])
		{
			PlayerPrefs.SetString(SharedPreferences.isLevel16Item04Completed,"true");
			StartCoroutine(ChangeCharacterMoodToHappy());
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[3]);
			StartCoroutine(StartTargetButtonAnim());
			PlayGirlRandomVoice();

			yield return new WaitForSeconds(0.35f);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
			StartCoroutine(ShowPopUpParticles());
			MainSidePanelItems[4].GetComponent<DragsHandler16>().enabled = true;
			MainSidePanelItems[4].GetComponent<Button>().interactable = true;
			for(int i = 0; i < 8 ; i++)
			{
				isWaxStripApplied[i] = false;
			}
		}
		StopCoroutine (ApplyWaxStripOnLegs ());
		StartCoroutine (ApplyWaxStripOnLegs ());
	}

	/// <summary>
	/// Plays one strip on child WaxStrips/stripID: 0.1 s, then six frames 0.5 s apart, 3.1 s in
	/// all. At frame 3, Hairs becomes FullWaxImages[stripID − 1]. Strips 1, 3, 4 and 7 also turn on
	/// Shave marks 1–2, 3, 4–5 and 6: the six marks the razor step removes. The "WaxStripApplied"
	/// key reads "true" while a strip plays.
	/// </summary>
	private IEnumerator PlayWaxStripAnimation(int stripID)
	{
		PlayerPrefs.SetString("WaxStripApplied","true");
		yield return new WaitForSeconds(0.1f);

		// stripID must be 1 to 8; any other value only sets the key to "true" and ends.
		switch (stripID) 
		{
		case 1:
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("1").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
			for(int i = 0; i < 6 ; i++)
			{
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("1").GetComponent<Image>().sprite = WaxStripImages[i];
				if(i == 3)
				{
					MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = FullWaxImages[0];
					MainCharacter.gameObject.transform.Find ("Shave").gameObject.transform.Find("1").gameObject.SetActive(true);
					MainCharacter.gameObject.transform.Find ("Shave").gameObject.transform.Find("2").gameObject.SetActive(true);
				}
			}
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[3]);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("1").gameObject.SetActive(false);
			// Marking happens only after the lips and strip are restored, so the strip coroutine
			// treats this strip as pending for the whole 3.1 s.
			isWaxStripApplied[0] = true;
			PlayerPrefs.SetString("WaxStripApplied","false");
			break;
		case 2:
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("2").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
			for(int i = 0; i < 6 ; i++)
			{
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("2").GetComponent<Image>().sprite = WaxStripImages[i];
				if(i == 3)
				{
					MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = FullWaxImages[1];
				}
			}
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[3]);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("2").gameObject.SetActive(false);
			isWaxStripApplied[1] = true;
			PlayerPrefs.SetString("WaxStripApplied","false");
			break;
		case 3:
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("3").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
			for(int i = 0; i < 6 ; i++)
			{
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("3").GetComponent<Image>().sprite = WaxStripImages[i];
				if(i == 3)
				{
					MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = FullWaxImages[2];
					MainCharacter.gameObject.transform.Find ("Shave").gameObject.transform.Find("3").gameObject.SetActive(true);
				}
			}
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[4]);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("3").gameObject.SetActive(false);
			isWaxStripApplied[2] = true;
			PlayerPrefs.SetString("WaxStripApplied","false");
			break;
		case 4:
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("4").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
			for(int i = 0; i < 6 ; i++)
			{
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("4").GetComponent<Image>().sprite = WaxStripImages[i];
				if(i == 3)
				{
					MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = FullWaxImages[3];
					MainCharacter.gameObject.transform.Find ("Shave").gameObject.transform.Find("4").gameObject.SetActive(true);
					MainCharacter.gameObject.transform.Find ("Shave").gameObject.transform.Find("5").gameObject.SetActive(true);
				}
			}
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[3]);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("4").gameObject.SetActive(false);
			isWaxStripApplied[3] = true;
			PlayerPrefs.SetString("WaxStripApplied","false");
			break;
		case 5:
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("5").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
			for(int i = 0; i < 6 ; i++)
			{
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("5").GetComponent<Image>().sprite = WaxStripImages[i];
				if(i == 3)
				{
					MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = FullWaxImages[4];
				}
			}
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[5]);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("5").gameObject.SetActive(false);
			isWaxStripApplied[4] = true;
			PlayerPrefs.SetString("WaxStripApplied","false");
			break;
		case 6:
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("6").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
			for(int i = 0; i < 6 ; i++)
			{
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("6").GetComponent<Image>().sprite = WaxStripImages[i];
				if(i == 3)
				{
					MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = FullWaxImages[5];
				}
			}
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[2]);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("6").gameObject.SetActive(false);
			isWaxStripApplied[5] = true;
			PlayerPrefs.SetString("WaxStripApplied","false");
			break;
		case 7:
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("7").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
			for(int i = 0; i < 6 ; i++)
			{
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("7").GetComponent<Image>().sprite = WaxStripImages[i];
				if(i == 3)
				{
					MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = FullWaxImages[6];
					MainCharacter.gameObject.transform.Find ("Shave").gameObject.transform.Find("6").gameObject.SetActive(true);
				}
			}
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[3]);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("7").gameObject.SetActive(false);
			isWaxStripApplied[6] = true;
			PlayerPrefs.SetString("WaxStripApplied","false");
			break;
		case 8:
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("8").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
			for(int i = 0; i < 6 ; i++)
			{
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("8").GetComponent<Image>().sprite = WaxStripImages[i];
				if(i == 3)
				{
					MainCharacter.gameObject.transform.Find ("Hairs").GetComponent<Image>().sprite = FullWaxImages[7];
				}
			}
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
			MainCharacter.gameObject.transform.Find("WaxStrips").gameObject.transform.Find("8").gameObject.SetActive(false);
			isWaxStripApplied[7] = true;
			PlayerPrefs.SetString("WaxStripApplied","false");
			break;
		}
	}

	/// <summary>
	/// Razor step. A single qualifying pass (razor dragged and moving, pointer at x ≥ 0.65 and y ≤
	/// 0.35, item 5 incomplete) runs the whole 3 s sequence without checking the pointer again.
	/// Every 0.5 s one Shave mark, 1 to 6, is hidden and its RedWound mark shown. The step then
	/// completes item 5 and unlocks index 5.
	/// </summary>
	private IEnumerator RemoveShaveWithRazor()
	{
		yield return new WaitForSeconds(0.1f);
		if (DragsHandler16.isRazorDragging && PlayerPrefs.GetString(SharedPreferences.isLevel16Item05Completed) != "true" && DragsHandler16.isRazorMoving && mousePos.x >= 0.65f && mousePos.y <= 0.35f) {
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.Towel);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Shave").gameObject.transform.Find("1").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("1").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Shave").gameObject.transform.Find("2").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("2").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Shave").gameObject.transform.Find("3").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("3").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Shave").gameObject.transform.Find("4").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("4").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Shave").gameObject.transform.Find("5").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("5").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Shave").gameObject.transform.Find("6").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("6").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
			PlayerPrefs.SetString(SharedPreferences.isLevel16Item05Completed,"true");
			PlayGirlRandomVoice();
			StartCoroutine(ChangeCharacterMoodToHappy());
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[3]);
			StartCoroutine(StartTargetButtonAnim());
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
			StartCoroutine(ShowPopUpParticles());
			MainSidePanelItems[5].GetComponent<DragsHandler16>().enabled = true;
			MainSidePanelItems[5].GetComponent<Button>().interactable = true;
		}
		StopCoroutine (RemoveShaveWithRazor ());
		StartCoroutine (RemoveShaveWithRazor ());
	}

	/// <summary>
	/// Lotion step, triggered by Item16.isLotionReached, which is not cleared here; the completion
	/// key prevents a repeat. Over eight 0.3 s waits, 2.4 s in all, the six RedWound marks give way
	/// to four RedWoundCream marks, Spots appear, and then the cream marks are hidden one by one.
	/// Unlocks index 6.
	/// </summary>
	private IEnumerator ApplyLotionAfterShave()
	{
		yield return new WaitForSeconds(0.1f);
		if (Item16.isLotionReached && PlayerPrefs.GetString(SharedPreferences.isLevel16Item06Completed) != "true") {
			MainCharacter.gameObject.transform.Find("LotionAnim").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("1").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWoundCream").gameObject.transform.Find("3").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("2").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("3").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWoundCream").gameObject.transform.Find("4").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("4").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWoundCream").gameObject.transform.Find("1").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("5").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWound").gameObject.transform.Find("6").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("RedWoundCream").gameObject.transform.Find("2").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("LotionAnim").gameObject.SetActive(false);
			// Spots stay visible until the cream step hides them.
			MainCharacter.gameObject.transform.Find("Spots").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			MainCharacter.gameObject.transform.Find("RedWoundCream").gameObject.transform.Find("1").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			MainCharacter.gameObject.transform.Find("RedWoundCream").gameObject.transform.Find("3").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			MainCharacter.gameObject.transform.Find("RedWoundCream").gameObject.transform.Find("2").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			MainCharacter.gameObject.transform.Find("RedWoundCream").gameObject.transform.Find("4").gameObject.SetActive(false);
			PlayerPrefs.SetString(SharedPreferences.isLevel16Item06Completed,"true");
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
			StartCoroutine(ShowPopUpParticles());
			PlayGirlRandomVoice();
			StartCoroutine(ChangeCharacterMoodToHappy());
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[3]);
			StartCoroutine(StartTargetButtonAnim());
			MainSidePanelItems[6].GetComponent<DragsHandler16>().enabled = true;
			MainSidePanelItems[6].GetComponent<Button>().interactable = true;
		}
		StopCoroutine (ApplyLotionAfterShave ());
		StartCoroutine (ApplyLotionAfterShave ());
	}

	/// <summary>
	/// Cream step, triggered by Item16.isCreamReached, which is not cleared here. The
	/// "CreamReached" key is "true" during the 0.1 s lead-in and four 0.5 s frames. The step hides
	/// the Spots left by the lotion step and unlocks the last tool, index 7.
	/// </summary>
	private IEnumerator ApplySoothingCream()
	{
		yield return new WaitForSeconds(0.1f);
		if (Item16.isCreamReached && PlayerPrefs.GetString(SharedPreferences.isLevel16Item07Completed) != "true") {
			PlayerPrefs.SetString("CreamReached","true");
			yield return new WaitForSeconds(0.1f);
			MainCharacter.gameObject.transform.Find("SothingCream").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("SothingCream").GetComponent<Image>().sprite= SoothingCreamImages[0];
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("SothingCream").GetComponent<Image>().sprite= SoothingCreamImages[1];
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("SothingCream").GetComponent<Image>().sprite= SoothingCreamImages[2];
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("SothingCream").GetComponent<Image>().sprite= SoothingCreamImages[3];
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Spots").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("SothingCream").gameObject.SetActive(false);
			PlayerPrefs.SetString("CreamReached","false");
			PlayerPrefs.SetString(SharedPreferences.isLevel16Item07Completed,"true");
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
			StartCoroutine(ShowPopUpParticles());
			PlayGirlRandomVoice();
			StartCoroutine(ChangeCharacterMoodToHappy());
			StartCoroutine(StartTargetButtonAnim());
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[3]);
			MainSidePanelItems[7].GetComponent<DragsHandler16>().enabled = true;
			MainSidePanelItems[7].GetComponent<Button>().interactable = true;
		}
		StopCoroutine (ApplySoothingCream ());
		StartCoroutine (ApplySoothingCream ());
	}

	/// <summary>
	/// Dropper step; it clears Item16.isDropperReached itself. After 0.1 s, three 0.5 s stages pair
	/// DropperImages 1 to 3 with DropperLiquidImages 0 to 2. Dropper_Final is then shown, the last
	/// item is marked and the win sequence starts. No tool is unlocked, because this is the final
	/// step.
	/// </summary>
	private IEnumerator UseDropperOnLegs()
	{
		yield return new WaitForSeconds(0.1f);
		if (Item16.isDropperReached && PlayerPrefs.GetString(SharedPreferences.isLevel16Item08Completed) != "true") {
			PlayerPrefs.SetString("DropperReached","true");
			Item16.isDropperReached = false;
			yield return new WaitForSeconds(0.1f);
			MainCharacter.gameObject.transform.Find("Dropper").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Dropper").GetComponent<Image>().sprite= DropperImages[0];
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Dropper").GetComponent<Image>().sprite= DropperImages[1];
			MainCharacter.gameObject.transform.Find("Dropper_Liquid").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Dropper_Liquid").GetComponent<Image>().sprite= DropperLiquidImages[0];
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Dropper").GetComponent<Image>().sprite= DropperImages[2];
			MainCharacter.gameObject.transform.Find("Dropper_Liquid").GetComponent<Image>().sprite= DropperLiquidImages[1];
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Dropper").GetComponent<Image>().sprite= DropperImages[3];
			MainCharacter.gameObject.transform.Find("Dropper_Liquid").GetComponent<Image>().sprite= DropperLiquidImages[2];
			yield return new WaitForSeconds(0.5f);
			MainCharacter.gameObject.transform.Find("Dropper").gameObject.SetActive(false);
			MainCharacter.gameObject.transform.Find("Dropper_Liquid").gameObject.SetActive(false);
			PlayerPrefs.SetString("DropperReached","false");
			PlayerPrefs.SetString(SharedPreferences.isLevel16Item08Completed,"true");
			MainCharacter.gameObject.transform.Find("Dropper_Final").gameObject.SetActive(true);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
			StartCoroutine(ShowPopUpParticles());
			StartCoroutine(ChangeCharacterMoodToHappy());
			PlayGirlRandomVoice();
			StartCoroutine(StartTargetButtonAnim());
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[3]);
			// Waits 1 s, shows Particles[1] with the win sound for 6 s, then calls ShowGameOver,
			// about 7 s after this step ends.
			StartCoroutine(GameOverParticles());
		}
		StopCoroutine (UseDropperOnLegs ());
		StartCoroutine (UseDropperOnLegs ());
	}

	private IEnumerator GameOverParticles()
	{
		yield return new WaitForSeconds(1f);
		Particles[1].SetActive(true);
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GameWin);
		yield return new WaitForSeconds(6f);
		Particles[1].SetActive(false);
		ShowGameOver();
	}

	/// <summary>
	/// ResetAllItemsAtStart hides GameOverCanvas, so it must run before the canvas is shown. It
	/// also clears the completion keys and counters, ready for a replay.
	/// </summary>
	public void ShowGameOver()
	{
		ResetAllItemsAtStart();
		Level16Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.LevelCompleted);
		Level16Canvas.gameObject.SetActive(false);
		GameOverCanvas.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows the pop-up effect for 1 s.
	/// </summary>
	private IEnumerator ShowPopUpParticles()
	{
		Particles[0].SetActive(true);
		yield return new WaitForSeconds(1f);
		Particles[0].SetActive(false);
	}


	/// <summary>
	/// Turns on the target button's TargetButtonAnim 0.75 s later and turns it off 3.5 s after
	/// that.
	/// </summary>
	private IEnumerator StartTargetButtonAnim()
	{
		yield return new WaitForSeconds(0.75f);
		Level16Canvas.gameObject.transform.Find("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = true;
		yield return new WaitForSeconds(3.5f);
		Level16Canvas.gameObject.transform.Find ("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = false;
	}

	/// <summary>
	/// After 0.3 s, shows LipsImages[1] for 1 s, then returns to the resting sprite.
	/// </summary>
	private IEnumerator ChangeCharacterMoodToHappy()
	{
		yield return new WaitForSeconds(0.3f);
		MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[1];
		yield return new WaitForSeconds(1f);
		MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
	}

	/// <summary>
	/// Shows LipsImages[2] for 0.5 s, then returns to the resting sprite.
	/// </summary>
	private IEnumerator ChangeCharacterMoodDuringShave()
	{
		MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[2];
		yield return new WaitForSeconds(0.5f);
		MainCharacter.gameObject.transform.Find("Lips").GetComponent<Image>().sprite = LipsImages[0];
	}

	public void PlayGirlRandomVoice()
	{
		// The integer Range excludes its upper bound, so voiceChoice is between 1 and 4.
		int voiceChoice = UnityEngine.Random.Range(1, 5);
		// Each value from 1 to 4, each with a one-in-four chance, maps to a fixed GirlVoice index:
		// 1→4, 2→1, 3→7, 4→6.
		switch (voiceChoice) 
		{
		case 1:
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[4]);
			break;
		case 2:
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[1]);
			break;
		case 3:
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[7]);
			break;
		case 4:
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[6]);
			break;
		case 5:
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[2]);
			break;
		default:
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[12]);
			break;
		}
	}

	/// <summary>
	/// Returns the level to its starting state: eight completion keys set to "false", step flags
	/// cleared, Item16 signals cleared, and counters set to their start values (soap 0, shower 4,
	/// wax 0). Runs on every enable and again at game over.
	/// </summary>
	public void ResetAllItemsAtStart()
	{
		PlayerPrefs.SetString(SharedPreferences.isLevel16Item01Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel16Item02Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel16Item03Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel16Item04Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel16Item05Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel16Item06Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel16Item07Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel16Item08Completed, "false");
		GameOverCanvas.gameObject.SetActive (false);
		isSoapActive = isSoapRemoved = isWaxActive = canShowParticles = false;
		// Starts at 1, so the soap tool at index 0 is left untouched; every other tool waits for
		// the preceding step to enable it.
		for(int i=1; i<8; i++)
		{
			MainSidePanelItems[i].GetComponent<DragsHandler16>().enabled = false;
			MainSidePanelItems[i].GetComponent<Button>().interactable = false;
		}
		for(int i = 0; i < 8 ; i++)
		{
			isWaxStripApplied[i] = false;
		}
		// Clearing these static signals stops a stale signal from triggering a step as soon as the
		// coroutines begin polling.
		Item16.isCreamReached = false;
		Item16.isDropperReached = false;
		Item16.isLotionReached = false;
		Item16.isStripReached = false;
		PlayerPrefs.SetInt("soaponlegs",0);
		PlayerPrefs.SetInt("showeronlegs",4);
		PlayerPrefs.SetInt("waxonlegs",0);
	}
}
