using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The three cuts of level 15 (Cut1 to Cut3) as drop targets: the band-aid (Item9a) dropped on a
/// cut sets that band's flag, which Level15Controller polls and clears.
/// </summary>
public class Item15 : MonoBehaviour, IDropHandler
{
	public static bool isBand1Reached, isBand2Reached, isBand3Reached;

	public void OnDrop (PointerEventData eventData)
	{
		if (eventData.pointerDrag == null || eventData.pointerDrag.name != "Item9a") {
			return;
		}
		switch (this.gameObject.name) {
		case "Cut1": isBand1Reached = true; break;
		case "Cut2": isBand2Reached = true; break;
		case "Cut3": isBand3Reached = true; break;
		}
	}
}
