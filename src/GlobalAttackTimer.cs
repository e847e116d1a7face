/*
 * Counts down the attacked country's remaining time, held in minutes, as an eased slider and a
 * formatted label. OnEnable sets the starting values, in attack mode only, and launches the Timer
 * coroutine by name so OnDisable can stop it. Each real second removes one sixtieth of a minute.
 * At zero the slider target drops to 0, an alert is broadcast and the countdown ends.
 */
using UnityEngine;
using System.Collections;


public class GlobalAttackTimer : MonoBehaviour {
    public UISlider timeProgress;
    public UILabel label;
    private float sliderValue = 1;
    
    void Start()
    {
        timeProgress = gameObject.GetComponent<UISlider>();
    }

    void OnEnable()
    {
        if (timeProgress == null) {
            Start();
        }
        if (DocumentObject.instance.document.isInGlobalAttackMode)
        {
            sliderValue = DocumentObject.instance.document.country.timeLeft / DocumentObject.instance.document.country.timeTotal;
            this.label.text = FormatTime(DocumentObject.instance.document.country.timeLeft);
            StartCoroutine("Timer");
        }
    }

    public IEnumerator Timer()
    {
        while (DocumentObject.instance.document.country.timeLeft > 0)
        {
            yield return new WaitForSeconds(1);
            // Stops once the document's country has been cleared elsewhere.
            if (DocumentObject.instance.document.country == null)
            {
                break;
            }
            DocumentObject.instance.document.country.timeLeft -= 1f / 60f;
            
            if (DocumentObject.instance.document.country.timeLeft <= 0)
            {
                sliderValue = 0;
                Messenger.Broadcast<string>("ShowAlertPanle","You'v been out of time, your award will be decreased!");
                break;
            }
            sliderValue = DocumentObject.instance.document.country.timeLeft / DocumentObject.instance.document.country.timeTotal;
            this.label.text = FormatTime(DocumentObject.instance.document.country.timeLeft);
        }

    }

    void Update()
    {
        timeProgress.sliderValue -= 3*((timeProgress.sliderValue - sliderValue) * Time.deltaTime);
    }

    void OnDisable()
    {
        StopCoroutine("Timer");
    }

    string FormatTime(float minutes)
    {
        System.Text.StringBuilder timeBuilder = new System.Text.StringBuilder();
        // Over an hour gives whole hours and minutes, with days split off past 24 hours: 1500
        // gives "1d1h0m", and exactly 1440 gives "24h0m".
        if (minutes > 60)
        {

            int hours = (int)minutes / 60;
            int mins = (int)minutes % 60;
            if (hours > 24)
            {
                int day = hours / 24;
                hours = hours % 24;
                timeBuilder.Append(day + "d");
            }
            timeBuilder.Append(hours + "h") .Append(mins + "m");
        }
        else if(minutes > 1)
        {
            // Seconds come from the fractional minute: 2.5 gives "2m30s", and exactly 60 lands
            // here as "60m0s".
            int secs = (int)((minutes - (int)minutes)*60);
            timeBuilder.Append((int)minutes + "m" + secs + "s");
        }
        else{
            // One minute or less: 0.75 gives "45s".
            int secs =  (int)(minutes*60);
            timeBuilder.Append(secs + "s");
        }
        return timeBuilder.ToString();
    }
}
