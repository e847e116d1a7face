using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    static void Due(Document d, int seconds) { d.lastExitTime = SensesController.instance.internetTime.Value.AddSeconds(-seconds).ToFileTimeUtc().ToString(); }

    // Checking the boxes mutes and is saved; the boxes show the stored flags; nothing sounds while muted
    [Fact]
    public void MuteSwitchesAreSavedAndShown()
    {
        Start();
        Do("check MusicCheckBox");
        Assert.True(Document.Load().isMuteMusic);
        Do("check SoundCheckBox");
        Assert.True(Document.Load().isMuteSound);
        int mark = Out.Length;
        Do("button StoreButton", "button BackButton", "click TimeDeliveryCoins");
        Assert.True(Find("MusicCheckBox").GetComponent<UICheckbox>().isChecked && Find("SoundCheckBox").GetComponent<UICheckbox>().isChecked);
        Assert.DoesNotContain("music:", Out.Substring(mark));
        Assert.DoesNotContain("sound:", Out.Substring(mark));
    }

    // Coins due → "Collect N coins!" → OK adds them and restarts the clock
    [Fact]
    public void CollectTheTimeTax()
    {
        Start(null, d => Due(d, 630));
        Do("click TimeDeliveryCoins");
        Assert.Contains("\"Collect 50 coins!\"", Out);
        Do("click TaxOK", "click TimeDeliveryCoins");
        Assert.Equal(150, Doc.userCoins);
        Assert.Contains("You need to wait at least", Out);
    }

    // 5 coins per whole CoinTime, at most CoinCapacity, else the wait alert with the time left
    [Theory]
    [InlineData(630, 5, "Collect 60 coins!", "TaxOK", 160)]
    [InlineData(6000, 0, "Collect 100 coins!", "TaxOK", 200)]
    [InlineData(20, 0, "You need to wait at least 40s to earn 5 coins!", "AlertOK", 100)]
    public void TaxSumCapAndWait(int seconds, int conscription, string text, string ok, int coins)
    {
        Start(null, d => { Due(d, seconds); d.skills.Conscription = conscription; });
        Do("click TimeDeliveryCoins", "click " + ok);
        Assert.Contains("\"" + text + "\"", Out);
        Assert.Equal(coins, Doc.userCoins);
    }

    // No internet time → the retry prompt; the retry waits for the time, and asks again when none comes
    [Fact]
    public void OfflineTaxAsksToRetry()
    {
        Host.reachability = NetworkReachability.NotReachable;
        Start();
        Do("click TimeDeliveryCoins", "click ConformOK", "wait 9");
        Assert.Null(Find("ConformPanel(Clone)"));
        Do("wait 1");
        Assert.Equal(2, Out.Split("+ ConformPanel(Clone) \"You must connect").Length - 1);
        Host.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Do("click ConformOK");
        Player.AwaitInternetTime();
        Do("wait 1");
        Assert.Contains("You need to wait at least", Out);
        Assert.Equal(2, Out.Split("+ ConformPanel(Clone) \"You must connect").Length - 1);
    }

    // The first-start hint shows only when coins are due and goes on collecting
    [Fact]
    public void FirstStartHint()
    {
        Start();
        Do("wait 0.1");
        Assert.Null(Find("TapHereHint(Clone)"));
        Due(Doc, 630);
        Do("button StoreButton", "button BackButton");
        Assert.NotNull(Find("TapHereHint(Clone)"));
        Do("click TimeDeliveryCoins", "click TaxOK");
        Assert.Null(Find("TapHereHint(Clone)"));
    }

    // ChartBoost on start only with ads on and online
    [Theory]
    [InlineData(true, true, true)]
    [InlineData(false, true, false)]
    [InlineData(true, false, false)]
    public void ChartBoostOnStart(bool ad, bool online, bool shown)
    {
        if (!online) Host.reachability = NetworkReachability.NotReachable;
        new Document { ad = ad }.Save();
        Start();
        Host.Frame();
        Assert.Equal(shown, Out.Contains("[ChartBoost] interstitial shown"));
    }

    // The TapForTap wall and the help panel
    [Fact]
    public void AppWallAndHelp()
    {
        Start();
        Do("click TabForTabButton", "click HelpButton");
        Assert.Contains("[TapForTap] app wall shown", Out);
        Assert.NotNull(Find("HelpPanel(Clone)"));
    }

    // OK callbacks run and the panels go; confirm runs OK or Cancel; the progress panel is reused
    [Fact]
    public void Popups()
    {
        Start();
        PopupPanelsController p = PopupPanelsController.instance;
        int ok = 0, cancel = 0;
        p.ShowAlert("a", () => ok++);
        p.ShowMessage("m", () => ok++);
        p.ShowGetTax("t", () => ok++);
        p.ShowConformPanel("c", () => ok++, () => cancel++);
        Do("click AlertOK", "click MessageOK", "click TaxOK", "click ConformOK");
        p.ShowConformPanel("c", () => ok++, () => cancel++);
        Do("click ConformCancel");
        Assert.Equal(4, ok);
        Assert.Equal(1, cancel);
        foreach (string panel in new[] { "AlertPanel", "MessagePanel", "GetTaxPanel", "ConformPanel" }) Assert.Null(Find(panel + "(Clone)"));
        p.ShowProgressingPanel(true);
        GameObject progress = Find("ProgressingPanel(Clone)");
        p.ShowProgressingPanel(false);
        Assert.Null(Find("ProgressingPanel(Clone)"));
        p.ShowProgressingPanel(true);
        Assert.Same(progress, Find("ProgressingPanel(Clone)"));
    }
}
