/*
 * Binds one store product to a button: it shows the product's price and title, starts a purchase
 * on click, and reacts to the store's listener callbacks. Products not in LoadIAPs.pids_nc are
 * consumed first and reported as purchased from OnConsume; products in that list are reported
 * straight from OnPurchase. PurchaseSuccess then picks a reward callback by product identifier and
 * passes it to the message panel. The progress panel shown on click is hidden on success and on
 * any error.
 */
using UnityEngine;


public class IAPButton : MonoBehaviour, Store.Listener
{
    /// <summary>
    /// 显示需要
    /// </summary>
    public UILabel cash;
    public UILabel coins;
    public SKProduct product;
    /// <summary>
    /// 文件切换需要的物件
    /// </summary>
    public UISprite coinsSprite;
    public int coinsNum;

    private string purchaseToken;


    void Start()
    {
        if (cash != null)
        {
            cash.text = product.FullPrice;
        }

        if (coins != null)
        {
            coins.text = product.Title;
        }
    }


    /// <summary>
    /// 把产品赋予当前按钮 付款需要产品信息
    /// </summary>
    /// <param name="p"></param>
    public void SetProduct(SKProduct p)
    {
        product = p;
        // Reruns Start so the labels show the new product.
        Start();
    }

    void OnClick()
    {
        //锁在敬请等待画面 
        PopupPanelsController.instance.ShowProgressingPanel(true);
        // This button becomes the store's listener, so results go to whichever button was clicked
        // last.
        Store.Get().listener = this;
        Store.Get().Purchase(product.ProductIdentifier);
    }

    #region basic achievement

    public void PurchaseSuccess(string productIdentifier)
    {
        ShoppingMonitor.DoShop();
        //如果购入物件和按钮的物件相对应 修改 数据库中的数值
        if (productIdentifier.Equals(product.ProductIdentifier))
        {
            Callback done = new Callback(CoinsCallBack);
            // Two specific identifiers map to removing ads and to doubling coins; every other
            // product grants coinsNum coins.
            if (product.ProductIdentifier.Equals("dralalia0004.iap.001"))
            {
                done = new Callback(RemoveAdCallBack);
            }
            else if (product.ProductIdentifier.Equals("dralalia0004.iap.002"))
            {
                done = new Callback(DoubleCoinsCallBack);
            }
            else
            {
                done = new Callback(CoinsCallBack);
            }
            PopupPanelsController.instance.ShowMessage("You have successfully purchased " + product.Title+".", done);
        }
        PopupPanelsController.instance.ShowProgressingPanel(false);
    }



    public void OnError(string errorMsg)
    {
        PopupPanelsController.instance.ShowProgressingPanel(false);
    }

    public void SetSpriteNum(int num)
    {
        // Turns "01" in the sprite name into "0" plus num; for example, 3 gives "03", while 12
        // gives "012".
        coinsSprite.spriteName = coinsSprite.spriteName.Replace("01", "0" + num);
    }


    #endregion

    #region CallBacks

    public void CoinsCallBack()
    {
        DocumentObject.instance.document.userCoins += coinsNum;
        DocumentObject.instance.document.Save();
        Messenger.Broadcast("resetUserCoinsLabel");
    }


    public void RemoveAdCallBack()
    {
        DocumentObject.instance.document.ad = false;
        DocumentObject.instance.document.Save();

        if (AdMobManager.instance != null)
        {
            AdMobManager.instance.hide();
        }
    }

    public void DoubleCoinsCallBack()
    {

        DocumentObject.instance.document.doubleCoins = true;
        DocumentObject.instance.document.Save();
    }

    #endregion

    #region other achievement

    public void OnReady(Store.Response r)
    {
        UnityEngine.Debug.Log("OnReady " + r);
    }

    public void OnDebug(string msg)
    {
        UnityEngine.Debug.Log("Debug '" + msg + "'");
    }

    public void OnInfo(Store.InfoResponse r)
    {
        UnityEngine.Debug.Log("ProductInfo " + r);
    }

    public void OnPurchase(Store.PurchaseResponse r)
    {
        UnityEngine.Debug.Log("OnPurchase " + r);
        if (r.ok)
        {
            // The token is kept until OnConsume succeeds, which clears it.
            purchaseToken = r.purchaseToken;
            if (!LoadIAPs.pids_nc.Contains(r.productSku))
                Store.Get().Consume(r.productSku, purchaseToken);
            else
                PurchaseSuccess(r.productSku);
        }
        else
        {
            string c = r.code;
            if (c == "canceled")
            { // canceled
                UnityEngine.Debug.Log("Canceled");
            }
            else if (c == "empty")
            { // no product ID, ignore 
                UnityEngine.Debug.Log("Empty");
            }
            else
            {
                UnityEngine.Debug.LogWarning("OnPurcahse invalid response code " + c);
            }
            // Every failure, cancel included, closes the progress panel.
            OnError(r.ToString());
        }

    }

    public void OnConsume(Store.ConsumeResponse r)
    {
        UnityEngine.Debug.Log("OnConsume " + r);
        if (r.ok)
        {
            purchaseToken = null;
            if (!LoadIAPs.pids_nc.Contains(r.productSku))
                PurchaseSuccess(r.productSku);
        }
        else
        {
            OnError(r.ToString());
        }
    }


    #endregion
}
