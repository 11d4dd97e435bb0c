using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Level 3's topping drag and drop. On a popup's bar item (Fruit01..Fruit05, Icing01..Icing03) it
/// drags: a fruit's drag start sets DraggingFruitNo, the item follows the pointer, and on release
/// it goes back to the position its popup saved. On a cake spot (Spot01..Spot05) it takes the
/// drop: any fruit on spot N sets FruitNReached, icing N only on spot N sets IcingItemNReached.
/// The popups poll the flags and clear them.
/// </summary>
public class Item03 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler {

	public static int DraggingFruitNo;
	public static bool Fruit01Reached, Fruit02Reached, Fruit03Reached, Fruit04Reached, Fruit05Reached;
	public static bool IcingItem01Reached, IcingItem02Reached, IcingItem03Reached;

	static readonly string[] FruitPositions = { SharedPreferences.FruitDecoItem01Position, SharedPreferences.FruitDecoItem02Position,
		SharedPreferences.FruitDecoItem03Position, SharedPreferences.FruitDecoItem04Position, SharedPreferences.FruitDecoItem05Position };
	static readonly string[] IcingPositions = { SharedPreferences.IcingDecoItem01Position, SharedPreferences.IcingDecoItem02Position,
		SharedPreferences.IcingDecoItem03Position };

	public void OnBeginDrag (PointerEventData eventData) {
		if (name.StartsWith ("Fruit"))
			DraggingFruitNo = Number (name);
	}

	public void OnDrag (PointerEventData eventData) {
		transform.position = eventData.position;
	}

	public void OnEndDrag (PointerEventData eventData) {
		string key = (name.StartsWith ("Fruit") ? FruitPositions : IcingPositions) [Number (name) - 1];
		transform.position = SavedPosition.Read (key);
	}

	public void OnDrop (PointerEventData eventData) {
		string item = eventData.pointerDrag.name;
		int spot = Number (name);
		if (item.StartsWith ("Fruit")) {
			switch (spot) {
			case 1: Fruit01Reached = true; break;
			case 2: Fruit02Reached = true; break;
			case 3: Fruit03Reached = true; break;
			case 4: Fruit04Reached = true; break;
			case 5: Fruit05Reached = true; break;
			}
		} else if (item.StartsWith ("Icing") && Number (item) == spot) {
			switch (spot) {
			case 1: IcingItem01Reached = true; break;
			case 2: IcingItem02Reached = true; break;
			case 3: IcingItem03Reached = true; break;
			}
		}
	}

	// The number at the end of a name such as Fruit03 or Spot05.
	static int Number (string name) {
		return name [name.Length - 1] - '0';
	}
}
