using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Level13BottomBar : MonoBehaviour
{
	/// <summary>
	/// The Selected objects carry the Image components that show the chosen item on the character
	/// and in the popup. The Map objects are the item lists, and the Show coroutines swap which one
	/// is active. LipstickPopup serves both the lipstick view and the pattern view.
	/// </summary>
	public GameObject SelectedLipstick,SelectedEyeshade,SelectedBlushOn,SelectedPattern,
	MapLipsticks,MapEyeshades,MapBlushOn,MapPatterns,Character,LipstickPopup,MakeupKitBar,Particles,SelectedLipstickPopup,SelectedPatternPopup;

	/// <summary>
	/// BlankImage is the sprite that clears a Selected image, both on enable and in RemovePattern.
	/// </summary>
	public Sprite BlankImage;

	/// <summary>
	/// CurrentScrollItems holds "Lipsticks", "Eyeshades", "BlushOns" or "Patterns" and tells each
	/// Show coroutine which list to hide. ActiveBtn names the child of BottomBar/Buttons that is
	/// drawn enlarged.
	/// </summary>
	string CurrentScrollItems,ActiveBtn;

	
	// Use this for initialization
	void Start () {
		


			
	}
	
	// Update is called once per frame
	void Update () {
		


	}
	/// <summary>
	/// Runs each time the object is enabled. The reset must come before CheckSelectedPopup, because
	/// the reset hides the lipstick and pattern buttons and disables RemovePattern, and only the
	/// lipstick branch turns them back on.
	/// </summary>
	void OnEnable(){
		
		ResetAllItemAtStart ();
		CheckSelectedPopup ();
		StartCoroutine (RunEyesAnimation ());
			
		}



	/// <summary>
	/// Picks the opening category from Level13Controller.SelectedBottomBarName. A name other than
	/// the three handled here leaves the lists, CurrentScrollItems and ActiveBtn as they were.
	/// onBottomBarMainButtons needs ActiveBtn to name an existing button.
	/// </summary>
	public void CheckSelectedPopup(){

		if(Level13Controller.SelectedBottomBarName=="Eyeshades"){
			CurrentScrollItems="Eyeshades";ActiveBtn="EyeshadeBtn";
			MapEyeshades.SetActive(true);
			MapLipsticks.SetActive(false);
			MapBlushOn.SetActive(false);
			MapPatterns.SetActive(false);
			// CurrentScrollItems is already "Eyeshades" at this point, so ShowEyeshades hides
			// nothing and, after its one second, shows the character and the list.
			StartCoroutine (ShowEyeshades ());
		}else if(Level13Controller.SelectedBottomBarName=="BlushOns"){
			CurrentScrollItems="BlushOns"; ActiveBtn="BlushOnBtn";
			MapBlushOn.SetActive(true);
			MapLipsticks.SetActive(false);
			MapEyeshades.SetActive(false);
			MapPatterns.SetActive(false);
			StartCoroutine (ShowBlushOns ());
		}else if(Level13Controller.SelectedBottomBarName=="Lipsticks"){
			
			base.gameObject.transform.Find ("BottomBar").gameObject.transform.Find ("RemovePattern").GetComponent<Button>().interactable=true;
			base.gameObject.transform.Find ("BottomBar").gameObject.transform.Find ("Buttons").gameObject.transform.Find ("LipstickBtn").gameObject.SetActive(true);
			base.gameObject.transform.Find ("BottomBar").gameObject.transform.Find ("Buttons").gameObject.transform.Find ("PatternBtn").gameObject.SetActive(true);

			
			// This branch also hides MapPatterns, so a pattern bar left active from an earlier
			// visit does not stay visible.
			CurrentScrollItems="Lipsticks";ActiveBtn="LipstickBtn";
			MapLipsticks.SetActive(true);
			MapBlushOn.SetActive(false);
			MapEyeshades.SetActive(false);
			MapPatterns.SetActive(false);
			// MapLipsticks is already active, so the coroutine only hides the character and opens
			// the popup after one second.
			StartCoroutine (ShowLipstickPopup ());
			
		}
		

	}

	/// <summary>
	/// A one-shot delay used only when the lipstick category opens on enable. ShowLipstickColors,
	/// by contrast, also swaps lists.
	/// </summary>
	IEnumerator ShowLipstickPopup() {
		
		yield return new WaitForSeconds (1f);
		Character.SetActive(false);
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Popup_Open);
		LipstickPopup.SetActive (true);

	}


	/// <summary>
	/// Blink loop: after 5 s the eyes sprite switches to closed for 0.35 s and then back, and a
	/// fresh run starts, so it repeats while the object stays active. Unity stops coroutines when
	/// the object is deactivated, and OnEnable starts a new loop. Both sprites are loaded from
	/// Resources on every blink.
	/// </summary>
	IEnumerator RunEyesAnimation() {

		yield return new WaitForSeconds (5f);

		Character.gameObject.transform.Find ("Eyes").gameObject.transform.GetComponent<Image>().sprite=Resources.Load<Sprite>("GamePlayScene/Level13/Girl/eyes_closed");
		yield return new WaitForSeconds (0.35f);
		Character.gameObject.transform.Find ("Eyes").gameObject.transform.GetComponent<Image>().sprite=Resources.Load<Sprite>("GamePlayScene/Level13/Girl/eyes_open");
		 
		StopCoroutine(RunEyesAnimation());
		StartCoroutine (RunEyesAnimation ());
	}


	/// <summary>
	/// Bound to the category buttons. ButtonName must match a child of BottomBar/Buttons. The
	/// previous button shrinks to 0.9 and the tapped one grows to 1.15 so that it stands out. A
	/// name with no case below is still rescaled and becomes ActiveBtn.
	/// </summary>
	public void onBottomBarMainButtons(string ButtonName){

		//current size
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.click);
		base.gameObject.transform.Find ("BottomBar").gameObject.transform.Find ("Buttons").gameObject.transform.Find (ActiveBtn).gameObject.transform.localScale=new Vector3(0.9f,0.9f,0.9f);



		switch (ButtonName) {

		case "LipstickBtn": 

			StartCoroutine (ShowLipstickColors ());


			break;

		case "EyeshadeBtn": 


			StartCoroutine (ShowEyeshades ());

			break;
		case "BlushOnBtn": 


			StartCoroutine (ShowBlushOns ());

			break;

		case "PatternBtn":

			StartCoroutine (ShowPatterns ());
			break;

		}

		base.gameObject.transform.Find ("BottomBar").gameObject.transform.Find ("Buttons").gameObject.transform.Find (ButtonName).gameObject.transform.localScale=new Vector3(1.15f,1.15f,1.15f);
		ActiveBtn=ButtonName;



	}

	/// <summary>
	/// The lipstick and pattern views hide the character and show LipstickPopup. Tapping the
	/// category that is already open skips the swap and only sets ActiveBtn.
	/// </summary>
	IEnumerator ShowLipstickColors() {

		if (CurrentScrollItems != "Lipsticks") {

			switch (CurrentScrollItems) {

			case "Eyeshades": 
				MapEyeshades.SetActive (false);
				break;

			case "Patterns": 
				MapPatterns.SetActive (false);
				break;

			case "BlushOns": 
				MapBlushOn.SetActive (false);
				break;

			}
			
			// The two half-second steps stagger the bar swap. The new category counts at once, so
			// a second tap during this second hides the right list and ends this swap.
			CurrentScrollItems = "Lipsticks";
			yield return new WaitForSeconds (0.5f);
			Character.SetActive(false);

			yield return new WaitForSeconds (0.5f);
			if (CurrentScrollItems != "Lipsticks")
				yield break;
			LipstickPopup.SetActive (true);
			MapLipsticks.SetActive (true);

		}
		ActiveBtn="LipstickBtn";
	}

	/// <summary>
	/// Unlike the lipstick and pattern coroutines, this one runs even when Eyeshades is already
	/// open: no list is hidden, and the delayed steps run again. The first step closes
	/// LipstickPopup, and the second shows the character with the eyeshade list.
	/// </summary>
	IEnumerator ShowEyeshades() {

		switch (CurrentScrollItems) {

		case "Lipsticks": 
			MapLipsticks.SetActive (false);
			break;

		case "Patterns": 
			MapPatterns.SetActive (false);
			break;

		case "BlushOns": 
			MapBlushOn.SetActive (false);
			break;

		}


		CurrentScrollItems = "Eyeshades";ActiveBtn="EyeshadeBtn";
		yield return new WaitForSeconds (0.5f);
		LipstickPopup.SetActive (false);


		yield return new WaitForSeconds (0.5f);
		if (CurrentScrollItems != "Eyeshades")
			yield break;
		Character.SetActive(true);
		MapEyeshades.SetActive(true);



	}

	/// <summary>
	/// Same steps as ShowEyeshades, but for the blush list, which also uses the visible character.
	/// </summary>
	IEnumerator ShowBlushOns() {
		switch (CurrentScrollItems) {

		case "Lipsticks": 
			MapLipsticks.SetActive (false);
			break;

		case "Patterns": 
			MapPatterns.SetActive (false);
			break;

		case "Eyeshades": 
			MapEyeshades.SetActive (false);
			break;

		} 

		CurrentScrollItems = "BlushOns";ActiveBtn="BlushOnBtn";
		yield return new WaitForSeconds (0.5f);
		LipstickPopup.SetActive (false);



		
		yield return new WaitForSeconds (0.5f);
		if (CurrentScrollItems != "BlushOns")
			yield break;
		Character.SetActive(true);
		MapBlushOn.SetActive(true);
	}

	/// <summary>
	/// Mirrors ShowLipstickColors but ends with MapPatterns active inside the same LipstickPopup.
	/// </summary>
	IEnumerator ShowPatterns() {

		if (CurrentScrollItems != "Patterns") {
			switch (CurrentScrollItems) {

			case "BlushOns": 
				MapBlushOn.SetActive (false);
				break;

			case "Eyeshades": 
				MapEyeshades.SetActive (false);
				break;

			case "Lipsticks": 
				MapLipsticks.SetActive (false);
				break;

			}


			CurrentScrollItems = "Patterns";
			yield return new WaitForSeconds (0.5f);
			Character.SetActive(false);


			yield return new WaitForSeconds (0.5f);
			if (CurrentScrollItems != "Patterns")
				yield break;
			LipstickPopup.SetActive (true);
			MapPatterns.SetActive (true);


		}
		ActiveBtn="PatternBtn";
	}



	//onButton Click
	public void onChangeLipstick(int lipstickID){

		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.click);
		// Both sprites come from the Level5 folders and are named by the raw lipstickID.
		Sprite Lipstick=Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Lips Colour/lip "+lipstickID+"_full img");
		Sprite LipstickPopupSprite=Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Lips Colour/Popup/L_"+lipstickID);

		// Odd IDs need no check; even IDs are gated by a flag in Decorations13.Level13Deco. The
		// index is the ID plus 20 for ID 2 and plus 19 otherwise: 2 gives 22, 4 gives 23, 6 gives
		// 25.
		if(lipstickID%2==0){
			int decoID=0;
			if(lipstickID==2){
				decoID=lipstickID+20;
			}else{
				decoID=lipstickID+19;
			}


			if (Decorations13.Level13Deco [decoID]) {
				PlayGirlRandomVoice ();

				// The controller stores a zero-based index, so lipstick 3 is stored as 2.
				Level13Controller.Lipstick_ID=lipstickID - 1;
				// Both flags are written as the string "true". Pattern choices write no such
				// flags.
				PlayerPrefs.SetString (SharedPreferences.isLevel13Item04Completed, "true");
				PlayerPrefs.SetString (SharedPreferences.L13_BackFromItem04, "true");




				SelectedLipstickPopup.GetComponent<Image> ().sprite = LipstickPopupSprite;
				SelectedLipstick.GetComponent<Image> ().sprite = Lipstick;
				StartCoroutine (ShowParticles ());

			}else{
				// A locked item changes nothing on screen. decoID goes to ShowVideoAds on the
				// Decorations13 component of the object named Decorations, which is looked up by
				// name on each tap.
				GameObject.Find("Decorations").GetComponent<Decorations13>().ShowVideoAds(decoID);
			}
		}else{

			PlayGirlRandomVoice ();

			Level13Controller.Lipstick_ID=lipstickID - 1;
			PlayerPrefs.SetString (SharedPreferences.isLevel13Item04Completed, "true");
			PlayerPrefs.SetString (SharedPreferences.L13_BackFromItem04, "true");


			SelectedLipstickPopup.GetComponent<Image> ().sprite = LipstickPopupSprite;
			SelectedLipstick.GetComponent<Image> ().sprite = Lipstick;
			StartCoroutine (ShowParticles ());
		}
			
	}


	public void onChangePattern(int PatternID){

		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.click);
		Sprite Pattern=Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Pattern's/Pattern Full Image/pattern_"+PatternID+" full img");
		Sprite PatternPopupSprite=Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Pattern's/p_"+PatternID);

		// Same gate as for lipsticks, with an offset of 28 for ID 2 and 27 otherwise: 2 gives 30,
		// 4 gives 31, 6 gives 33.
		if(PatternID%2==0){

			int decoID=0;
			if(PatternID==2){
				decoID=PatternID+28;
			}else{
				decoID=PatternID+27;
			}


			if (Decorations13.Level13Deco [decoID] ) {
				PlayGirlRandomVoice ();

				Level13Controller.Pattern_ID=PatternID - 1;
				// The pattern objects are activated as well as given a sprite, because
				// RemovePattern only blanks their sprites.
				SelectedPattern.SetActive(true);
				SelectedPatternPopup.SetActive(true);
				SelectedPatternPopup.GetComponent<Image> ().sprite = PatternPopupSprite;
				SelectedPattern.GetComponent<Image> ().sprite = Pattern;
				StartCoroutine (ShowParticles ());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations13>().ShowVideoAds(decoID);
			}
		}else{
			PlayGirlRandomVoice ();
			Level13Controller.Pattern_ID=PatternID - 1;
			SelectedPattern.SetActive(true);
			SelectedPatternPopup.SetActive(true);
			SelectedPatternPopup.GetComponent<Image> ().sprite = PatternPopupSprite;
			SelectedPattern.GetComponent<Image> ().sprite = Pattern;
			StartCoroutine (ShowParticles ());
			
		}

	}

	public void onChangeBlushOn(int BlushonID){

		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.click);
		Sprite BlushOn=Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Blush on/B-on_"+BlushonID);
	


		// Offsets here are 12 for ID 2 and 11 otherwise: blush 2 maps to flag 14, 4 to 15, 6 to
		// 17.
		if(BlushonID%2==0){

			int decoID=0;
			if(BlushonID==2){
				decoID=BlushonID+12;
			}else{
				decoID=BlushonID+11;
			}


			if (Decorations13.Level13Deco [decoID]) {

				PlayGirlRandomVoice ();
				Level13Controller.Blushon_ID=BlushonID - 1;
				PlayerPrefs.SetString (SharedPreferences.isLevel13Item03Completed, "true");
				PlayerPrefs.SetString (SharedPreferences.L13_BackFromItem03, "true");
				


				SelectedBlushOn.GetComponent<Image> ().sprite = BlushOn;
				StartCoroutine (ShowParticles ());

			}else{
				GameObject.Find("Decorations").GetComponent<Decorations13>().ShowVideoAds(decoID);
			}
		}else{
			PlayGirlRandomVoice ();
			Level13Controller.Blushon_ID=BlushonID - 1;
			PlayerPrefs.SetString (SharedPreferences.isLevel13Item03Completed, "true");
			PlayerPrefs.SetString (SharedPreferences.L13_BackFromItem03, "true");



			SelectedBlushOn.GetComponent<Image> ().sprite = BlushOn;
			StartCoroutine (ShowParticles ());
		}

	}

	public void onChangeEyeshade(int EyeshadeID){

		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.click);
		Sprite Eyeshadow=Resources.Load<Sprite>("GamePlayScene/Level5/Makeup/Eyeshadow/E_"+EyeshadeID);

		// Here the offset is subtracted, so eyeshades use the low flags: 2 maps to 0, 4 to 1, 6 to
		// 3.
		if(EyeshadeID%2==0){

			int decoID=0;
			if(EyeshadeID==2){
				decoID=EyeshadeID-2;
			}else{
				decoID=EyeshadeID-3;
			}


			if (Decorations13.Level13Deco [decoID]) {

				PlayGirlRandomVoice ();
				Level13Controller.Eyeshadow_ID=EyeshadeID - 1;

				PlayerPrefs.SetString (SharedPreferences.isLevel13Item01Completed, "true");
				PlayerPrefs.SetString (SharedPreferences.L13_BackFromItem01, "true");

				SelectedEyeshade.GetComponent<Image> ().sprite = Eyeshadow;

				StartCoroutine (ShowParticles ());
			} else {
				GameObject.Find("Decorations").GetComponent<Decorations13>().ShowVideoAds(decoID);
			}

		}else{
			PlayGirlRandomVoice ();
			Level13Controller.Eyeshadow_ID=EyeshadeID - 1;
			PlayerPrefs.SetString (SharedPreferences.isLevel13Item01Completed, "true");
			PlayerPrefs.SetString (SharedPreferences.L13_BackFromItem01, "true");
			SelectedEyeshade.GetComponent<Image> ().sprite = Eyeshadow;
			StartCoroutine (ShowParticles ());
		}
	}

	/// <summary>
	/// Clears the pattern without deactivating its objects, so a later pattern choice only needs to
	/// set the sprite again. Pattern_ID is set to 10 rather than an ID-1 index.
	/// </summary>
	public void RemovePattern(){
		
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.click);
		SelectedPattern.GetComponent<Image>().sprite=BlankImage;
		SelectedPatternPopup.GetComponent<Image>().sprite=BlankImage;
		Level13Controller.Pattern_ID=10;

	}

	/// <summary>
	/// Shows the effect for one second. Calls can overlap: a run started earlier switches Particles
	/// off at its own one-second mark, even if a newer selection turned them on afterwards.
	/// </summary>
	IEnumerator ShowParticles(){

		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.Particles[4]);
		Particles.SetActive (true);

		yield return new WaitForSeconds (1f);

		Particles.SetActive (false);
	}

	public void PlayGirlRandomVoice(){

		// Random.Range with int arguments excludes the upper bound, so voiceChoice is 1 to 4 and only
		// cases 1 to 4 can play; the voice indexes 4, 1, 7 and 6 must exist in
		// SoundManager.Instance.GirlVoice.
		int voiceChoice = UnityEngine.Random.Range (1, 5);

		switch (voiceChoice) {

		case 1: 
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.GirlVoice[4]);
			break;

		case 2: 
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.GirlVoice[1]);
			break;

		case 3: 
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.GirlVoice[7]);
			break;

		case 4: 
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.GirlVoice[6]);
			break;

		case 5: 
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.GirlVoice[2]);
			break;

		default: 
			SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot (SoundManager.Instance.GirlVoice[12]);
			break;

		}
	}
		

	/// <summary>
	/// Puts the screen into its empty state: the character and popup are hidden, the lipstick and
	/// pattern buttons are hidden, every Selected image is blank and RemovePattern is disabled. The
	/// static controller IDs are not touched here.
	/// </summary>
	public void ResetAllItemAtStart(){

		Character.SetActive (false);
		LipstickPopup.SetActive (false);
		base.gameObject.transform.Find ("BottomBar").gameObject.transform.Find ("Buttons").gameObject.transform.Find ("LipstickBtn").gameObject.SetActive(false);
		base.gameObject.transform.Find ("BottomBar").gameObject.transform.Find ("Buttons").gameObject.transform.Find ("PatternBtn").gameObject.SetActive(false);


		SelectedLipstick.GetComponent<Image>().sprite=BlankImage;
		SelectedLipstickPopup.GetComponent<Image>().sprite=BlankImage;
		SelectedBlushOn.GetComponent<Image>().sprite=BlankImage;
		SelectedPattern.GetComponent<Image>().sprite=BlankImage;
		SelectedEyeshade.GetComponent<Image>().sprite=BlankImage;
		SelectedPatternPopup.GetComponent<Image>().sprite=BlankImage;
		base.gameObject.transform.Find ("BottomBar").gameObject.transform.Find ("RemovePattern").GetComponent<Button>().interactable=false;


	}

}
