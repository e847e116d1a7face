// Stand-in for NGUI's UITable: Reposition lays the active children out in a column, cellHeight apart.
using UnityEngine;

public class UITable : MonoBehaviour
{
    public float cellHeight = 200f;

    public void Reposition()
    {
        UIGrid.Column(transform, cellHeight);
    }
}
