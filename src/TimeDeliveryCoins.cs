/*
 * Pays out coins that accrue over time: each CoinTime seconds since the saved exit time earns 5
 * coins, capped at CoinCapacity. The current time is taken as internetTime plus the local time
 * elapsed since machineTime, so internetTime must be set before counting. On a first collection,
 * Start waits for the internet time and shows a hint effect if coins are pending. OnClick asks to
 * fetch the time, offers the coins, or says how long until the next 5.
 */
using UnityEngine;
using System;
using System.Collections;

public class TimeDeliveryCoins : MonoBehaviour {
	public GameObject collectCoinsEffect;
	public Transform effectTargetTransform;
    public GameObject firstStartCollectCoinsEffect;
    private GameObject showedEffect;
    private int repeatCounts = 0;
	// Use this for initialization
    IEnumerator Start()
    {
        if (DocumentObject.instance.firstCollectTax)
        {
            // Polls up to 10 times, 2 seconds apart, for about 20 seconds in all.
            for (int i = 0; i < 10; i++)
            {
                DateTime? time = SensesController.instance.internetTime;
                if (time == null)
                {
                    yield return new WaitForSeconds(2);
                    continue;
                }
                else {
                    break;
                }
            }
            DateTime? lastTime = SensesController.instance.internetTime;
            // CaculateAddCoinsNum reads .Value of a nullable sum, which throws when internetTime
            // is null, so it runs only after this check.
            if (lastTime != null && CaculateAddCoinsNum() > 0)
            {
                showedEffect = PopupPanelsController.InstantiatePrefab(firstStartCollectCoinsEffect, transform);
                showedEffect.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same count as OnClick but without the capacity cap; Start only tests whether it is positive.
    /// </summary>
    private int CaculateAddCoinsNum()
    {
        TimeSpan? runningTime = (DateTime.UtcNow - SensesController.instance.machineTime);
        DateTime beforeTime = DateTime.FromFileTimeUtc(long.Parse(DocumentObject.instance.document.lastExitTime));
        TimeSpan? spendTime = (SensesController.instance.internetTime - beforeTime);
        TimeSpan? sp = runningTime + spendTime;
        TimeSpan spend = sp.Value;
        double secondsSpend = spend.TotalSeconds;
        // Whole CoinTime periods times 5: with CoinTime 600 and 1800 seconds elapsed, 3 periods
        // give 15 coins.
        int addCoinsNum = (int)(secondsSpend / DocumentObject.instance.document.CoinTime) * 5;
        return addCoinsNum;
    }

	void OnClick () {
		if(SensesController.instance.internetTime==null)
		{
			// OK requests the time, shows the progress panel and polls for it; cancel does
			// nothing.
			PopupPanelsController.instance.ShowConformPanel("You must connect to the interner first to get your coins!\n  If you are sure about you are online, please click 'OK' to retry!", 
			                                                delegate {
				SensesController.instance.RequestInternetTime();
				PopupPanelsController.instance.ShowProgressingPanel(true);
                repeatCounts = 0;
                StartCoroutine(RequestingInternetTime());
                
			}, delegate{
			    return;
			});
            return;
		}
        var runningTime = (DateTime.UtcNow-SensesController.instance.machineTime);
        DateTime beforeTime = DateTime.FromFileTimeUtc(long.Parse(DocumentObject.instance.document.lastExitTime));
        TimeSpan? SpendTime = (SensesController.instance.internetTime - beforeTime);
        TimeSpan? span = runningTime + SpendTime;
        TimeSpan spend = (TimeSpan)(span);
        double secondsSpend = spend.TotalSeconds;
		int addCoinsNum=(int)(secondsSpend/DocumentObject.instance.document.CoinTime)*5;
		if(addCoinsNum>0)
		{
			// With capacity 10, 15 earned coins pay 10.
			if(addCoinsNum> DocumentObject.instance.document.CoinCapacity)
			{
				addCoinsNum= DocumentObject.instance.document.CoinCapacity;
			}
			PopupPanelsController.instance.ShowGetTax("Collect "+addCoinsNum+" coins!",delegate{
                if (showedEffect != null)
                {
                    Destroy(showedEffect);
                }
                DocumentObject.instance.firstCollectTax = false;
				DocumentObject.instance.document.userCoins+=addCoinsNum;
				// Both clocks move forward by the elapsed local time, and that moment is saved as
				// lastExitTime. This restarts the count at zero, so time short of a full period
				// and coins above the cap are not carried over.
				SensesController.instance.internetTime=(SensesController.instance.internetTime + runningTime);
				SensesController.instance.machineTime=(SensesController.instance.machineTime + runningTime);
				DocumentObject.instance.document.lastExitTime=(SensesController.instance.internetTime.Value.ToFileTimeUtc()).ToString();
                AudioController.instance.PlaySoundEffect("collectedCoins");
                try
                {
                    // Errors from the broadcast are ignored so the collection still completes.
                    Messenger.Broadcast("userCoinChanged");

                }
                catch{}
                if (DocumentObject.instance.document.ad)
                {
                    try
                    {
                        ChartBoostUnityManager.ShowInterstitial();
                    }
                    catch{}
                }
				StartCoroutine(PlayCollectCoinsEffect());
			});
		} else {
			// Shows the wait for the next 5 coins: with CoinTime 600 and 400 seconds elapsed it
			// shows "3m20s". Closing the alert sets timeScale back to 1.
			PopupPanelsController.instance.ShowAlert("You need to wait at least "+GlobalAttackTimerLabel.FormatTime(DocumentObject.instance.document.CoinTime-(int)secondsSpend)+" to earn 5 coins!",delegate{
				Time.timeScale=1;
			});
            AudioController.instance.PlaySoundEffect("badEffect");
		}
	}
    /// <summary>
    /// Checks up to 20 times, half a second apart (the requests' 10 s timeout), then reruns OnClick
    /// either way. If the time still has not arrived, the retry prompt shows again.
    /// </summary>
    private IEnumerator RequestingInternetTime()
    {
        if (repeatCounts < 20)
        {
            repeatCounts++;
            if (SensesController.instance.internetTime == null)
            {
                yield return new WaitForSeconds(0.5f);
                // Each retry is a fresh coroutine; repeatCounts, reset when OK is clicked, carries
                // the count across them.
                StartCoroutine(RequestingInternetTime());
            }
            else
            {
                PopupPanelsController.instance.ShowProgressingPanel(false);
                OnClick();
               
            }
        }
        else
        {
            PopupPanelsController.instance.ShowProgressingPanel(false);
            OnClick();
        }
    }
	IEnumerator PlayCollectCoinsEffect(){
	
		// Three copies start 0.2 s apart, each tweened to the target's world position over 0.4 s
		// and then destroyed, so the last ends 0.8 s after the start. The local showedEffect hides
		// the field of the same name, leaving the first-run effect alone.
		for(int i=0;i<3;i++){
			GameObject showedEffect=PopupPanelsController.InstantiatePrefab(collectCoinsEffect,transform);
			showedEffect.SetActive(true);
			Holoville.HOTween.HOTween.To(showedEffect.transform,0.4f,new Holoville.HOTween.TweenParms().Prop("position",effectTargetTransform.position,false));
			Destroy(showedEffect,0.4f);
			yield return new WaitForSeconds(0.2f);
		}
	}
	
}
