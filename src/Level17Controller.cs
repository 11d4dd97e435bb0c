/*
 * Runs a dress-up level in which a side panel of seven item categories opens sliding bars whose
 * buttons swap sprites on the character's child images. Every pick in a category also writes a
 * per-category "true" flag to PlayerPrefs. Those seven flags are the shared state: the target book
 * ticks read them, HideActiveBar reads them to pulse the target button, and a self-restarting
 * LevelCompleted coroutine polls them and runs the win sequence once all are set. Items above the
 * first two in each bar are gated by Decorations17.Level17Deco, falling back to
 * Decorations17.ShowVideoAds, and two categories are gated by pro-tool flags that open a store
 * instead. Start resets the flags and the character, OnEnable shows the story and starts the blink
 * and completion loops, and closing the story reveals the panel and starts tutorial step 1.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class Level17Controller : MonoBehaviour {

	public Canvas Level17Canvas;
	public Canvas Match3Canvas;
	public Canvas GameOverCanvas;
	public GameObject MainSidePanel;
	public GameObject MainCharacter;
	public GameObject ProToolStore;
	/// <summary>
	/// Indexed 0 to 4 by OpenTargetBook and HideTargetBook, so at least five ticks must be
	/// assigned.
	/// </summary>
	public GameObject[] TargetBookTicks;
	/// <summary>
	/// Index 0 is the one-second burst after each pick and index 1 is the completion effect, so at
	/// least two entries are needed.
	/// </summary>
	public GameObject[] Particles;
	public GameObject[] MainSidePanelItems;
	/// <summary>
	/// Receives the same array reference as Particles in OnEnable, so other scripts can reach the
	/// particles without a reference to this component.
	/// </summary>
	public static GameObject[] ParticlesStatic;
	/// <summary>
	/// Index 1 is shown briefly during each blink and index 0 is restored after it.
	/// </summary>
	public Sprite[] EyesImages;
	/// <summary>
	/// Indexed by the stored SelectedCharacter value minus one in ChangeGirl.
	/// </summary>
	public Sprite[] GirlsImages;
	/// <summary>
	/// These category arrays are indexed by button id minus one, and ResetAllItemsAtStart also
	/// reads fixed default entries from the dress, hair and shoes arrays.
	/// </summary>
	public Sprite[] DressImages;
	public Sprite[] HairImages;
    public Sprite[] GlassImages;
    public Sprite[] NecklaceImages;
    public Sprite[] DrinkImages;
    public Sprite[] HatsImages;
    public Sprite[] ShoesImages;
	/// <summary>
	/// Written on every frame by Update and read nowhere else in this class.
	/// </summary>
	private Vector3 mousePos;



	/// <summary>
	/// Unity runs Start once, after the first OnEnable. The reset here still lands before
	/// LevelCompleted's first check, because that coroutine waits 0.1 s before reading any flag.
	/// </summary>
	void Start() {
		Debug.LogError("Level17 is Activated.");
		// ShowGameOver switches this back to ScreenSpaceOverlay before it hides the canvas.
		Level17Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
		ResetAllItemsAtStart();		
	}

	/// <summary>
	/// Runs on each activation, so the story panel, the device tutorial and both looping coroutines
	/// are started again every time the object is enabled.
	/// </summary>
	void OnEnable() {
		PlayerPrefs.SetInt(SharedPreferences.CurrentLevelNo, 17);
		ParticlesStatic = Particles;
		Level17Canvas.gameObject.transform.Find("Story").gameObject.SetActive(true);	
		// Only the exact string "iphone" selects the iPhone tutorial; any other device type gets
		// the iPad one.
		if (MainMenuController.CheckDeviceType() == "iphone") {
			Level17Canvas.gameObject.transform.Find("MainTutorial").gameObject.transform.Find("iPhone").gameObject.SetActive(true);
		} else {
			Level17Canvas.gameObject.transform.Find("MainTutorial").gameObject.transform.Find("iPad").gameObject.SetActive(true);
		}
		StartCoroutine(RunEyesAnimation());
		StartCoroutine(LevelCompleted());
		ChangeGirl();

	}

	void Update() {
		// Converts pixels to viewport units, where 0 to 1 spans the screen. For example, the
		// cursor at the centre of a 1920x1080 screen gives (0.5, 0.5).
		transform.position = Camera.main.ScreenToViewportPoint (Input.mousePosition);
		mousePos = transform.position;
	}

	/// <summary>
	/// Blink loop: it waits 5 s, shows the alternate eye sprite for 0.35 s, restores the first one
	/// and then starts itself again, so one cycle takes about 5.35 s.
	/// </summary>
	IEnumerator RunEyesAnimation() {
		yield return new WaitForSeconds(5f);
		MainCharacter.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = EyesImages[1];	 
		yield return new WaitForSeconds(0.35f);
		MainCharacter.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = EyesImages[0];
		StopCoroutine(RunEyesAnimation());
		StartCoroutine(RunEyesAnimation());
	}

	public void ChangeGirl() {
		// The stored value is treated as one-based: a value of 1 selects GirlsImages[0]. A value
		// of at least 1 must therefore be stored before this runs, because the default of 0 would
		// index -1.
		int selCharacter = PlayerPrefs.GetInt(SharedPreferences.SelectedCharacter, 0);
		MainCharacter.GetComponent<Image>().sprite = GirlsImages[selCharacter-1];
	}

	/// <summary>
	/// Called when the story is dismissed. It shows the top bar and target button at once and
	/// leaves the staggered panel reveal to ShowSidePanelAndCharacter.
	/// </summary>
	public void HideLevel17Story() {
		Debug.Log("Level17: Story Closed.");
		Level17Canvas.gameObject.transform.Find("Story").gameObject.SetActive(false);	
		MainSidePanel.SetActive(true);
		Level17Canvas.gameObject.transform.Find("TopBar").gameObject.SetActive(true);
		Level17Canvas.gameObject.transform.Find("TargetButton").gameObject.SetActive(true);	
		StartCoroutine(ShowSidePanelAndCharacter());
	}

	public void onTopBarButtons(int id) {
		// Id 1 leaves for the level screen scene, and any other id opens the store popup.
		if (id == 1) {
			Debug.Log("Level17: HomeButton Pressed.");
			SceneManager.LoadScene("LevelScreenScene");
		} else {
			Debug.Log("Level17: StoreButton Pressed.");
			Level17Canvas.gameObject.transform.Find("StorePopup").gameObject.SetActive(true);
		}
	}

	public void showTargetBook() {
		Debug.Log("Level17: TargetBook Opened.");
		StartCoroutine(OpenTargetBook());
	}

	/// <summary>
	/// After 0.5 s it opens the book and reveals ticks only for completed categories 1 to 5,
	/// waiting 0.2 s before each one shown. For example, with items 1 and 3 done, tick 0 appears at
	/// 0.7 s and tick 2 at 0.9 s.
	/// </summary>
	IEnumerator OpenTargetBook() {
		yield return new WaitForSeconds(0.5f);
		Level17Canvas.gameObject.transform.Find("TargetBook").gameObject.SetActive(true);
		if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item01Completed) == "true") {	
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[0].SetActive(true);
		}
		if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item02Completed) == "true") {	
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[1].SetActive(true);
		}
		if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item03Completed) == "true") {	
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[2].SetActive(true);
		}
		if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item04Completed) == "true") {	
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[3].SetActive(true);
		}
		if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item05Completed) == "true") {	
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[4].SetActive(true);
		}

		// Categories 6 and 7 have no tick but still count here, so the completion particle plays
		// only when all seven flags read "true".
		if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item01Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item02Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item03Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item04Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item05Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item06Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item07Completed) == "true") {
			yield return new WaitForSeconds(0.5f);
			Particles[1].SetActive(true);
		}
	}

	/// <summary>
	/// Clears the ticks so that the next opening replays them one by one.
	/// </summary>
	public void HideTargetBook() { 
		Debug.Log("Level17: TargetBook Closed.");
		for (int i = 0; i < 5; i++) {
			TargetBookTicks[i].SetActive(false);
		}	
		Level17Canvas.gameObject.transform.Find("TargetBook").gameObject.SetActive(false);	
	}

	/// <summary>
	/// Staggered reveal: the background appears at 0.5 s and the seven items follow 0.15 s apart,
	/// ending at 1.55 s. The character appears at 2.55 s and only then does tutorial step 1 start.
	/// </summary>
	IEnumerator ShowSidePanelAndCharacter() {
		MainSidePanel.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		MainSidePanel.gameObject.transform.Find("BG").gameObject.SetActive(true);
		for (int i = 0; i < 7; i++) {
			yield return new WaitForSeconds(0.15f);
			MainSidePanelItems[i].SetActive(true);
		}
		yield return new WaitForSeconds(1f);
		MainCharacter.SetActive(true);
		TutorialManagerMain14.Instance.StartTutorial(1);
	}

	public void OnMainBarButtons(string btnName) {
		// Stops every tutorial step first so that no hint stays on screen over the bar being
		// opened.
		StopAllMainTutorials();
		switch(btnName) {
			case "Item1a":
				StartCoroutine(ShowDressBar());
			break;
			case "Item2a":
				StartCoroutine(ShowHairBar());
			break;
			case "Item3a":
				StartCoroutine(ShowGlassesBar());
			break;
			case "Item4a":
				StartCoroutine(ShowNecklaceBar());
			break;
			case "Item5a":
				// Drinks are locked behind a pro tool. When it is not unlocked, the tapped tool is
				// recorded in ProTool as "item1" before the store opens.
				if (PlayerPrefs.GetString(SharedPreferences.isProTool17AUnlocked) == "true") {
					StartCoroutine(ShowDrinksBar());
				} else {
					PlayerPrefs.SetString(SharedPreferences.ProTool,"item1");
					ProToolStore.SetActive(true);
				}
			break;
			case "Item6a":
				StartCoroutine(ShowHatsBar());
			break;
			case "Item7a":
				// Shoes use the second pro tool, recorded as "item2".
				if (PlayerPrefs.GetString(SharedPreferences.isProTool17BUnlocked) == "true") {
					StartCoroutine(ShowShoesBar());
				} else {
					PlayerPrefs.SetString(SharedPreferences.ProTool,"item2");
					ProToolStore.SetActive(true);
				}
			break;
		}
	}

	/// <summary>
	/// Each Show*Bar coroutine follows the same timing: it hides the main panel after 0.1 s, shows
	/// its bar 0.75 s later and makes that bar's Top button non-interactive. HideActiveBar reverses
	/// this.
	/// </summary>
	IEnumerator ShowDressBar() {
		yield return new WaitForSeconds(0.1f);
		MainSidePanel.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		Level17Canvas.gameObject.transform.Find("DressSideBar").gameObject.SetActive(true);
		Level17Canvas.gameObject.transform.Find("DressSideBar").gameObject.transform.Find("Top").GetComponent<Button>().interactable = false;
	}

	IEnumerator ShowHairBar() {
		yield return new WaitForSeconds(0.1f);
		MainSidePanel.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		Level17Canvas.gameObject.transform.Find("HairSideBar").gameObject.SetActive(true);
		Level17Canvas.gameObject.transform.Find("HairSideBar").gameObject.transform.Find("Top").GetComponent<Button>().interactable = false;
	}

	IEnumerator ShowGlassesBar() {
		yield return new WaitForSeconds(0.1f);
		MainSidePanel.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		Level17Canvas.gameObject.transform.Find("GlassesSideBar").gameObject.SetActive(true);
		Level17Canvas.gameObject.transform.Find("GlassesSideBar").gameObject.transform.Find("Top").GetComponent<Button>().interactable = false;
	}

	IEnumerator ShowNecklaceBar() {
		yield return new WaitForSeconds(0.1f);
		MainSidePanel.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		Level17Canvas.gameObject.transform.Find("NecklaceSideBar").gameObject.SetActive(true);
		Level17Canvas.gameObject.transform.Find("NecklaceSideBar").gameObject.transform.Find("Top").GetComponent<Button>().interactable = false;
	}

	IEnumerator ShowDrinksBar() {
		yield return new WaitForSeconds(0.1f);
		MainSidePanel.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		Level17Canvas.gameObject.transform.Find("DrinksSideBar").gameObject.SetActive(true);
		Level17Canvas.gameObject.transform.Find("DrinksSideBar").gameObject.transform.Find("Top").GetComponent<Button>().interactable = false;
	}

	IEnumerator ShowHatsBar() {
		yield return new WaitForSeconds(0.1f);
		MainSidePanel.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		Level17Canvas.gameObject.transform.Find("HatsSideBar").gameObject.SetActive(true);
		Level17Canvas.gameObject.transform.Find("HatsSideBar").gameObject.transform.Find("Top").GetComponent<Button>().interactable = false;
	}

	IEnumerator ShowShoesBar() {
		yield return new WaitForSeconds(0.1f);
		MainSidePanel.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		Level17Canvas.gameObject.transform.Find("ShoesSideBar").gameObject.SetActive(true);
		Level17Canvas.gameObject.transform.Find("ShoesSideBar").gameObject.transform.Find("Top").GetComponent<Button>().interactable = false;
	}

	/// <summary>
	/// Ids are one-based and pick sprite id-1. Ids 1 and 2 are always free. A higher id checks
	/// Level17Deco at id-3, so dress id 3 maps to slot 0. A locked slot only calls ShowVideoAds
	/// with the same slot and leaves the character and the flag unchanged.
	/// </summary>
	public void OnClickDress(int id) {
		if (id > 2) {
			if (Decorations17.Level17Deco[id-3]) {
				MainCharacter.gameObject.transform.Find("Dress").gameObject.transform.GetComponent<Image>().sprite = DressImages[id-1];	 
				PlayerPrefs.SetString(SharedPreferences.isLevel17Item01Completed, "true");
				StartCoroutine(ShowPopUpParticles());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations17>().ShowVideoAds(id-3);
			}
		} else {
			MainCharacter.gameObject.transform.Find("Dress").gameObject.transform.GetComponent<Image>().sprite = DressImages[id-1];	 
			PlayerPrefs.SetString(SharedPreferences.isLevel17Item01Completed, "true");
			StartCoroutine(ShowPopUpParticles());
		}
	}

	/// <summary>
	/// Each category owns a block of eight Level17Deco slots. Here ids 3 to 10 map to slots 8 to
	/// 15, just after dress's 0 to 7, so an id above 10 would read the next category's block.
	/// </summary>
	public void OnClickHair(int id) {
		if (id > 2) {
			if (Decorations17.Level17Deco[id+5]) {
				MainCharacter.gameObject.transform.Find("Hairs").gameObject.transform.GetComponent<Image>().sprite = HairImages[id-1];	 
				PlayerPrefs.SetString(SharedPreferences.isLevel17Item02Completed, "true");
				StartCoroutine(ShowPopUpParticles());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations17>().ShowVideoAds(id+5);
			}
		} else {
			MainCharacter.gameObject.transform.Find("Hairs").gameObject.transform.GetComponent<Image>().sprite = HairImages[id-1];	 
			PlayerPrefs.SetString(SharedPreferences.isLevel17Item02Completed, "true");
			StartCoroutine(ShowPopUpParticles());
		}
	}

	/// <summary>
	/// The Glasses child is activated before its sprite is set because ResetAllItemsAtStart hides
	/// it. Glasses ids 3 to 10 map to slots 16 to 23.
	/// </summary>
	public void OnClickGlass(int id) {
		if (id > 2) {
			if (Decorations17.Level17Deco[id+13]) {
				MainCharacter.gameObject.transform.Find("Glasses").gameObject.SetActive(true);
				MainCharacter.gameObject.transform.Find("Glasses").gameObject.transform.GetComponent<Image>().sprite = GlassImages[id-1];	 
				PlayerPrefs.SetString(SharedPreferences.isLevel17Item03Completed, "true");
				StartCoroutine(ShowPopUpParticles());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations17>().ShowVideoAds(id+13);
			}
		} else {
			MainCharacter.gameObject.transform.Find("Glasses").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Glasses").gameObject.transform.GetComponent<Image>().sprite = GlassImages[id-1];	 
			PlayerPrefs.SetString(SharedPreferences.isLevel17Item03Completed, "true");
			StartCoroutine(ShowPopUpParticles());
		}
	}

	/// <summary>
	/// Necklace ids 3 to 10 map to slots 24 to 31, and its hidden child is activated first, as with
	/// glasses.
	/// </summary>
	public void OnClickNecklace(int id) {
		if (id > 2) {
			if (Decorations17.Level17Deco[id+21]) {
				MainCharacter.gameObject.transform.Find("Necklace").gameObject.SetActive(true);
				MainCharacter.gameObject.transform.Find("Necklace").gameObject.transform.GetComponent<Image>().sprite = NecklaceImages[id-1];	 
				PlayerPrefs.SetString(SharedPreferences.isLevel17Item04Completed, "true");
				StartCoroutine(ShowPopUpParticles());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations17>().ShowVideoAds(id+21);
			}
		} else {
			MainCharacter.gameObject.transform.Find("Necklace").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Necklace").gameObject.transform.GetComponent<Image>().sprite = NecklaceImages[id-1];	 
			PlayerPrefs.SetString(SharedPreferences.isLevel17Item04Completed, "true");
			StartCoroutine(ShowPopUpParticles());
		}
	}

	/// <summary>
	/// Drink ids 3 to 10 map to slots 32 to 39. This handler is reachable only through the unlocked
	/// drinks bar.
	/// </summary>
	public void OnClickDrink(int id) {
		if (id > 2) {
			if (Decorations17.Level17Deco[id+29]) {
				MainCharacter.gameObject.transform.Find("Drink").gameObject.SetActive(true);
				MainCharacter.gameObject.transform.Find("Drink").gameObject.transform.GetComponent<Image>().sprite = DrinkImages[id-1];	 
				PlayerPrefs.SetString(SharedPreferences.isLevel17Item05Completed, "true");
				StartCoroutine(ShowPopUpParticles());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations17>().ShowVideoAds(id+29);
			}
		} else {
			MainCharacter.gameObject.transform.Find("Drink").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Drink").gameObject.transform.GetComponent<Image>().sprite = DrinkImages[id-1];	 
			PlayerPrefs.SetString(SharedPreferences.isLevel17Item05Completed, "true");
			StartCoroutine(ShowPopUpParticles());
		}
	}

	/// <summary>
	/// Hat ids 3 to 10 map to slots 40 to 47.
	/// </summary>
	public void OnClickHats(int id) {
		if (id > 2) {
			if (Decorations17.Level17Deco[id+37]) {
				MainCharacter.gameObject.transform.Find("Hats").gameObject.SetActive(true);
				MainCharacter.gameObject.transform.Find("Hats").gameObject.transform.GetComponent<Image>().sprite = HatsImages[id-1];	 
				PlayerPrefs.SetString(SharedPreferences.isLevel17Item06Completed, "true");
				StartCoroutine(ShowPopUpParticles());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations17>().ShowVideoAds(id+37);
			}
		} else {
			MainCharacter.gameObject.transform.Find("Hats").gameObject.SetActive(true);
			MainCharacter.gameObject.transform.Find("Hats").gameObject.transform.GetComponent<Image>().sprite = HatsImages[id-1];	 
			PlayerPrefs.SetString(SharedPreferences.isLevel17Item06Completed, "true");
			StartCoroutine(ShowPopUpParticles());
		}
	}

	/// <summary>
	/// Shoe ids 3 to 10 map to slots 48 to 55, the last block. Like dress and hair, the Shoes child
	/// is never hidden, so only its sprite changes.
	/// </summary>
	public void OnClickShoes(int id) {
		if (id > 2) {
			if (Decorations17.Level17Deco[id+45]) {
				MainCharacter.gameObject.transform.Find("Shoes").gameObject.transform.GetComponent<Image>().sprite = ShoesImages[id-1];	 
				PlayerPrefs.SetString(SharedPreferences.isLevel17Item07Completed, "true");
				StartCoroutine(ShowPopUpParticles());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations17>().ShowVideoAds(id+45);
			}
		} else {
			MainCharacter.gameObject.transform.Find("Shoes").gameObject.transform.GetComponent<Image>().sprite = ShoesImages[id-1];	 
			PlayerPrefs.SetString(SharedPreferences.isLevel17Item07Completed, "true");
			StartCoroutine(ShowPopUpParticles());
		}
	}

	/// <summary>
	/// Checks the bars in category order and closes only the first active one. If that category's
	/// flag is set, it pulses the target button, then starts the tutorial step for the next
	/// category: closing dress starts step 2, and so on up to hats starting step 7.
	/// </summary>
	public void HideActiveBar() {
		if (Level17Canvas.gameObject.transform.Find("DressSideBar").gameObject.activeInHierarchy) {
			Level17Canvas.gameObject.transform.Find("DressSideBar").gameObject.SetActive(false);
			if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item01Completed) == "true") {
				StartCoroutine(StartTargetButtonAnim());
			}
			StopAllMainTutorials();
			TutorialManagerMain14.Instance.StartTutorial(2);
		} else if(Level17Canvas.gameObject.transform.Find("HairSideBar").gameObject.activeInHierarchy) {
			Level17Canvas.gameObject.transform.Find("HairSideBar").gameObject.SetActive(false);
			if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item02Completed) == "true") {
				StartCoroutine(StartTargetButtonAnim());
			}
			StopAllMainTutorials();
			TutorialManagerMain14.Instance.StartTutorial(3);
		} else if(Level17Canvas.gameObject.transform.Find("GlassesSideBar").gameObject.activeInHierarchy) {
			Level17Canvas.gameObject.transform.Find("GlassesSideBar").gameObject.SetActive(false);
			if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item03Completed) == "true") {
				StartCoroutine(StartTargetButtonAnim());
			}
			StopAllMainTutorials();
			TutorialManagerMain14.Instance.StartTutorial(4);
		} else if(Level17Canvas.gameObject.transform.Find("NecklaceSideBar").gameObject.activeInHierarchy) {
			Level17Canvas.gameObject.transform.Find("NecklaceSideBar").gameObject.SetActive(false);
			if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item04Completed) == "true") {
				StartCoroutine(StartTargetButtonAnim());
			}
			StopAllMainTutorials();
			TutorialManagerMain14.Instance.StartTutorial(5);
		} else if(Level17Canvas.gameObject.transform.Find("DrinksSideBar").gameObject.activeInHierarchy) {
			Level17Canvas.gameObject.transform.Find("DrinksSideBar").gameObject.SetActive(false);
			if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item05Completed) == "true") {
				StartCoroutine(StartTargetButtonAnim());
			}
			StopAllMainTutorials();
			TutorialManagerMain14.Instance.StartTutorial(6);
		} else if(Level17Canvas.gameObject.transform.Find("HatsSideBar").gameObject.activeInHierarchy) {
			Level17Canvas.gameObject.transform.Find("HatsSideBar").gameObject.SetActive(false);
			if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item06Completed) == "true") {
				StartCoroutine(StartTargetButtonAnim());
			}
			StopAllMainTutorials();
			TutorialManagerMain14.Instance.StartTutorial(7);
		} else if(Level17Canvas.gameObject.transform.Find("ShoesSideBar").gameObject.activeInHierarchy) {
			Level17Canvas.gameObject.transform.Find("ShoesSideBar").gameObject.SetActive(false);
			if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item07Completed) == "true") {
				StartCoroutine(StartTargetButtonAnim());
			}
		}
		// The main panel is re-shown even when no bar was open.
		MainSidePanel.SetActive(true);
	}

	/// <summary>
	/// Completion poller: every 0.1 s it checks all seven flags and then restarts itself. Once all
	/// are "true", it runs the win sequence, in which the particle appears after 1.5 s, stays for 7
	/// s, and the game-over screen follows 0.5 s later, about 9 s after detection.
	/// </summary>
	IEnumerator LevelCompleted() {
		yield return new WaitForSeconds(0.1f);
		if (PlayerPrefs.GetString(SharedPreferences.isLevel17Item01Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item02Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item03Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item04Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item05Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item06Completed) == "true" &&
			PlayerPrefs.GetString(SharedPreferences.isLevel17Item07Completed) == "true") {
			// Flipping item 2 back to "false" makes the following polls fail, so the win sequence
			// does not start again unless hair is picked once more.
			PlayerPrefs.SetString(SharedPreferences.isLevel17Item02Completed, "false");
			yield return new WaitForSeconds(1.5f);
			Particles[1].SetActive(true);
			// Records 17 as the won level before the celebration finishes.
			PlayerPrefs.SetInt(SharedPreferences.LevelsWon, 17);
			yield return new WaitForSeconds(7f);
			Particles[1].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			ShowGameOver();
		}
		StopCoroutine(LevelCompleted());
		// Keeps polling for as long as this component's coroutines keep running, including after
		// the game-over screen is shown.
		StartCoroutine(LevelCompleted());
	}



	/// <summary>
	/// Restores overlay rendering before the canvas is hidden and the game-over canvas is shown.
	/// </summary>
	public void ShowGameOver() {
		Level17Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;		
		Level17Canvas.gameObject.SetActive(false);
		GameOverCanvas.gameObject.SetActive(true);
	}

	public void onSpinWheel() {
        // GameObject.Find searches only active objects by name, so this acts only while an object
        // named "Level17" is active.
        GameObject.Find("Level17").gameObject.SetActive(false);
	}


	IEnumerator ShowPopUpParticles() {	
        // Shows the pop-up burst for one second after each successful pick.
        Particles[0].SetActive(true);
        yield return new WaitForSeconds(1f);  
		Particles[0].SetActive(false);
	}

	/// <summary>
	/// Enables the target button's animation component after 0.2 s and disables it again 3.5 s
	/// later.
	/// </summary>
	IEnumerator StartTargetButtonAnim() {
		yield return new WaitForSeconds(0.2f);	
		Level17Canvas.gameObject.transform.Find("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = true;
		yield return new WaitForSeconds(3.5f);
		Level17Canvas.gameObject.transform.Find("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = false;
	}

	public void StopAllMainTutorials() {
		// Tutorial steps are numbered 1 to 7, one per category, matching the steps started in
		// ShowSidePanelAndCharacter and HideActiveBar.
		for (int i = 1; i <= 7; i++) {
			TutorialManagerMain14.Instance.StopTutorial(i);
		}
	}

	/// <summary>
	/// Switches to the match-3 canvas in camera render mode. The store child is closed before the
	/// level canvas is hidden, and among the four popups set here only the level-selection one is
	/// shown.
	/// </summary>
	public void StartMatch3Game() {
        Match3Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        Level17Canvas.gameObject.transform.Find("ProToolStore").gameObject.SetActive(false);
        Level17Canvas.gameObject.SetActive(false);
        Match3Canvas.gameObject.SetActive(true);
        Match3Canvas.gameObject.transform.Find("LastWinPopup").gameObject.SetActive(false);
		Match3Canvas.gameObject.transform.Find("WinPopup").gameObject.SetActive(false);
		Match3Canvas.gameObject.transform.Find("LosePopup").gameObject.SetActive(false);
		Match3Canvas.gameObject.transform.Find("LevelSelectedPopup").gameObject.SetActive(true);
	}

	public void ResetAllItemsAtStart() {
		// All seven category flags are cleared, so the target book, the target-button pulse and
		// LevelCompleted all start from an unfinished level.
		PlayerPrefs.SetString(SharedPreferences.isLevel17Item01Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel17Item02Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel17Item03Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel17Item04Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel17Item05Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel17Item06Completed, "false");
		PlayerPrefs.SetString(SharedPreferences.isLevel17Item07Completed, "false");
		GameOverCanvas.gameObject.SetActive(false);
        StopAllMainTutorials();
		// The defaults read fixed entries, so DressImages needs at least 6 sprites, HairImages 9
		// and ShoesImages 10.
		MainCharacter.gameObject.transform.Find("Dress").gameObject.transform.GetComponent<Image>().sprite = DressImages[5];	 
		MainCharacter.gameObject.transform.Find("Hairs").gameObject.transform.GetComponent<Image>().sprite = HairImages[8];
		// Optional accessories are hidden rather than given a default sprite, and the matching
		// click handlers re-activate them.
		MainCharacter.gameObject.transform.Find("Drink").gameObject.SetActive(false);
		MainCharacter.gameObject.transform.Find("Necklace").gameObject.SetActive(false);
		MainCharacter.gameObject.transform.Find("Hats").gameObject.SetActive(false);
		MainCharacter.gameObject.transform.Find("Glasses").gameObject.SetActive(false);
		MainCharacter.gameObject.transform.Find("Shoes").gameObject.transform.GetComponent<Image>().sprite = ShoesImages[9];
	}
}
