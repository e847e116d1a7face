/*
 * Clicking instantiates the help panel prefab under the first UIRoot through PopupPanelsController
 * and activates it; if unset, nothing happens.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour {

    public GameObject helpPanel;

    void OnClick()
    {
        if (helpPanel != null)
        {
            Transform parentTransform = UIRoot.list[0].transform;
            GameObject showHelpPanel = PopupPanelsController.InstantiatePrefab(helpPanel, parentTransform);
            showHelpPanel.SetActive(true);
        }
    }
   
}
