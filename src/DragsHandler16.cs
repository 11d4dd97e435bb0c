using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The drag script on each level 16 tool (Item1a..Item8a). While a tool is dragged its static flag
/// is true and its ItemNaDragging image shows and follows the pointer. The soap, shower, wax and
/// razor also read as moving on the frames the pointer moves them. On release the flags clear and
/// the image goes back to where it started and hides. Level16Controller enables each tool in turn.
/// </summary>
public class DragsHandler16 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public static bool isSoapDragging, isShowerDragging, isWaxDragging, isWaxStripDragging, isRazorDragging, isLotionDragging, isCreamDragging, isDropperDragging;
	public static bool isSoapMoving, isShowerMoving, isWaxMoving, isRazorMoving;

	private GameObject draggingImage;
	private Vector3 startPosition;
	private bool isDragged, hasMoved;

	public void OnBeginDrag(PointerEventData eventData)
	{
		draggingImage = transform.Find (gameObject.name + "Dragging").gameObject;
		startPosition = draggingImage.transform.position;
		draggingImage.SetActive (true);
		isDragged = true;
		SetFlags (true, false);
	}

	public void OnDrag(PointerEventData eventData)
	{
		draggingImage.transform.position = eventData.position;
		hasMoved = true;
		SetFlags (true, true);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		isDragged = false;
		SetFlags (false, false);
		draggingImage.transform.position = startPosition;
		draggingImage.SetActive (false);
	}

	// A frame without a drag event means the pointer rests: the tool is held but not rubbing.
	void Update () {
		if (isDragged && !hasMoved)
			SetFlags (true, false);
		hasMoved = false;
	}

	void SetFlags(bool dragging, bool moving)
	{
		switch (gameObject.name) {
		case "Item1a": isSoapDragging = dragging; isSoapMoving = moving; break;
		case "Item2a": isShowerDragging = dragging; isShowerMoving = moving; break;
		case "Item3a": isWaxDragging = dragging; isWaxMoving = moving; break;
		case "Item4a": isWaxStripDragging = dragging; break;
		case "Item5a": isRazorDragging = dragging; isRazorMoving = moving; break;
		case "Item6a": isLotionDragging = dragging; break;
		case "Item7a": isCreamDragging = dragging; break;
		case "Item8a": isDropperDragging = dragging; break;
		}
	}
}
