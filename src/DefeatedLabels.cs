/*
 * Shows a random entry of text on the label; the integer Random.Range excludes text.Length.
 */
using UnityEngine;

public class DefeatedLabels : MonoBehaviour {

	public string[] text;
	UILabel label;
	// Use this for initialization
	void Start () {
		label = gameObject.GetComponent<UILabel> ();
		label.text = text [Random.Range (0, text.Length)];
	}
}
