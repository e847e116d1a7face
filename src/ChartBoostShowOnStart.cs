using UnityEngine;

public class ChartBoostShowOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(Application.internetReachability == NetworkReachability.NotReachable) 
		{
			// Removes only this component; its GameObject stays in the scene.
			Destroy(this);
			return;
		}

		if(DocumentObject.instance.document.ad == true)
		{
			// Ad failures are ignored.
			try {
				ChartBoostUnityManager.ShowInterstitial();
			} catch {
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
