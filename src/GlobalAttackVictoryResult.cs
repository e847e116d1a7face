/*
 * Fills the victory summary once in Start with coins spent, formatted time spent and experience
 * earned. When time ran out, the experience shown is a quarter of the base, matching the award, in
 * an NGUI red colour tag. In that case the time gets an orange tag and the timeout marker is
 * shown; otherwise the marker is destroyed.
 */
using UnityEngine;

public class GlobalAttackVictoryResult : MonoBehaviour {
    public UILabel timeLabel, battleLabel, expLabel;
    public GameObject timeout;
	// Use this for initialization
	void Start () {
        string timeT = string.Empty;
        string battleT = DocumentObject.instance.document.country.spentCoins.ToString();
        string expT = string.Empty;

        if (DocumentObject.instance.document.country.timeLeft > 0)
        {
            expT = DocumentObject.instance.document.country.baseAwardExp.ToString();
            Destroy(timeout);

        }
        else {
            expT = "[FF0000]" + (DocumentObject.instance.document.country.baseAwardExp / 4);
            timeT += "[FF8000]";
            timeout.SetActive(true);
        }
        timeT += GlobalAttackTimerLabel.FormatTime(DocumentObject.instance.document.country.spentTime);
        timeLabel.text = timeT;
        battleLabel.text = battleT;
        expLabel.text = expT + " EXP";
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
