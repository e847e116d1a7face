/*
 * Clicking instantiates the assigned defeat panel under the first UIRoot and activates it. Local
 * position, rotation and scale are copied after reparenting, because assigning parent keeps world
 * placement. With no panel assigned, the click does nothing.
 */
using UnityEngine;

public class FallbackButton : MonoBehaviour {
    public GameObject defeatedPanel;

    void OnClick() {
        if (defeatedPanel == null)
        {
            return;   
        }
        GameObject showedDefeatedPanel = (GameObject)GameObject.Instantiate(defeatedPanel);
        showedDefeatedPanel.transform.parent = UIRoot.list[0].transform;
        showedDefeatedPanel.transform.localPosition = defeatedPanel.transform.localPosition;
        showedDefeatedPanel.transform.localRotation = defeatedPanel.transform.localRotation;
        showedDefeatedPanel.transform.localScale    = defeatedPanel.transform.localScale;
        showedDefeatedPanel.SetActive(true);
    }
}
