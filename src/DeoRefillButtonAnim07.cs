/*
 * Flickers the refill button between two sprites every 0.2 s from the moment it is enabled. This
 * continues while PlayerPrefs say the refill step is "false" and the deodorant is not "true" full.
 * The coroutine restarts itself each tick and stops once either check fails.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeoRefillButtonAnim07 : MonoBehaviour {

    public Sprite[] refillBtns;
    public Image refillButton;
    private int index;

    // Use this for initialization
    void Start () {
	
	}

    void OnEnable()
    {
        index = 0;
        StartCoroutine(startAnim());
    }

	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator startAnim()
    {
        if(PlayerPrefs.GetString(SharedPreferences.isDeoRefillStepCompleted) == "false" && PlayerPrefs.GetString(SharedPreferences.isDeoFull) != "true")
        {
            yield return new WaitForSeconds(0.2f);
            // index cycles 0, 1, 0, 1, so refillBtns needs at least two sprites.
            if(index >= 2)
            {
                index = 0;
            }
            refillButton.transform.gameObject.GetComponent<Image>().sprite = refillBtns[index];
            index++;

            StopCoroutine(startAnim());
            StartCoroutine(startAnim());
        }
    }

}
