using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Level 13's drag script: on the side panel's spray (MainBarItem2/Item2a), pencil (Item5a), wax
/// strip (Item6a) and hair-dye brush (Item7a), and on the spray popup's jars (JarNN/ItemNa) and
/// spoon (Spoon/Spoon); the slot's name says which item it is. While dragged, the item's flag is
/// set, its slot image is hidden and its ItemNaDragging image follows the pointer; on release the
/// image goes back to the position saved for it. A jar or the spoon that reached its target stays
/// off its shelf until SprayPopup has poured it. Disabled, it doesn't drag (locked jars).
/// </summary>
public class DragsHandler13 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public static bool isPencilDragging, isWaxStripDragging, isHairDyeBrushDragging;

	Vector3 startPosition;

	public void OnBeginDrag (PointerEventData eventData)
	{
		SetDragging (true);
		startPosition = DraggingImage ().position;
		GetComponent<Image> ().enabled = false;
		DraggingImage ().gameObject.SetActive (true);
		DraggingImage ().position = eventData.position;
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
		if (!Poured ()) {
			GetComponent<Image> ().enabled = true;
		}
	}

	Transform DraggingImage ()
	{
		return transform.Find (gameObject.name + "Dragging");
	}

	/// <summary>
	/// Sets the item's flag and gives back the key its start position is saved under ("" for none).
	/// </summary>
	string SetDragging (bool value)
	{
		switch (transform.parent.name) {
		case "MainBarItem2": return SharedPreferences.Level05MainBarItem02Position;
		case "MainBarItem5": isPencilDragging = value; return SharedPreferences.Level05MainBarItem05Position;
		case "MainBarItem6": isWaxStripDragging = value; return "";
		case "MainBarItem7": isHairDyeBrushDragging = value; return "";
		case "Jar01": return SharedPreferences.PerfumeJar01Position;
		case "Jar02": return SharedPreferences.PerfumeJar02Position;
		case "Jar03": return SharedPreferences.PerfumeJar03Position;
		case "Jar04": return SharedPreferences.PerfumeJar04Position;
		case "Jar05": return SharedPreferences.PerfumeJar05Position;
		case "Jar06": return SharedPreferences.PerfumeJar06Position;
		case "Jar07": return SharedPreferences.PerfumeJar07Position;
		case "Jar08": return SharedPreferences.PerfumeJar08Position;
		case "Spoon": return SharedPreferences.PerfumeSpoonPosition;
		}
		return "";
	}

	// The jar or spoon was just dropped on its target; SprayPopup shows its slot again once used.
	bool Poured ()
	{
		switch (transform.parent.name) {
		case "Jar01": return Item13.PerfumeJar01Reached;
		case "Jar02": return Item13.PerfumeJar02Reached;
		case "Jar03": return Item13.PerfumeJar03Reached;
		case "Jar04": return Item13.PerfumeJar04Reached;
		case "Jar05": return Item13.PerfumeJar05Reached;
		case "Jar06": return Item13.PerfumeJar06Reached;
		case "Jar07": return Item13.PerfumeJar07Reached;
		case "Jar08": return Item13.PerfumeJar08Reached;
		case "Spoon": return Item13.PerfumeSpoonReached;
		}
		return false;
	}
}
