using UnityEngine;

/// <summary>
/// Level 2: RingID is the ring chosen before the ring designer opens, an index into
/// BottomBarController's Rings (0 is the first ring).
/// </summary>
public class Level2Controller : MonoBehaviour {

	public static int RingID;
}
