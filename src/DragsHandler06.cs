using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Level 6's drag script on the bulb parts (DraggingPanel/Bulb0N/Item0N), the loose wires
/// (WirePanel/Wire0N/Item0N) and the fuses (Fuse0N/Item0N); the slot's name says which item it is.
/// While dragged, the item's flag is set and its slot-named Dragging image (Bulb01Dragging, ...)
/// follows the pointer; on release the image goes back to the position its popup saved.
/// </summary>
public class DragsHandler06 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public static bool isBulbPart01Dragging, isBulbPart02Dragging, isBulbPart03Dragging;
	public static bool isFuse01Dragging, isFuse02Dragging, isFuse03Dragging, isFuse04Dragging;

	Vector3 startPosition;

	public void OnBeginDrag (PointerEventData eventData)
	{
		startPosition = DraggingImage ().position;
		SetDragging (true);
		DraggingImage ().gameObject.SetActive (true);
	}

	public void OnDrag (PointerEventData eventData)
	{
		DraggingImage ().position = eventData.position;
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		string positionKey = SetDragging (false);
		DraggingImage ().gameObject.SetActive (false);
		DraggingImage ().position = PlayerPrefs.GetString (positionKey) == "" ? startPosition : SavedPosition.Read (positionKey);
	}

	Transform DraggingImage ()
	{
		return transform.Find (transform.parent.name + "Dragging");
	}

	/// <summary>
	/// Sets the item's flag and gives back the key its start position is saved under ("" for wires).
	/// </summary>
	string SetDragging (bool value)
	{
		switch (transform.parent.name) {
		case "Bulb01": isBulbPart01Dragging = value; return SharedPreferences.BulbPart01Position;
		case "Bulb02": isBulbPart02Dragging = value; return SharedPreferences.BulbPart02Position;
		case "Bulb03": isBulbPart03Dragging = value; return SharedPreferences.BulbPart03Position;
		case "Fuse01": isFuse01Dragging = value; return SharedPreferences.BatteryFuse01Position;
		case "Fuse02": isFuse02Dragging = value; return SharedPreferences.BatteryFuse02Position;
		case "Fuse03": isFuse03Dragging = value; return SharedPreferences.BatteryFuse03Position;
		case "Fuse04": isFuse04Dragging = value; return SharedPreferences.BatteryFuse04Position;
		}
		return "";
	}
}
