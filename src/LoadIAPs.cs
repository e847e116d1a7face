/*
 * Asks the store for details of a fixed list of product ids, turns each answer into an SKProduct,
 * and builds the shop buttons once answers for every id have come in. Start makes this component
 * the store listener and initializes the store only when the network is reachable, and OnDestroy
 * closes the store. OnInfo collects the products and calls CallBack when the count is reached.
 * CallBack shows the two dedicated buttons for the first two ids and clones the generic button for
 * each other product. Both CallBack and OnError hide the progress panel.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class LoadIAPs : MonoBehaviour, Store.Listener
{
    public GameObject IAPGenericButton;
    public GameObject removeAds;
    public GameObject doubleCoins;
    private List<SKProduct> products;

    /// <summary>
    /// Static list of the two ids that have dedicated buttons in CallBack, filled in Start.
    /// </summary>
    public static List<String> pids_nc;

    private string[] aProducts;
    /// <summary>
    /// Number of OnInfo answers received since Start; CallBack runs when it equals
    /// aProducts.Length.
    /// </summary>
    private int aInfo = 0;

    private void Start()
    {
        // without a network connection the store is never ready, so skip initialization
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        products = new List<SKProduct>();
        // Stays null if Start returned early for lack of network.
        pids_nc = new List<string>("dralalia0004.iap.001;dralalia0004.iap.002".Split(';'));
        aProducts = "dralalia0004.iap.001;dralalia0004.iap.002;dralalia0004.iap.003;dralalia0004.iap.004;dralalia0004.iap.005;dralalia0004.iap.006;dralalia0004.iap.007;dralalia0004.iap.008;dralalia0004.iap.009".Split(';');
        aInfo = 0;
        Store.Get().SetDebug(true);
        Store.Get().listener = this;
        Store.Get().Initialize(aProducts);
    }

    void OnDestroy()
    {
        Store.Get().Close();
    }

    #region IAP CallBacks
    public void CallBack(List<SKProduct> products)
    {
        Debug.Log("[IAP]: " + products.Count);
        if (IAPGenericButton != null)
        {
            // Generated buttons are named from 3 upward in the order products arrive, for example
            // 3_title, then 4_title.
            int index = 3;
            List<IAPButton> bts = new List<IAPButton>();
            foreach (SKProduct p in products)
            {
                GameObject go;
                if (p.ProductIdentifier.Equals("dralalia0004.iap.001"))
                {
                    go = removeAds;
                    go.SetActive(true);
                }
                else if (p.ProductIdentifier.Equals("dralalia0004.iap.002"))
                {
                    go = doubleCoins;
                    go.SetActive(true);
                }
                else
                {
                    go = (GameObject)Instantiate(IAPGenericButton);
                    // Parented under this object and reset to zero position and unit scale so the
                    // UITable can lay it out.
                    go.transform.parent = this.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.name = index + "_" + p.Title;
                    go.SetActive(true);
                    IAPButton ibt = go.GetComponentInChildren<IAPButton>();
                    // The coin amount is taken from the number found in the product title by
                    // Utils.
                    ibt.coinsNum = Utils.GetNumbricInString(p.Title);
                    bts.Add(ibt);
                    index++;
                }
                // Runs for dedicated and generated buttons alike, so every product reaches its
                // IAPButton.
                go.GetComponentInChildren<IAPButton>().SetProduct(p);
            }

            // Only generated buttons are numbered, from 1 in arrival order; with seven generic
            // products they get 1 through 7.
            for (int i = 0; i < bts.Count; i++)
            {
                bts[i].SetSpriteNum(i + 1);
            }
            // Called after all buttons exist so the table lays them out together.
            this.gameObject.GetComponent<UITable>().Reposition();
        }
        // Runs even when IAPGenericButton is unset, so the progress panel is always hidden.
        PopupPanelsController.instance.ShowProgressingPanel(false);
    }

    public void OnError(String errorMsg)
    {
        Debug.Log("[IAP]: " + errorMsg);
        PopupPanelsController.instance.ShowProgressingPanel(false);
    }

    public void OnReady(Store.Response r)
    {
        Debug.Log("OnReady " + r);
        if (r.ok)
        {
            Debug.Log("Is available");
        }
        else
        {
            Debug.Log("Is not available");
        }
    }

    public void OnDebug(String msg)
    {
        Debug.Log("Debug '" + msg + "'");
    }

    public void OnInfo(Store.InfoResponse r)
    {
        Debug.Log("ProductInfo " + r);
        aInfo++;
        SKProduct p = new SKProduct();
        p.ProductIdentifier = r.productSku;
        // The title goes through Utils before it is stored, and CallBack later reads the coin
        // amount from that stored title.
        p.Title = Utils.GetTitleInProductTitle(r.productTitle);
        p.FullPrice = r.productPrice;
        p.Description = r.productDescription;
        products.Add(p);
        // With nine requested ids, CallBack runs on the ninth OnInfo call and not before.
        if (aInfo == aProducts.Length)
        {
            CallBack(products);
        }
    }

    public void OnPurchase(Store.PurchaseResponse r)
    {
        Debug.Log("OnPurchase " + r);
    }

    public void OnConsume(Store.ConsumeResponse r)
    {
        Debug.Log("OnConsume " + r);
    }
    #endregion
}
