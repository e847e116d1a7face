/*
 * Shows either the global attack table or the normal table to match the player document's mode,
 * once in Start and again on each "ResetGamingUI" message; a switch only happens when the wanted
 * model is not already active in the hierarchy.
 */
using UnityEngine;

public class GameSwitch : MonoBehaviour
{

    public GameObject globalAttackModel;
    public GameObject nomalModel;

	// Use this for initialization
	void Start () {
        ResetGamingModel();
        Messenger.AddListener("ResetGamingUI", ResetGamingModel);
	}
	
    public void ResetGamingModel()
    {
        if (DocumentObject.instance.document.isInGlobalAttackMode && globalAttackModel.activeInHierarchy==false)
        {
            nomalModel.SetActive(false);
            globalAttackModel.SetActive(true);
        }
        else if (DocumentObject.instance.document.isInGlobalAttackMode == false && nomalModel.activeInHierarchy == false)
        {
            nomalModel.SetActive(true);
            globalAttackModel.SetActive(false);
        }

    }

}
