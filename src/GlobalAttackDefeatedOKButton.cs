using UnityEngine;

public class GlobalAttackDefeatedOKButton : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Leaves attack mode and clears the country and CoinDB before going back to play.
    /// </summary>
    void OnClick()
    {
        DocumentObject.instance.document.isInGlobalAttackMode = false;
        DocumentObject.instance.document.country = null;
        CoinDB.Reset();
        Messenger.Broadcast<ButtonsDefinition>("ButtonClick", ButtonsDefinition.PlayButton);
    }
}
