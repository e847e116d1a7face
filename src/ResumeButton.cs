/*
 * Clicking hides the ad banner when an ad manager exists.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour {

	// Use this for initialization
    void OnClick()
    {
        if (AdMobManager.instance != null)
        {
            AdMobManager.instance.hide();
        }
    }
}
