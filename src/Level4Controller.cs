using UnityEngine;
using System.Collections;

/// <summary>
/// Level 4: StartTheParticlesAnim shows particle effect id with its sound; unless keepOn, it
/// hides again after 4.5 s, the celebration before the end screen.
/// </summary>
public class Level4Controller : MonoBehaviour {

	public GameObject[] Particles;
	public static GameObject[] ParticlesStatic;

	void OnEnable () {
		ParticlesStatic = Particles;
	}

	public static IEnumerator StartTheParticlesAnim (int id, bool keepOn) {
		ParticlesStatic [id].SetActive (true);
		SoundManager.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundManager.Instance.Particles [0]);
		if (!keepOn) {
			yield return new WaitForSeconds (4.5f);
			ParticlesStatic [id].SetActive (false);
		}
	}
}
