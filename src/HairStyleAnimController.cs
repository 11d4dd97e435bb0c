using UnityEngine;

/// <summary>
/// Has empty Start and Update methods and does nothing at run time.
/// </summary>
public class HairStyleAnimController : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
