// Stand-in for the AdMob plugin's manager: prints what the banner would do.
using UnityEngine;

public class AdMobManager : MonoBehaviour
{
    public static AdMobManager instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void show()
    {
        Debug.Log("[AdMob] banner shown");
    }

    public void hide()
    {
        Debug.Log("[AdMob] banner hidden");
    }
}
