using UnityEngine;

public class TabForTabButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        // Opens the TapForTap app wall on every click.
        TapForTap.ShowAppWall();
    }

}
