/*
 * Exposes the scene's pointer arrows through a static array, so other code can show or hide one by
 * its 1-based ID.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager08 : MonoBehaviour {

    public GameObject[] PointerArrows;
    public static GameObject[] PointerArrowsStatic;
	// Use this for initialization
	void Start () {
	
	}
	
    void OnEnable()
    {
        PointerArrowsStatic = PointerArrows;
    }
	// Update is called once per frame
	void Update () {
	
	}

    public static void StartTutorial(int id)
    {
        // ID 1 maps to index 0. The array is filled only once OnEnable has run, and ID 0 or an ID
        // past the array's length throws.
        id = id-1;
        PointerArrowsStatic[id].SetActive(true);
    }
    public static void StopTutorial(int id)
    {
       id = id-1;
        PointerArrowsStatic[id].SetActive(false);
    }

    public static IEnumerator StartTutorialAfterDelay(int id)
    {
        yield return new WaitForSeconds(1.0f);
        StartTutorial(id);
    }
}
