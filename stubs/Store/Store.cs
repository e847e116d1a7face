// Stand-in for the in-app billing plugin's Store: answers from a catalog the host hands it; a purchase is
// answered unpaid, and only a test's own PayForTest call pays.
using System.Collections.Generic;

public class Store
{
    public interface Listener
    {
        void OnReady(Response r);
        void OnDebug(string msg);
        void OnInfo(InfoResponse r);
        void OnPurchase(PurchaseResponse r);
        void OnConsume(ConsumeResponse r);
    }

    public class Response
    {
        public bool ok;
        public override string ToString() { return "{ok=" + ok + "}"; }
    }

    public class InfoResponse
    {
        public string productSku, productTitle, productPrice, productDescription;
        public override string ToString()
        {
            return "{sku=" + productSku + ", title=" + productTitle + ", price=" + productPrice + ", description=" + productDescription + "}";
        }
    }

    public class PurchaseResponse : Response
    {
        public string code, productSku, purchaseToken;
        public override string ToString()
        {
            return "{ok=" + ok + ", code=" + code + ", sku=" + productSku + ", token=" + purchaseToken + "}";
        }
    }

    public class ConsumeResponse : Response
    {
        public string productSku;
        public override string ToString() { return "{ok=" + ok + ", sku=" + productSku + "}"; }
    }

    // Host only: the products the store knows.
    public static List<InfoResponse> catalog = new List<InfoResponse>();

    static readonly Store store = new Store();
    public Listener listener;
    bool debug;
    int tokens;
    readonly Dictionary<string, string> paid = new Dictionary<string, string>();

    public static Store Get() { return store; }

    public void SetDebug(bool on) { debug = on; }

    public void Initialize(string[] ids)
    {
        Log("Initialize " + ids.Length + " ids");
        listener.OnReady(new Response { ok = true });
        foreach (string id in ids)
        {
            InfoResponse info = catalog.Find(i => i.productSku == id);
            if (info != null) listener.OnInfo(info);
        }
    }

    public void Purchase(string id)
    {
        Log("Purchase " + id);
        // Every purchase is answered at once as canceled, unpaid and tokenless, unlike a real
        // store, where the buyer can pay.
        listener.OnPurchase(new PurchaseResponse { ok = false, code = "canceled", productSku = id });
    }

    // Test only: the paid answer to a purchase of sku, with a fresh token for Consume.
    public void PayForTest(string sku)
    {
        string token = "token-" + ++tokens;
        paid[token] = sku;
        listener.OnPurchase(new PurchaseResponse { ok = true, code = "ok", productSku = sku, purchaseToken = token });
    }

    public void Consume(string id, string token)
    {
        Log("Consume " + id);
        string sku;
        // Only a token PayForTest issued for this same id consumes, and only once, as it is
        // removed; a real store checks tokens of actual purchases.
        bool ok = token != null && paid.TryGetValue(token, out sku) && sku == id && paid.Remove(token);
        listener.OnConsume(new ConsumeResponse { ok = ok, productSku = id });
    }

    public void Close()
    {
        Log("Close");
        listener = null;
    }

    void Log(string msg)
    {
        if (debug && listener != null) listener.OnDebug(msg);
    }
}
