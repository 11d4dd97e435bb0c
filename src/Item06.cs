using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Level 6's drop targets. A dragged item counts only on its own target, named by its slot: fuse
/// Fuse0N on the battery slot Fuse0N; wires Wire01 to Wire06 on the sockets WireRightBlue,
/// WireLeftBlue, WireRightGreen, WireLeftGreen, WireRightRed and WireLeftRed. The popups poll the
/// flags and clear them.
/// </summary>
public class Item06 : MonoBehaviour, IDropHandler
{
	public static bool isFuse01Reached, isFuse02Reached, isFuse03Reached, isFuse04Reached;
	public static bool isWireRightBlueReached, isWireLeftBlueReached, isWireRightGreenReached;
	public static bool isWireLeftGreenReached, isWireRightRedReached, isWireLeftRedReached;

	public void OnDrop (PointerEventData eventData)
	{
		switch (eventData.pointerDrag.transform.parent.name + " on " + gameObject.name) {
		case "Fuse01 on Fuse01": isFuse01Reached = true; break;
		case "Fuse02 on Fuse02": isFuse02Reached = true; break;
		case "Fuse03 on Fuse03": isFuse03Reached = true; break;
		case "Fuse04 on Fuse04": isFuse04Reached = true; break;
		case "Wire01 on WireRightBlue": isWireRightBlueReached = true; break;
		case "Wire02 on WireLeftBlue": isWireLeftBlueReached = true; break;
		case "Wire03 on WireRightGreen": isWireRightGreenReached = true; break;
		case "Wire04 on WireLeftGreen": isWireLeftGreenReached = true; break;
		case "Wire05 on WireRightRed": isWireRightRedReached = true; break;
		case "Wire06 on WireLeftRed": isWireLeftRedReached = true; break;
		}
	}
}
