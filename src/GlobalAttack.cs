/*
 * Drives one country marker on the world map. Tapping it fills the shared attack model with this
 * country and asks for confirmation. On confirmation it checks the entry cost, then either returns
 * to the running attack, asks before switching countries, or starts a new attack. The camera
 * animations find the draggable UI camera by tag on first use and cache it.
 */
using UnityEngine;


public class GlobalAttack : MonoBehaviour
{
    public GameObject dot;
    public GlobalAttackModel country;
    public GameObject bottom;
    public GameObject left;
    public GameObject right;
    public TextAlign textAlign = TextAlign.Bottom;
    private Callback onConform;
    private Callback onCancel;
    private UICamera c = null;



    /// <summary>
    /// 攻击一个国家
    /// </summary>
    public void AttackACountry()
    {
        // The country is identified by this GameObject's name, and time and HP start at their
        // totals for a fresh attack.
        country.countryName = gameObject.name;
        country.timeLeft = country.timeTotal;
        country.hpLeft = country.hpTotal;
        onConform = new Callback(OnConform);
        onCancel = new Callback(OnCancel);
        //请求确认
        //进攻需要hp和time
        Messenger.Broadcast<GlobalAttackModel, Callback, Callback>("ShowGlobalAttactConformPanel", country, onConform, onCancel);

    }
    /// <summary>
    /// 确认
    /// </summary>
    public void OnConform()
    {
        // The entry cost is only compared here, not deducted.
        if (DocumentObject.instance.document.userCoins < country.enterCoins)
        {
            //skip current judgement.
            PopupPanelsController.instance.ShowNotEnoughCoins("You don't have enough Coins to take down this country!");
            return;
        }
        else
        {
            if (DocumentObject.instance.document.isInGlobalAttackMode)
            {
                // Confirming the country already under attack just goes back to the game; a
                // different country needs a second confirmation before switching.
                if (DocumentObject.instance.document.country.countryName.Equals(country.countryName))
                {
                    //自动返回界面
                    SensesController.instance.ClickButton(ButtonsDefinition.BackButton);
                }
                else
                {
                    string msg = "Currently you are attacking [FFFF33]" + DocumentObject.instance.document.country.countryName + "[-],";

                    msg += "do you want to fallbak from this country and  attack [FFFF33]" + country.countryName + "[-]?";
                    PopupPanelsController.instance.ShowConformPanel(msg, delegate
                    {
                        SensesController.instance.EnterGlobalAttackMode(country);
                    }, onCancel);
                    return;
                }
            }
            else
            {
                SensesController.instance.EnterGlobalAttackMode(country);
            }
        }
    }
    /// <summary>
    /// 取消
    /// </summary>
    public void OnCancel()
    {
        print("Cancel");
    }


    public void DotAnimaction()
    {

        if (c == null)
        {
            GameObject uiCameraObj = GameObject.FindGameObjectWithTag("DragAbleCamera");
            c = uiCameraObj.GetComponent<UICamera>();
        }

        //重制 camera offset 
        c.GetComponent<UIViewport>().fullSize = 0.5f;
        c.GetComponent<SmoothMove>().SmoothMoveTo(this.transform,0.1f);
        dot.SetActive(true);
        dot.GetComponent<UITweener>().Play(true);


    }

    public enum TextAlign
    {
        Bottom, Left, Right
    }


    public void FocusAnimation(float delay)
    {
        Invoke("DoFucusAnimation", delay);
    }

    /// <summary>
    /// Runs after the FocusAnimation delay: it activates the marker, centres the camera on it and
    /// plays every tween in its children forward.
    /// </summary>
    private void DoFucusAnimation()
    {
        gameObject.SetActive(true);
        if (c == null)
        {
            GameObject uiCameraObj = GameObject.FindGameObjectWithTag("DragAbleCamera");
            c = uiCameraObj.GetComponent<UICamera>();
        }
        c.GetComponent<SmoothMove>().SmoothMoveTo(this.transform, 0.1f);

        UITweener [] tweaners = this.transform.GetComponentsInChildren<UITweener>();

        foreach (UITweener tween in tweaners)
        {
            tween.Play(true);
        }
    }

}
