// Stand-in for NGUI's UISprite: the sprite's name and fill type; there is no atlas.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public enum Type { Simple, Sliced, Tiled, Filled }

    public string spriteName = "";
    public Type type = Type.Simple;

    // No atlas here: the scale is kept as it is.
    public void MakePixelPerfect()
    {
    }
}
