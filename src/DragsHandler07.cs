using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Level 7's drag script: on the knife (PanelDrag/Knife01/Item03), the salads (PanelDrag/Salad01
/// and Salad02, on their item) and the finished side-panel items (MainBarItemN/ItemNa); the slot
/// above it says which item it is. While dragged, its ...Dragging child image (Knife03Dragging,
/// Item4aDragging, ...) shows and follows the pointer, and isKnifeDragging is set for the knife;
/// on release the image goes back to where it started.
/// </summary>
public class DragsHandler07 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public static bool isKnifeDragging;

	Transform draggingImage;
	Vector3 startPosition;

	public void OnBeginDrag (PointerEventData eventData) {
		draggingImage = transform;
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild(i).name.EndsWith("Dragging"))
				draggingImage = transform.GetChild(i);
		}
		startPosition = draggingImage.position;
		draggingImage.gameObject.SetActive(true);
		isKnifeDragging = transform.parent.name == "Knife01";
	}

	public void OnDrag (PointerEventData eventData) {
		draggingImage.position = eventData.position;
	}

	public void OnEndDrag (PointerEventData eventData) {
		isKnifeDragging = false;
		draggingImage.position = startPosition;
		if (draggingImage != transform)
			draggingImage.gameObject.SetActive(false);
	}
}
