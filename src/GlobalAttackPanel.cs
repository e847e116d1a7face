/*
 * Map screen for the global attack campaign. Start shows only countries whose serial number is at
 * or below the saved progress and marks defeated ones with a dot. It then plays the defeat
 * sequence if the attacked country's HP has run out, and otherwise focuses the current country.
 * The defeat sequence records the win, awards experience, leaves attack mode, advances progress
 * and focuses the next country. OnEnable shows the status and fall-back buttons only during an
 * attack.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalAttackPanel : MonoBehaviour {
    GlobalAttackModel defeatedCountry;
    public GameObject countries;
    public GameObject fallBackButton;
    public GameObject statusButton;
    public List<GlobalAttack> gaList;
	// Use this for initialization
    void OnEnable()
    {
        if (DocumentObject.instance.document.isInGlobalAttackMode)
        {
            statusButton.SetActive(true);
            fallBackButton.SetActive(true);
        }
        else
        {
            statusButton.SetActive(false);
            fallBackButton.SetActive(false);
        }
    }
	void Start () {
        // GetComponentsInChildren without includeInactive skips inactive objects, so only
        // countries active at this point are collected and later searched.
        gaList = new List<GlobalAttack>(this.countries.transform.GetComponentsInChildren<GlobalAttack>());
        foreach (var ga in gaList)
        {   
            if (DocumentObject.instance.document.countrySerialNumber >= ga.country.serialNumber)
            {
                ga.gameObject.SetActive(true);
                if (DocumentObject.instance.document.DefeatedCountries.Contains(ga.country.countryName))
                {
                    ga.dot.SetActive(true);
                }
            }
            else
            {
                ga.gameObject.SetActive(false);
            }
        }
       
        // country is dereferenced only in attack mode; outside it the && short-circuits.
        if (DocumentObject.instance.document.isInGlobalAttackMode && DocumentObject.instance.document.country.hpLeft <= 0)
        {
            PlayDefeatAnimation();
        }
        else
        {
            PlayFocusAnimation(0);
        }
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnDisable() {
        defeatedCountry = null;
    }

    public void PlayDefeatAnimation() {
        statusButton.SetActive(false);
        fallBackButton.SetActive(false);
        defeatedCountry = DocumentObject.instance.document.country;
        GlobalAttack defeatedAttack = gaList.Find(o => o.country.countryName == defeatedCountry.countryName);
        // A dot already shown means the country was recorded earlier, so its name and a ';'
        // separator are appended only once.
        if (! defeatedAttack.dot.activeInHierarchy )
        {
            DocumentObject.instance.document.defeatedCountries = DocumentObject.instance.document.defeatedCountries + defeatedCountry.countryName + ";";
        }
        // Full base experience when time remained, a quarter otherwise: 200 gives 200 or 50.
        DocumentObject.instance.AwardExps(this.defeatedCountry.baseAwardExp / (this.defeatedCountry.timeLeft>0?1:4));
        DocumentObject.instance.document.isInGlobalAttackMode = false;
        // Progress advances only when the frontier country fell; beating an already unlocked one
        // leaves it unchanged.
        if (DocumentObject.instance.document.countrySerialNumber == defeatedCountry.serialNumber)
        {
            DocumentObject.instance.document.countrySerialNumber++;
        }
        DocumentObject.instance.document.country = null;
        CoinDB.Reset();
        AfterPanelShows();
        // Attack mode is already off here, so the focus targets the country matching the advanced
        // serial number, half a second later.
        PlayFocusAnimation(.5f);
    }
    public void PlayFocusAnimation(float delay)
    {
        int tempSerialNum = DocumentObject.instance.document.countrySerialNumber;
        // In attack mode this focuses the country under attack, otherwise the one matching the
        // current serial number. With no match (the last country has fallen) nothing moves.
        GlobalAttack ga = gaList.Find(o => 
        {
            if(DocumentObject.instance.document.isInGlobalAttackMode){ 
                return o.country.countryName.Equals(DocumentObject.instance.document.country.countryName);
            }else{
                return o.country.serialNumber == tempSerialNum;
            }});

        if (ga != null)
        {
            ga.FocusAnimation(delay);
        }
    }

    void AfterPanelShows(){
        AudioController.instance.PlaySoundEffect("mapCountryAnimateEffect");
        // FindChild searches only direct children of countries by the defeated country's name;
        // without a match no dot animation plays.
        Transform countryTransform = countries.transform.FindChild(defeatedCountry.countryName);
        if (countryTransform != null) {
            countryTransform.GetComponent<GlobalAttack>().DotAnimaction();
        }
    }
}
