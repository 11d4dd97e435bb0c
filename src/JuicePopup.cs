using UnityEngine;

/// <summary>
/// The juice popup of levels 7 and 8: only its flag is here. canStartTutorial is true once the
/// juice popup has been finished, as SandwichPopup's and DeoDorandPopup07's are, and the main
/// hints then skip item 2.
/// </summary>
public class JuicePopup : MonoBehaviour {

	public static bool canStartTutorial;
}
