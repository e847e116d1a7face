/*
 * Drives a progress slider that starts hidden and tracks the free-coin wait. A "FreeCoinProgress"
 * message shows it at zero. Every fifth frame it reads GameController's ratio of freeCoinTime to
 * hornFreeCoinTime, and it hides itself once that ratio reaches 1.
 */
using UnityEngine;

public class FreeCoinProgressEffect : MonoBehaviour {
    UISlider slider;
    // Use this for initialization
	void Start () {
        slider = gameObject.GetComponent<UISlider>();
        gameObject.SetActive(false);
        Messenger.AddListener("FreeCoinProgress",new Callback(FreeCoinProgress));
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.frameCount % 5 == 0)
        {
            slider.sliderValue = GameController.instance.freeCoinTime / GameController.instance.hornFreeCoinTime;
            if (slider.sliderValue >= 1)
            {
                gameObject.SetActive(false);
            }
        }
	}

    void OnDestroy(){
        try
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // one added in Start; any exception is ignored.
            Messenger.RemoveListener("FreeCoinProgress", new Callback(FreeCoinProgress));
        }catch{}
    }
    public void FreeCoinProgress() {
        gameObject.SetActive(true);
        slider.sliderValue = 0;
    }
}
