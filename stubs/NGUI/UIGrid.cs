// Stand-in for NGUI's UIGrid: Reposition lays the active children out in a column, cellHeight apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;

    public void Reposition()
    {
        Column(transform, cellHeight);
    }

    internal static void Column(Transform parent, float step)
    {
        int row = 0;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = parent.GetChild(i);
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(0f, -step * row++, 0f);
        }
    }
}
