using UnityEngine;

/// <summary>
/// Level 7: only what its scripts read. isSudationRemoved is true once the sweat has been wiped;
/// SudationAnim then hides itself.
/// </summary>
public class Level7Controller : MonoBehaviour {

	public static bool isSudationRemoved;
}
