// Stand-in for NGUI's UIRoot: the list of enabled roots and the height the UI is laid out for.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public bool automatic = true;
    public int manualHeight = 720;

    // The screen height when automatic, else manualHeight.
    public int activeHeight
    {
        get { return automatic ? Screen.height : manualHeight; }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
