/*
 * Runs a sandwich-making popup as a staged sequence: swap the plain knife for a cheese knife,
 * spread cheese in two passes, then fill two salad slots. Drag scripts report progress through
 * static flags on Item07 and DragsHandler07. A coroutine started every frame polls those flags
 * half a second later, clears each flag as it acts on it, and advances the visuals and the pointer
 * hints from TutorialManager07Popups. After both salads the bread becomes the ready sandwich, and
 * CloseSandwichPopup hands a ready-sandwich icon to the side panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SandwichPopup : MonoBehaviour {

	public GameObject PanelDrag, Particles;
	public Canvas MyCanvas;
	public Sprite CheeseKnife, SimpleKnife;
	public Sprite ReadySandwich, EmptyBread, ReadySandwichIcon;
	public Sprite[] CheeseImages;
	/// <summary>
	/// Static results read by other scripts; canStartTutorial is set only when the popup closes
	/// with the sandwich done, and TutorialManagerMain07 then skips its hint for the fifth item.
	/// </summary>
	public static bool isSandwichReady, canStartTutorial;
	public static bool isPopupClosed;
	/// <summary>
	/// Cheese stage state: the knife must already be the cheese knife before a reach spreads
	/// cheese, and isCheeseActive tells the first reach from the second.
	/// </summary>
	private bool isCheeseKnifeActive, isCheeseActive;

	/// <summary>
	/// Counts filled salad slots; reaching 2 finishes the sandwich.
	/// </summary>
	private int NoOfSalads;

	void Start () {
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Popup_Open);
	}

	void OnEnable () {
		ResetAllObjectsAtStart ();
		// Hint 6 resolves to PointerHandsStatic[1] in TutorialManager07Popups and appears 0.8 s
		// after the popup opens.
		StartCoroutine(TutorialManager07Popups.StartTutorialAfterDelay(6));
	}

	void Update () {
		// A new run starts every frame, so many overlap, each acting 0.5 s after its own start;
		// clearing each flag before acting keeps one reach from being handled twice.
		StartCoroutine(UpdateItemsWithDrag ());
	}

	IEnumerator UpdateItemsWithDrag () {
		yield return new WaitForSeconds(0.5f);
		
		if(DragsHandler07.isKnifeDragging) {
			PanelDrag.gameObject.transform.Find("Knife01").gameObject.transform.Find("Item03").GetComponent<Image>().enabled = false;
		}
		else {
			PanelDrag.gameObject.transform.Find("Knife01").gameObject.transform.Find("Item03").GetComponent<Image>().enabled = true;
		}
		
		if(Item07.isEmptyKnifeReached) {
			Item07.isEmptyKnifeReached = false;
			
			PanelDrag.gameObject.transform.Find("Knife01").gameObject.SetActive (false);
			// Both the resting and the dragging images switch to the cheese knife, and Knife01 is
			// hidden during the 0.8 s animation.
			PanelDrag.gameObject.transform.Find("Knife01").gameObject.transform.Find("Item03").GetComponent<Image>().sprite = CheeseKnife;
			PanelDrag.gameObject.transform.Find("Knife01").gameObject.transform.Find("Item03").gameObject.transform.Find("Knife03Dragging").GetComponent<Image>().sprite = CheeseKnife;
			transform.Find("CheeseKnifeAnim").gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.8f);

			transform.Find("CheeseKnifeAnim").gameObject.SetActive(false);
			PanelDrag.gameObject.transform.Find("Knife01").gameObject.SetActive (true);
			
			isCheeseKnifeActive = true;
			TutorialManager07Popups.StartTutorial(7);

		}
		// First cheese-knife reach: the flag is cleared before isCheeseActive is set, so the next
		// block, which needs both, does not also fire on this same reach.
		if(Item07.isCheeseKnifeReached && isCheeseKnifeActive && !isCheeseActive) {
			Item07.isCheeseKnifeReached = false;
			isCheeseActive = true;
			transform.Find("CheeseOnBread").gameObject.SetActive(true);
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot(SoundManager.Instance.WantMore);
			StartCoroutine (TutorialManager07Popups.StartTutorialAfterDelay (7));
		}

		// Second reach: the cheese sprite changes to element 1, then the knife and plate leave and
		// the salad targets and the two salad drag items appear at half-second steps.
		if(Item07.isCheeseKnifeReached && isCheeseKnifeActive && isCheeseActive) {
			Item07.isCheeseKnifeReached = false;
			isCheeseKnifeActive = false;
			isCheeseActive = false;
			transform.Find("CheeseOnBread").GetComponent<Image>().sprite = CheeseImages[1];
			
			yield return new WaitForSeconds  (1.0f);

			PanelDrag.gameObject.transform.Find("Knife01").gameObject.SetActive (false);
			transform.Find("CheesePlate").gameObject.SetActive(false);

			yield return new WaitForSeconds (0.5f);

			transform.Find ("Salad01Layer").gameObject.SetActive (true);
			transform.Find ("Salad02Layer").gameObject.SetActive (true);

			yield return new WaitForSeconds  (0.5f);
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Popup_Open);
			PanelDrag.gameObject.transform.Find("Salad01").gameObject.SetActive  (true);
			
			yield return new WaitForSeconds  (0.5f);
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Popup_Open);
			PanelDrag.gameObject.transform.Find ("Salad02").gameObject.SetActive (true);
			
			// Shows hint 7, which maps to PointerHandsStatic[2], again for the salad stage.
			StartCoroutine(TutorialManager07Popups.StartTutorialAfterDelay(7));

		}
		if(Item07.isTomatoReached) {
			Item07.isTomatoReached = false;
			StartCoroutine(ShowPopupParticles ());
			transform.Find("Salad01Filled").gameObject.SetActive(true);
			transform.Find("Completed01").gameObject.SetActive(true);
			// Tomato and salad reaches each add one in either order; once both have landed
			// NoOfSalads is 2 and the block below finishes the sandwich.
			NoOfSalads += 1;
		}
		if(Item07.isSaladReached) {
			Item07.isSaladReached = false;
			StartCoroutine(ShowPopupParticles ());
			transform.Find("Salad02Filled").gameObject.SetActive(true);
			transform.Find("Completed02").gameObject.SetActive(true);
			NoOfSalads += 1;
		}

		if (NoOfSalads == 2) {
			
			yield return new WaitForSeconds  (1.0f);

			transform.Find("Salad01Filled").gameObject.SetActive(false);
			transform.Find("Salad02Filled").gameObject.SetActive(false);
			transform.Find ("Salad01Layer").gameObject.SetActive (false);
			transform.Find ("Salad02Layer").gameObject.SetActive (false);
			transform.Find("CheeseOnBread").gameObject.SetActive(false);
			
			// The filled-bread layers are hidden and the body itself swaps to the finished sprite.
			transform.Find("body").GetComponent<Image>().sprite = ReadySandwich;

			isSandwichReady = true;
			Particles.SetActive(true);
			yield return new WaitForSeconds  (1.5f);
			Particles.SetActive(false);

			// NoOfSalads is 2 at this point, so the close takes its completion branch.
			CloseSandwichPopup();
			
			}
		}

	public void CloseSandwichPopup () {
		// Both popup hints are hidden whether or not the sandwich is done.
		TutorialManager07Popups.StopTutorial(6);
		TutorialManager07Popups.StopTutorial(7);
		isPopupClosed = true;
		// On completion the side panel's fifth item is handed over: its icon becomes the ready
		// sandwich, its drag handler is enabled and its Button is disabled.
		if (NoOfSalads == 2) {
			MyCanvas.gameObject.transform.Find ("SidePanel").gameObject.transform.Find ("PanelDrag")
					.gameObject.transform.Find ("MainBarItem5").gameObject.transform.Find ("Item5a").gameObject.GetComponent<Image> ().sprite = ReadySandwichIcon;
			MyCanvas.gameObject.transform.Find ("SidePanel").gameObject.transform.Find ("PanelDrag")
					.gameObject.transform.Find ("MainBarItem5").gameObject.transform.Find ("Item5a").gameObject.GetComponent<DragsHandler07> ().enabled = true;
			MyCanvas.gameObject.transform.Find ("SidePanel").gameObject.transform.Find ("PanelDrag")
					.gameObject.transform.Find ("MainBarItem5").gameObject.transform.Find ("Item5a").gameObject.GetComponent<Button> ().enabled = false;
			canStartTutorial = true;
			// isPopupClosed is set above and cleared again here, so it stays true only when the
			// popup closes unfinished.
			isPopupClosed = false;
		} else {
			SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.click);
		}
		
		Debug.Log ("Level07: Sandwich Popup Closed.");
		
		this.gameObject.SetActive (false);
	}

	IEnumerator ShowPopupParticles () {
		Particles.SetActive(true);
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Particles[0]);
		yield return new WaitForSeconds (1f);
		Particles.SetActive(false);
	}

	public void ResetAllObjectsAtStart () {
		NoOfSalads = 0;
		isCheeseKnifeActive = false;
		isSandwichReady = false;
		isCheeseActive = false;
		isPopupClosed = false;
		// Reach flags left from an earlier visit are cleared so they cannot advance the new
		// sequence.
		Item07.isEmptyKnifeReached = Item07.isCheeseKnifeReached = Item07.isTomatoReached = Item07.isSaladReached = false;
		
		transform.Find("CheeseKnifeAnim").gameObject.SetActive(false);
		
		PanelDrag.gameObject.transform.Find("Knife01").gameObject.transform.Find("Item03").GetComponent<Image>().sprite = SimpleKnife;
		PanelDrag.gameObject.transform.Find("Knife01").gameObject.transform.Find("Item03").gameObject.transform.Find("Knife03Dragging").GetComponent<Image>().sprite = SimpleKnife;
		PanelDrag.gameObject.transform.Find("Knife01").gameObject.SetActive (true);
		
		transform.Find("CheeseOnBread").gameObject.SetActive(false);
		transform.Find("CheesePlate").gameObject.SetActive(true);
		PanelDrag.gameObject.transform.Find ("Salad01").gameObject.SetActive (false);
		PanelDrag.gameObject.transform.Find ("Salad02").gameObject.SetActive (false);
		transform.Find("Salad01Filled").gameObject.SetActive(false);
		transform.Find("Salad02Filled").gameObject.SetActive(false);
		transform.Find ("Salad01Layer").gameObject.SetActive (false);
		transform.Find ("Salad02Layer").gameObject.SetActive (false);
		
		transform.Find ("Completed01").gameObject.SetActive(false);
		transform.Find ("Completed02").gameObject.SetActive(false);
		transform.Find("CheeseOnBread").gameObject.SetActive(false);
		transform.Find ("body").GetComponent<Image> ().sprite = EmptyBread;
		// Restores the first cheese sprite, which the second spread replaced with element 1.
		transform.Find ("CheeseOnBread").GetComponent<Image> ().sprite = CheeseImages [0];
	}
}
