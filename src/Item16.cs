using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The leg, level 16's drop target. A wax strip (each one), the lotion, the cream or the dropper
/// dropped on it sets its Reached flag, which Level16Controller polls.
/// </summary>
public class Item16 : MonoBehaviour, IDropHandler {

	public static bool isStripReached, isLotionReached, isCreamReached, isDropperReached;

	public void OnDrop(PointerEventData eventData)
	{
		switch (eventData.pointerDrag.name) {
		case "Item4a": isStripReached = true; break;
		case "Item6a": isLotionReached = true; break;
		case "Item7a": isCreamReached = true; break;
		case "Item8a": isDropperReached = true; break;
		}
	}
}
