/*
 * Confirmation panel for starting an attack on a country. A broadcast of
 * "ShowGlobalAttactConformPanel" carries a GlobalAttackModel and two callbacks. The handler
 * activates the panel, plays its tween forward and fills the labels. OK and Cancel then invoke
 * whichever callback was stored, and neither hides the panel here.
 */
using UnityEngine;

public class GlobalAttackConform : MonoBehaviour {
    public UILabel country;
    public UILabel coinsLimite;
    public UILabel time;
    public UILabel exp;

    public Callback onConform;
    public Callback onCancel;
    GameObject globalAttackConformPanel;
    // Use this for initialization
    void Awake()
    {
        // The listener is registered in Awake before the panel hides itself, so it can be opened
        // by message while inactive; OnDestroy removes it and ignores errors.
        Messenger.AddListener<GlobalAttackModel,Callback,Callback>("ShowGlobalAttactConformPanel",ShowGlobalAttactConformPanel);
        globalAttackConformPanel = gameObject;
        globalAttackConformPanel.SetActive(false);
    }

    void OnDestroy()
    {   
        try
        {
            Messenger.RemoveListener<GlobalAttackModel, Callback, Callback>("ShowGlobalAttactConformPanel", ShowGlobalAttactConformPanel);   
        }catch{}
    }
    void OnEnable()
    {
        // Clears any finish callback and receiver left on the tweener, so playing it on show runs
        // no handler from an earlier play.
        gameObject.GetComponent<UITweener>().callWhenFinished = null;
        gameObject.GetComponent<UITweener>().eventReceiver = null;
    }

    public void OKClicked()
    {
        if (onConform != null)
        {
            onConform();
        }
    }

    public void CancelClicked()
    {
        if (onCancel != null)
        {
            onCancel();
        }
    }

    public void SetData(GlobalAttackModel m, Callback conform,Callback cancel)
    {
        this.onConform = conform;
        this.onCancel  = cancel;
        country.text   = m.countryName;
        coinsLimite.text    = m.enterCoins.ToString();
        // timeTotal is shown as minutes, e.g. 30 gives "30Min".
        time.text           = m.timeTotal.ToString() + "Min";
        exp.text            = m.baseAwardExp.ToString() + " EXP";
    }
   
    public void ShowGlobalAttactConformPanel(GlobalAttackModel m, Callback onConform, Callback onCancel)
    {
        globalAttackConformPanel.SetActive(true);
        globalAttackConformPanel.GetComponent<UITweener>().Play(true);
        globalAttackConformPanel.GetComponent<GlobalAttackConform>().SetData(m, onConform, onCancel);
    }
}
