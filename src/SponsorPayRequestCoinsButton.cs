using UnityEngine;

public class SponsorPayRequestCoinsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
   
    void OnClick() {
    
    }
}
