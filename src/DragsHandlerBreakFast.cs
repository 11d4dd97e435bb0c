using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag script on the breakfast items Corn1Box, Corn2Box, Corn3Box, MilkBox and Spoon. The item
/// follows the pointer; released over the Bowl it writes its ReachedBowl key "true" for
/// BreakFastController, and either way it goes back to the position the popup saved.
/// </summary>
public class DragsHandlerBreakFast : MonoBehaviour, IDragHandler, IEndDragHandler {

	public void OnDrag (PointerEventData eventData) {
		transform.position = eventData.position;
	}

	public void OnEndDrag (PointerEventData eventData) {
		string reachedKey = null, positionKey = null;
		switch (name) {
		case "Corn1Box": reachedKey = SharedPreferences.Corn1ReachedBowl; positionKey = SharedPreferences.Corn1Position; break;
		case "Corn2Box": reachedKey = SharedPreferences.Corn2ReachedBowl; positionKey = SharedPreferences.Corn2Position; break;
		case "Corn3Box": reachedKey = SharedPreferences.Corn3ReachedBowl; positionKey = SharedPreferences.Corn3Position; break;
		case "MilkBox": reachedKey = SharedPreferences.MilkReachedBowl; positionKey = SharedPreferences.MilkPosition; break;
		case "Spoon": reachedKey = SharedPreferences.SpoonReachedBowl; positionKey = SharedPreferences.SpoonPosition; break;
		}

		// The object under the pointer is the bowl or one of its images.
		for (Transform t = eventData.pointerEnter == null ? null : eventData.pointerEnter.transform; t != null; t = t.parent) {
			if (t.name == "Bowl")
				PlayerPrefs.SetString(reachedKey, "true");
		}

		transform.position = SavedPosition.Read(positionKey);
	}
}
