/*
 * Shows and advances the elapsed attack time. On enable it formats the country's spentTime, so a
 * current country is required. A coroutine then adds one second each real second until the country
 * is cleared or the object is disabled. The static FormatTime is shared with the victory result
 * and coin collection code.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class GlobalAttackTimerLabel : MonoBehaviour {

    UILabel label;
	// Use this for initialization
    void OnEnable()
    {
        if (label == null) { 
            label = gameObject.GetComponent<UILabel>();
        }
        label.text = FormatTime(DocumentObject.instance.document.country.spentTime);
        StartCoroutine("Timer");
    }
	// Update is called once per frame
	void Update () {
	}

    IEnumerator Timer()
    {
        while (true)
        {
			yield return new WaitForSeconds(1);
            if (DocumentObject.instance.document.country == null)
            {
                break;
            }
            DocumentObject.instance.document.country.spentTime++;
            label.text = FormatTime(DocumentObject.instance.document.country.spentTime);
        }
    }

    void OnDisable()
    {
        StopCoroutine("Timer");
    }

    /// <summary>
    /// Zero parts after the leading unit are dropped: 3725 gives "1h2m5s", 3600 gives "1h", 120
    /// gives "2m" and 59 gives "59s". Negative input falls to the last branch, e.g. "-5s".
    /// </summary>
    public static string FormatTime(int seconds)
    {
        StringBuilder text = new StringBuilder();
        if (seconds >= 60)
        {
            int minites = seconds / 60;
            int secs = seconds % 60;
            if (minites >= 60)
            {
                int hours = minites / 60;
                int mins = minites % 60;
                text.Append(hours + "h");
                if (mins > 0)
                {
                    text.Append(mins + "m");
                }
                if (secs > 0)
                {
                    text.Append(secs + "s");
                }

            }
            else
            {
                text.Append(minites + "m");
                if (secs > 0)
                {
                    text.Append(secs + "s");
                }

            }

        }
        else
        {
            text.Append(seconds + "s");
        }
        return text.ToString();
    }
}
