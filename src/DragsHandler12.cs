using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The drag script on each level 12 tool (Item1a..Item7a). While a tool is dragged its static flag
/// is true and its ItemNaDragging image shows and follows the pointer; on release the flag clears
/// and the image goes back to where it started and hides. Level12Controller enables each tool in turn.
/// </summary>
public class DragsHandler12 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public static bool isSoapDragging, isShowerDragging, isTowelDragging, isTwizzerDragging, isPimpleDragging, isMaskBrushDragging, isCucumberDragging;

	private GameObject draggingImage;
	private Vector3 startPosition;

	public void OnBeginDrag(PointerEventData eventData)
	{
		draggingImage = transform.Find (gameObject.name + "Dragging").gameObject;
		startPosition = draggingImage.transform.position;
		draggingImage.SetActive (true);
		SetFlag (true);
	}

	public void OnDrag(PointerEventData eventData)
	{
		draggingImage.transform.position = eventData.position;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		SetFlag (false);
		draggingImage.transform.position = startPosition;
		draggingImage.SetActive (false);
	}

	void SetFlag(bool dragging)
	{
		switch (gameObject.name) {
		case "Item1a": isSoapDragging = dragging; break;
		case "Item2a": isShowerDragging = dragging; break;
		case "Item3a": isTowelDragging = dragging; break;
		case "Item4a": isTwizzerDragging = dragging; break;
		case "Item5a": isPimpleDragging = dragging; break;
		case "Item6a": isMaskBrushDragging = dragging; break;
		case "Item7a": isCucumberDragging = dragging; break;
		}
	}
}
