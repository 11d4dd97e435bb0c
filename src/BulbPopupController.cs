/*
 * Drives the bulb-repair popup in three stages: fitting three bulb parts by drag, connecting two
 * wires, and pressing the main buttons. A self-restarting coroutine checks every 0.5 s whether a
 * part is being dragged inside its target box. If so, it disables that part and unlocks the next
 * one, so the parts can only be placed in order. Wire presses swap wire graphics and enable the
 * main buttons, and the second counted main press lights the bulb. Completion saves a PlayerPrefs
 * flag, sets the static isBulbCompleted and closes the popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BulbPopupController : MonoBehaviour
{

	public GameObject[] DraggingBulbParts;
	public GameObject[] Wires;
	public GameObject[] WiresFull;
	public GameObject DraggingPanel;

	public GameObject FixedBulb;
	public GameObject LightenBulb;

	public GameObject Particles;

	public Sprite BulbMirror;
	public Sprite BulbCompleted;
	public Sprite[] OriginalPanelImages;

	/// <summary>
	/// These are instance counters that ResetAllObjectsAtStart clears on each opening.
	/// StartButtonsTutorial also clears the wire count once it reaches 2.
	/// </summary>
	int NoOfButtonsPressed;
	int NoOfWiresFixed;

	/// <summary>
	/// These static flags are shared with other classes. Both are set to false on opening;
	/// isBulbCompleted becomes true when the bulb is finished and isPopupClosed when the popup
	/// closes.
	/// </summary>
	public static bool isPopupClosed;
	public static bool isBulbCompleted;


	/// <summary>
	/// Unity calls OnEnable before Start, so on the first opening the positions are saved and the
	/// popup is reset twice. Later openings go only through OnEnable.
	/// </summary>
	void Start ()
	{
		SaveAllPositions ();
		ResetAllObjectsAtStart ();
	}

	void OnEnable ()
	{
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Popup_Open);
		SaveAllPositions ();
		ResetAllObjectsAtStart ();
		StartCoroutine (TutorialManager06Popup.StartTutorialAfterDelay (13));
		StartCoroutine (UpdateBulbWhileDragging ());
	}

	/// <summary>
	/// A new pair of coroutines begins every frame, and each checks once after 0.5 s.
	/// CloseBulbPopup deactivates the object, which stops every one still waiting.
	/// </summary>
	void Update ()
	{
		StartCoroutine (ClosePopupAfterCompletion ());
		StartCoroutine (StartButtonsTutorial ());
	}

	/// <summary>
	/// Only a part whose flag is set is tested, and its flag is cleared only when the pointer is
	/// inside the box, so a drag outside stays pending for the next pass. The boxes are: part 1 at
	/// x 0.5–0.8, y 0.5–0.7; part 2 at x 0.2–0.5, y 0.4–0.6; part 3 at x 0.1–0.5, y 0.3–0.5.
	/// </summary>
	IEnumerator UpdateBulbWhileDragging ()
	{
		yield return new WaitForSeconds (0.5f);

		if (DragsHandler06.isBulbPart01Dragging) {
			Debug.LogError ("BulbPart01 Dragging.");
			if (Level6Controller.mousePos.x >= 0.5f && Level6Controller.mousePos.x <= 0.8f && Level6Controller.mousePos.y >= 0.5f && Level6Controller.mousePos.y <= 0.7f) {
				Debug.LogError ("BulbPart01 Dragging inside.");

				// Hiding the panel image and disabling its drag handler stops this part from being
				// dragged again.
				DraggingPanel.gameObject.transform.Find ("Bulb01").gameObject.transform.Find ("Item01").GetComponent<Image> ().enabled = false;
				DraggingPanel.gameObject.transform.Find ("Bulb01").gameObject.transform.Find ("Item01").GetComponent<DragsHandler06> ().enabled = false;

				DraggingBulbParts [0].SetActive (false);
				SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.BulbGlass);

				// The next panel item shows the mirror sprite and gets back its drag handler,
				// which ResetAllObjectsAtStart disabled. This is what makes part 2 wait for part
				// 1.
				DraggingPanel.gameObject.transform.Find ("Bulb02").gameObject.transform.Find ("Item02").GetComponent<Image> ().sprite = BulbMirror;
				DraggingPanel.gameObject.transform.Find ("Bulb02").gameObject.transform.Find ("Item02").gameObject.transform.Find ("Bulb02Dragging").GetComponent<Image> ().sprite = BulbMirror;
				DraggingPanel.gameObject.transform.Find ("Bulb02").gameObject.transform.Find ("Item02").GetComponent<DragsHandler06> ().enabled = true;

				TutorialManager06Popup.StartTutorial (14);

				DragsHandler06.isBulbPart01Dragging = false;
			}
		}
		if (DragsHandler06.isBulbPart02Dragging) {
			if (Level6Controller.mousePos.x >= 0.2f && Level6Controller.mousePos.x <= 0.5f && Level6Controller.mousePos.y >= 0.4f && Level6Controller.mousePos.y <= 0.6f) {
				DraggingPanel.gameObject.transform.Find ("Bulb02").gameObject.transform.Find ("Item02").GetComponent<Image> ().enabled = false;
				DraggingPanel.gameObject.transform.Find ("Bulb02").gameObject.transform.Find ("Item02").GetComponent<DragsHandler06> ().enabled = false;

				DraggingBulbParts [1].SetActive (false);
				SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.BulbGlass);

				DraggingPanel.gameObject.transform.Find ("Bulb03").gameObject.transform.Find ("Item03").GetComponent<Image> ().sprite = BulbCompleted;
				DraggingPanel.gameObject.transform.Find ("Bulb03").gameObject.transform.Find ("Item03").gameObject.transform.Find ("Bulb03Dragging").GetComponent<Image> ().sprite = BulbCompleted;
				DraggingPanel.gameObject.transform.Find ("Bulb03").gameObject.transform.Find ("Item03").GetComponent<DragsHandler06> ().enabled = true;

				TutorialManager06Popup.StartTutorial (15);

				DragsHandler06.isBulbPart02Dragging = false;
			}
		}
		if (DragsHandler06.isBulbPart03Dragging) {
			if (Level6Controller.mousePos.x >= 0.1f && Level6Controller.mousePos.x <= 0.5f && Level6Controller.mousePos.y >= 0.3f && Level6Controller.mousePos.y <= 0.5f) {
				DraggingPanel.gameObject.transform.Find ("Bulb03").gameObject.transform.Find ("Item03").GetComponent<Image> ().enabled = false;
				DraggingPanel.gameObject.transform.Find ("Bulb03").gameObject.transform.Find ("Item03").GetComponent<DragsHandler06> ().enabled = false;

				DraggingBulbParts [2].SetActive (false);
				SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.BulbScrew);

				// The last part shows the assembled bulb and unlocks the two wire buttons for the
				// next stage.
				FixedBulb.SetActive (true);

				this.gameObject.transform.Find ("WireBlueBtn").GetComponent<Button> ().enabled = true;
				this.gameObject.transform.Find ("WireRedBtn").GetComponent<Button> ().enabled = true;

				TutorialManager06Popup.StartTutorial (16);
				TutorialManager06Popup.StartTutorial (17);

				DragsHandler06.isBulbPart03Dragging = false;
			}
		}

		// Starting a fresh copy makes the check repeat every 0.5 s for as long as the popup stays
		// active.
		StopCoroutine (UpdateBulbWhileDragging ());
		StartCoroutine (UpdateBulbWhileDragging ());
	}

	/// <summary>
	/// Shows the connected blue wire, counts it and enables the blue main button. WireRedPressed
	/// does the same for the red side.
	/// </summary>
	public void WireBluePressed ()
	{
		TutorialManager06Popup.StopTutorial (16);
		Wires [0].SetActive (false);
		WiresFull [0].SetActive (true);
		NoOfWiresFixed++;
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.BulbWire1);

		this.gameObject.transform.Find ("ButtonBlue").GetComponent<Button> ().enabled = true;
		StartCoroutine (ShowParticles ());
	}

	public void WireRedPressed ()
	{
		TutorialManager06Popup.StopTutorial (17);
		Wires [1].SetActive (false);
		WiresFull [1].SetActive (true);
		NoOfWiresFixed++;
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.BulbWire2);

		this.gameObject.transform.Find ("ButtonRed").GetComponent<Button> ().enabled = true;
		StartCoroutine (ShowParticles ());

	}

	/// <summary>
	/// When both wires are counted, tutorials 18 and 19 start and the count returns to 0, so only
	/// the first coroutine to see 2 starts them.
	/// </summary>
	IEnumerator StartButtonsTutorial ()
	{
		yield return new WaitForSeconds (0.5f);
		if (NoOfWiresFixed == 2) {
			TutorialManager06Popup.StartTutorial (18);
			TutorialManager06Popup.StartTutorial (19);
			NoOfWiresFixed = 0;
		}
	}

	public void MainButtonsPressed ()
	{
		TutorialManager06Popup.StopTutorial (18);
		TutorialManager06Popup.StopTutorial (19);

		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.click);
		// The bulb lights only on the second press; that press must come after both wires are
		// connected, so a later press counts only once both are.
		if (NoOfButtonsPressed == 0 || (WiresFull [0].activeSelf && WiresFull [1].activeSelf))
			NoOfButtonsPressed++;
		// For example, the first press moves the count from 0 to 1, and a second press with both
		// full wires active makes it 2 and lights the bulb. A further press makes it 3, so this
		// block does not run again.
		if (NoOfButtonsPressed == 2) {
			FixedBulb.SetActive (false);
			LightenBulb.SetActive (true);
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.BulbLight);

			// Finds the active object named Level6 and switches its Canvas child to
			// ScreenSpaceCamera rendering once the bulb lights.
			GameObject.Find ("Level6").gameObject.transform.Find ("Canvas").GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;

			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Particles [0]);
			StartCoroutine (ShowParticles ());
		}
	}

	/// <summary>
	/// A check that sees two presses writes the completion string "true" and closes the popup 2 s
	/// later, which is 2 to 2.5 s after the press.
	/// </summary>
	IEnumerator ClosePopupAfterCompletion ()
	{
		yield return new WaitForSeconds (0.5f);
		if (NoOfButtonsPressed == 2) {
			yield return new WaitForSeconds (0.5f);
			PlayerPrefs.SetString (SharedPreferences.isLevel06Item03Completed, "true");
			isBulbCompleted = true;
			yield return new WaitForSeconds (1.5f);
			CloseBulbPopup ();
		}
	}

	public void CloseBulbPopup ()
	{
		// Stops tutorials 13 to 19, which covers every id this popup starts.
		for (int i = 13; i <= 19; i++) {
			TutorialManager06Popup.StopTutorial (i);
		}

		isPopupClosed = true;
		Particles.SetActive (false);
		this.gameObject.SetActive (false);
	}

	public void SaveAllPositions ()
	{
		PlayerPrefs.SetString (SharedPreferences.BulbPart01Position, DraggingBulbParts [0].transform.position.ToString ());
		PlayerPrefs.SetString (SharedPreferences.BulbPart02Position, DraggingBulbParts [1].transform.position.ToString ());
		PlayerPrefs.SetString (SharedPreferences.BulbPart03Position, DraggingBulbParts [2].transform.position.ToString ());
	}

	/// <summary>
	/// Returns the popup to its first stage whatever happened before: only Item01 can be dragged,
	/// every panel item shows its original sprite, both bulbs are hidden, all four buttons are
	/// disabled and the plain wires are shown. Needs three OriginalPanelImages and two entries each
	/// in Wires and WiresFull.
	/// </summary>
	public void ResetAllObjectsAtStart ()
	{
		NoOfButtonsPressed = 0;
		NoOfWiresFixed = 0;

		isPopupClosed = false;
		isBulbCompleted = false;

		DragsHandler06.isBulbPart01Dragging = false;
		DragsHandler06.isBulbPart02Dragging = false;
		DragsHandler06.isBulbPart03Dragging = false;

		DraggingPanel.gameObject.transform.Find ("Bulb01").gameObject.transform.Find ("Item01").GetComponent<DragsHandler06> ().enabled = true;
		DraggingPanel.gameObject.transform.Find ("Bulb02").gameObject.transform.Find ("Item02").GetComponent<DragsHandler06> ().enabled = false;
		DraggingPanel.gameObject.transform.Find ("Bulb03").gameObject.transform.Find ("Item03").GetComponent<DragsHandler06> ().enabled = false;

		DraggingPanel.gameObject.transform.Find ("Bulb01").gameObject.transform.Find ("Item01").GetComponent<Image> ().enabled = true;
		DraggingPanel.gameObject.transform.Find ("Bulb02").gameObject.transform.Find ("Item02").GetComponent<Image> ().enabled = true;
		DraggingPanel.gameObject.transform.Find ("Bulb03").gameObject.transform.Find ("Item03").GetComponent<Image> ().enabled = true;

		for (int i = 0; i < 3; i++) {
			DraggingBulbParts [i].SetActive (false);
		}

		DraggingPanel.gameObject.transform.Find ("Bulb01").gameObject.transform.Find ("Item01").GetComponent<Image> ().sprite = OriginalPanelImages [0];
		DraggingPanel.gameObject.transform.Find ("Bulb01").gameObject.transform.Find ("Item01").gameObject.transform.Find ("Bulb01Dragging").GetComponent<Image> ().sprite = OriginalPanelImages [0];

		DraggingPanel.gameObject.transform.Find ("Bulb02").gameObject.transform.Find ("Item02").GetComponent<Image> ().sprite = OriginalPanelImages [1];
		DraggingPanel.gameObject.transform.Find ("Bulb02").gameObject.transform.Find ("Item02").gameObject.transform.Find ("Bulb02Dragging").GetComponent<Image> ().sprite = OriginalPanelImages [1];

		DraggingPanel.gameObject.transform.Find ("Bulb03").gameObject.transform.Find ("Item03").GetComponent<Image> ().sprite = OriginalPanelImages [2];
		DraggingPanel.gameObject.transform.Find ("Bulb03").gameObject.transform.Find ("Item03").gameObject.transform.Find ("Bulb03Dragging").GetComponent<Image> ().sprite = OriginalPanelImages [2];

		FixedBulb.SetActive (false);
		LightenBulb.SetActive (false);
		this.gameObject.transform.Find ("WireBlueBtn").GetComponent<Button> ().enabled = false;
		this.gameObject.transform.Find ("WireRedBtn").GetComponent<Button> ().enabled = false;
		this.gameObject.transform.Find ("ButtonBlue").GetComponent<Button> ().enabled = false;
		this.gameObject.transform.Find ("ButtonRed").GetComponent<Button> ().enabled = false;

		for (int i = 0; i < 2; i++) {
			Wires [i].SetActive (true);
			WiresFull [i].SetActive (false);
		}
	}

	/// <summary>
	/// Shows the particles for 1 s. Overlapping calls share one object, so the first call to finish
	/// hides them.
	/// </summary>
	IEnumerator ShowParticles ()
	{
		Particles.SetActive (true);
		yield return new WaitForSeconds (1f);
		Particles.SetActive (false);
	}
}
