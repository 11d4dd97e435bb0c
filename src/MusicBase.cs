using UnityEngine;

/// <summary>
/// Holds the background tracks; the levels loop one of them on Instance's AudioSource.
/// </summary>
public class MusicBase : MonoBehaviour {

	public static MusicBase Instance;

	public AudioClip[] Background;

	void Awake () {
		Instance = this;
	}
}
