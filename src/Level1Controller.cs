using UnityEngine;
using System.Collections;

/// <summary>
/// Level 1: only what its popups call. The particle effects reach the popups through
/// ParticlesStatic; StartTheParticlesAnim shows effect id with its sound, and with keepPlaying
/// it stays on until StopParticles (the breakfast popup stops the deodorant's effect 5), otherwise
/// it hides after 1 s as the levels' popup particles do.
/// </summary>
public class Level1Controller : MonoBehaviour {

	public GameObject[] Particles;
	public static GameObject[] ParticlesStatic;

	void OnEnable () {
		ParticlesStatic = Particles;
	}

	public static IEnumerator StartTheParticlesAnim (int id, bool keepPlaying) {
		ParticlesStatic[id].SetActive(true);
		SoundManager.Instance.GetComponent<AudioSource>().PlayOneShot(SoundManager.Instance.Particles[0]);
		if (!keepPlaying) {
			yield return new WaitForSeconds(1f);
			StopParticles(id);
		}
	}

	public static void StopParticles (int id) {
		ParticlesStatic[id].SetActive(false);
	}
}
