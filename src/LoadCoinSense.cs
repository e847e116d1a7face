/*
 * Loads the "Coin" scene asynchronously and shows its load progress on a slider every frame.
 */
using UnityEngine;
using System.Collections;

public class LoadCoinSense : MonoBehaviour {

    public UISlider progress;

    AsyncOperation async;

    void Start()
    {
        progress.sliderValue = 0;
        StartCoroutine(loadNewLevel());

    }

    IEnumerator loadNewLevel()
    {
        async = Application.LoadLevelAsync("Coin");
        yield return async;
    }

    void Update()
    {
        progress.sliderValue = async.progress;
    }

}
