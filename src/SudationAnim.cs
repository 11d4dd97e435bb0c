/*
 * Loops a four-frame sprite animation at 0.3 s per frame while active, and turns itself off once
 * Level7Controller.isSudationRemoved is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SudationAnim : MonoBehaviour {

	int index;
	public Sprite[] SudationImages;

	void Start () {
	
	}
	
	void OnEnable () {
		index = 0;
		StartCoroutine(startAnim());
	}

	void Update () {
		if(this.gameObject.activeInHierarchy && Level7Controller.isSudationRemoved) {
			this.gameObject.SetActive(false);
		}
	}

	IEnumerator startAnim () {
		yield return new WaitForSeconds(0.3f);
		// Frames 0 to 3 repeat, so SudationImages needs at least four sprites.
		if(index >= 4) {
			index = 0;
		}
		transform.GetComponent<Image> ().sprite = SudationImages[index];
		index += 1;
		StopCoroutine(startAnim());
		StartCoroutine(startAnim());

	}
	

}
