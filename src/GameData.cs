using UnityEngine;

/// <summary>
/// Holds the ad network ids that the Decorations scripts initialise their SDKs with.
/// </summary>
public class GameData : MonoBehaviour {

	public static GameData Instance;

	public string kUnityAdID;
	public string kAppLovinID;

	void Awake () {
		Instance = this;
	}
}
