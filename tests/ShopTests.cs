using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    const string Exit = "content shown: store_exit_without_purchase";

    static string Message() { return Find("MessagePanel(Clone)").GetComponentInChildren<UILabel>().text; }

    // The store's paid answer to the clicked product's button, as IAPButton.OnClick listens.
    static void Pay(string button, string sku)
    {
        Store.Get().listener = Find(button).GetComponent<IAPButton>();
        Store.Get().PayForTest("dralalia0004.iap." + sku);
    }

    // Products become buttons; unpaid closes the progress panel; a paid pack goes through Consume, OK adds its coins
    [Fact]
    public void BankSellsCoinPacks()
    {
        Start("BankButton");
        IAPButton pack = Find("4_2,500 Coins").GetComponent<IAPButton>();
        Assert.True(Find("RemoveAds") && Find("DoubleCoins") && Find("9_250,000 Coins"));
        Assert.Equal(new object[] { "2,500 Coins", "$1.99", 2500, "coins_02" }, new object[] { pack.coins.text, pack.cash.text, pack.coinsNum, pack.coinsSprite.spriteName });
        Do("click 4_2,500 Coins");
        Assert.False(Host.objects.Find(o => o.name == "ProgressingPanel(Clone)").activeSelf);
        Assert.Null(Find("MessagePanel(Clone)"));
        Pay("4_2,500 Coins", "004");
        Assert.Contains("OnConsume {ok=True, sku=dralalia0004.iap.004}", Out);
        Assert.Equal("You have successfully purchased 2,500 Coins.", Message());
        Do("click MessageOK");
        Assert.Equal(2600, Document.Load().userCoins);
    }

    // Remove Ads and Double Coins skip Consume; OK turns ads off or doubles coins, saved
    [Theory]
    [InlineData("RemoveAds", "001")]
    [InlineData("DoubleCoins", "002")]
    public void NonConsumablesSkipConsume(string button, string sku)
    {
        Start("BankButton");
        Do("click " + button);
        Pay(button, sku);
        Assert.DoesNotContain("Consume dralalia0004", Out);
        Assert.StartsWith("You have successfully purchased ", Message());
        Do("click MessageOK");
        Document saved = Document.Load();
        Assert.Equal(new[] { sku == "001", sku == "002" }, new[] { !saved.ad, saved.doubleCoins });
    }

    // Restored ids give one joined message; OK applies both rewards, saved
    [Fact]
    public void RestoreJoinsTheMessage()
    {
        Start("BankButton");
        GameObject button = Host.objects.Find(o => o.name == "IAPRestoreButton");
        Assert.False(button.activeSelf);
        // Its own Awake, held back while Platforms hid it, hides it again on the first showing.
        button.SetActive(true);
        button.SetActive(true);
        IAPRestoreButton restore = button.GetComponent<IAPRestoreButton>();
        restore.OnSuccess("dralalia0004.iap.001");
        restore.OnSuccess("dralalia0004.iap.002");
        Do("wait 0.1");
        Assert.Single(Host.objects.FindAll(o => o.name == "MessagePanel(Clone)"));
        Assert.Equal("You have successfully restored Remove The AD and Double Coins.", Message());
        Do("click MessageOK");
        Assert.Equal(new[] { false, true }, new[] { Document.Load().ad, Document.Load().doubleCoins });
    }

    // The exit ad only on leaving without a purchase while ads are on
    [Theory]
    [InlineData(true, false, true)]
    [InlineData(true, true, false)]
    [InlineData(false, false, false)]
    public void BankExitAd(bool ad, bool buy, bool shown)
    {
        Start("BankButton", d => d.ad = ad);
        Assert.DoesNotContain(Exit, Out);
        if (buy) Pay("3_1,000 Coins", "003");
        Do("button BackButton");
        Assert.Equal(shown, Out.Contains(Exit));
    }

    // The price is paid, the level rises and is saved, the values recompute; short of coins → the panel
    [Fact]
    public void UpgradeASkill()
    {
        Start("StoreButton", d => d.userCoins = 90);
        UISkill row = Find("ArmyAttack").GetComponent<UISkill>();
        Do("click BuyArmyAttack");
        Assert.Equal(new object[] { 70, 1, 12, "80" }, new object[] { Doc.userCoins, Document.Load().skills.ArmyAttack, Doc.ArmyAttackTime, row.price.text });
        Do("click BuyArmyAttack");
        Assert.NotNull(Find("NotEnoughCoinsPanel(Clone)"));
        Assert.Equal(new[] { 70, 1 }, new[] { Doc.userCoins, Doc.skills.ArmyAttack });
    }

    // The price of the current level; level 10 hides the price and the button
    [Theory]
    [InlineData(0, "20")]
    [InlineData(9, "2000")]
    [InlineData(10, null)]
    public void PriceByLevel(int level, string price)
    {
        Start("StoreButton", d => d.skills.Barrack = level);
        UISkill row = Find("Barrack").GetComponent<UISkill>();
        Assert.Equal(new[] { price != null, price != null }, new[] { row.priceGroup.activeSelf, row.buyButton.activeSelf });
        if (price != null) Assert.Equal(price, row.price.text);
    }
}
