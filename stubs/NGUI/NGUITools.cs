// Stand-in for NGUI's NGUITools: PlaySound prints the clip's name.
using UnityEngine;

public static class NGUITools
{
    public static void PlaySound(AudioClip clip)
    {
        if (clip != null) Debug.Log("[Sound] " + clip.name);
    }
}
