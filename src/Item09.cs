using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Level 9's cutlery drag and drop. On a bar piece (Item01..Item07) it follows the pointer and goes
/// back to the position the popup saved; on the cutlery tray it flags the dropped piece as placed.
/// The cutlery popups poll and clear the flags.
/// </summary>
public class Item09 : MonoBehaviour, IDragHandler, IEndDragHandler, IDropHandler {

	public static bool isCutleryPopup02Item01Reached, isCutleryPopup02Item02Reached, isCutleryPopup02Item03Reached;
	public static bool isCutleryPopup02Item04Reached, isCutleryPopup02Item05Reached, isCutleryPopup02Item06Reached;
	public static bool isCutleryPopup02Item07Reached;

	public void OnDrag (PointerEventData eventData) {
		transform.position = eventData.position;
	}

	public void OnEndDrag (PointerEventData eventData) {
		string[] keys = { SharedPreferences.CutleryPopup02Item01Position, SharedPreferences.CutleryPopup02Item02Position,
			SharedPreferences.CutleryPopup02Item03Position, SharedPreferences.CutleryPopup02Item04Position,
			SharedPreferences.CutleryPopup02Item05Position, SharedPreferences.CutleryPopup02Item06Position,
			SharedPreferences.CutleryPopup02Item07Position };
		transform.position = SavedPosition.Read (keys [PieceNo (gameObject) - 1]);
	}

	public void OnDrop (PointerEventData eventData) {
		if (gameObject.name != "OffCutlery")
			return;
		switch (PieceNo (eventData.pointerDrag)) {
		case 1: isCutleryPopup02Item01Reached = true; break;
		case 2: isCutleryPopup02Item02Reached = true; break;
		case 3: isCutleryPopup02Item03Reached = true; break;
		case 4: isCutleryPopup02Item04Reached = true; break;
		case 5: isCutleryPopup02Item05Reached = true; break;
		case 6: isCutleryPopup02Item06Reached = true; break;
		case 7: isCutleryPopup02Item07Reached = true; break;
		}
	}

	static int PieceNo (GameObject piece) {
		return piece.name [piece.name.Length - 1] - '0';
	}
}
