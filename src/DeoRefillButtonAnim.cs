using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;



/// <summary>
/// Swaps between refillBtns[0] and [1] every 0.2 seconds while the refill step is marked
/// incomplete. DeoDorandPopup enables this script on a press and disables it after 1.2 seconds.
/// </summary>
public class DeoRefillButtonAnim : MonoBehaviour {

    public Sprite[] refillBtns;

    public Image refillButton;

    private int index;   


    void Start () {
    }


    void OnEnable()
    {
        index = 0;      
        StartCoroutine(startAnim());
    }

    void Update () {
        
    }



    IEnumerator startAnim() {

        if (PlayerPrefs.GetString(SharedPreferences.isDeoRefillStepCompleted) == "false")
        {

            if (PlayerPrefs.GetString(SharedPreferences.isDeoFull) != "true" || !DeoDorandPopup07.isDeoFull)
            {
                yield return new WaitForSeconds(0.2f);
                // Wrapping at 2 means only the first two sprites are shown.
                if (index >= 2)
                {
                    index = 0;
                }
                refillButton.transform.gameObject.GetComponent<Image>().sprite = refillBtns[index];

                index = index + 1;

                StopCoroutine(startAnim());
                // Starting a new copy of the coroutine gives the next frame; the loop ends once
                // the step flag is no longer "false".
                StartCoroutine(startAnim());
            }
        }
    }

}
