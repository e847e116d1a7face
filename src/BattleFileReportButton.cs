using UnityEngine;

public class BattleFileReportButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// NGUI click handler that opens the battlefield report popup.
	/// </summary>
	public void OnClick(){
		PopupPanelsController.instance.ShowBattlefieldReportPanel ();
	}
}
