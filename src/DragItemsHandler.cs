using UnityEngine;



/// <summary>
/// Logs when a ray from the mouse hits any collider within 100 units, and when a collider tagged
/// "1_CharacterPart1" enters this object's trigger.
/// </summary>
public class DragItemsHandler : MonoBehaviour {

    private Vector3 mainBarItemPosition;



    void Start()
    {
        // Stores the start position in world space.
        mainBarItemPosition = transform.position;                
    }


    void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, 100f))
        {
            print("Hit something!");
        }
       
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "1_CharacterPart1")
        {
            Debug.LogError("Collider Done");
        }

    }

}
