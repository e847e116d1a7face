using UnityEngine;

public class DragAblePanelAutoReClip : MonoBehaviour {
	// Use this for initialization
	void Start () {
			UIPanel panel=gameObject.GetComponent<UIPanel> ();
			Vector4 cr=panel.clipRange;
			// The clip width follows the screen pixel width; the other clip values are kept.
			cr.z=Screen.width;
			panel.clipRange=cr;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
