using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Level 13's drop targets: the spray popup's bowl (FinalJar) takes the perfume jars and its
/// bottle (FinalBottle) the spoon; the girl's Hairs take the ready spray and the hair-dye brush,
/// and her Moustache the wax strip. A drop of the right item sets its flag, which SprayPopup and
/// Level13Controller poll and clear.
/// </summary>
public class Item13 : MonoBehaviour, IDropHandler
{
	public static bool PerfumeJar01Reached, PerfumeJar02Reached, PerfumeJar03Reached, PerfumeJar04Reached;
	public static bool PerfumeJar05Reached, PerfumeJar06Reached, PerfumeJar07Reached, PerfumeJar08Reached;
	public static bool PerfumeSpoonReached, isHairSprayReached, isWaxStripReached, isHairDyeBrushReached;

	public void OnDrop (PointerEventData eventData)
	{
		if (eventData.pointerDrag == null) {
			return;
		}
		// The dragged item's slot says which item it is: JarNN in the popup, MainBarItemN in the
		// side panel, Spoon for the spoon.
		string item = this.gameObject.name + "/" + eventData.pointerDrag.transform.parent.name;
		switch (item) {
		case "FinalJar/Jar01": PerfumeJar01Reached = true; break;
		case "FinalJar/Jar02": PerfumeJar02Reached = true; break;
		case "FinalJar/Jar03": PerfumeJar03Reached = true; break;
		case "FinalJar/Jar04": PerfumeJar04Reached = true; break;
		case "FinalJar/Jar05": PerfumeJar05Reached = true; break;
		case "FinalJar/Jar06": PerfumeJar06Reached = true; break;
		case "FinalJar/Jar07": PerfumeJar07Reached = true; break;
		case "FinalJar/Jar08": PerfumeJar08Reached = true; break;
		case "FinalBottle/Spoon": PerfumeSpoonReached = true; break;
		case "Hairs/MainBarItem2": isHairSprayReached = true; break;
		case "Hairs/MainBarItem7": isHairDyeBrushReached = true; break;
		case "Moustache/MainBarItem6": isWaxStripReached = true; break;
		}
	}
}
