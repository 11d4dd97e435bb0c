using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Level 7's drop targets in the sandwich popup: the knife (Knife01) on the CheesePlate picks up
/// the cheese; the knife, once it carries the cheese (SandwichPopup's CheeseKnife sprite), the
/// tomato (Salad01) and the salad (Salad02) on the bread (body). A drop sets the flag that
/// SandwichPopup polls and clears.
/// </summary>
public class Item07 : MonoBehaviour, IDropHandler {

	public static bool isEmptyKnifeReached, isCheeseKnifeReached, isTomatoReached, isSaladReached;

	public void OnDrop (PointerEventData eventData) {
		switch (eventData.pointerDrag.transform.parent.name + " on " + gameObject.name) {
		case "Knife01 on CheesePlate": isEmptyKnifeReached = true; break;
		case "Knife01 on body":
			if (eventData.pointerDrag.GetComponent<Image> ().sprite == transform.parent.GetComponent<SandwichPopup> ().CheeseKnife)
				isCheeseKnifeReached = true;
			break;
		case "Salad01 on body": isTomatoReached = true; break;
		case "Salad02 on body": isSaladReached = true; break;
		}
	}
}
