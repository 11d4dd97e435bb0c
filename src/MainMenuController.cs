using UnityEngine;

public class MainMenuController : MonoBehaviour {

	/// <summary>
	/// "iphone" on a phone-shaped screen, "ipad" on a 4:3 one.
	/// </summary>
	public static string CheckDeviceType () {
		if ((float)Screen.width / Screen.height > 1.4f) {
			return "iphone";
		}
		return "ipad";
	}
}
