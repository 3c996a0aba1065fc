/*
 * Makes the object pulse without end: Update starts a coroutine that scales it to 1.2 over 1.5
 * seconds and back to 1 over another 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class ButtonAnimation : MonoBehaviour {

    private bool isBusy = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // isBusy keeps a second pulse from starting until the 3-second cycle has finished.
        if(!isBusy)
            StartCoroutine(ScalePunch()); 
    }

    IEnumerator ScalePunch()
    {
        isBusy = true;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "easetype", iTween.EaseType.easeInBounce, "time", 1.5f));
        yield return new WaitForSeconds(1.5f);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "easetype", iTween.EaseType.easeOutBounce, "time", 1.5f));
        yield return new WaitForSeconds(1.5f);
        isBusy = false;

    }
}
