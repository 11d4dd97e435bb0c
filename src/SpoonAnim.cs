using UnityEngine;
using System.Collections;

/// <summary>
/// On the spray popup's Spoon02: its pouring animation plays each time SprayPopup shows it, and
/// once it has played the flag tells SprayPopup to fill and cap the bottle.
/// </summary>
public class SpoonAnim : MonoBehaviour
{
	public static bool isSpoon02AnimCompleted;

	void OnEnable ()
	{
		StartCoroutine (PlayPouring ());
	}

	IEnumerator PlayPouring ()
	{
		yield return new WaitForSeconds (1.5f);
		isSpoon02AnimCompleted = true;
	}
}
