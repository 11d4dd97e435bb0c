/*
 * Plays the car's zoom-in or zoom-out clip when the matching static flag is raised, then clears
 * the flag so each request plays once. Zoom-in is checked first when both flags are set.
 */
using UnityEngine;

public class CarZoomController : MonoBehaviour
{
	Animation CarAnim;

	public static bool CarZoomingIn;
	public static bool CarZoomingOut;


	void Start ()
	{
		CarAnim = this.GetComponent<Animation> ();
	}

	void Update ()
	{
		if (CarZoomingIn) {
			Debug.Log ("Car Zooming In");
			CarAnim.Play ("CarZoomIn");
			CarZoomingIn = false;
		} else if (CarZoomingOut) {
			Debug.Log ("Car Zooming Out");
			CarAnim.Play ("CarZoomOut");
			CarZoomingOut = false;
		}
	}
}
