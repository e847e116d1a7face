/*
 * Awake shows the object for the Android setting and hides it for iOS, going by the inspector
 * field rather than the running platform.
 */
using UnityEngine;

public class Platforms : MonoBehaviour {
    public Platform platform;

    void Awake()
    {
        switch (platform)
        {
            case Platform.iOS:
                gameObject.SetActive(false);
                break;
            case Platform.Android:
                gameObject.SetActive(true);
                break;
        }
    }

    public enum Platform
    {
        iOS = 0,
        Android = 1,
    }
}
