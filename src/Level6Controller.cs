using UnityEngine;

/// <summary>
/// Level 6: keeps the pointer in viewport units (0 to 1) every frame for the bulb popup's hit boxes.
/// </summary>
public class Level6Controller : MonoBehaviour
{
	public static Vector3 mousePos;

	void Update ()
	{
		mousePos = Camera.main.ScreenToViewportPoint (Input.mousePosition);
	}
}
