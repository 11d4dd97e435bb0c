/*
 * Runs a nine-step grooming level: a story screen, a side panel of nine draggable tools, and a
 * character whose face parts are switched on and off as the pointer passes over screen regions.
 * OnEnable starts a set of coroutines that each wait briefly, read static drag flags on
 * DragsHandler15 (or band flags on Item15) plus the pointer position that Update writes into
 * mousePos, change the face, and then start themselves again, so they act as polling loops.
 * Progress lives in nine PlayerPrefs string keys set to "true" per step. Finishing a step makes
 * the next side panel item draggable and starts the next tutorial, so tools unlock in order.
 * LevelCompleted watches all nine keys and, once every one is "true", plays particles, records the
 * level as won and shows the game over canvas. Start resets every key and face part, and relies on
 * OnEnable having already allocated the progress arrays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Level15Controller : MonoBehaviour
{
	/// <summary>
	/// Root canvas of the level. Its children are found by name (Story, TopBar, TargetButton,
	/// TargetBook, Help, StorePopup, MainTutorial, ProToolStore). Its render mode is camera space
	/// while playing and is switched to overlay by ShowGameOver.
	/// </summary>
	public Canvas Level15Canvas;
	public Canvas Match3Canvas;
	public Canvas GameOverCanvas;
	public GameObject MainSidePanel;
	public GameObject MainCharacter;
	/// <summary>
	/// Index n ticks step n+1 (key ItemNN). OpenTargetBook and HideTargetBook index up to 8, so at
	/// least nine entries are required.
	/// </summary>
	public GameObject[] TargetBookTicks;
	/// <summary>
	/// Particles[1] is shown by OpenTargetBook and LevelCompleted when all steps are done.
	/// Particles[0] is flashed for one second by ShowPopUpParticles.
	/// </summary>
	public GameObject[] Particles;
	/// <summary>
	/// Index n holds the tool for step n+1 and needs DragsHandler15 and Button components. Its
	/// child ItemNaDragging is hidden when that step finishes, and the next index is then enabled.
	/// </summary>
	public GameObject[] MainSidePanelItems;
	/// <summary>
	/// Assigned from Particles in OnEnable. Arrays are reference types, so this refers to the same
	/// array object rather than a copy.
	/// </summary>
	public static GameObject[] ParticlesStatic;
	/// <summary>
	/// EyesImages[1] is shown for 0.25 s out of every 5.25 s blink cycle, and [0] is the resting
	/// frame.
	/// </summary>
	public Sprite[] EyesImages;
	/// <summary>
	/// ScissorImages[1] and [0] alternate while the scissor is dragged.
	/// </summary>
	public Sprite[] ScissorImages;
	/// <summary>
	/// LipsImages[0] is the resting frame, [1] is shown by ChangeCharacterMood and [2] by
	/// ChangeCharacterMoodDusingShaving.
	/// </summary>
	public Sprite[] LipsImages;
	public Sprite[] WaterImages;
	/// <summary>
	/// SoapImages must hold five frames. ShowSoapOnFace steps through indexes 0 to 4 and
	/// RemoveSoapWithShower steps back from 4 to 0.
	/// </summary>
	public Sprite[] SoapImages;
	/// <summary>
	/// RashImages[0] is set on reset, and [1] then [2] are set by RemoveRashCreamFromFace.
	/// </summary>
	public Sprite[] RashImages;
	/// <summary>
	/// LotionImages[0] is the reset frame, and [1] to [4] are shown in turn by the four lotion
	/// passes.
	/// </summary>
	public Sprite[] LotionImages;
	/// <summary>
	/// HelpImages is indexed 0 to 8 in the same order as the nine drag flags tested in
	/// ShowHelpImages.
	/// </summary>
	public Sprite[] HelpImages;

	/// <summary>
	/// Pointer position in viewport units (0 to 1, origin bottom left), refreshed every frame by
	/// Update. Because the coroutines re-read it after each yield, a later region test in the same
	/// pass sees where the pointer has moved by then.
	/// </summary>
	private Vector3 mousePos;
	/// <summary>
	/// The per-piece progress arrays are sized in OnEnable to the number of pieces each step
	/// checks: 7, 8, 12, 12, 2 and 4. A step completes when every entry is true, and the entries
	/// are then cleared.
	/// </summary>
	private bool[] isFullBeardRemoved;
	private bool[] isBeardRemoved;
	private bool[] isFoamApplied;
	private bool[] isFoamRemoved;
	private bool[] isRashCreamApplied;
	private bool[] isShaveLotionApplied;
	/// <summary>
	/// Becomes true once the soap has been lathered through all five frames. It gates
	/// RemoveSoapWithShower and stays true until the shower has rinsed everything off.
	/// </summary>
	private bool isSoapActive;
	/// <summary>
	/// Set when the shower countdown passes 0, then read once and cleared by RemoveSoapWithShower
	/// to complete step four.
	/// </summary>
	private bool isSoapRemoved;

	void Start()
	{
		Debug.LogError ("Level15 is Activated.");
		// Camera render mode is needed while playing; ShowGameOver switches it back to overlay
		// before hiding the canvas.
		Level15Canvas.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
		// Unity calls OnEnable before Start, so the arrays that this reset loops over already
		// exist here.
		ResetAllItemsAtStart ();
	}
	
	void OnEnable()
	{
		// Records level 15 as the current level in PlayerPrefs.
		PlayerPrefs.SetInt (SharedPreferences.CurrentLevelNo, 15);
		ParticlesStatic = Particles;
		// The story is shown first; the side panel and character appear only after
		// HideLevel15Story.
		Level15Canvas.gameObject.transform.Find ("Story").gameObject.SetActive (true);
		// Fresh arrays start all false, so a re-enable discards any partial progress on the face
		// pieces.
		isFullBeardRemoved = new bool[7];
		isBeardRemoved = new bool[8];
		isFoamApplied = new bool[12];
		isFoamRemoved = new bool[12];
		isRashCreamApplied = new bool[2];
		isShaveLotionApplied = new bool[4];
		// Picks which tutorial child under MainTutorial to show, based on the string returned by
		// MainMenuController.CheckDeviceType.
		if(MainMenuController.CheckDeviceType () == "iphone")
		{
			Level15Canvas.gameObject.transform.Find ("MainTutorial").gameObject.transform.Find ("iPhone").gameObject.SetActive (true);
		}
		else
		{
			Level15Canvas.gameObject.transform.Find ("MainTutorial").gameObject.transform.Find ("iPad").gameObject.SetActive (true);
		}
		// Each of these coroutines restarts itself at its end, so all of them keep polling for as
		// long as this component runs them.
		StartCoroutine (RunEyesAnimation ());
		StartCoroutine (ShowHelpImages ());
		StartCoroutine (RunScissorAnim ());
		StartCoroutine (RemoveFullBeardWithScissor ());
		StartCoroutine (RemoveBeardWithTrimmer ());
		StartCoroutine (ShowSoapOnFace ());
		StartCoroutine (ShowWaterOnShower ());
		StartCoroutine (RemoveSoapWithShower ());
		StartCoroutine (ApplyShavingFoamOnFace ());
		StartCoroutine (RemoveShavingFoamOnFace ());
		StartCoroutine (ApplyRashCreamOnFace ());
		StartCoroutine (ApplyShaveLotionOnFace ());
		StartCoroutine (ApplyBandAid ());
		StartCoroutine (LevelCompleted ());
	}

	void Update()
	{
		// Converts the screen pixel position to viewport units. For example, pixel (540, 300) on a
		// 1080 by 1920 screen gives (0.5, 0.156), which falls inside the lower face regions tested
		// below.
		this.transform.position = Camera.main.ScreenToViewportPoint (Input.mousePosition);
		mousePos = this.transform.position;
	}

	/// <summary>
	/// Blink loop: the eyes stay open for 5 s, show the blink frame for 0.25 s, and then the cycle
	/// starts over.
	/// </summary>
	IEnumerator RunEyesAnimation()
	{
		yield return new WaitForSeconds (5.0f);
		MainCharacter.gameObject.transform.Find ("Eyes").gameObject.transform.GetComponent<Image> ().sprite = EyesImages [1];
		yield return new WaitForSeconds (0.25f);
		MainCharacter.gameObject.transform.Find ("Eyes").gameObject.transform.GetComponent<Image> ().sprite = EyesImages [0];
		StopCoroutine ("RunEyesAnimation");
		StartCoroutine (RunEyesAnimation ());
	}

	/// <summary>
	/// Called when the story is dismissed. It reveals the top bar, target button and side panel,
	/// then animates the tools and character in.
	/// </summary>
	public void HideLevel15Story()
	{
		Debug.Log ("Level15: Story Closed.");
		Level15Canvas.gameObject.transform.Find ("Story").gameObject.SetActive (false);
		MainSidePanel.SetActive (true);
		Level15Canvas.gameObject.transform.Find ("TopBar").gameObject.SetActive (true);
		Level15Canvas.gameObject.transform.Find ("TargetButton").gameObject.SetActive (true);
		StartCoroutine (ShowSidePanelAndCharacter ());
	}

	/// <summary>
	/// An id of 1 loads the level selection scene; any other id opens the store popup over the
	/// level.
	/// </summary>
	public void onTopBarButtons(int id)
	{
		if(id == 1)
		{
			Debug.Log ("Level15: HomeButton Pressed.");
			Application.LoadLevel ("LevelScreenScene");
		}
		else
		{
			Debug.Log ("Level15: StoreButton Pressed.");
			Level15Canvas.gameObject.transform.Find ("StorePopup").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// The book opens after a 0.5 s delay, handled by the coroutine.
	/// </summary>
	public void showTargetBook()
	{
		Debug.Log ("Level15: TargetBook Opened.");
		StartCoroutine (OpenTargetBook ());
	}

	/// <summary>
	/// Ticks appear one at a time, 0.2 s apart, only for steps whose key is "true". With all nine
	/// done, the last tick lands 1.8 s after the book opens, and the particles follow 0.5 s later.
	/// </summary>
	IEnumerator OpenTargetBook()
	{
		yield return new WaitForSeconds (0.5f);
		Level15Canvas.gameObject.transform.Find ("TargetBook").gameObject.SetActive (true);
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item01Completed)=="true")
		{
			yield return new WaitForSeconds (0.2f);
			TargetBookTicks [0].SetActive (true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item02Completed)=="true")
		{
			yield return new WaitForSeconds (0.2f);
			TargetBookTicks [1].SetActive (true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item03Completed)=="true")
		{
			yield return new WaitForSeconds (0.2f);
			TargetBookTicks [2].SetActive (true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item04Completed)=="true")
		{
			yield return new WaitForSeconds (0.2f);
			TargetBookTicks [3].SetActive (true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item05Completed)=="true")
		{
			yield return new WaitForSeconds (0.2f);
			TargetBookTicks [4].SetActive (true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item06Completed)=="true")
		{
			yield return new WaitForSeconds (0.2f);
			TargetBookTicks [5].SetActive (true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item07Completed)=="true")
		{
			yield return new WaitForSeconds (0.2f);
			TargetBookTicks [6].SetActive (true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item08Completed)=="true")
		{
			yield return new WaitForSeconds (0.2f);
			TargetBookTicks [7].SetActive (true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item09Completed)=="true")
		{
			yield return new WaitForSeconds (0.2f);
			TargetBookTicks [8].SetActive (true);
		}
		// The particles show only when all nine keys are "true"; the first key is tested in the
		// outer if and the rest in the inner one.
		if (PlayerPrefs.GetString (SharedPreferences.isLevel15Item01Completed) == "true") {
			if (PlayerPrefs.GetString (SharedPreferences.isLevel15Item02Completed) == "true" 
				&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item03Completed) == "true" 
				&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item04Completed) == "true" 
				&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item05Completed) == "true" 
				&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item06Completed) == "true" 
				&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item07Completed) == "true" 
				&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item08Completed) == "true" 
				&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item09Completed) == "true") 
			{
				yield return new WaitForSeconds (0.5f);
				Particles [1].SetActive (true);
			}
		}
	}

	/// <summary>
	/// Clearing every tick makes the next opening replay the tick animation from an empty book.
	/// </summary>
	public void HideTargetBook()
	{
		Debug.Log ("Level15: TargetBook Closed.");
		for(int i = 0; i < 9; i++)
		{
			TargetBookTicks[i].SetActive(false);
		}
		Level15Canvas.gameObject.transform.Find ("TargetBook").gameObject.SetActive (false);
	}

	/// <summary>
	/// Staggered reveal: the background appears after 0.5 s and the nine tools at 0.25 s intervals
	/// (2.25 s). The character follows 1 s later, so tutorial 1 starts about 3.75 s after the call.
	/// </summary>
	IEnumerator ShowSidePanelAndCharacter()
	{
		MainSidePanel.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		MainSidePanel.gameObject.transform.Find ("BG").gameObject.SetActive (true);
		for(int i = 0; i < 9; i++)
		{
			yield return new WaitForSeconds (0.25f);
			MainSidePanelItems[i].SetActive(true);
		}
		yield return new WaitForSeconds (1.0f);
		MainCharacter.SetActive (true);
		// Tutorial 1 points at the first tool. It is the only tool left enabled by
		// ResetAllItemsAtStart.
		TutorialManagerMain15.Instance.StartTutorial (1);
	}

	/// <summary>
	/// Polls every 0.1 s and shows the Help image matching the tool being dragged, hiding it when
	/// nothing is dragged.
	/// </summary>
	IEnumerator ShowHelpImages()
	{
		yield return new WaitForSeconds (0.1f);
		if(DragsHandler15.isScissorDragging || DragsHandler15.isTrimmerDragging || DragsHandler15.isSoapDragging ||
			DragsHandler15.isShowerDragging || DragsHandler15.isFoamDragging || DragsHandler15.isRazorDragging ||
			DragsHandler15.isRashCreamDragging || DragsHandler15.isShaveLotionDragging || DragsHandler15.isBandDragging)
		{
			// The checks run in order without else, so if several flags were true at once the last
			// matching one (highest index) sets the sprite.
			if(DragsHandler15.isScissorDragging)
			{
				Level15Canvas.gameObject.transform.Find ("Help").GetComponent<Image> ().sprite = HelpImages [0];
			}
			if(DragsHandler15.isTrimmerDragging)
			{
				Level15Canvas.gameObject.transform.Find ("Help").GetComponent<Image> ().sprite = HelpImages [1];
			}
			if(DragsHandler15.isSoapDragging)
			{
				Level15Canvas.gameObject.transform.Find ("Help").GetComponent<Image> ().sprite = HelpImages [2];
			}
			if(DragsHandler15.isShowerDragging)
			{
				Level15Canvas.gameObject.transform.Find ("Help").GetComponent<Image> ().sprite = HelpImages [3];
			}
			if(DragsHandler15.isFoamDragging)
			{
				Level15Canvas.gameObject.transform.Find ("Help").GetComponent<Image> ().sprite = HelpImages [4];
			}
			if(DragsHandler15.isRazorDragging)
			{
				Level15Canvas.gameObject.transform.Find ("Help").GetComponent<Image> ().sprite = HelpImages [5];
			}
			if(DragsHandler15.isRashCreamDragging)
			{
				Level15Canvas.gameObject.transform.Find ("Help").GetComponent<Image> ().sprite = HelpImages [6];
			}
			if(DragsHandler15.isShaveLotionDragging)
			{
				Level15Canvas.gameObject.transform.Find ("Help").GetComponent<Image> ().sprite = HelpImages [7];
			}
			if(DragsHandler15.isBandDragging)
			{
				Level15Canvas.gameObject.transform.Find ("Help").GetComponent<Image> ().sprite = HelpImages [8];
			}
			Level15Canvas.gameObject.transform.Find ("Help").gameObject.SetActive (true);
		}
		else
		{
			Level15Canvas.gameObject.transform.Find ("Help").gameObject.SetActive (false);
		}
		// The restart turns this method into a polling loop; the other self-restarting coroutines
		// below use the same pattern.
		StopCoroutine ("ShowHelpImages");
		StartCoroutine (ShowHelpImages ());
	}

	/// <summary>
	/// Step one, the scissor. Each of the seven regions hides one FullBeard child after a 0.5 s
	/// delay and marks its flag. The flags stay set between passes, so the pieces can be cleared
	/// across several drags.
	/// </summary>
	IEnumerator RemoveFullBeardWithScissor()
	{
		yield return new WaitForSeconds (0.1f);
		// After the step key becomes "true", the region tests are skipped, so dragging the scissor
		// has no further effect.
		if(DragsHandler15.isScissorDragging && PlayerPrefs.GetString(SharedPreferences.isLevel15Item01Completed)!="true")
		{
			// Example: at (0.45, 0.2) this region matches, hiding child 6. The next two regions
			// also match, hiding 1 and then 2, so one pass takes 1.5 s if the pointer stays put.
			// The children are named out of index order (flag 0 is child 6, flag 5 is child 7).
			if (mousePos.x >= 0.3f && mousePos.x <= 0.5f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("FullBeard").gameObject.transform.Find ("6").gameObject.SetActive (false);
				isFullBeardRemoved [0] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.6f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("FullBeard").gameObject.transform.Find ("1").gameObject.SetActive (false);
				isFullBeardRemoved [1] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.6f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("FullBeard").gameObject.transform.Find ("2").gameObject.SetActive (false);
				isFullBeardRemoved [2] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y <= 0.2f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("FullBeard").gameObject.transform.Find ("3").gameObject.SetActive (false);
				isFullBeardRemoved [3] = true;
			}
			if (mousePos.x >= 0.7f && mousePos.x <= 0.9f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("FullBeard").gameObject.transform.Find ("4").gameObject.SetActive (false);
				isFullBeardRemoved [4] = true;
			}
			if (mousePos.x >= 0.7f && mousePos.x <= 1.0f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("FullBeard").gameObject.transform.Find ("7").gameObject.SetActive (false);
				isFullBeardRemoved [5] = true;
			}
			if (mousePos.x >= 0.7f && mousePos.x <= 1.0f && mousePos.y <= 0.4f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("FullBeard").gameObject.transform.Find ("5").gameObject.SetActive (false);
				isFullBeardRemoved [6] = true;
			}
		}
		// This check runs on every pass, whether or not the scissor is being dragged, so
		// completion is detected as soon as the last piece goes.
		if(isFullBeardRemoved[0] && isFullBeardRemoved[1] && isFullBeardRemoved[2] && isFullBeardRemoved[3]
			&& isFullBeardRemoved[4] && isFullBeardRemoved[5] && isFullBeardRemoved[6])
		{
			// The flags are cleared right away so this block runs once; the step key then blocks
			// further region hits.
			for(int i = 0; i < 7; i++)
			{
				isFullBeardRemoved [i] = false;
			}
			PlayerPrefs.SetString (SharedPreferences.isLevel15Item01Completed, "true");
			// Unlocks the next tool (index 1). Items 1 to 8 start disabled and non-interactable
			// after ResetAllItemsAtStart.
			MainSidePanelItems [1].GetComponent<DragsHandler15> ().enabled = true;
			MainSidePanelItems [1].GetComponent<Button> ().interactable = true;
			yield return new WaitForSeconds (0.2f);
			MainSidePanelItems [0].gameObject.transform.Find ("Item1aDragging").gameObject.SetActive (false);
			StartCoroutine (ChangeCharacterMood ());
			StartCoroutine (StartTargetButtonAnim ());
			// Every tutorial is stopped first so only the next step's tutorial is visible.
			StopAllMainTutorials ();
			TutorialManagerMain15.Instance.StartTutorial (2);
		}
		StopCoroutine ("RemoveFullBeardWithScissor");
		StartCoroutine (RemoveFullBeardWithScissor ());
	}

	/// <summary>
	/// While the scissor is dragged, its sprite flips to frame 1 for 0.25 s after a 0.35 s wait,
	/// giving a snipping animation about every 0.7 s.
	/// </summary>
	IEnumerator RunScissorAnim()
	{
		yield return new WaitForSeconds (0.1f);
		if(DragsHandler15.isScissorDragging)
		{
			yield return new WaitForSeconds (0.35f);
			MainSidePanelItems [0].gameObject.transform.Find ("Item1aDragging").GetComponent<Image> ().sprite = ScissorImages [1];
			yield return new WaitForSeconds (0.25f);
			MainSidePanelItems [0].gameObject.transform.Find ("Item1aDragging").GetComponent<Image> ().sprite = ScissorImages [0];
		}
		StopCoroutine ("RunScissorAnim");
		StartCoroutine (RunScissorAnim ());
	}

	/// <summary>
	/// Step two, the trimmer. It has the same structure as the scissor step but checks eight Beard
	/// children, completes item 02, unlocks tool index 2 and starts tutorial 3.
	/// </summary>
	IEnumerator RemoveBeardWithTrimmer()
	{
		yield return new WaitForSeconds (0.1f);
		if(DragsHandler15.isTrimmerDragging && PlayerPrefs.GetString(SharedPreferences.isLevel15Item02Completed)!="true")
		{
			if (mousePos.x >= 0.3f && mousePos.x <= 0.5f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("Beard").gameObject.transform.Find ("1").gameObject.SetActive (false);
				isBeardRemoved [0] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.6f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("Beard").gameObject.transform.Find ("2").gameObject.SetActive (false);
				isBeardRemoved [1] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.6f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("Beard").gameObject.transform.Find ("3").gameObject.SetActive (false);
				isBeardRemoved [2] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y <= 0.2f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("Beard").gameObject.transform.Find ("4").gameObject.SetActive (false);
				isBeardRemoved [3] = true;
			}
			if (mousePos.x >= 0.7f && mousePos.x <= 0.9f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("Beard").gameObject.transform.Find ("5").gameObject.SetActive (false);
				isBeardRemoved [4] = true;
			}
			if (mousePos.x >= 0.7f && mousePos.x <= 1.0f && mousePos.y <= 0.3f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("Beard").gameObject.transform.Find ("6").gameObject.SetActive (false);
				isBeardRemoved [5] = true;
			}
			// This region and the next one are identical, so one pass over it removes child 8 and
			// then child 7, 0.5 s apart.
			if (mousePos.x >= 0.7f && mousePos.x <= 1.0f && mousePos.y <= 0.4f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("Beard").gameObject.transform.Find ("8").gameObject.SetActive (false);
				isBeardRemoved [6] = true;
			}
			if (mousePos.x >= 0.7f && mousePos.x <= 1.0f && mousePos.y <= 0.4f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("Beard").gameObject.transform.Find ("7").gameObject.SetActive (false);
				isBeardRemoved [7] = true;
			}
		}
		if(isBeardRemoved[0] && isBeardRemoved[1] && isBeardRemoved[2] && isBeardRemoved[3]
			&& isBeardRemoved[4] && isBeardRemoved[5] && isBeardRemoved[6] && isBeardRemoved[7])
		{
			for(int i = 0; i < 8; i++)
			{
				isBeardRemoved [i] = false;
			}
			PlayerPrefs.SetString (SharedPreferences.isLevel15Item02Completed, "true");
			MainSidePanelItems [2].GetComponent<DragsHandler15> ().enabled = true;
			MainSidePanelItems [2].GetComponent<Button> ().interactable = true;
			yield return new WaitForSeconds (0.2f);
			MainSidePanelItems [1].gameObject.transform.Find ("Item2aDragging").gameObject.SetActive (false);
			StartCoroutine (ChangeCharacterMood ());
			StartCoroutine (StartTargetButtonAnim ());
			StopAllMainTutorials ();
			TutorialManagerMain15.Instance.StartTutorial (3);
		}
		StopCoroutine ("RemoveBeardWithTrimmer");
		StartCoroutine (RemoveBeardWithTrimmer ());
	}

	/// <summary>
	/// Step three, the soap. The soap overlay advances one frame per qualifying pass instead of per
	/// region, and the frame index lives in PlayerPrefs under "soaponface".
	/// </summary>
	IEnumerator ShowSoapOnFace()
	{
		// Uses a 0.5 s poll interval, slower than the tool steps above, which paces the lathering
		// frames.
		yield return new WaitForSeconds (0.5f);
		// The !isSoapActive test stops the lathering once all five frames have been shown.
		if(DragsHandler15.isSoapDragging && !isSoapActive && PlayerPrefs.GetString(SharedPreferences.isLevel15Item03Completed)!="true")
		{
			if (mousePos.x >= 0.3f && mousePos.x <= 0.9f && mousePos.y >= 0.1f && mousePos.y <= 0.4f)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("Soap").gameObject.SetActive (true);
				// Trace: the stored value starts at 0. Passes show frames 0, 1, 2, 3 and 4, and
				// after the fifth pass the stored value is 5. That sets isSoapActive and unlocks
				// the shower (index 3).
				int i = PlayerPrefs.GetInt("soaponface", 0);
				yield return new WaitForSeconds (0.6f);
				MainCharacter.gameObject.transform.Find ("Soap").gameObject.GetComponent<Image> ().sprite = SoapImages [i];
				i++;
				PlayerPrefs.SetInt ("soaponface", i);
				if(i == 5)
				{
					isSoapActive = true;
					MainSidePanelItems [3].GetComponent<DragsHandler15> ().enabled = true;
					MainSidePanelItems [3].GetComponent<Button> ().interactable = true;
				}
			}
		}
		// isSoapActive stays true until the shower finishes, so this block repeats on every pass.
		// The "tutorial" key makes tutorial 4 start only on the first of those passes.
		if(isSoapActive)
		{
			PlayerPrefs.SetString (SharedPreferences.isLevel15Item03Completed, "true");
			yield return new WaitForSeconds (0.2f);
			MainSidePanelItems [2].gameObject.transform.Find ("Item3aDragging").gameObject.SetActive (false);
			if(PlayerPrefs.GetString("tutorial") != "true")
			{
				PlayerPrefs.SetString ("tutorial", "true");
				StopAllMainTutorials ();
				TutorialManagerMain15.Instance.StartTutorial (4);
			}
			// Resetting the counter to 0 here means a later soap step would lather from frame 0
			// again.
			PlayerPrefs.SetInt ("soaponface", 0);
		}
		StopCoroutine ("ShowSoapOnFace");
		StartCoroutine (ShowSoapOnFace ());
	}

	/// <summary>
	/// Step four, the shower. It needs isSoapActive and walks the soap frames backwards using the
	/// PlayerPrefs key "showeronface", which starts at 4.
	/// </summary>
	IEnumerator RemoveSoapWithShower()
	{
		yield return new WaitForSeconds (0.5f);
		if(DragsHandler15.isShowerDragging && isSoapActive)
		{
			if (mousePos.x >= 0.2f && mousePos.x <= 0.9f && mousePos.y >= 0.1f && mousePos.y <= 0.5f)
			{
				yield return new WaitForSeconds (0.5f);
				// Trace: passes show frames 4, 3, 2, 1 and 0 while the stored value falls to -1.
				// That hides the soap and sets isSoapRemoved, so five qualifying passes are
				// needed, each about 2 s long.
				int i = PlayerPrefs.GetInt("showeronface", 4);
				yield return new WaitForSeconds (1.0f);
				MainCharacter.gameObject.transform.Find ("Soap").gameObject.GetComponent<Image> ().sprite = SoapImages [i];
				i--;
				PlayerPrefs.SetInt ("showeronface", i);
				// Spots are hidden on the first rinse pass and stay hidden.
				MainCharacter.gameObject.transform.Find ("Spots").gameObject.SetActive (false);
				if(i < 0)
				{
					MainCharacter.gameObject.transform.Find ("Soap").gameObject.SetActive (false);
					isSoapRemoved = true;
				}
			}
		}
		// Completion clears both soap flags so the shower can no longer act, marks item 04, and
		// unlocks the foam tool (index 4).
		if(isSoapRemoved)
		{
			isSoapRemoved = false;
			isSoapActive = false;
			PlayerPrefs.SetString (SharedPreferences.isLevel15Item04Completed, "true");
			MainSidePanelItems [4].GetComponent<DragsHandler15> ().enabled = true;
			MainSidePanelItems [4].GetComponent<Button> ().interactable = true;
			yield return new WaitForSeconds (0.2f);
			MainSidePanelItems [3].gameObject.transform.Find ("Item4aDragging").gameObject.SetActive (false);
			StartCoroutine (ChangeCharacterMood ());
			StartCoroutine (StartTargetButtonAnim ());
			StopAllMainTutorials ();
			TutorialManagerMain15.Instance.StartTutorial (5);
			// Restores the countdown start so a later rinse begins at frame 4 again.
			PlayerPrefs.SetInt ("showeronface", 4);
		}
		StopCoroutine ("RemoveSoapWithShower");
		StartCoroutine (RemoveSoapWithShower ());
	}

	/// <summary>
	/// This animates the water on the dragged shower head. Frames run 0, 1, 2, 1, 2 and so on, 0.15
	/// s apart, because the index wraps before it can reach 3 while the shower is held.
	/// </summary>
	IEnumerator ShowWaterOnShower()
	{
		// Polling only starts the water animation while the shower is dragged. The inner loop
		// keeps cycling while the drag lasts and exits after frame 2 once it stops.
		yield return new WaitForSeconds (0.5f);
		if(DragsHandler15.isShowerDragging)
		{
			int i = 0;
			while(i < 3)
			{
				yield return new WaitForSeconds (0.15f);
				MainSidePanelItems [3].gameObject.transform.Find ("Item4aDragging").gameObject.transform.Find ("Water").GetComponent<Image> ().sprite = WaterImages [i];
				if(i == 2 && DragsHandler15.isShowerDragging)
				{
					i = 0;
				}
				i++;
			}
		}
		StopCoroutine ("ShowWaterOnShower");
		StartCoroutine (ShowWaterOnShower ());
	}

	/// <summary>
	/// Step five, the shaving foam. Each of the twelve regions shows one ShaveFoam child once,
	/// guarded by its isFoamApplied flag, with a 0.25 s delay per piece.
	/// </summary>
	IEnumerator ApplyShavingFoamOnFace()
	{
		yield return new WaitForSeconds (0.1f);
		if(DragsHandler15.isFoamDragging && PlayerPrefs.GetString(SharedPreferences.isLevel15Item05Completed)!="true")
		{
			// Regions overlap, so one pass with the pointer at (0.6, 0.25) can apply several
			// pieces in a row (0, 1, 3, 7, 8, 9 and others), re-reading mousePos before each test.
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamApplied[0]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("0").gameObject.SetActive (true);
				isFoamApplied [0] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.7f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamApplied[1]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("1").gameObject.SetActive (true);
				isFoamApplied [1] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.7f && mousePos.y >= 0.2f && mousePos.y <= 0.3f && isFoamApplied[2]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("2").gameObject.SetActive (true);
				isFoamApplied [2] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamApplied[3]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("3").gameObject.SetActive (true);
				isFoamApplied [3] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.9f && mousePos.y >= 0.2f && mousePos.y <= 0.4f && isFoamApplied[4]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("4").gameObject.SetActive (true);
				isFoamApplied [4] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.6f && mousePos.y >= 0.2f && mousePos.y <= 0.4f && isFoamApplied[5]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("5").gameObject.SetActive (true);
				isFoamApplied [5] = true;
			}
			if (mousePos.x >= 0.7f && mousePos.x <= 1.0f && mousePos.y >= 0.2f && mousePos.y <= 0.4f && isFoamApplied[6]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("6").gameObject.SetActive (true);
				isFoamApplied [6] = true;
			}
			if (mousePos.x >= 0.6f && mousePos.x <= 0.9f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamApplied[7]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("7").gameObject.SetActive (true);
				isFoamApplied [7] = true;
			}
			if (mousePos.x >= 0.6f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamApplied[8]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("8").gameObject.SetActive (true);
				isFoamApplied [8] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.7f && mousePos.y >= 0.2f && mousePos.y <= 0.3f && isFoamApplied[9]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("9").gameObject.SetActive (true);
				isFoamApplied [9] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.7f && mousePos.y >= 0.2f && mousePos.y <= 0.3f && isFoamApplied[10]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("10").gameObject.SetActive (true);
				isFoamApplied [10] = true;
			}
			if (mousePos.x >= 0.6f && mousePos.x <= 0.9f && mousePos.y >= 0.2f && mousePos.y <= 0.4f && isFoamApplied[11]==false)
			{
				yield return new WaitForSeconds (0.25f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("11").gameObject.SetActive (true);
				isFoamApplied [11] = true;
			}
		}
		// When all twelve pieces are on, the step completes and unlocks the razor (index 5).
		if(isFoamApplied[0] && isFoamApplied[1] && isFoamApplied[2] && isFoamApplied[3] 
			&& isFoamApplied[4] && isFoamApplied[5] && isFoamApplied[6] && isFoamApplied[7]
			&& isFoamApplied[8] && isFoamApplied[9] && isFoamApplied[10] && isFoamApplied[11])
		{
			for(int i = 0; i < 12; i++)
			{
				isFoamApplied [i] = false;
			}
			PlayerPrefs.SetString (SharedPreferences.isLevel15Item05Completed, "true");
			MainSidePanelItems [5].GetComponent<DragsHandler15> ().enabled = true;
			MainSidePanelItems [5].GetComponent<Button> ().interactable = true;
			yield return new WaitForSeconds (0.2f);
			MainSidePanelItems [4].gameObject.transform.Find ("Item5aDragging").gameObject.SetActive (false);
			// Swaps the Shave child for Rash. Rash stays visible through the cream step until the
			// lotion step hides it.
			MainCharacter.gameObject.transform.Find ("Shave").gameObject.SetActive (false);
			MainCharacter.gameObject.transform.Find ("Rash").gameObject.SetActive (true);
			StopAllMainTutorials ();
			TutorialManagerMain15.Instance.StartTutorial (6);
		}
		StopCoroutine ("ApplyShavingFoamOnFace");
		StartCoroutine (ApplyShavingFoamOnFace ());
	}

	/// <summary>
	/// Step six, the razor. It uses the same twelve regions as the foam step and hides each
	/// ShaveFoam child once, with a 0.3 s delay per piece.
	/// </summary>
	IEnumerator RemoveShavingFoamOnFace()
	{
		yield return new WaitForSeconds (0.1f);
		if(DragsHandler15.isRazorDragging && PlayerPrefs.GetString(SharedPreferences.isLevel15Item06Completed)!="true")
		{
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamRemoved[0]==false)
			{
				yield return new WaitForSeconds (0.3f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("0").gameObject.SetActive (false);
				isFoamRemoved [0] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.7f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamRemoved[1]==false)
			{
				yield return new WaitForSeconds (0.3f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("1").gameObject.SetActive (false);
				isFoamRemoved [1] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.7f && mousePos.y >= 0.2f && mousePos.y <= 0.3f && isFoamRemoved[2]==false)
			{
				yield return new WaitForSeconds (0.3f);
				// Pieces 2, 5, 9 and 11 also flash the shaving expression on the lips for 0.3 s,
				// started without waiting so removal continues alongside it.
				StartCoroutine (ChangeCharacterMoodDusingShaving ());
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("2").gameObject.SetActive (false);
				isFoamRemoved [2] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamRemoved[3]==false)
			{
				yield return new WaitForSeconds (0.3f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("3").gameObject.SetActive (false);
				isFoamRemoved [3] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.9f && mousePos.y >= 0.2f && mousePos.y <= 0.4f && isFoamRemoved[4]==false)
			{
				yield return new WaitForSeconds (0.3f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("4").gameObject.SetActive (false);
				isFoamRemoved [4] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.6f && mousePos.y >= 0.2f && mousePos.y <= 0.4f && isFoamRemoved[5]==false)
			{
				yield return new WaitForSeconds (0.3f);
				StartCoroutine (ChangeCharacterMoodDusingShaving ());
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("5").gameObject.SetActive (false);
				isFoamRemoved [5] = true;
			}
			if (mousePos.x >= 0.7f && mousePos.x <= 1.0f && mousePos.y >= 0.2f && mousePos.y <= 0.4f && isFoamRemoved[6]==false)
			{
				yield return new WaitForSeconds (0.3f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("6").gameObject.SetActive (false);
				isFoamRemoved [6] = true;
			}
			if (mousePos.x >= 0.6f && mousePos.x <= 0.9f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamRemoved[7]==false)
			{
				yield return new WaitForSeconds (0.3f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("7").gameObject.SetActive (false);
				isFoamRemoved [7] = true;
			}
			if (mousePos.x >= 0.6f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isFoamRemoved[8]==false)
			{
				yield return new WaitForSeconds (0.3f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("8").gameObject.SetActive (false);
				isFoamRemoved [8] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.7f && mousePos.y >= 0.2f && mousePos.y <= 0.3f && isFoamRemoved[9]==false)
			{
				yield return new WaitForSeconds (0.3f);
				StartCoroutine (ChangeCharacterMoodDusingShaving ());
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("9").gameObject.SetActive (false);
				isFoamRemoved [9] = true;
			}
			if (mousePos.x >= 0.4f && mousePos.x <= 0.7f && mousePos.y >= 0.2f && mousePos.y <= 0.3f && isFoamRemoved[10]==false)
			{
				yield return new WaitForSeconds (0.3f);
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("10").gameObject.SetActive (false);
				isFoamRemoved [10] = true;
			}
			if (mousePos.x >= 0.6f && mousePos.x <= 0.9f && mousePos.y >= 0.2f && mousePos.y <= 0.4f && isFoamRemoved[11]==false)
			{
				yield return new WaitForSeconds (0.3f);
				StartCoroutine (ChangeCharacterMoodDusingShaving ());
				MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find ("11").gameObject.SetActive (false);
				isFoamRemoved [11] = true;
			}
		}
		// Completion clears the removal flags, marks item 06 and unlocks the rash cream (index 6).
		if(isFoamRemoved[0] && isFoamRemoved[1] && isFoamRemoved[2] && isFoamRemoved[3] 
			&& isFoamRemoved[4] && isFoamRemoved[5] && isFoamRemoved[6] && isFoamRemoved[7]
			&& isFoamRemoved[8] && isFoamRemoved[9] && isFoamRemoved[10] && isFoamRemoved[11])
		{
			for(int i = 0; i < 12; i++)
			{
				isFoamRemoved [i] = false;
			}
			PlayerPrefs.SetString (SharedPreferences.isLevel15Item06Completed, "true");
			MainSidePanelItems [6].GetComponent<DragsHandler15> ().enabled = true;
			MainSidePanelItems [6].GetComponent<Button> ().interactable = true;
			yield return new WaitForSeconds (0.2f);
			MainSidePanelItems [5].gameObject.transform.Find ("Item6aDragging").gameObject.SetActive (false);
			StartCoroutine (ChangeCharacterMood ());
			StartCoroutine (StartTargetButtonAnim ());
			StopAllMainTutorials ();
			TutorialManagerMain15.Instance.StartTutorial (7);
		}
		StopCoroutine ("RemoveShavingFoamOnFace");
		StartCoroutine (RemoveShavingFoamOnFace ());
	}

	/// <summary>
	/// Step seven, the rash cream. Two regions each show one cream patch, and these tests have no
	/// once-only guard.
	/// </summary>
	IEnumerator ApplyRashCreamOnFace()
	{
		yield return new WaitForSeconds (0.1f);
		if(DragsHandler15.isRashCreamDragging && PlayerPrefs.GetString(SharedPreferences.isLevel15Item07Completed)!="true")
		{
			if (mousePos.x >= 0.4f && mousePos.x <= 0.7f && mousePos.y >= 0.2f && mousePos.y <= 0.4f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("RashCream").gameObject.transform.Find ("C1").gameObject.SetActive (true);
				isRashCreamApplied [0] = true;
			}
			if (mousePos.x >= 0.7f && mousePos.x <= 0.9f && mousePos.y >= 0.2f && mousePos.y <= 0.4f)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("RashCream").gameObject.transform.Find ("C2").gameObject.SetActive (true);
				isRashCreamApplied [1] = true;
			}
		}
		// Once both patches are on, the flags are cleared and RemoveRashCreamFromFace plays out
		// the rest of the step. The item key is set there, not here.
		if(isRashCreamApplied[0] && isRashCreamApplied[1])
		{
			isRashCreamApplied [0] = false;
			isRashCreamApplied [1] = false;
			yield return new WaitForSeconds (0.5f);
			MainSidePanelItems [6].gameObject.transform.Find ("Item7aDragging").gameObject.SetActive (false);
			StartCoroutine (RemoveRashCreamFromFace ());
		}
		StopCoroutine ("ApplyRashCreamOnFace");
		StartCoroutine (ApplyRashCreamOnFace ());
	}

	/// <summary>
	/// Fades the cream out: C1 goes after 1.5 s while the rash changes to frame 1, C2 goes 1 s
	/// later, then the step is marked done, and after a further 0.2 s the rash shows frame 2.
	/// </summary>
	IEnumerator RemoveRashCreamFromFace()
	{
		yield return new WaitForSeconds (1.5f);
		MainCharacter.gameObject.transform.Find ("RashCream").gameObject.transform.Find ("C1").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("Rash").gameObject.GetComponent<Image> ().sprite = RashImages [1];
		yield return new WaitForSeconds (1.0f);
		MainCharacter.gameObject.transform.Find ("RashCream").gameObject.transform.Find ("C2").gameObject.SetActive (false);
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item07Completed, "true");
		// Unlocks the lotion tool (index 7).
		MainSidePanelItems [7].GetComponent<DragsHandler15> ().enabled = true;
		MainSidePanelItems [7].GetComponent<Button> ().interactable = true;
		yield return new WaitForSeconds (0.2f);
		MainCharacter.gameObject.transform.Find ("Rash").gameObject.GetComponent<Image> ().sprite = RashImages [2];
		StartCoroutine (ChangeCharacterMood ());
		StartCoroutine (StartTargetButtonAnim ());
		StopAllMainTutorials ();
		TutorialManagerMain15.Instance.StartTutorial (8);
	}

	/// <summary>
	/// Step eight, the lotion. All four passes use the same region, so while the pointer stays
	/// there the four frames advance in order, 0.5 s apart. The flags make each frame apply once.
	/// </summary>
	IEnumerator ApplyShaveLotionOnFace()
	{
		yield return new WaitForSeconds (0.1f);
		if(DragsHandler15.isShaveLotionDragging && PlayerPrefs.GetString(SharedPreferences.isLevel15Item08Completed)!="true")
		{
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isShaveLotionApplied[0]==false)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.GetComponent<Image> ().sprite = LotionImages [1];
				MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.SetActive (true);
				isShaveLotionApplied [0] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isShaveLotionApplied[1]==false)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.GetComponent<Image> ().sprite = LotionImages [2];
				MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.SetActive (true);
				isShaveLotionApplied [1] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isShaveLotionApplied[2]==false)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.GetComponent<Image> ().sprite = LotionImages [3];
				MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.SetActive (true);
				isShaveLotionApplied [2] = true;
			}
			if (mousePos.x >= 0.5f && mousePos.x <= 0.8f && mousePos.y >= 0.1f && mousePos.y <= 0.3f && isShaveLotionApplied[3]==false)
			{
				yield return new WaitForSeconds (0.5f);
				MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.GetComponent<Image> ().sprite = LotionImages [4];
				MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.SetActive (true);
				isShaveLotionApplied [3] = true;
			}
		}
		// After all four frames, the step waits 0.5 s to hide the dragged lotion and another 1.5 s
		// before swapping the rash and lotion for Cuts, so the band step has cuts to cover.
		if(isShaveLotionApplied[0] && isShaveLotionApplied[1] && isShaveLotionApplied[2] && isShaveLotionApplied[3])
		{
			for(int i = 0; i < 4; i++)
			{
				isShaveLotionApplied [i] = false;
			}
			yield return new WaitForSeconds (0.5f);
			MainSidePanelItems [7].gameObject.transform.Find ("Item8aDragging").gameObject.SetActive (false);
			yield return new WaitForSeconds (1.5f);
			MainCharacter.gameObject.transform.Find ("Cuts").gameObject.SetActive (true);
			MainCharacter.gameObject.transform.Find ("Rash").gameObject.SetActive (false);
			MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.SetActive (false);
			PlayerPrefs.SetString (SharedPreferences.isLevel15Item08Completed, "true");
			// Unlocks the band tool (index 8), the last step.
			MainSidePanelItems [8].GetComponent<DragsHandler15> ().enabled = true;
			MainSidePanelItems [8].GetComponent<Button> ().interactable = true;
			StartCoroutine (ChangeCharacterMood ());
			StartCoroutine (StartTargetButtonAnim ());
			StopAllMainTutorials ();
			TutorialManagerMain15.Instance.StartTutorial (9);
		}
		StopCoroutine ("ApplyShaveLotionOnFace");
		StartCoroutine (ApplyShaveLotionOnFace ());
	}

	/// <summary>
	/// Step nine, the bands. It has no pointer test here; it reads Item15.isBandNReached flags that
	/// are set outside this class and shows each matching band.
	/// </summary>
	IEnumerator ApplyBandAid()
	{
		yield return new WaitForSeconds (0.1f);
		if(PlayerPrefs.GetString(SharedPreferences.isLevel15Item09Completed)!="true")
		{
			if(Item15.isBand1Reached)
			{
				MainCharacter.gameObject.transform.Find ("Bands").gameObject.transform.Find ("Band1").gameObject.SetActive (true);
			}
			if(Item15.isBand2Reached)
			{
				MainCharacter.gameObject.transform.Find ("Bands").gameObject.transform.Find ("Band2").gameObject.SetActive (true);
			}
			if(Item15.isBand3Reached)
			{
				MainCharacter.gameObject.transform.Find ("Bands").gameObject.transform.Find ("Band3").gameObject.SetActive (true);
			}
		}
		// Completion depends only on the three band flags. They are cleared so the block runs
		// once, and then the final key is written.
		if(Item15.isBand1Reached && Item15.isBand2Reached && Item15.isBand3Reached)
		{
			Item15.isBand1Reached = false;
			Item15.isBand2Reached = false;
			Item15.isBand3Reached = false;
			PlayerPrefs.SetString (SharedPreferences.isLevel15Item09Completed, "true");
			StartCoroutine (ChangeCharacterMood ());
			StartCoroutine (StartTargetButtonAnim ());
		}
		StopCoroutine ("ApplyBandAid");
		StartCoroutine (ApplyBandAid ());
	}

	/// <summary>
	/// Shows lips frame 1 for 1 s after a 0.3 s delay, then returns to the resting frame. Most step
	/// completions start this.
	/// </summary>
	IEnumerator ChangeCharacterMood()
	{
		yield return new WaitForSeconds (0.3f);
		MainCharacter.gameObject.transform.Find ("Lips").gameObject.GetComponent<Image> ().sprite = LipsImages [1];
		yield return new WaitForSeconds (1.0f);
		MainCharacter.gameObject.transform.Find ("Lips").gameObject.GetComponent<Image> ().sprite = LipsImages [0];
	}

	/// <summary>
	/// Frame 2 is shown immediately and held for 0.3 s.
	/// </summary>
	IEnumerator ChangeCharacterMoodDusingShaving()
	{
		MainCharacter.gameObject.transform.Find ("Lips").gameObject.GetComponent<Image> ().sprite = LipsImages [2];
		yield return new WaitForSeconds (0.3f);
		MainCharacter.gameObject.transform.Find ("Lips").gameObject.GetComponent<Image> ().sprite = LipsImages [0];
	}

	/// <summary>
	/// Runs once without restarting. If RemovePimplePopup.isAllPimplesRemoved is set, it clears the
	/// flag and pulses the target button.
	/// </summary>
	IEnumerator ShowParticlesAndMainTutorialAfterAllPimplesRemoved()
	{
		if(RemovePimplePopup.isAllPimplesRemoved)
		{
			yield return new WaitForSeconds (0.1f);
			RemovePimplePopup.isAllPimplesRemoved = false;
			StartCoroutine (StartTargetButtonAnim ());
		}
	}

	/// <summary>
	/// Polls every 0.1 s. Once all nine keys are "true", it waits 2 s, shows particles for 7 s,
	/// waits 0.5 s more, and then shows the game over screen, about 9.5 s after the last step.
	/// </summary>
	IEnumerator LevelCompleted()
	{
		yield return new WaitForSeconds (0.1f);
		if (PlayerPrefs.GetString (SharedPreferences.isLevel15Item01Completed) == "true" 
			&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item02Completed) == "true" 
			&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item03Completed) == "true" 
			&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item04Completed) == "true" 
			&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item05Completed) == "true" 
			&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item06Completed) == "true" 
			&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item07Completed) == "true" 
			&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item08Completed) == "true" 
			&& PlayerPrefs.GetString (SharedPreferences.isLevel15Item09Completed) == "true") 
		{
			yield return new WaitForSeconds (2.0f);
			Particles [1].SetActive (true);
			// Records 15 in the LevelsWon preference.
			PlayerPrefs.SetInt (SharedPreferences.LevelsWon, 15);
			yield return new WaitForSeconds (7.0f);
			Particles [1].SetActive (false);
			yield return new WaitForSeconds (0.5f);
			ShowGameOver ();
		}
		StopCoroutine ("LevelCompleted");
		StartCoroutine (LevelCompleted ());
	}

	/// <summary>
	/// Puts the level canvas back in overlay mode before hiding it, then shows the game over canvas
	/// in its place.
	/// </summary>
	public void ShowGameOver()
	{
		Level15Canvas.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceOverlay;
		Level15Canvas.gameObject.SetActive (false);
		GameOverCanvas.gameObject.SetActive (true);
	}

	/// <summary>
	/// Shows Particles[0] for one second.
	/// </summary>
	IEnumerator ShowPopUpParticles()
	{
		Particles [0].SetActive (true);
		yield return new WaitForSeconds (1.0f);
		Particles [0].SetActive (false);
	}

	/// <summary>
	/// Turns on the TargetButtonAnim component for 3.5 s, starting 0.75 s after the call, to draw
	/// attention to the target book.
	/// </summary>
	IEnumerator StartTargetButtonAnim()
	{
		yield return new WaitForSeconds (0.75f);
		Level15Canvas.gameObject.transform.Find ("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = true;
		yield return new WaitForSeconds (3.5f);
		Level15Canvas.gameObject.transform.Find ("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = false;
	}

	/// <summary>
	/// Tutorial ids run from 1 to 9, one per step. Stopping them all keeps only the tutorial
	/// started next on screen.
	/// </summary>
	public void StopAllMainTutorials()
	{
		for (int i = 1; i <= 9; i++) {
			TutorialManagerMain15.Instance.StopTutorial (i);
		}
	}

	/// <summary>
	/// Switches from this level to the match-three canvas in camera mode. All result popups are
	/// hidden and only the level selection popup is left showing.
	/// </summary>
	public void StartMatch3Game()
	{
		Match3Canvas.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
		Level15Canvas.gameObject.transform.Find ("ProToolStore").gameObject.SetActive (false);
		Level15Canvas.gameObject.SetActive (false);
		Match3Canvas.gameObject.SetActive (true);
		Match3Canvas.gameObject.transform.Find ("LastWinPopup").gameObject.SetActive (false);
		Match3Canvas.gameObject.transform.Find ("WinPopup").gameObject.SetActive (false);
		Match3Canvas.gameObject.transform.Find ("LosePopup").gameObject.SetActive (false);
		Match3Canvas.gameObject.transform.Find ("LevelSelectedPopup").gameObject.SetActive (true);
	}

	/// <summary>
	/// Returns the level to its first state: every step key set to "false", every face layer hidden
	/// or set to its first sprite, every progress flag cleared, and only the first tool left
	/// usable.
	/// </summary>
	public void ResetAllItemsAtStart()
	{
		// Every completion check compares to "true", so writing "false" makes every step playable
		// again, including steps stored as done in an earlier session.
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item01Completed, "false");
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item02Completed, "false");
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item03Completed, "false");
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item04Completed, "false");
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item05Completed, "false");
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item06Completed, "false");
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item07Completed, "false");
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item08Completed, "false");
		PlayerPrefs.SetString (SharedPreferences.isLevel15Item09Completed, "false");
		// The game over canvas is hidden so that it only appears after LevelCompleted fires again.
		GameOverCanvas.gameObject.SetActive (false);
		StopAllMainTutorials ();
		// Clearing this key lets ShowSoapOnFace start tutorial 4 again the next time the soap is
		// finished.
		PlayerPrefs.SetString ("tutorial", "false");
		Level15Canvas.gameObject.transform.Find ("Help").gameObject.SetActive (false);

		MainCharacter.gameObject.transform.Find ("Lips").gameObject.GetComponent<Image> ().sprite = LipsImages [0];

		for(int i = 0; i < 7; i++)
		{
			isFullBeardRemoved [i] = false;
		}

		for(int i = 0; i < 8; i++)
		{
			isBeardRemoved [i] = false;
		}

		for(int i = 0; i < 12; i++)
		{
			isFoamApplied [i] = false;
			isFoamRemoved [i] = false;
			// The foam children are named "0" to "11", matching the loop index, so every foam
			// piece is hidden.
			MainCharacter.gameObject.transform.Find ("ShaveFoam").gameObject.transform.Find (i.ToString()).gameObject.SetActive (false);
		}

		MainCharacter.gameObject.transform.Find ("Soap").gameObject.SetActive (false);
		isSoapActive = false;
		isSoapRemoved = false;
		// These match the starting values ShowSoapOnFace and RemoveSoapWithShower expect: lather
		// from frame 0 and rinse from frame 4.
		PlayerPrefs.SetInt ("soaponface", 0);
		PlayerPrefs.SetInt ("showeronface", 4);

		MainCharacter.gameObject.transform.Find ("Rash").gameObject.GetComponent<Image> ().sprite = RashImages [0];
		MainCharacter.gameObject.transform.Find ("Rash").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("RashCream").gameObject.transform.Find ("C1").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("RashCream").gameObject.transform.Find ("C2").gameObject.SetActive (false);
		isRashCreamApplied [0] = false;
		isRashCreamApplied [1] = false;

		for(int i = 0; i < 4; i++)
		{
			isShaveLotionApplied [i] = false;
		}

		MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.GetComponent<Image> ().sprite = LotionImages [0];
		MainCharacter.gameObject.transform.Find ("ShaveLotion").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("Cuts").gameObject.SetActive (false);

		MainCharacter.gameObject.transform.Find ("Bands").gameObject.transform.Find ("Band1").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("Bands").gameObject.transform.Find ("Band2").gameObject.SetActive (false);
		MainCharacter.gameObject.transform.Find ("Bands").gameObject.transform.Find ("Band3").gameObject.SetActive (false);
		// The band flags are static on Item15, so they must be reset here as well as in the step
		// itself.
		Item15.isBand1Reached = Item15.isBand2Reached = Item15.isBand3Reached = false;

		// Starts at 1, so tool 0 stays enabled as the only way to begin. Each finished step
		// re-enables the next index.
		for(int i = 1; i < 9; i++)
		{
			MainSidePanelItems [i].GetComponent<DragsHandler15> ().enabled = false;
			MainSidePanelItems [i].GetComponent<Button> ().interactable = false;
		}
	}
}
