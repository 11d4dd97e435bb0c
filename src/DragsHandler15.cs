using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The drag script on each level 15 tool (Item1a to Item9a). While the tool is held its flag is
/// true and its ItemNaDragging image shows and follows the pointer; on release the flag clears and
/// the image goes back where it started. Level15Controller disables it to lock a tool.
/// </summary>
public class DragsHandler15 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public static bool isScissorDragging, isTrimmerDragging, isSoapDragging, isShowerDragging, isFoamDragging;
	public static bool isRazorDragging, isRashCreamDragging, isShaveLotionDragging, isBandDragging;

	private GameObject draggingImage;
	private Vector3 startPosition;

	public void OnBeginDrag (PointerEventData eventData)
	{
		SetDragging (true);
		draggingImage = this.transform.Find (this.gameObject.name + "Dragging").gameObject;
		startPosition = draggingImage.transform.position;
		draggingImage.SetActive (true);
		draggingImage.transform.position = eventData.position;
	}

	public void OnDrag (PointerEventData eventData)
	{
		draggingImage.transform.position = eventData.position;
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		SetDragging (false);
		draggingImage.transform.position = startPosition;
		draggingImage.SetActive (false);
	}

	// The tool's name says which flag it drives, in the order of the steps.
	void SetDragging (bool value)
	{
		switch (this.gameObject.name) {
		case "Item1a": isScissorDragging = value; break;
		case "Item2a": isTrimmerDragging = value; break;
		case "Item3a": isSoapDragging = value; break;
		case "Item4a": isShowerDragging = value; break;
		case "Item5a": isFoamDragging = value; break;
		case "Item6a": isRazorDragging = value; break;
		case "Item7a": isRashCreamDragging = value; break;
		case "Item8a": isShaveLotionDragging = value; break;
		case "Item9a": isBandDragging = value; break;
		}
	}
}
