/*
 * Shows the attacked country's remaining HP as an eased slider and an "hpLeft/hpTotal" label. Both
 * refresh on enable and on the "ResetHP" message, and outside attack mode they keep their values.
 */
using UnityEngine;

public class GlobalAttackHP : MonoBehaviour
{
    public UISlider hpProgress;
    public UILabel label;
   
    private float sliderValue = 1;

    // Use this for initialization
    void Awake()
    {
        Messenger.AddListener("ResetHP", new Callback(ResetHP));
    }

    void Start()
    {
        hpProgress = gameObject.GetComponent<UISlider>();
    }

    void Update()
    {
        // Eases toward the target at rate 3 per second: from 1 toward 0.5 with a 0.02 s frame it
        // moves to 0.97.
        hpProgress.sliderValue -= 3*((hpProgress.sliderValue - sliderValue) * Time.deltaTime);
    }
    void OnEnable()
    {
        // OnEnable runs before Start on first activation, so the slider is fetched here if still
        // missing.
        if (hpProgress == null)
        {
            Start();
        }
        ResetHP();
    }

    public void ResetHP()
    {
        if (DocumentObject.instance.document.isInGlobalAttackMode)
        {
            sliderValue = (float)DocumentObject.instance.document.country.hpLeft / DocumentObject.instance.document.country.hpTotal;
            this.label.text = DocumentObject.instance.document.country.hpLeft + "/" + DocumentObject.instance.document.country.hpTotal;
        }
       
    }
}
