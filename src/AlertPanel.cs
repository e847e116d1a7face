using UnityEngine;

public class AlertPanel : MonoBehaviour {
	public Callback onOKClicked;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The callback is optional. The panel is destroyed after it either way.
	/// </summary>
	public void OnOKClicked(){
		if (onOKClicked != null) {	
			onOKClicked();	
		}
		Destroy (gameObject);
	}
}
