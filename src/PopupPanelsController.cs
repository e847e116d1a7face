/*
 * Persistent NGUI popup factory reached through the static instance property. Each Show method
 * clones a panel prefab under the first UIRoot, copying the prefab's local transform. It then
 * fills in message text or callbacks where the panel takes them. The progress panel is created
 * once and then only toggled. Alert panels can also be raised through the ShowAlertPanle Messenger
 * event, whose listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class PopupPanelsController : MonoBehaviour
{
    public GameObject alertPanel;
    public GameObject conformPanel;
    public GameObject globalAttackVictoryPanel;
    public GameObject progressingPanel;
    public GameObject battlefieldReportPanel;
    public GameObject globalAttackDefeatedPanel;
    public GameObject getTaxPanel;
    public GameObject messagePanel;
    public GameObject notEnoughCoinsPanel;

    static PopupPanelsController s_Instance = null;
    /// <summary>
    /// Returns the cached instance, else any one in the scene, else a new GameObject carrying a
    /// fresh component; that fresh component has no panel prefabs assigned.
    /// </summary>
    public static PopupPanelsController instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof (PopupPanelsController)) as PopupPanelsController;
            }

            if (s_Instance == null)
            {
                GameObject obj = new GameObject("PopupPanelsController");
                s_Instance = obj.AddComponent(typeof (PopupPanelsController)) as PopupPanelsController;
                Debug.Log("Could not locate an SceneManager object. PopupPanelsController was Generated Automaticly.");
            }

            return s_Instance;
        }
    }

    private GameObject progress;

    void Awake()
    {
        // The object survives scene loads, so the cached instance stays valid across scenes.
        DontDestroyOnLoad(this.gameObject);
        Messenger.AddListener<string>("ShowAlertPanle", ShowAlertPanle);
    }

    void OnDestroy()
    {
        // Any exception from removing the listener is swallowed so destruction carries on.
        try
        {
            Messenger.RemoveListener<string>("ShowAlertPanle", ShowAlertPanle);
        }
        catch
        {
        }
    }

    void ShowAlertPanle(string msg)
    {
        ShowAlert(msg, null);
    }

    void OnApplicationQuit()
    {
        // Clears the cached reference at quit so the getter does not hand back this instance.
        s_Instance = null;
    }

    public void ShowAlert(string msg, Callback callback)
    {
        // Returns silently when no prefab is assigned; ShowMessage, ShowGetTax and
        // ShowNotEnoughCoins do the same.
        if (alertPanel == null)
        {
            return;
        }
        // Panels go under the first NGUI root in UIRoot.list.
        Transform root = UIRoot.list[0].transform;

        GameObject obj = InstantiatePrefab(alertPanel, root);
        obj.SetActive(true);
        // The callback is stored on the panel's AlertPanel and may be null.
        obj.GetComponent<AlertPanel>().onOKClicked = callback;
        obj.GetComponentInChildren<UILabel>().text = msg;
    }

    public void ShowMessage(string msg, Callback callback)
    {
        if (messagePanel == null)
        {
            return;
        }
        Transform root = UIRoot.list[0].transform;

        GameObject obj = InstantiatePrefab(messagePanel, root);
        obj.SetActive(true);
        obj.GetComponent<AlertPanel>().onOKClicked = callback;
        obj.GetComponentInChildren<UILabel>().text = msg;
    }

    public void ShowGetTax(string msg, Callback callback)
    {
        if (getTaxPanel == null)
        {
            return;
        }
        Transform root = UIRoot.list[0].transform;

        GameObject obj = InstantiatePrefab(getTaxPanel, root);
        obj.SetActive(true);
        obj.GetComponent<AlertPanel>().onOKClicked = callback;
        obj.GetComponentInChildren<UILabel>().text = msg;
    }

    /// <summary>
    /// Copies the prefab's local position, rotation and scale after parenting, so the clone keeps
    /// the prefab's placement relative to its new parent.
    /// </summary>
    public static GameObject InstantiatePrefab(GameObject prefab, Transform parent)
    {
        GameObject go = (GameObject)Instantiate(prefab);
        go.transform.parent = parent;
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localRotation = prefab.transform.localRotation;
        go.transform.localScale = prefab.transform.localScale;
        return go;
    }

    public void ShowGlobalAttackResultPanel()
    {
        Transform root = UIRoot.list[0].transform;

        GameObject obj = InstantiatePrefab(globalAttackVictoryPanel, root);
        obj.SetActive(true);
    }

    public void ShowConformPanel(string msg, Callback onConform, Callback onCancel)
    {
        Transform root = UIRoot.list[0].transform;

        GameObject obj = InstantiatePrefab(conformPanel, root);
        obj.SetActive(true);
        obj.GetComponent<ConformPanel>().SetData(msg, onConform, onCancel);
    }

    /// <summary>
    /// Only a request to show creates the panel; ShowProgressingPanel(false) before any show
    /// creates nothing and only stops the device activity indicator.
    /// </summary>
    public void ShowProgressingPanel(bool show)
    {
        if (progress == null && show)
        {
            Transform root = UIRoot.list[0].transform;
            progress = InstantiatePrefab(progressingPanel, root);
        }

        if (progress != null)
        {
            progress.SetActive(show);
        }

        // The Handheld activity indicator is started and stopped together with the panel.
        if (show)
        {
            Handheld.StartActivityIndicator();
        }
        else
        {
            Handheld.StopActivityIndicator();
        }
    }


    public void ShowBattlefieldReportPanel()
    {
        Transform root = UIRoot.list[0].transform;

        GameObject obj = InstantiatePrefab(battlefieldReportPanel, root);
        obj.SetActive(true);
    }

    public void ShowGlobalAttackDefeatedPanel()
    {
        Transform root = UIRoot.list[0].transform;

        GameObject obj = InstantiatePrefab(globalAttackDefeatedPanel, root);
        obj.SetActive(true);
    }

    public void ShowNotEnoughCoins(string msg)
    {
        if (notEnoughCoinsPanel == null)
        {
            return;
        }
        Transform root = UIRoot.list[0].transform;

        GameObject obj = InstantiatePrefab(notEnoughCoinsPanel, root);
        obj.SetActive(true);
        // A null msg keeps the label text from the prefab.
        if (msg != null)
        {
            obj.GetComponentInChildren<UILabel>().text = msg;
        }
    }
}
