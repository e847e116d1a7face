/*
 * Opens the pause panel on click or on a "Pasule" message. Time scale goes to 0, and a copy of the
 * panel is placed under this object's grandparent with the prefab's local transform.
 * GameController is marked paused, and when ads are enabled and an ad manager exists, an ad is
 * shown.
 */
using UnityEngine;

public class PasuleButton : MonoBehaviour {
    public GameObject pasulePanel;
	// Use this for initialization
	void Start () {
        Messenger.AddListener("Pasule", new Callback(OnClick));
	}

    void OnDestroy(){
        try{
            Messenger.RemoveListener("Pasule", new Callback(OnClick));
        }catch{}
    }	
    // Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {
        if (pasulePanel == null)
        {
            return;
        }
        // With timeScale 0 scaled time stops, so WaitForSeconds coroutines and deltaTime-driven
        // motion halt.
        Time.timeScale = 0;
        GameObject showedPasulePanel = (GameObject)GameObject.Instantiate(pasulePanel);
        showedPasulePanel.transform.parent = this.transform.parent.parent;
        showedPasulePanel.transform.localPosition = pasulePanel.transform.localPosition;
        showedPasulePanel.transform.localRotation = pasulePanel.transform.localRotation;
        showedPasulePanel.transform.localScale    = pasulePanel.transform.localScale;
        showedPasulePanel.SetActive(true);
        GameController.instance.isPasule = true;
        if ( DocumentObject.instance.document.ad && AdMobManager.instance != null)
        {
            AdMobManager.instance.show();
        }
    }
}
