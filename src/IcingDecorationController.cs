/*
 * Runs the same kind of drag-and-drop step for three icing pieces. On enable it picks a sprite set
 * from Level3Controller.IcingID, re-shows the three bar slots, stores their positions and shows a
 * tutorial. Each frame it consumes the static Item03.IcingItemNNReached flags, reveals the
 * matching numbered child on the chosen topping, hides the fixed slot for that icing and grows the
 * loading bar. Once three placements are counted it plays particles and a voice line, waits 1.5
 * seconds, then hides the toppings and deactivates itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class IcingDecorationController : MonoBehaviour {

	/// <summary>
	/// Indexed by IcingID - 1; the chosen entry must have children named "1" to "3".
	/// </summary>
	public GameObject[] OffTopping;
	public GameObject[] BottomBarDragging;
	public GameObject[] BottomBarMainItems;


	public Sprite[] BottomBarImages01;
	public Sprite[] BottomBarImages02;
	public Sprite[] BottomBarImages03;
	public Sprite[] BottomBarImages04;
	public Sprite[] BottomBarImages05;
	
	/// <summary>
	/// Static and shared; reset on enable and compared against 3. With no per-item guard, every
	/// flag seen set adds one.
	/// </summary>
	public static int NoofReachedIcings=0;
	bool isClosing = false;

	public GameObject LoadingBar;
	public GameObject Particles;
	public GameObject Tutorial;
	public static bool isIcingPopup02Closed = false;


	// Use this for initialization
	void Start () {

	}


	void OnEnable()
	{
		isIcingPopup02Closed = false;
		LoadingBar.GetComponent<Image> ().fillAmount = 0.0f;
		NoofReachedIcings = 0;
		isClosing = false;
		SetTheRequiredIcingImages ();
		SaveAllPositions ();
		Tutorial.SetActive (true);
		Level3Controller.StopMainTutorials ();
	}

	// Update is called once per frame
	void Update () {
		CheckIcingItemsReached ();
		// Started every frame; only the first one after all three icings are placed does work.
		StartCoroutine (ClosePopupAfterCompletion());
	}


	public void CheckIcingItemsReached(){
		// Each flag is cleared once handled. The slot index is fixed per icing (item 1 hides slot
		// 0), unlike the fruit popup, which uses the dragged item's number.
		if(Item03.IcingItem01Reached){
			Item03.IcingItem01Reached = false;
			OffTopping [Level3Controller.IcingID - 1].gameObject.transform.Find ("1").gameObject.SetActive (true);
			BottomBarDragging [0].SetActive (false);
			BottomBarMainItems [0].SetActive (false);
			NoofReachedIcings++;
			Tutorial.SetActive (false);

			StartCoroutine (FillLoadingbar ());

		}
		if(Item03.IcingItem02Reached){
			Item03.IcingItem02Reached = false;
			OffTopping [Level3Controller.IcingID - 1].gameObject.transform.Find ("2").gameObject.SetActive (true);
			BottomBarDragging [1].SetActive (false);
			BottomBarMainItems [1].SetActive (false);
			NoofReachedIcings++;
			Tutorial.SetActive (false);

			StartCoroutine (FillLoadingbar ());

		}
		if(Item03.IcingItem03Reached){
			Item03.IcingItem03Reached = false;
			OffTopping [Level3Controller.IcingID - 1].gameObject.transform.Find ("3").gameObject.SetActive (true);
			BottomBarDragging [2].SetActive (false);
			BottomBarMainItems [2].SetActive (false);
			NoofReachedIcings++;
			Tutorial.SetActive (false);
			

			StartCoroutine(FillLoadingbar());
			
		}
	}

	public void SetTheRequiredIcingImages(){
		// Set 1 is the fallback for an IcingID outside 1..5, though the code below then throws on the
		// OffTopping index.
		Sprite[] SelectedArray = BottomBarImages01;
		switch (Level3Controller.IcingID) {
		case 1:
			SelectedArray = BottomBarImages01;
			break;
		case 2:
			SelectedArray = BottomBarImages02;
			break;
		case 3:
			SelectedArray = BottomBarImages03;
			break;
		case 4:
			SelectedArray = BottomBarImages04;
			break;
		case 5:
			SelectedArray = BottomBarImages05;
			break;
		}
	
		// Only the first three sprites of the chosen set are used, one for each bar slot.
		OffTopping [Level3Controller.IcingID - 1].SetActive (true);
		for(int i=0;i<3;i++){
			BottomBarDragging[i].GetComponent<Image>().sprite = SelectedArray[i];
			BottomBarMainItems[i].GetComponent<Image>().sprite = SelectedArray[i];
			BottomBarMainItems[i].SetActive(true);
			BottomBarDragging[i].SetActive(true);
		}

	}
	IEnumerator ClosePopupAfterCompletion(){
		// isClosing is set before the yield, so close coroutines started on later frames during
		// the 1.5-second wait do nothing.
		if(NoofReachedIcings == 3 && !isClosing){
			isClosing = true;
			Particles.SetActive(true);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[7]);
			yield return new WaitForSeconds(1.5f);
			Particles.SetActive(false);
			HideIcingDecoPopup02();
		}
	}
	public void HideIcingDecoPopup02(){
		print ("Level03: IcingDeco Popup02 Closed.");
		Tutorial.SetActive (false);

		// Hides all five topping roots, then the three children of the current one, so the next
		// opening starts with no icing showing.
		for(int i=0;i<5;i++){
			OffTopping[i].SetActive(false);
		}
		OffTopping [Level3Controller.IcingID - 1].gameObject.transform.Find ("1").gameObject.SetActive (false);
		OffTopping [Level3Controller.IcingID - 1].gameObject.transform.Find ("2").gameObject.SetActive (false);
		OffTopping [Level3Controller.IcingID - 1].gameObject.transform.Find ("3").gameObject.SetActive (false);

		isIcingPopup02Closed = true;
		Particles.SetActive(false);
		gameObject.SetActive (false);
	}

	IEnumerator FillLoadingbar()
	{
		float loadingAmount = 0.0f;
		int NoOfStepsToComplete = 3;
		// division is 1/3, about 0.333, so the loop runs for totals 0.00 to 0.33. That is 34 steps
		// of 0.01 every 0.02 s, adding 0.34 to the fill in about 0.68 s per icing.
		float division = 1.0f / NoOfStepsToComplete;
		while(loadingAmount <= division) {
			yield return new WaitForSeconds(0.02f);
			LoadingBar.GetComponent<Image>().fillAmount = LoadingBar.GetComponent<Image>().fillAmount + 0.01f;
			loadingAmount += 0.01f;
		}
	}
	public void SaveAllPositions(){
		// Runs after SetTheRequiredIcingImages has re-shown the slots, storing one position string
		// per slot under its own key.
		PlayerPrefs.SetString (SharedPreferences.IcingDecoItem01Position,BottomBarDragging[0].transform.position.ToString());
		PlayerPrefs.SetString (SharedPreferences.IcingDecoItem02Position,BottomBarDragging[1].transform.position.ToString());
		PlayerPrefs.SetString (SharedPreferences.IcingDecoItem03Position,BottomBarDragging[2].transform.position.ToString());
	}
	
}
