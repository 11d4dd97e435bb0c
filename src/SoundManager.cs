using UnityEngine;

/// <summary>
/// Holds the game's sound effects; every script plays them through Instance's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	public AudioClip click, Popup_Open, Tick, GameWin, LevelCompleted, Towel, Spray;
	public AudioClip BulbGlass, BulbScrew, BulbWire1, BulbWire2, BulbLight, DeoRefillPress, Picked, ElectricityParticles;
	public AudioClip ReadyBreakfast, PouringMilk, DressingOpen, WantMore, GameOver, MakeUpBar, Adorable;
	public AudioClip[] GirlVoice;
	public AudioClip[] Particles;
	public AudioClip[] GirlOoch;
	public AudioClip[] GuitarBtn;

	void Awake () {
		Instance = this;
	}

	// The same four voices the levels' own PlayGirlRandomVoice helpers pick from.
	public void PlayGirlRandomSounds () {
		int[] voices = { 4, 1, 7, 6 };
		GetComponent<AudioSource> ().PlayOneShot (GirlVoice [voices [Random.Range (0, voices.Length)]]);
	}
}
