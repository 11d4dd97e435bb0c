/*
 * Runs one face-care level in which the player drags tools from a side panel onto a character:
 * soap, shower and towel, then tweezers on the eyebrows, a pimple tool, a mask brush and
 * cucumbers, then shower and towel again. OnEnable resets all state and starts a set of
 * coroutines. Each one waits a fixed time, reads a static drag flag from DragsHandler12 and the
 * pointer position kept in mousePos, acts, and then starts itself again, so together they work as
 * endless polls. Stages hand over through private bool flags, PlayerPrefs counters and per-item
 * completion strings, and most finished stages unlock the next panel item and switch the tutorial.
 * LevelCompleted watches five of those strings and, once all are "true", plays the win sequence
 * and shows the game-over canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// Drives the whole level from polling coroutines. The flags below are shared between them and
/// carry each stage's progress from one coroutine to the next.
/// </summary>
public class Level12Controller : MonoBehaviour {

	//Canvases
	public Canvas Level12Canvas;
	/// <summary>
	/// Shown by ShowGameOver in place of Level12Canvas once the level is won.
	/// </summary>
	public Canvas GameOverCanvas;

	//Gameobjects
	public GameObject MainSidePanel;
	/// <summary>
	/// Parent of the face layers: Eyes, Lips, Soap, WaterDrops1/2, FaceDust, EyeBrows, Pimples,
	/// FaceMask and Cucumber1/2. They are found by name, so renaming a child breaks its lookup.
	/// </summary>
	public GameObject MainCharacter;
	/// <summary>
	/// One tick per completion item, indexed from Item01 at 0. OpenTargetBook reads indices 0 to 6.
	/// </summary>
	public GameObject[] TargetBookTicks;
	/// <summary>
	/// Index 0 is the short pop-up burst from ShowPopUpParticles, and index 1 is the win effect
	/// used by LevelCompleted and OpenTargetBook.
	/// </summary>
	public GameObject[] Particles;
	/// <summary>
	/// Tools in stage order: 0 soap, 1 shower, 2 towel, 3 tweezers, 4 pimple tool, 5 mask brush, 6
	/// cucumber. ShowSidePanelAndCharacter reveals seven entries, so the array needs at least that
	/// many.
	/// </summary>
	public GameObject[] MainSidePanelItems;
	/// <summary>
	/// Public and static so it can be reached without an instance. OnEnable assigns it from
	/// Particles.
	/// </summary>
	public static GameObject[] ParticlesStatic;

	/// <summary>
	/// RunEyesAnimation shows index 1 for 0.35 s and then returns to index 0.
	/// </summary>
	public Sprite[] EyesImages;
	
	//bool variables.
	bool isE1Removed,isE2Removed,isE3Removed,isE4Removed,isE5Removed,isE6Removed;
	/// <summary>
	/// One flag per pimple. All four true completes the pimple stage.
	/// </summary>
	bool isP1Removed,isP2Removed,isP3Removed,isP4Removed;
	/// <summary>
	/// Set when the soap or shower stage finishes. It lets that stage's release branch play the
	/// voice and particles once, after the tool is let go.
	/// </summary>
	bool canShowParticles;
	/// <summary>
	/// Set by the towel stage and consumed by its own release branch, which then plays a sound and
	/// animates the target button once.
	/// </summary>
	bool isSoapCompleted;

	/// <summary>
	/// Pointer position in viewport units, 0 to 1 on each axis with the origin at bottom-left,
	/// refreshed every frame by Update. Every hit zone below is tested against it.
	/// </summary>
	Vector3 mousePos;

	/// <summary>
	/// True from the fourth soap frame until the shower has rinsed it off. It keeps soap from being
	/// re-applied and gates RemoveSoapWithShower.
	/// </summary>
	bool isSoapActive;
	/// <summary>
	/// Gates RemoveWaterDropsWithTowel. Only the soap rinse sets it, so the drops shown after the
	/// mask rinse are handled by RemoveWaterDropsOfMaskWithTowel instead.
	/// </summary>
	bool isWaterDropsActive;
	/// <summary>
	/// True once the fourth mask frame is shown. RemoveMaskWithShower clears it, which then opens
	/// the gate of RemoveWaterDropsOfMaskWithTowel.
	/// </summary>
	bool isMaskActive;
	bool isCucumberActive;
	/// <summary>
	/// Each becomes true once its cucumber is shown. Both must be true for the mask to be rinsed
	/// and dried.
	/// </summary>
	bool isC1Active,isC2Active;

	// Use this for initialization
	void Start () {
		Debug.LogError("Level12 is Activated.");

		//Enable Camera Canvas.
		Level12Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;

		//Audio.
		MusicBase.Instance.GetComponent<AudioSource>().loop = true;
		MusicBase.Instance.GetComponent<AudioSource>().clip = MusicBase.Instance.Background[2];
		MusicBase.Instance.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Everything per-run happens here, not in Start, so re-enabling the object restarts the level.
	/// Unity stops an object's coroutines when it is deactivated, and the calls below start them
	/// again.
	/// </summary>
	void OnEnable(){
		//Save Current Level No.
		PlayerPrefs.SetInt(SharedPreferences.CurrentLevelNo,12);

		ParticlesStatic = Particles;

		// Turns on the tutorial variant that matches the device type reported by
		// MainMenuController.
		if(MainMenuController.CheckDeviceType()=="iphone"){
			Level12Canvas.gameObject.transform.Find("MainTutorial").gameObject.transform.Find("iPhone").gameObject.SetActive(true);
		}else{
			Level12Canvas.gameObject.transform.Find("MainTutorial").gameObject.transform.Find("iPad").gameObject.SetActive(true);
		}
		// Must run before the coroutines start, so that completion strings, counters and flags
		// left from an earlier run cannot complete a stage at once.
		ResetAllItemsAtStart();
		HideLevel12Story();

		// The order of these starts does not matter, because each coroutine waits before its first
		// check and then polls on its own.
		StartCoroutine(RunEyesAnimation());
		StartCoroutine(RunLipsAnimation());

		StartCoroutine(ShowHelpImages());

		StartCoroutine(ShowSoapOnFaceWithParticles());
		StartCoroutine(ShowWaterOnShower());
		StartCoroutine(RemoveSoapWithShower());
		StartCoroutine(RemoveWaterDropsWithTowel());

		StartCoroutine(RemoveEyeBrows());

		StartCoroutine(RemovePimples());

		StartCoroutine(ApplyMaskOnFace());
		StartCoroutine(ShowCucumbersOnEyes());
		StartCoroutine(RemoveMaskWithShower());
		StartCoroutine(RemoveWaterDropsOfMaskWithTowel());

		StartCoroutine(LevelCompleted());
	}

	// Update is called once per frame
	void Update () {

		// Moves this object to the viewport point and reads it back. For example, a pointer at the
		// centre of the screen gives (0.5, 0.5).
		transform.position = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		mousePos = transform.position;

		if(Input.GetKeyDown(KeyCode.Mouse0)){
		}
	}
		
	//animating eyes after specific time.
	IEnumerator RunEyesAnimation(){
		// Blinks every 5 s for 0.35 s, so one full cycle lasts 5.35 s.
		yield return new WaitForSeconds(5f);
		MainCharacter.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = EyesImages[1];
		yield return new WaitForSeconds(0.35f);
		MainCharacter.gameObject.transform.Find("Eyes").gameObject.transform.GetComponent<Image>().sprite = EyesImages[0];

		StopCoroutine(RunEyesAnimation());
		// Starting a fresh copy here is what repeats the blink forever.
		StartCoroutine(RunEyesAnimation());
	}


	//animating lips after specific time.
	IEnumerator RunLipsAnimation(){
		// Same 5 s / 0.35 s cycle as the eyes, but it loads the two lip sprites from Resources on
		// every swap.
		yield return new WaitForSeconds(5f);
		MainCharacter.gameObject.transform.Find("Lips").gameObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Character/lips_open");
		yield return new WaitForSeconds(0.35f);
		MainCharacter.gameObject.transform.Find("Lips").gameObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Character/lips_close");

		StopCoroutine(RunLipsAnimation());
		StartCoroutine(RunLipsAnimation());
	}

	#region OVERLAY
	/// <summary>
	/// Shows the side panel, top bar and target button, then hands off to ShowSidePanelAndCharacter
	/// for the staged reveal.
	/// </summary>
	public void HideLevel12Story(){
		MainSidePanel.SetActive(true);

		Level12Canvas.gameObject.transform.Find("TopBar").gameObject.SetActive(true);
		Level12Canvas.gameObject.transform.Find("TargetButton").gameObject.SetActive(true);

		StartCoroutine(ShowSidePanelAndCharacter());
	}


	//Handling Top Bar Buttons.
	public void onTopBarButtons(int id){
		// Id 1 goes home by storing the target scene name and loading "SpecialScene". Any other id
		// opens the store popup.
		if(id==1){
			Debug.Log("Level12: HomeButton Pressed.");
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded,"LevelScreenScene");
			Application.LoadLevel("SpecialScene");
		}else{
			Debug.Log("Level12: StoreButton Pressed.");
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
			Level12Canvas.gameObject.transform.Find("StorePopup").gameObject.SetActive(true);
		}
	}

	//Handling Show TargetBook Event.
	public void showTargetBook(){
		Debug.Log("Level12: TargetBook Opened.");
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
		StartCoroutine(OpenTargetBook());
	}

	/// <summary>
	/// The 0.5 s delay lets the click sound play before the popup sound.
	/// </summary>
	IEnumerator OpenTargetBook(){
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Popup_Open);
		Level12Canvas.gameObject.transform.Find("TargetBook").gameObject.SetActive(true);

		// Each completed item's tick appears 0.2 s after the previous one. An item that is not
		// complete adds no delay.
		if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item01Completed)=="true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[0].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item02Completed)=="true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[1].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item03Completed)=="true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[2].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item04Completed)=="true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[3].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item05Completed)=="true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[4].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item06Completed)=="true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[5].SetActive(true);
		}
		if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item07Completed)=="true"){
			yield return new WaitForSeconds(0.2f);
			TargetBookTicks[6].SetActive(true);
		}

		// Only items 1 to 5 are needed for the win effect. Items 6 and 7 are reset to "false" in
		// ResetAllItemsAtStart and are not set to "true" here.
		if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item01Completed)=="true"&&PlayerPrefs.GetString(SharedPreferences.isLevel12Item02Completed)=="true"&&PlayerPrefs.GetString(SharedPreferences.isLevel12Item03Completed)=="true"&&PlayerPrefs.GetString(SharedPreferences.isLevel12Item04Completed)=="true"&&PlayerPrefs.GetString(SharedPreferences.isLevel12Item05Completed)=="true"){
			yield return new WaitForSeconds(0.5f);
			Particles[1].SetActive(true);
		}
	}


	//Handling Hide TargetBook Event.
	public void HideTargetBook(){
		Debug.Log("Level12: TargetBook Closed.");
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.click);
        // Hides the ticks so the next opening can reveal them one by one again.
        for (int i = 0; i<5;i++){
            TargetBookTicks[i].SetActive(false);
        }
		Level12Canvas.gameObject.transform.Find("TargetBook").gameObject.SetActive(false);
	}
	#endregion
	/// <summary>
	/// Reveal timing: 0.5 s to the panel background, 7 × 0.25 s = 1.75 s for the items, then 1 s
	/// for the character, about 3.25 s in all before tutorial 1 starts.
	/// </summary>
	IEnumerator ShowSidePanelAndCharacter(){
		MainSidePanel.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		MainSidePanel.gameObject.transform.Find("BG").gameObject.SetActive(true);

		for (int i = 0; i < 7; i++) {
			yield return new WaitForSeconds (0.25f);
			MainSidePanelItems [i].SetActive (true);
		}
		yield return new WaitForSeconds(1f);
		MainCharacter.SetActive(true);
		TutorialManagerMain12.Instance.StartTutorial(1);
	}

	/// <summary>
	/// Soap stage. While soap is dragged over the face zone (x 0.3–0.9, y 0.1–0.5), each poll shows
	/// the next soap frame.
	/// </summary>
	IEnumerator ShowSoapOnFaceWithParticles(){
		yield return new WaitForSeconds(0.5f);
		// Checking that Item01 is not complete keeps soap from being applied again after the first
		// cleanse is done.
		if(DragsHandler12.isSoapDragging && !isSoapActive && PlayerPrefs.GetString(SharedPreferences.isLevel12Item01Completed)!="true"){
			if(mousePos.x>=0.3f && mousePos.x<=0.9f && mousePos.y>=0.1f && mousePos.y<=0.5f){
				SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Towel);
				yield return new WaitForSeconds(0.25f);

				MainCharacter.gameObject.transform.Find("Soap").gameObject.SetActive(true);
				// The counter lives in PlayerPrefs with a default of 1. Frames 01 to 04 are shown
				// in turn, and when i reaches 5 after frame 04 the stage ends. That takes four
				// passes of about 1 s each.
				int i = PlayerPrefs.GetInt("soapcounter",1);
				yield return new WaitForSeconds(0.25f);
				MainCharacter.gameObject.transform.Find("Soap").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Character/soap/soap_on_face_0"+i);
				i++;
				PlayerPrefs.SetInt("soapcounter",i);
				if(i==5){
					isSoapActive = true;
					canShowParticles = true;
					// Unlocks the shower, item 1.
					MainSidePanelItems[1].GetComponent<DragsHandler12>().enabled = true;
					MainSidePanelItems[1].GetComponent<Button>().interactable = true;
					StopAllMainTutorials();
					TutorialManagerMain12.Instance.StartTutorial(2);

					// Resets the counter so the stage could run again. RemoveSoapWithShower uses
					// its own counter that starts at 4.
					PlayerPrefs.SetInt("soapcounter",1);
				}
			}
		}else if(canShowParticles && isSoapActive){
			canShowParticles = false;
			PlayGirlRandomVoice();
			MainSidePanelItems[0].transform.Find("Item1aDragging").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.35f);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
			StartCoroutine(ShowPopUpParticles());
		}

		StopCoroutine(ShowSoapOnFaceWithParticles());
		// Polls again after 0.5 s. This restart is what keeps the stage loop running.
		StartCoroutine(ShowSoapOnFaceWithParticles());
	}


	/// <summary>
	/// Rinse stage: it runs the soap frames backwards while the shower is over a zone that reaches
	/// further left (x from 0.2).
	/// </summary>
	IEnumerator RemoveSoapWithShower(){
		yield return new WaitForSeconds(0.5f);
		if(DragsHandler12.isShowerDragging && isSoapActive){
			if(mousePos.x>=0.2f && mousePos.x<=0.9f && mousePos.y>=0.1f && mousePos.y<=0.5f){

				yield return new WaitForSeconds(0.25f);
				// Starts at 4 and counts down, showing frames 04, 03 and 02. When i reaches 1 the
				// soap is hidden, so three passes rinse the face.
				int i = PlayerPrefs.GetInt("showercounter",4);
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("Soap").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Character/soap/soap_on_face_0"+i);
				i--;
				PlayerPrefs.SetInt("showercounter",i);
				if(i==1){
					MainCharacter.gameObject.transform.Find("Soap").gameObject.SetActive(false);
					isSoapActive = false;
					// The water drops shown here are what RemoveWaterDropsWithTowel waits for
					// through isWaterDropsActive.
					MainCharacter.gameObject.transform.Find("WaterDrops1").gameObject.SetActive(true);
					MainCharacter.gameObject.transform.Find("WaterDrops2").gameObject.SetActive(true);
					isWaterDropsActive = true;

					canShowParticles = true;
					// Unlocks the towel, item 2.
					MainSidePanelItems[2].GetComponent<DragsHandler12>().enabled = true;
					MainSidePanelItems[2].GetComponent<Button>().interactable = true;
					StopAllMainTutorials();
					TutorialManagerMain12.Instance.StartTutorial(3);

					PlayerPrefs.SetInt("showercounter",4);
				}
			}

		}else if(canShowParticles && isWaterDropsActive){
			canShowParticles = false;
			PlayGirlRandomVoice();
			MainSidePanelItems[1].transform.Find("Item2aDragging").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.35f);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[4]);
			StartCoroutine(ShowPopUpParticles());
		}
		StopCoroutine(RemoveSoapWithShower());
		StartCoroutine(RemoveSoapWithShower());
	}

	/// <summary>
	/// Drying stage: a single 2 s hold of the towel over the face zone ends the first cleanse.
	/// </summary>
	IEnumerator RemoveWaterDropsWithTowel(){
		yield return new WaitForSeconds(0.5f);
		if(DragsHandler12.isTowelDragging && isWaterDropsActive){
			if(mousePos.x>=0.3f && mousePos.x<=0.9f && mousePos.y>=0.1f && mousePos.y<=0.5f){

				yield return new WaitForSeconds(2f);
				MainCharacter.gameObject.transform.Find("WaterDrops1").gameObject.SetActive(false);
				MainCharacter.gameObject.transform.Find("WaterDrops2").gameObject.SetActive(false);
				isWaterDropsActive = false;
				MainCharacter.gameObject.transform.Find("FaceDust").gameObject.SetActive(false);
				// Marks item 1 complete, which also closes the gates of the soap stage.
				PlayerPrefs.SetString(SharedPreferences.isLevel12Item01Completed,"true");
				isSoapCompleted = true;

				// Unlocks the tweezers, item 3.
				MainSidePanelItems[3].GetComponent<DragsHandler12>().enabled = true;
				MainSidePanelItems[3].GetComponent<Button>().interactable = true;
				StopAllMainTutorials();
				// Item05 is only set at the very end, so in a normal run tutorial 4 always starts
				// here.
				if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item05Completed)!="true"){
					TutorialManagerMain12.Instance.StartTutorial(4);
				}
			}

		}else if(isSoapCompleted){
			isSoapCompleted = false;
			MainSidePanelItems[2].transform.Find("Item3aDragging").gameObject.SetActive(false);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[3]);
			StartCoroutine(StartTargetButtonAnim());	
		}
		StopCoroutine(RemoveWaterDropsWithTowel());
		StartCoroutine(RemoveWaterDropsWithTowel());
	}

	/// <summary>
	/// Eyebrow stage. The left zone (x 0.3–0.6) and right zone (x 0.6–0.9) share the band y
	/// 0.3–0.5. At x exactly 0.6 both zones match.
	/// </summary>
	IEnumerator RemoveEyeBrows(){
		yield return new WaitForSeconds(0.5f);
		if(DragsHandler12.isTwizzerDragging && PlayerPrefs.GetString(SharedPreferences.isLevel12Item02Completed)!="true"){
			if(mousePos.x>=0.3f && mousePos.x<=0.6f && mousePos.y>=0.3f && mousePos.y<=0.5f){
				// The zone is tested only at the start. After that, all three hairs on that side
				// come out in turn with 1.2 s gaps, even if the pointer moves away, and each pluck
				// swaps the tool sprite for 0.5 s.
				if(!isE1Removed){
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_2");
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					MainCharacter.gameObject.transform.Find("EyeBrows").transform.Find("LeftEyeBrow01").gameObject.SetActive(false);
					isE1Removed = true;
					yield return new WaitForSeconds(0.5f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_1");
				}
				if(!isE2Removed){
					yield return new WaitForSeconds(1.2f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_2");
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					MainCharacter.gameObject.transform.Find("EyeBrows").transform.Find("LeftEyeBrow02").gameObject.SetActive(false);
					isE2Removed = true;
					yield return new WaitForSeconds(0.5f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_1");
				}
				if(!isE3Removed){
					yield return new WaitForSeconds(1.2f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_2");
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					MainCharacter.gameObject.transform.Find("EyeBrows").transform.Find("LeftEyeBrow03").gameObject.SetActive(false);
					isE3Removed = true;
					yield return new WaitForSeconds(0.5f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_1");
				}
			}
			// Tested after the left block finishes, so one pass can clear both sides if the
			// pointer has reached the right zone by then.
			if(mousePos.x>=0.6f && mousePos.x<=0.9f && mousePos.y>=0.3f && mousePos.y<=0.5f){
				if(!isE4Removed){
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_2");
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					MainCharacter.gameObject.transform.Find("EyeBrows").transform.Find("RightEyeBrow01").gameObject.SetActive(false);
					isE4Removed = true;
					yield return new WaitForSeconds(0.5f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_1");
				}
				if(!isE5Removed){
					yield return new WaitForSeconds(1.2f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_2");
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					MainCharacter.gameObject.transform.Find("EyeBrows").transform.Find("RightEyeBrow02").gameObject.SetActive(false);
					isE5Removed = true;
					yield return new WaitForSeconds(0.5f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_1");
				}
				if(!isE6Removed){
					yield return new WaitForSeconds(1.2f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_2");
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					MainCharacter.gameObject.transform.Find("EyeBrows").transform.Find("RightEyeBrow03").gameObject.SetActive(false);
					isE6Removed = true;
					yield return new WaitForSeconds(0.5f);
					MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_1");
				}
			}
		}else if(isE1Removed && isE2Removed && isE3Removed && isE4Removed && isE5Removed && isE6Removed){
			isE1Removed = isE2Removed = isE3Removed = isE4Removed = isE5Removed = isE6Removed = false;
			PlayGirlRandomVoice();
			PlayerPrefs.SetString(SharedPreferences.isLevel12Item02Completed,"true");
			// Unlocks the pimple tool, item 4.
			MainSidePanelItems[4].GetComponent<DragsHandler12>().enabled = true;
			MainSidePanelItems[4].GetComponent<Button>().interactable = true;
			StopAllMainTutorials();
			TutorialManagerMain12.Instance.StartTutorial(5);
			yield return new WaitForSeconds(0.35f);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[3]);
			StartCoroutine(StartTargetButtonAnim());
		}

		StopCoroutine(RemoveEyeBrows());
		StartCoroutine(RemoveEyeBrows());
	}

	/// <summary>
	/// Four small zones, one per pimple. For example, a pointer at (0.6, 0.25) matches the Pimple02
	/// zone. Each pimple disappears after 1 s over its zone, and the pointer is read again before
	/// every later zone check.
	/// </summary>
	IEnumerator RemovePimples(){
		yield return new WaitForSeconds(0.5f);
		if(DragsHandler12.isPimpleDragging && PlayerPrefs.GetString(SharedPreferences.isLevel12Item03Completed)!="true"){
			// Zones touch at their edges, so a point such as x 0.5 can match two of them in a row.
			if(mousePos.x>=0.4f && mousePos.x<=0.5f && mousePos.y>=0.1f && mousePos.y<=0.2f){
				if(!isP1Removed){
					yield return new WaitForSeconds(1f);
					MainCharacter.gameObject.transform.Find("Pimples").transform.Find("Pimple01").gameObject.SetActive(false);
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					isP1Removed = true;
				}
			}
			if(mousePos.x>=0.5f && mousePos.x<=0.7f && mousePos.y>=0.2f && mousePos.y<=0.3f){
				if(!isP2Removed){
					yield return new WaitForSeconds(1f);
					MainCharacter.gameObject.transform.Find("Pimples").transform.Find("Pimple02").gameObject.SetActive(false);
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					isP2Removed = true;
				}
			}
			if(mousePos.x>=0.7f && mousePos.x<=0.9f && mousePos.y>=0.2f && mousePos.y<=0.3f){
				if(!isP3Removed){
					yield return new WaitForSeconds(1f);
					MainCharacter.gameObject.transform.Find("Pimples").transform.Find("Pimple03").gameObject.SetActive(false);
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					isP3Removed = true;
				}
			}
			if(mousePos.x>=0.5f && mousePos.x<=0.7f && mousePos.y>=0.3f && mousePos.y<=0.4f){
				if(!isP4Removed){
					yield return new WaitForSeconds(1f);
					MainCharacter.gameObject.transform.Find("Pimples").transform.Find("Pimple04").gameObject.SetActive(false);
					SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GirlOoch[1]);
					isP4Removed = true;
				}
			}
		}else if(isP1Removed && isP2Removed && isP3Removed && isP4Removed){
			isP1Removed = isP2Removed = isP3Removed = isP4Removed = false;
			PlayGirlRandomVoice();
			yield return new WaitForSeconds(0.35f);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[3]);
			StartCoroutine(StartTargetButtonAnim());
			PlayerPrefs.SetString(SharedPreferences.isLevel12Item03Completed,"true");
			// Unlocks the mask brush, item 5.
			MainSidePanelItems[5].GetComponent<DragsHandler12>().enabled = true;
			MainSidePanelItems[5].GetComponent<Button>().interactable = true;
			StopAllMainTutorials();
			TutorialManagerMain12.Instance.StartTutorial(6);
		}
		StopCoroutine(RemovePimples());
		StartCoroutine(RemovePimples());
	}

	/// <summary>
	/// Mask stage. Like the soap stage it steps through sprites 1 to 4 using its own PlayerPrefs
	/// counter, but with 0.7 s waits, so each pass takes about 1.9 s.
	/// </summary>
	IEnumerator ApplyMaskOnFace(){
		yield return new WaitForSeconds(0.5f);
		if(DragsHandler12.isMaskBrushDragging && PlayerPrefs.GetString(SharedPreferences.isLevel12Item04Completed)!="true" && !isMaskActive){
			if(mousePos.x>=0.3f && mousePos.x<=0.9f && mousePos.y>=0.1f && mousePos.y<=0.5f){
				yield return new WaitForSeconds(0.7f);
				MainCharacter.gameObject.transform.Find("FaceMask").gameObject.SetActive(true);
				int i = PlayerPrefs.GetInt("maskcounter",1);
				yield return new WaitForSeconds(0.7f);
				MainCharacter.gameObject.transform.Find("FaceMask").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Character/Mask/"+i);
				i++;

				PlayerPrefs.SetInt("maskcounter",i);
				// After sprite 4 the mask counts as on. The brush's dragging image is hidden and
				// the cucumber, item 6, is unlocked.
				if(i==5){
					isMaskActive = true;
					MainSidePanelItems[5].transform.Find("Item6aDragging").gameObject.SetActive(false);
					MainSidePanelItems[6].GetComponent<DragsHandler12>().enabled = true;
					MainSidePanelItems[6].GetComponent<Button>().interactable = true;
					StopAllMainTutorials();
					PlayGirlRandomVoice();
					TutorialManagerMain12.Instance.StartTutorial(7);

					PlayerPrefs.SetInt("maskcounter",1);
				}
			}
		}
		StopCoroutine(ApplyMaskOnFace());
		StartCoroutine(ApplyMaskOnFace());
	}

	/// <summary>
	/// Polls every 0.1 s. When several drag flags are true at once, the last matching check sets
	/// the sprite, so the cucumber help wins.
	/// </summary>
	IEnumerator ShowHelpImages(){
		yield return new WaitForSeconds(0.1f);
		if(DragsHandler12.isSoapDragging || DragsHandler12.isShowerDragging 
			|| DragsHandler12.isTowelDragging || DragsHandler12.isTwizzerDragging
			|| DragsHandler12.isPimpleDragging || DragsHandler12.isMaskBrushDragging
			|| DragsHandler12.isCucumberDragging){
			
			if(DragsHandler12.isSoapDragging){
				Level12Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Help/Help_1");
			}
			if(DragsHandler12.isShowerDragging){
				Level12Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Help/Help_2");
			}
			if(DragsHandler12.isTowelDragging){
				Level12Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Help/Help_3");
			}
			if(DragsHandler12.isTwizzerDragging){
				Level12Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Help/Help_4");
			}
			if(DragsHandler12.isPimpleDragging){
				Level12Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Help/Help_5");
			}
			if(DragsHandler12.isMaskBrushDragging){
				Level12Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Help/Help_6");
			}
			if(DragsHandler12.isCucumberDragging){
				Level12Canvas.gameObject.transform.Find("Help").GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Help/Help_7");
			}

			Level12Canvas.gameObject.transform.Find("Help").gameObject.SetActive(true);
		}else{
			Level12Canvas.gameObject.transform.Find("Help").gameObject.SetActive(false);
		}
		StopCoroutine(ShowHelpImages());
		StartCoroutine(ShowHelpImages());
	}

	/// <summary>
	/// Puts each cucumber on once after Item12 reports it has reached its spot, but only while the
	/// mask is on.
	/// </summary>
	IEnumerator ShowCucumbersOnEyes(){
		yield return new WaitForSeconds(0.5f);
		if(Item12.isCucumber1Reached && isMaskActive && !isC1Active && PlayerPrefs.GetString(SharedPreferences.isLevel12Item05Completed)!="true"){
			PlayGirlRandomVoice();
			MainCharacter.gameObject.transform.Find("Cucumber1").gameObject.SetActive(true);
			isC1Active = true;
		}
		if(Item12.isCucumber2Reached && isMaskActive && !isC2Active && PlayerPrefs.GetString(SharedPreferences.isLevel12Item05Completed)!="true"){
			PlayGirlRandomVoice();
			MainCharacter.gameObject.transform.Find("Cucumber2").gameObject.SetActive(true);
			isC2Active = true;
		}
		// With the mask and both cucumbers on, tutorial 2 is restarted on every 0.5 s poll until
		// the mask is rinsed off.
		if(isMaskActive && isC1Active && isC2Active){
			StopAllMainTutorials();
			TutorialManagerMain12.Instance.StartTutorial(2);
		}

		StopCoroutine(ShowCucumbersOnEyes());
		StartCoroutine(ShowCucumbersOnEyes());
	}

	/// <summary>
	/// Needs the mask and both cucumbers. It takes about 3 s from the first check until the drops
	/// show.
	/// </summary>
	IEnumerator RemoveMaskWithShower(){
		yield return new WaitForSeconds(0.5f);
		if(DragsHandler12.isShowerDragging && isMaskActive && isC1Active && isC2Active){
			if(mousePos.x>=0.2f && mousePos.x<=0.9f && mousePos.y>=0.1f && mousePos.y<=0.5f){
				// Cleared before the waits so ShowCucumbersOnEyes stops restarting tutorial 2
				// during them.
				isMaskActive = false;

				yield return new WaitForSeconds(2f);
				MainCharacter.gameObject.transform.Find("FaceMask").gameObject.SetActive(false);
				isMaskActive = false;
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("Cucumber1").gameObject.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				MainCharacter.gameObject.transform.Find("Cucumber2").gameObject.SetActive(false);
				// Shows the drops again but leaves isWaterDropsActive alone, so the drying is done
				// by RemoveWaterDropsOfMaskWithTowel and not by the first towel stage.
				MainCharacter.gameObject.transform.Find("WaterDrops1").gameObject.SetActive(true);
				PlayGirlRandomVoice();
				MainSidePanelItems[1].transform.Find("Item2aDragging").gameObject.SetActive(false);
				MainCharacter.gameObject.transform.Find("WaterDrops2").gameObject.SetActive(true);
				StopAllMainTutorials();
				TutorialManagerMain12.Instance.StartTutorial(3);
			}
		}
		StopCoroutine(RemoveMaskWithShower());
		StartCoroutine(RemoveMaskWithShower());
	}

	/// <summary>
	/// Gated on both cucumbers being placed and the mask being rinsed off. This finishes the mask
	/// stage by drying the face.
	/// </summary>
	IEnumerator RemoveWaterDropsOfMaskWithTowel(){
		yield return new WaitForSeconds(0.5f);
		if(DragsHandler12.isTowelDragging && !isMaskActive && isC1Active && isC2Active){
			if(mousePos.x>=0.3f && mousePos.x<=0.9f && mousePos.y>=0.1f && mousePos.y<=0.5f){
				yield return new WaitForSeconds(2f);
				MainCharacter.gameObject.transform.Find("WaterDrops1").gameObject.SetActive(false);
				MainCharacter.gameObject.transform.Find("WaterDrops2").gameObject.SetActive(false);
				PlayGirlRandomVoice();

				MainSidePanelItems[2].transform.Find("Item3aDragging").gameObject.SetActive(false);
				// Setting both strings together is what lets LevelCompleted pass its check.
				// Clearing the cucumber flags closes this coroutine's gate so it runs once.
				PlayerPrefs.SetString(SharedPreferences.isLevel12Item04Completed,"true");
				PlayerPrefs.SetString(SharedPreferences.isLevel12Item05Completed,"true");
				isC1Active = isC2Active = false;
			}
		}
		StopCoroutine(RemoveWaterDropsOfMaskWithTowel());
		StartCoroutine(RemoveWaterDropsOfMaskWithTowel());
	}

	/// <summary>
	/// While the shower is dragged, it cycles water frames 1, 2, 3, 1 and so on every 0.15 s. When
	/// i is 3 and the drag is still on, it is reset to 0 and the loop's i++ brings it back to 1, so
	/// the loop ends only after a frame 3 shown once the drag has stopped.
	/// </summary>
	IEnumerator ShowWaterOnShower(){
		yield return new WaitForSeconds(0.5f);
		if(DragsHandler12.isShowerDragging){
			for (int i = 1; i <= 3; i++) {
				yield return new WaitForSeconds(0.15f);
				MainSidePanelItems[1].gameObject.transform.Find("Item2aDragging").gameObject.transform.Find("Water").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/Shower/showerParticles_"+i);
				if(i==3 && DragsHandler12.isShowerDragging){
					i=0;
				}
			}
		}
		StopCoroutine(ShowWaterOnShower());
		StartCoroutine(ShowWaterOnShower());
	}

	/// <summary>
	/// Polls every 0.1 s for the five completion strings.
	/// </summary>
	IEnumerator LevelCompleted(){
		yield return new WaitForSeconds(0.1f);
		if(PlayerPrefs.GetString(SharedPreferences.isLevel12Item01Completed)=="true" 
			&& PlayerPrefs.GetString(SharedPreferences.isLevel12Item02Completed)=="true" 
			&& PlayerPrefs.GetString(SharedPreferences.isLevel12Item03Completed)=="true"
			&& PlayerPrefs.GetString(SharedPreferences.isLevel12Item04Completed)=="true"
			&& PlayerPrefs.GetString(SharedPreferences.isLevel12Item05Completed)=="true"){
			
			// Set back to "false" before any wait, so the next restart of this poll does not start
			// the win sequence a second time.
			PlayerPrefs.SetString(SharedPreferences.isLevel12Item05Completed,"false");

			yield return new WaitForSeconds(1f);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.LevelCompleted);
			yield return new WaitForSeconds(0.5f);
			Particles[1].SetActive(true);
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.GameWin);
			// Records the level as won and sets the unlock strings for the next content.
			PlayerPrefs.SetInt(SharedPreferences.LevelsWon,12);
			PlayerPrefs.SetString(SharedPreferences.LockRemoved[1],"true");
			PlayerPrefs.SetString(SharedPreferences.isLevel02Unlocked,"true");
			// From detection to the game-over screen takes 1 + 0.5 + 7 + 0.5 = 9 s.
			yield return new WaitForSeconds(7f);
			Particles[1].SetActive(false);
			yield return new WaitForSeconds(0.5f);
			ShowGameOver();
		}
		StopCoroutine(LevelCompleted());
		StartCoroutine(LevelCompleted());
	}

	public void ShowGameOver(){
		// Puts the canvas back in overlay mode, undoing Start, before hiding it.
		Level12Canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
		Level12Canvas.gameObject.SetActive (false);
		GameOverCanvas.gameObject.SetActive (true);
	}

	#region TUTORIAL

	/// <summary>
	/// Shows the pop-up burst for 1 s. Each call runs on its own, so calls that overlap can hide it
	/// early.
	/// </summary>
	IEnumerator ShowPopUpParticles(){
		Particles[0].SetActive(true);

		yield return new WaitForSeconds(1f);
		Particles[0].SetActive(false);
	}

	/// <summary>
	/// Turns on the target button's TargetButtonAnim 1.2 s after a stage completes and turns it off
	/// again 3.5 s later.
	/// </summary>
	IEnumerator StartTargetButtonAnim(){
		yield return new WaitForSeconds(1.2f);
		Level12Canvas.gameObject.transform.Find("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = true;
		yield return new WaitForSeconds(3.5f);
		Level12Canvas.gameObject.transform.Find("TargetButton").gameObject.transform.GetComponent<TargetButtonAnim>().enabled = false;
	}

	public void StopAllMainTutorials(){
		// Stops tutorial ids 1 to 7, which are all the ids this class starts, so only the next one
		// started afterwards stays active.
		for (int i = 1; i < 8; i++) {
			TutorialManagerMain12.Instance.StopTutorial(i);
		}
	}
	#endregion

	public void StartMatch3Game(){
	}

	public void PlayGirlRandomVoice(){
		// With int arguments, Random.Range leaves out the upper bound, so voiceChoice is always
		// 1 to 4.
		int voiceChoice = Random.Range(1,5);
		// Each case plays a fixed GirlVoice entry, so SoundManager's GirlVoice array needs at
		// least 8 entries.
		switch(voiceChoice){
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
	/// Puts the level back at its first stage: completion strings set to "false", tool counters set
	/// to their start values of 1, 4 and 1, face layers hidden and all flags cleared.
	/// </summary>
	public void ResetAllItemsAtStart(){
		PlayerPrefs.SetString(SharedPreferences.isLevel12Item01Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel12Item02Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel12Item03Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel12Item04Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel12Item05Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel12Item06Completed,"false");
		PlayerPrefs.SetString(SharedPreferences.isLevel12Item07Completed,"false");
		StopAllMainTutorials();
		GameOverCanvas.gameObject.SetActive(false);
		canShowParticles = false;
		Level12Canvas.gameObject.transform.Find("Help").gameObject.SetActive(false);
		isSoapCompleted = false;
		MainCharacter.gameObject.transform.Find("Soap").gameObject.SetActive(false);
		isSoapActive = false;
		isWaterDropsActive = false;
		MainCharacter.gameObject.transform.Find("WaterDrops1").gameObject.SetActive(false);
		MainCharacter.gameObject.transform.Find("WaterDrops2").gameObject.SetActive(false);
		// Sets the tweezers back to their first sprite in case the level was left during a pluck.
		MainSidePanelItems[3].transform.Find("Item4aDragging").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("GamePlayScene/Level12/EyeBrowRemover/EyeBrowRemover_1");
		isE1Removed = isE2Removed = isE3Removed = isE4Removed = isE5Removed = isE6Removed = false;
		isP1Removed = isP2Removed = isP3Removed = isP4Removed = false;
		isMaskActive = false;
		isCucumberActive = false;
		isC1Active = isC2Active = false;
		// These cucumber flags live on Item12 and are cleared here so a new run does not place
		// cucumbers at once.
		Item12.isCucumber1Reached = Item12.isCucumber2Reached = false;
		PlayerPrefs.SetInt("soapcounter",1);
		PlayerPrefs.SetInt("showercounter",4);
		PlayerPrefs.SetInt("maskcounter",1);
		// Locks panel items 1 to 6 and leaves item 0, the soap, as the only tool that can be used
		// at the start.
		for(int i=1; i<7; i++){
			MainSidePanelItems[i].GetComponent<DragsHandler12>().enabled = false;
			MainSidePanelItems[i].GetComponent<Button>().interactable = false;
		}
	}
}
