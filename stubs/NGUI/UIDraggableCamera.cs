// Stand-in for NGUI's UIDraggableCamera: only its drag scale.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
    public Vector2 scale = Vector2.one;
}
