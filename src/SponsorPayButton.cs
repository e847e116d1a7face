using UnityEngine;

public class SponsorPayButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick() {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;
    }

}
