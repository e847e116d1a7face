// Stand-in for the TapForTap plugin: prints the app wall or interstitial it would show.
using UnityEngine;

public static class TapForTap
{
    public static void ShowAppWall()
    {
        Debug.Log("[TapForTap] app wall shown");
    }

    public static void ShowInterstitial()
    {
        Debug.Log("[TapForTap] interstitial shown");
    }
}
