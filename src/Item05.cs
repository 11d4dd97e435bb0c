using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Level 5's magnifier drag and drop. On the Magnifier it drags: the magnifier follows the
/// pointer and goes back on release. On a face pimple (Pimple01..Pimple03) it takes the
/// magnifier's drop: PimpleID becomes that pimple's number and RemovePimplePopup opens to remove it.
/// </summary>
public class Item05 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler {

	public static int PimpleID;
	public GameObject RemovePimplePopup;

	Vector3 startPosition;

	public void OnBeginDrag (PointerEventData eventData) {
		startPosition = transform.position;
	}

	public void OnDrag (PointerEventData eventData) {
		transform.position = eventData.position;
	}

	public void OnEndDrag (PointerEventData eventData) {
		transform.position = startPosition;
	}

	public void OnDrop (PointerEventData eventData) {
		if (eventData.pointerDrag.name == "Magnifier") {
			PimpleID = name [name.Length - 1] - '0';
			RemovePimplePopup.SetActive (true);
		}
	}
}
