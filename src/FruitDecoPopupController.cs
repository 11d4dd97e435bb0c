/*
 * Runs a drag-and-drop step where five fruit pieces are placed on a topping. Opening the popup
 * picks a sprite set from Level3Controller.FruitID, stores the bar items' positions in PlayerPrefs
 * and shows a tutorial. Each frame it polls the static Item03.FruitNNReached flags and consumes
 * each one: it reveals the matching numbered child on the active topping, hides the used bar slot
 * and grows the loading bar. After the fifth placement it plays particles and a voice line, then
 * hides everything and deactivates itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FruitDecoPopupController : MonoBehaviour {


	/// <summary>
	/// Indexed by FruitID - 1; the entry in use must have children named "1" to "5", which are
	/// shown as fruits land.
	/// </summary>
	public GameObject[] OffTopping;
	/// <summary>
	/// Five slots each; a slot is hidden at Item03.DraggingFruitNo - 1 when its fruit lands.
	/// </summary>
	public GameObject[] BottomBarDragging;
	public GameObject[] BottomBarMainItems;

	/// <summary>
	/// One five-sprite set per FruitID 1 to 5, copied into both bar arrays when the popup opens.
	/// </summary>
	public Sprite[] BottomBarImages01;
	public Sprite[] BottomBarImages02;
	public Sprite[] BottomBarImages03;
	public Sprite[] BottomBarImages04;
	public Sprite[] BottomBarImages05;
	
	/// <summary>
	/// Static, so every instance shares it; reset to 0 on enable and compared against 5 to start
	/// closing.
	/// </summary>
	public static int NoofReachedFruits=0;
	/// <summary>
	/// Guards let each fruit count only once even if its Item03 flag is set again;
	/// SetTheRequiredFruitImages clears them.
	/// </summary>
	bool isFruit01Completed = false;
	bool isFruit02Completed = false;
	bool isFruit03Completed = false;
	bool isFruit04Completed = false;
	bool isFruit05Completed = false;
	/// <summary>
	/// Stops the close sequence from running twice, since a new close coroutine starts every frame.
	/// </summary>
	bool isClosing = false;
	public GameObject LoadingBar;
	public GameObject Particles;
	public GameObject Tutorial;
	/// <summary>
	/// Public static; true only from the moment the popup hides itself until its next enable.
	/// </summary>
	public static bool isFruitDecoPopup02Closed = false;
	// Use this for initialization
	void Start () {
	

	}



	void OnEnable()
	{
		isFruitDecoPopup02Closed = false;
		LoadingBar.GetComponent<Image> ().fillAmount = 0.0f;
		NoofReachedFruits = 0;
		isClosing = false;
		// Fruits placed before an early close were hidden; the bar offers all five again.
		for(int i=0;i<5;i++)
			BottomBarDragging[i].SetActive(true);
		SetTheRequiredFruitImages ();
		// Records the bar items' positions as they are at opening, before any drag moves them.
		SaveAllPositions ();
		Tutorial.SetActive (true);
		Level3Controller.StopMainTutorials ();

	}
	// Update is called once per frame
	void Update () {
		CheckFruitsReached ();
		// A coroutine starts every frame; while the count is below 5 each one ends at once. At 5,
		// only the first one plays the voice line and closes the popup a second later.
		StartCoroutine (ClosePopupAfterCompletion ());
	}

	public void CheckFruitsReached(){
		// Each flag is set back to false once handled, so the same landing is not processed again
		// next frame; the five blocks are independent, so several landings in one frame are all
		// counted.
		if(Item03.Fruit01Reached && !isFruit01Completed){
			Item03.Fruit01Reached = false;
			// The child shown is picked by the flag's number, but the hidden bar slot is the one
			// Item03 reports as dragged, so the two indexes need not match.
			OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("1").gameObject.SetActive (true);
			BottomBarDragging [Item03.DraggingFruitNo - 1].SetActive (false);
			BottomBarMainItems [Item03.DraggingFruitNo - 1].SetActive (false);

			NoofReachedFruits++;
			isFruit01Completed = true;
			Tutorial.SetActive (false);
			StartCoroutine (FillLoadingbar ());

		}
		if(Item03.Fruit02Reached && !isFruit02Completed){
			Item03.Fruit02Reached = false;
			OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("2").gameObject.SetActive (true);
			BottomBarDragging [Item03.DraggingFruitNo - 1].SetActive (false);
			BottomBarMainItems [Item03.DraggingFruitNo - 1].SetActive (false);
			NoofReachedFruits++;
			isFruit02Completed = true;
			Tutorial.SetActive (false);
			StartCoroutine (FillLoadingbar ());

		}
		if(Item03.Fruit03Reached && !isFruit03Completed){
			Item03.Fruit03Reached = false;
			OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("3").gameObject.SetActive (true);
			BottomBarDragging [Item03.DraggingFruitNo - 1].SetActive (false);
			BottomBarMainItems [Item03.DraggingFruitNo - 1].SetActive (false);
			NoofReachedFruits++;
			isFruit03Completed = true;
			Tutorial.SetActive (false);
			StartCoroutine (FillLoadingbar ());

		}
		if(Item03.Fruit04Reached && !isFruit04Completed){
			Item03.Fruit04Reached = false;
			OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("4").gameObject.SetActive (true);
			BottomBarDragging [Item03.DraggingFruitNo - 1].SetActive (false);
			BottomBarMainItems [Item03.DraggingFruitNo - 1].SetActive (false);
			NoofReachedFruits++;
			isFruit04Completed = true;
			Tutorial.SetActive (false);
			StartCoroutine (FillLoadingbar ());

		}
		if(Item03.Fruit05Reached && !isFruit05Completed){
			Item03.Fruit05Reached = false;
			OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("5").gameObject.SetActive (true);
			BottomBarDragging [Item03.DraggingFruitNo - 1].SetActive (false);
			BottomBarMainItems [Item03.DraggingFruitNo - 1].SetActive (false);
			NoofReachedFruits++;
			isFruit05Completed = true;
			Tutorial.SetActive (false);

			StartCoroutine (FillLoadingbar ());
	
		}
	}

	public void SetTheRequiredFruitImages(){
		// FruitID is 1-based: FruitID 3 gives Index 2, shows OffTopping[2] and loads
		// BottomBarImages03. An ID outside 1 to 5 throws on the OffTopping access before the
		// switch runs.
		int Index =Level3Controller.FruitID - 1;
		OffTopping [Index].SetActive (true);
		Debug.LogError ("Fruit Index: " + Index);
		switch (Index) {
		case 0:
			for(int i=0;i<5;i++){
				BottomBarDragging[i].GetComponent<Image>().sprite = BottomBarImages01[i];
				BottomBarMainItems[i].GetComponent<Image>().sprite = BottomBarImages01[i];
				BottomBarMainItems[i].SetActive(true);
			}
			break;

		case 1:
			for(int i=0;i<5;i++){
				BottomBarDragging[i].GetComponent<Image>().sprite = BottomBarImages02[i];
				BottomBarMainItems[i].GetComponent<Image>().sprite = BottomBarImages02[i];
				BottomBarMainItems[i].SetActive(true);
			}
			break;

		case 2:
			for(int i=0;i<5;i++){
				BottomBarDragging[i].GetComponent<Image>().sprite = BottomBarImages03[i];
				BottomBarMainItems[i].GetComponent<Image>().sprite = BottomBarImages03[i];
				BottomBarMainItems[i].SetActive(true);
			}
			break;

		case 3:
			for(int i=0;i<5;i++){
				BottomBarDragging[i].GetComponent<Image>().sprite = BottomBarImages04[i];
				BottomBarMainItems[i].GetComponent<Image>().sprite = BottomBarImages04[i];
				BottomBarMainItems[i].SetActive(true);
			}
			break;
		case 4:
			for(int i=0;i<5;i++){
				BottomBarDragging[i].GetComponent<Image>().sprite = BottomBarImages05[i];
				BottomBarMainItems[i].GetComponent<Image>().sprite = BottomBarImages05[i];
				BottomBarMainItems[i].SetActive(true);
			}
			break;
		}
		// Clearing the guards here lets a reopened popup accept all five fruits again.
		isFruit01Completed = isFruit02Completed = isFruit03Completed = isFruit04Completed = isFruit05Completed = false;
	}

	IEnumerator ClosePopupAfterCompletion(){
		// Does work only once the fifth fruit lands; isClosing is set before the yield, so
		// coroutines started on later frames during the one-second wait do nothing.
		if(NoofReachedFruits == 5 && !isClosing){
			isClosing = true;
			Particles.SetActive(true);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlVoice[2]);
			yield return new WaitForSeconds(1.0f);
			Particles.SetActive(false);
			HideFruitDecoPopup02();

		}
	}

	public void HideFruitDecoPopup02(){
		print ("Level03: FruitDeco Popup02 Closed.");
		Tutorial.SetActive (false);

		// Hides every topping root, then the five children of the current one. Deactivating a root
		// leaves its children's own active state unchanged, so without this step they would show
		// again the next time the popup opens.
		for(int i=0;i<5;i++){
			OffTopping[i].SetActive(false);
		}
		OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("1").gameObject.SetActive (false);
		OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("2").gameObject.SetActive (false);
		OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("3").gameObject.SetActive (false);
		OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("4").gameObject.SetActive (false);
		OffTopping [Level3Controller.FruitID - 1].gameObject.transform.Find ("5").gameObject.SetActive (false);

		isFruitDecoPopup02Closed = true;
		Particles.SetActive(false);
		// Deactivating the object stops Update polling and any coroutines still running on it,
		// including bar fills that have not finished.
		gameObject.SetActive (false);
	}

	IEnumerator FillLoadingbar()
	{
		float loadingAmount = 0.0f;
		// Adds 0.01 to the fill every 0.05 s while the local total is at most 0.2. That is 20 or
		// 21 steps depending on float rounding, about a fifth of the bar per fruit over roughly a
		// second.
		while(loadingAmount <= 0.2f) {
			yield return new WaitForSeconds(0.05f);
			// Reads the current fill at each step, so fills from fruits placed close together add
			// up instead of overwriting each other.
			LoadingBar.GetComponent<Image>().fillAmount = LoadingBar.GetComponent<Image>().fillAmount + 0.01f;
			loadingAmount += 0.01f;
		}
	}

	public void SaveAllPositions(){
		// Stores Vector3.ToString() of each drag item's world position under its own
		// SharedPreferences key.
		PlayerPrefs.SetString (SharedPreferences.FruitDecoItem01Position,BottomBarDragging[0].transform.position.ToString());
		PlayerPrefs.SetString (SharedPreferences.FruitDecoItem02Position,BottomBarDragging[1].transform.position.ToString());
		PlayerPrefs.SetString (SharedPreferences.FruitDecoItem03Position,BottomBarDragging[2].transform.position.ToString());
		PlayerPrefs.SetString (SharedPreferences.FruitDecoItem04Position,BottomBarDragging[3].transform.position.ToString());
		PlayerPrefs.SetString (SharedPreferences.FruitDecoItem05Position,BottomBarDragging[4].transform.position.ToString());

	}
}
