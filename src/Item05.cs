using UnityEngine;

/// <summary>
/// Level 5's pimples: PimpleID (1 to 3) is the face pimple the magnifier was dropped on, which
/// RemovePimplePopup hides. Level 5's drop behaviour is brought by its own issue.
/// </summary>
public class Item05 : MonoBehaviour
{
	public static int PimpleID;
}
