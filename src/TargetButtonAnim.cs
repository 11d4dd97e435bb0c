using UnityEngine;
using System.Collections;

/// <summary>
/// Pulses the target button while enabled; the level controllers switch it on for a few seconds
/// after each step.
/// </summary>
public class TargetButtonAnim : MonoBehaviour {

	void OnEnable () {
		StartCoroutine (Pulse ());
	}

	IEnumerator Pulse () {
		while (enabled) {
			transform.localScale = new Vector3 (1.1f, 1.1f, 1f);
			yield return new WaitForSeconds (0.25f);
			transform.localScale = new Vector3 (1f, 1f, 1f);
			yield return new WaitForSeconds (0.25f);
		}
	}
}
