// Stand-in for NGUI's UIViewport: only the zoom value fullSize.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
    public float fullSize = 1f;
}
