using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GlobalAttackTests : GameTest
{
    // From the map with Iceland and Canada unlocked: the country's confirm panel, then OK.
    void Attack(string country)
    {
        Start("MapButton", d => d.countrySerialNumber = 2);
        Do("click " + country + "Label", "click AttackOK");
    }

    static GlobalAttack Country(string name) { return Find(name).GetComponent<GlobalAttack>(); }

    static bool Focused(string country) { return Vector3.Distance(Find(country).transform.position, Find("DragAbleCamera").transform.position) < 1; }

    // Unlocked countries shown, defeated ones dotted, the camera on the current one; attack mode: the attacked one and the buttons
    [Fact]
    public void MapShowsTheCountries()
    {
        Start("MapButton", d => { d.countrySerialNumber = 3; d.defeatedCountries = "Iceland;"; });
        Assert.Null(Find("Egypt"));
        Assert.True(Country("Iceland").dot.activeSelf);
        Assert.False(Country("Canada").dot.activeSelf);
        Assert.True(Focused("Brazil"));
        Assert.Null(Find("StatusButton"));
        Assert.Null(Find("FallbackButton"));
        Do("click CanadaLabel", "click AttackOK", "button MapButton");
        Assert.True(Focused("Canada"));
        Assert.NotNull(Find("StatusButton"));
        Assert.NotNull(Find("FallbackButton"));
    }

    // A country's confirm panel; OK enters attack mode and the attack scene
    [Fact]
    public void AttackACountry()
    {
        Start("MapButton");
        Do("click IcelandLabel");
        Assert.Contains("+ GlobalAttackConform \"Iceland\" \"10\" \"2Min\" \"120 EXP\"", Out);
        Do("click AttackOK");
        Assert.Equal("GlobalAttackGameSense", Application.loadedLevelName);
        Assert.True(Doc.isInGlobalAttackMode);
        Assert.Equal("Iceland", Doc.country.countryName);
    }

    // OK without the entry coins; on the country under attack back to its game; on another the switch question
    [Fact]
    public void AttackOKBranches()
    {
        Start("MapButton", d => { d.userCoins = 9; d.countrySerialNumber = 2; });
        Do("click IcelandLabel", "click AttackOK");
        Assert.Contains("You don't have enough Coins to take down this country!", Out);
        Assert.False(Doc.isInGlobalAttackMode);
        Doc.userCoins = 100;
        Do("click NotEnoughOK", "click IcelandLabel", "click AttackOK", "table addUserCoins 5", "button MapButton", "click IcelandLabel", "click AttackOK");
        Assert.Equal("GlobalAttackGameSense", Application.loadedLevelName);
        Assert.Equal(25, Doc.country.hpLeft);
        Do("button MapButton", "click CanadaLabel", "click AttackOK");
        Assert.Contains("Currently you are attacking [FFFF33]Iceland[-]", Out);
        Do("click ConformOK");
        Assert.Equal("GlobalAttackGameSense", Application.loadedLevelName);
        Assert.Equal(60, Doc.country.hpLeft);
    }

    // Coins won lower the HP (an EXP each 20), the timer counts down, the spent time up, the report shows them
    [Fact]
    public void AttackPlay()
    {
        Attack("Canada");
        Do("tap 0 0", "table addUserCoins 20", "wait 2");
        Assert.Equal("40/60", Text("HPLabel"));
        Assert.InRange(Find("HP").GetComponent<UISlider>().sliderValue, 0.66f, 0.8f);
        Assert.Equal(1, Doc.experience);
        Assert.Equal(99, Doc.userCoins);
        Assert.Equal("14m57s", Text("TimerLabel"));
        Assert.Equal("3s", Text("SpentTime"));
        Do("click BattleFileReportButton");
        Assert.Contains("+ BattlefieldReportPanel(Clone) \"Battlefield report\" \"3s\" \"1\" \"40\" \"150 EXP\"", Out);
    }

    // A timeout brings the alert and a quarter of the EXP; a win with time left the full EXP
    [Theory]
    [InlineData(125, "[FF0000]30 EXP", 31)]
    [InlineData(70, "120 EXP", 121)]
    public void AwardDependsOnTheTime(int seconds, string exp, int awarded)
    {
        Attack("Iceland");
        Do("wait " + seconds);
        Assert.Equal(seconds > 120, Out.Contains("+ AlertPanel(Clone) \"You'v been out of time, your award will be decreased!\""));
        Do("table addUserCoins 30");
        Assert.Equal(exp, Text("Exp"));
        Do("click VictoryOK");
        Assert.Equal(awarded, DocumentObject.ExpsPerLevel * (Doc.userLevel - 1) + Doc.experience);
    }

    // HP 0 stops time under the victory panel; OK → map: EXP, the country dotted and recorded once, the next unlocked, the table reset
    [Fact]
    public void VictoryConquersTheCountry()
    {
        Attack("Canada");
        Do("tap 0 0", "table addUserCoins 60");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("150 EXP", Text("Exp"));
        Assert.Equal("1", Text("Battle"));
        Do("click VictoryOK", "wait 1");
        Assert.Equal("GlobalAttack", Application.loadedLevelName);
        Assert.Equal(151, DocumentObject.ExpsPerLevel * (Doc.userLevel - 1) + Doc.experience);
        Assert.True(Country("Canada").dot.activeSelf);
        Assert.NotNull(Find("Brazil"));
        Assert.Equal(3, Doc.countrySerialNumber);
        Assert.False(Doc.isInGlobalAttackMode);
        Assert.False(File.Exists(Path.Combine(Host.dataPath, "coins.xml")));
        Do("click CanadaLabel", "click AttackOK", "table addUserCoins 60", "click VictoryOK");
        Assert.Equal("Canada;", Doc.defeatedCountries);
        Assert.Equal(3, Doc.countrySerialNumber);
    }

    // The last country's fall moves the serial number past every country; the map still shows
    [Fact]
    public void LastCountryFalls()
    {
        Start("MapButton", d => { d.countrySerialNumber = 6; d.userCoins = 1000; });
        Do("click RussiaLabel", "click AttackOK", "table addUserCoins 400", "click VictoryOK", "wait 1", "button BackButton", "button MapButton");
        Assert.Equal(7, Doc.countrySerialNumber);
        Assert.True(Country("Russia").dot.activeSelf);
        Assert.DoesNotContain("Exception", Out);
    }

    // Fall back asks, shows the defeated panel, and OK leaves attack mode for normal play on a reset table
    [Fact]
    public void FallBack()
    {
        Attack("Iceland");
        Do("tap 0 0", "button BankButton", "button BackButton", "button FallbackButton");
        Assert.Equal(1, GameController.instance.parentCoinObject.transform.childCount);
        Assert.Contains("You are attacking [FFFF33]Iceland[-]. Are you sure you want to abort the attack?", Out);
        Do("click ConformOK");
        Assert.NotNull(Find("DefeatedLabel"));
        Do("click DefeatedOK");
        Assert.Equal("NomalGameSense", Application.loadedLevelName);
        Assert.False(Doc.isInGlobalAttackMode);
        Assert.Null(Doc.country);
        Assert.Equal(0, GameController.instance.parentCoinObject.transform.childCount);
    }

    // AwardExps raises the level per 100 and broadcasts LevelUp; at and past the top (levelCollections.Count) the level stays
    [Theory]
    [InlineData(1, 99, 1, 99)]
    [InlineData(1, 250, 3, 50)]
    [InlineData(14, 250, 15, 150)]
    [InlineData(15, 100, 15, 100)]
    public void ExperienceRaisesTheLevel(int level, int exp, int newLevel, int left)
    {
        Start("PlayButton", d => d.userLevel = level);
        DocumentObject.instance.AwardExps(exp);
        Assert.Equal(newLevel, Doc.userLevel);
        Assert.Equal(left, Doc.experience);
        Assert.Equal(6 * newLevel, GameController.instance.currentLevelCanDropCollections.Count);
    }
}
