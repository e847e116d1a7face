// Stand-in for the ChartBoost plugin's manager: prints the interstitial it would show.
using UnityEngine;

public static class ChartBoostUnityManager
{
    public static void ShowInterstitial()
    {
        Debug.Log("[ChartBoost] interstitial shown");
    }
}
