/*
 * Mirrors the four static fuse-dragging flags of DragsHandler06 every frame. Each fuse object is
 * active exactly while its flag is true, so it appears during a drag and hides once the flag
 * drops.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuseDrop : MonoBehaviour
{
	public GameObject Fuse01, Fuse02, Fuse03, Fuse04;

	void Awake ()
	{

	}

	void  Update ()
	{
		if (DragsHandler06.isFuse01Dragging) {
			Fuse01.SetActive (true);
		} else {
			Fuse01.SetActive (false);
		}
		if (DragsHandler06.isFuse02Dragging) {
			Fuse02.SetActive (true);
		} else {
			Fuse02.SetActive (false);
		}
		if (DragsHandler06.isFuse03Dragging) {
			Fuse03.SetActive (true);
		} else {
			Fuse03.SetActive (false);
		}
		if (DragsHandler06.isFuse04Dragging) {
			Fuse04.SetActive (true);
		} else {
			Fuse04.SetActive (false);
		}
	}
}
