/*
 * Reports restored purchases and applies them, and the object hides itself in Awake. Each
 * OnSuccess call closes the progress panel. For a recognised product id it appends a name to a
 * pending message and stores the matching callback. The next FixedUpdate shows one combined alert
 * and clears the message, and closing the alert runs each stored callback once.
 */
using UnityEngine;

public class IAPRestoreButton : MonoBehaviour {
    string message;
    Callback removead, doubleCoin;
	// Use this for initialization
    void Awake() {
        gameObject.SetActive(false);
    }
    void OnClick(){
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;
    }
    public void OnSuccess (string msg) {
        try{
            PopupPanelsController.instance.ShowProgressingPanel(false);
        }catch{}
        // Successes arriving before the next FixedUpdate are joined with " and ", e.g. "You have
        // successfully restored Remove The AD and Double Coins."
        if (message == null)
            message = string.Empty;
        else
            message+= " and ";
		if ("dralalia0004.iap.001".Equals (msg.Trim())) {
            message += "Remove The AD";
            removead = new Callback(RemoveAdCallBack);
		} else if ("dralalia0004.iap.002".Equals (msg.Trim())){
            message += "Double Coins";
            doubleCoin = new Callback(DoubleCoinsCallBack);
		}
        
    }
    void FixedUpdate() {
        if (message != null)
        {
            message = "You have successfully restored " + message + ".";
            PopupPanelsController.instance.ShowMessage(message,new Callback(AlertCallback));

            message = null;
        }

    }
    public void OnError (string msg) {
        PopupPanelsController.instance.ShowProgressingPanel(false);
    }

    public void AlertCallback()
    {
        if (removead != null)
        {
            removead.Invoke();
            removead = null;
        }
        if (doubleCoin != null) {
            doubleCoin.Invoke();
            doubleCoin = null;
        }
    }
    void OnApplicationPause(bool pause)
    {
        // Closes the progress panel when the app resumes.
        if(!pause){
            PopupPanelsController.instance.ShowProgressingPanel(false);
        }
       
    }
    public void RemoveAdCallBack()
    {
        // Turns ads off, saves, and hides the banner if an ad manager exists.
        DocumentObject.instance.document.ad = false;
        DocumentObject.instance.document.Save();
        if (AdMobManager.instance != null)
        {
            AdMobManager.instance.hide();
        }
    }
    public void DoubleCoinsCallBack()
    {
        DocumentObject.instance.document.doubleCoins = true;
        DocumentObject.instance.document.Save();
    }
}
