// Stand-in for NGUI's UIButton: a disabled button gets no click (see UICamera.Notify).
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}
