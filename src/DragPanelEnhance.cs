/*
 * Grows or shrinks the clip height with the UI root's active height, keeping the clip's top edge
 * where it was.
 */
using UnityEngine;

public class DragPanelEnhance : MonoBehaviour {
	public UIPanel panel;

	float defaultClipY;
	float defaultClipW;
	// Use this for initialization
	void Awake () {
		defaultClipW = panel.clipRange.w;
		defaultClipY = panel.clipRange.y;
	}

	void Start () {
		ResetPanelClip ();
	}

	void ResetPanelClip(){
		Vector4 pc = panel.clipRange;
		// For example, a default height of 800 and an active height of 1136 give 976, and y drops
		// by 88.
		float height = defaultClipW + (UIRoot.list [0].activeHeight - 960f);
		pc.w = height;
		pc.y = defaultClipY - (height - defaultClipW) / 2;
		panel.clipRange = pc;
	}
}
