// Stand-in for NGUI's UIScrollBar: only its background sprite.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    public UISprite background;
}
