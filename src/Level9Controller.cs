using UnityEngine;

/// <summary>
/// Level 9's choice of cutlery set (2, 3 or 4), made before the cutlery popup opens.
/// </summary>
public class Level9Controller : MonoBehaviour {

	public static int SelectedCutlery_ID;
}
