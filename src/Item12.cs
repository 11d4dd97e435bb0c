using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The eyes, level 12's drop targets. A cucumber slice (Item7a) dropped on LeftEye or RightEye sets
/// isCucumber1Reached or isCucumber2Reached, which Level12Controller polls.
/// </summary>
public class Item12 : MonoBehaviour, IDropHandler {

	public static bool isCucumber1Reached, isCucumber2Reached;

	public void OnDrop(PointerEventData eventData)
	{
		if (eventData.pointerDrag.name != "Item7a")
			return;
		if (gameObject.name == "LeftEye")
			isCucumber1Reached = true;
		if (gameObject.name == "RightEye")
			isCucumber2Reached = true;
	}
}
