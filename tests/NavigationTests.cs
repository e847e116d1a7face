using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NavigationTests : GameTest
{
    // Boot → Coin → MainMenu, the internet time arrives, LoadCoinSense's bar follows its load
    [Fact]
    public void BootReachesMainMenuAndTheBarFollowsTheLoad()
    {
        Start();
        Assert.Matches("(?s)Scene: Boot.*Scene: Coin.*Scene: MainMenu", Out);
        Assert.NotNull(SensesController.instance.internetTime);
        UISlider bar = null;
        Host.Build(() => { LoadCoinSense load = new GameObject("Load").AddComponent<LoadCoinSense>(); bar = load.progress = load.gameObject.AddComponent<UISlider>(); });
        List<float> values = new List<float>();
        for (int i = 0; i < 4; i++)
        {
            Host.Frame();
            values.Add(bar.sliderValue);
        }
        Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f }, values);
        Assert.Equal("Coin", Application.loadedLevelName);
    }

    // Play opens the mode's game; Back from a screen opened in play goes through PlayButton, so the mode decides
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PlayAndBackToTheGameByMode(bool attack)
    {
        string[] games = { "NomalGameSense", "GlobalAttackGameSense" };
        Start("PlayButton", d => { d.isInGlobalAttackMode = attack; d.country = new GlobalAttackModel { countryName = "Iceland", hpTotal = 30, hpLeft = 30, timeTotal = 2, timeLeft = 2 }; });
        Assert.Equal(games[attack ? 1 : 0], Application.loadedLevelName);
        Do("button GetMoreButton");
        Assert.Equal("Bank", Application.loadedLevelName);
        Doc.isInGlobalAttackMode = !attack;
        Do("button BackButton");
        Assert.Equal(games[attack ? 0 : 1], Application.loadedLevelName);
    }

    // Store, Collections, Map and Bank open their scenes; Back pops them in order
    [Fact]
    public void BackPopsTheStackInOrder()
    {
        string[] screens = { "MainMenu", "Store", "Collections", "GlobalAttack", "Bank" };
        Start("StoreButton");
        Do("button CollectionButton", "button MapButton", "button BankButton");
        for (int i = 4; i >= 0; i--)
        {
            Assert.Equal(screens[i], Application.loadedLevelName);
            if (i > 0) Do("button BackButton");
        }
    }

    // Menu saves the table before leaving; Play restores it
    [Fact]
    public void MenuSavesTheTable()
    {
        Start("PlayButton");
        Do("tap 0 0", "button MenuButton");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Single(CoinDB.Instance.LoadCoinsTransform());
        Do("button PlayButton");
        Assert.Equal(1, Find("Coins").transform.childCount);
    }

    // MoreGames and Facebook open their URLs, GameCenter shows the leaderboards
    [Fact]
    public void OutsideLinks()
    {
        Start();
        Do("button MoreGamesButton", "button FacebookButton", "button GameCenterButton");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example+Studio&hl=en", Out);
        Assert.Contains("OpenURL: https://www.facebook.com/ExampleGamePage", Out);
        Assert.Contains("[GameCenter] all leaderboards shown", Out);
    }

    // Back asks to quit; Cancel lets it ask again; OK quits
    [Fact]
    public void BackAsksToQuit()
    {
        Start();
        Do("back");
        Assert.Equal("Quit the game?", Find("ConformPanel(Clone)").GetComponent<ConformPanel>().label.text);
        Do("click ConformCancel", "back", "click ConformOK");
        typeof(QuitGame).GetField("showing", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Assert.True(Host.quitRequested);
    }

    // The exit ad is requested only with ads on
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ExitAdFollowsTheAdFlag(bool ad)
    {
        Start(null, d => d.ad = ad);
        Do("back", "click ConformCancel");
        Assert.Equal(ad, Out.Contains("[PlayHaven] content shown: game_exit"));
    }
}
