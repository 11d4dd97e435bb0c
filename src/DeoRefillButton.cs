using UnityEngine;

using UnityEngine.EventSystems;



/// <summary>
/// A press on the refill button only sets isDeoRefillSarted; DeoDorandPopup reacts to it on its
/// next Update.
/// </summary>
public class DeoRefillButton : MonoBehaviour, IPointerDownHandler {

    public void OnPointerDown(PointerEventData eventData) {
        PlayerPrefs.SetString(SharedPreferences.isDeoRefillSarted,"true");
    }
}
