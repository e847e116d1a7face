using UnityEngine;

public class FallbackButton : MonoBehaviour {
    public GameObject defeatedPanel;

    void OnClick() {
        if (defeatedPanel == null)
        {
            return;   
        }
        // Reparent first; the local position, rotation and scale copied below are then applied
        // relative to the UI root.
        GameObject temp = (GameObject)GameObject.Instantiate(defeatedPanel);
        temp.transform.parent = UIRoot.list[0].transform;
        temp.transform.localPosition = defeatedPanel.transform.localPosition;
        temp.transform.localRotation = defeatedPanel.transform.localRotation;
        temp.transform.localScale    = defeatedPanel.transform.localScale;
        temp.SetActive(true);
    }
}
