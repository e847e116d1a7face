using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TableTests : GameTest
{
    static GameController Table { get { return GameController.instance; } }

    static int Pieces(GameObject parent) { return parent.transform.childCount; }

    static Model Piece(string name, ModelTypeEnum type, float y)
    {
        Model m = new Model { name = name };
        m.SetType(type);
        m.SetPosition(new Vector3(0, y, 0));
        m.SetRotation(Quaternion.identity);
        return m;
    }

    // The highest value f gives over the next seconds of frames.
    static float Max(Func<float> f, float seconds)
    {
        float max = f();
        for (int i = 0; i < seconds / Host.step; i++)
        {
            Host.Frame();
            max = Mathf.Max(max, f());
        }
        return max;
    }

    // The table is saved on leaving for another screen, Menu and pause, and restored on entering
    [Fact]
    public void TableIsSavedAndRestored()
    {
        Start("PlayButton");
        Do("tap 0 0", "table DropRaidCoin", "table DropACollection", "button BankButton", "button BackButton");
        Assert.Equal("NomalGameSense", Application.loadedLevelName);
        Assert.Equal(1, Pieces(Table.parentCoinObject));
        Assert.Equal("RaidCoin", Table.parentSpecialCoinObject.transform.GetChild(0).name);
        Assert.Contains(Table.currentLevelCanDropCollections, c => c.name == Table.parentCollectionObject.transform.GetChild(0).name);
        Do("tap 0 0", "button MenuButton", "button PlayButton");
        Assert.Equal(2, Pieces(Table.parentCoinObject));
        Do("tap 0 0", "pause");
        Assert.Equal(5, CoinDB.Instance.LoadCoinsTransform().Count);
    }

    // Pieces below y -5 are dropped on load; special coins by their prefab, collections of the level's list only
    [Fact]
    public void LoadDropsFallenAndUnknownPieces()
    {
        Start();
        CoinDB.Instance.SaveModels(new List<Model> { Piece("jinbi", ModelTypeEnum.NomalCoinType, -5), Piece("jinbi", ModelTypeEnum.NomalCoinType, -5.1f),
            Piece("ShakeCoin", ModelTypeEnum.SpecialCoinType, 1), Piece("RaidCoin", ModelTypeEnum.SpecialCoinType, -6),
            Piece("level1", ModelTypeEnum.CollectionType, 1), Piece("level2", ModelTypeEnum.CollectionType, 1) });
        Do("button PlayButton");
        Assert.Equal(1, Pieces(Table.parentCoinObject));
        Assert.Equal("ShakeCoin", Table.parentSpecialCoinObject.transform.GetChild(0).name);
        Assert.Equal(1, Pieces(Table.parentSpecialCoinObject));
        Assert.Equal("level1", Table.parentCollectionObject.transform.GetChild(0).name);
        Assert.Equal(1, Pieces(Table.parentCollectionObject));
    }

    // A tap spends a coin and one of the five drop slots; the slots refill over time
    [Fact]
    public void TapSpendsACoinAndASlot()
    {
        Start("PlayButton");
        Do("tap 0 0", "tap 0 0", "tap 0 0", "tap 0 0", "tap 0 0", "tap 0 0");
        Assert.Equal(95, Doc.userCoins);
        Assert.Equal(5, Pieces(Table.parentCoinObject));
        Do("wait 5", "tap 0 0");
        Assert.Equal(94, Doc.userCoins);
    }

    // No coins shows the not-enough panel; a paused table takes no taps
    [Fact]
    public void TapWithoutCoinsOrWhilePausedDropsNothing()
    {
        Start("PlayButton", d => d.userCoins = 0);
        Do("tap 0 0");
        Assert.Contains("+ NotEnoughCoinsPanel(Clone) \"You don't have enough coins!\"", Out);
        Doc.userCoins = 10;
        Do("click NotEnoughOK", "click PasuleButton", "tap 0 0");
        Assert.Equal(10, Doc.userCoins);
        Assert.Equal(0, Pieces(Table.parentCoinObject));
    }

    // The horn's free coins with its bar, for hornFreeCoinTime seconds
    [Fact]
    public void HornGivesFreeCoinsWithItsBar()
    {
        Start("PlayButton");
        Assert.Null(Find("FreeCoinProgress"));
        Do("table freeCoinsTimeStart", "tap 0 0");
        Assert.Equal(100, Doc.userCoins);
        Assert.Equal(1, Pieces(Table.parentCoinObject));
        Assert.InRange(Find("FreeCoinProgress").GetComponent<UISlider>().sliderValue, 0.01f, 0.2f);
        Do("wait 15", "tap 0 0");
        Assert.Null(Find("FreeCoinProgress"));
        Assert.Equal(99, Doc.userCoins);
    }

    // Coins won are added; the tutorial count brings the map button and its arrow; the raid count drops the raid coin
    [Fact]
    public void CoinsWonCountForTutorialAndRaid()
    {
        Start("PlayButton");
        Assert.Null(Find("MapButton"));
        Do("table addUserCoins 30");
        Assert.Equal(130, Doc.userCoins);
        Assert.Null(Find("MapButton"));
        Do("table addUserCoins 20");
        Assert.NotNull(Find("MapButton").transform.Find("Arrow(Clone)"));
        Assert.Null(Find("RaidCoin"));
        Do("table addUserCoins 150");
        Assert.NotNull(Find("RaidCoin"));
        Assert.True(Doc.isRaidCoinNeedToDrop);
    }

    // The fourth quick win picks a special coin by a number or a Document method's percentage, in the drop area
    [Theory]
    [InlineData("200", "0", "ShakeCoin")]
    [InlineData("0", "Tireless", "PushFurtherCoin")]
    public void WinningStreakDropsASpecialCoin(string first, string second, string coin)
    {
        Start("PlayButton", d => d.skills.Tireless = 195);
        string[] percentages = { first, second, "0", "0" };
        for (int i = 0; i < 4; i++) Table.specialCoins[i].percentage = percentages[i];
        Do("table specialCoinSystemJudgement", "table specialCoinSystemJudgement", "table specialCoinSystemJudgement");
        Assert.Equal(0, Pieces(Table.parentSpecialCoinObject));
        Do("table specialCoinSystemJudgement");
        Transform t = Table.parentSpecialCoinObject.transform.GetChild(0);
        Assert.Equal(coin, t.name);
        Assert.InRange(t.position.x, -7, -1);
        Assert.InRange(t.position.z, 4, 9);
        Do("wait 2", "table specialCoinSystemJudgement", "table specialCoinSystemJudgement", "table specialCoinSystemJudgement");
        Assert.Equal(1, Pieces(Table.parentSpecialCoinObject));
    }

    // Shake (queued), PushFurther and ArmyAttack move the shaker, pusher and border
    [Fact]
    public void EffectsMoveTheMachine()
    {
        Start("PlayButton");
        Transform shaker = Find("Shaker").transform, pusher = Find("Pusher").transform, border = Find("Border").transform;
        Do("broadcast Shake", "broadcast Shake");
        Assert.True(Max(() => shaker.position.magnitude, 0.5f) > 0.05f);
        Do("wait 1");
        Assert.Equal(Vector3.zero, shaker.position);
        Assert.InRange(Max(() => pusher.position.z, 4), -8.1f, -7.9f);
        Do("broadcast PushFurther", "broadcast PushFurther");
        Assert.True(Max(() => pusher.position.z, 8) > -5);
        // The second push runs alone; the yo-yo comes back after it.
        PushAndShake machine = Find<PushAndShake>();
        Assert.True(machine.tweener.isComplete && !machine.pushFurtherTweener.isComplete);
        Do("wait 3");
        Assert.False(machine.tweener.isComplete);
        Do("broadcast ArmyAttack", "wait 9");
        Assert.Equal(2.7f, border.localPosition.y, 3);
        Do("wait 2");
        Assert.Equal(0, border.localPosition.y, 3);
    }

    // Airborne drops AirborneCoinNum coins whose parachutes lift them for a while
    [Fact]
    public void AirborneDropsCoinsWithParachutes()
    {
        Start("PlayButton", d => d.skills.BattlefieldSupply = 1);
        Do("broadcast Airborne", "wait 0.5");
        Assert.Contains("sound: airborneEffect", Out);
        Assert.Equal(12, Pieces(Table.parentCoinObject));
        Transform coin = Table.parentCoinObject.transform.GetChild(0);
        Assert.Equal("jinbi", coin.name);
        Assert.NotNull(coin.Find("Parachute"));
        Assert.True(coin.rigidbody.velocity.y > 0);
        Do("wait 1.5");
        Assert.Null(coin.Find("Parachute"));
        Assert.Equal(12, Pieces(Table.parentCoinObject));
    }

    // The raid plays its music, drops special coins every raidSpecialCoinTime, ends after RaidTime and sets the next target
    [Fact]
    public void RaidDropsSpecialCoinsUntilItEnds()
    {
        Start("PlayButton", d => { d.skills.EliteDivision = 2; d.userCoins = 10000; });
        for (int i = 0; i < 4; i++) Table.specialCoins[i].percentage = i == 0 ? "200" : "0";
        Do("table RaidEvent");
        Assert.Contains("music: raidbg", Out);
        Assert.Equal(1, Pieces(Table.parentSpecialCoinObject));
        Do("wait 5");
        Assert.Equal(2, Pieces(Table.parentSpecialCoinObject));
        Do("wait 7");
        Assert.Equal(3, Pieces(Table.parentSpecialCoinObject));
        Assert.Equal(500, Doc.raidEventNeededCoins);
        Assert.True(Out.LastIndexOf("music: gamebg") > Out.IndexOf("music: raidbg"));
        Do("wait 5");
        Assert.Equal(3, Pieces(Table.parentSpecialCoinObject));
    }

    // Collections drop from the level's list (the last one too; none from an empty one), gathered ones are marked, LevelUp widens the list
    [Fact]
    public void CollectionsDropAndAreGathered()
    {
        Start("PlayButton");
        Assert.Equal(6, Table.currentLevelCanDropCollections.Count);
        Do("table DropACollection");
        Assert.Contains(Table.currentLevelCanDropCollections, c => c.name == Table.parentCollectionObject.transform.GetChild(0).name);
        Table.currentLevelCanDropCollections.RemoveRange(2, 4);
        for (int i = 0; i < 40; i++) Table.DropACollection();
        Assert.Contains(Table.parentCollectionObject.GetComponentsInChildren<Transform>(), t => t.name == Table.currentLevelCanDropCollections[1].name);
        Table.currentLevelCanDropCollections.Clear();
        Table.DropACollection();
        Assert.Equal(41, Pieces(Table.parentCollectionObject));
        Do("table GatheredACollection bear");
        Assert.True(Doc.userCollections.bear);
        Assert.Contains("sound: get_collections", Out);
        DocumentObject.instance.AwardExps(200);
        Assert.Equal(18, Table.currentLevelCanDropCollections.Count);
    }

    // The pause button or the app's pause freezes time under the pause panel and ad, once; Resume runs it again
    [Fact]
    public void PauseAndResume()
    {
        Start("PlayButton");
        int n = Out.Length;
        Do("click PasuleButton");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("[AdMob] banner shown", Out.Substring(n));
        Do("click ResumeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PasulePanel(Clone)"));
        Assert.Contains("[AdMob] banner hidden", Out.Substring(n));
        Do("pause", "resume", "pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Single(Host.objects.FindAll(o => o.name == "PasulePanel(Clone)"));
    }

    // The game's and the menu's coin labels count to the new total, and stay there when told to recount
    [Fact]
    public void CoinCountersCountUp()
    {
        Start();
        Doc.userCoins = 600;
        Host.Run(0.1f);
        Assert.InRange(int.Parse(Text("UserCoins")), 101, 599);
        Host.Run(1);
        Assert.Equal("600", Text("UserCoins"));
        Messenger.Broadcast("resetUserCoinsLabel");
        Host.Frame();
        Assert.Equal("600", Text("UserCoins"));
        Do("button PlayButton");
        Table.addUserCoins(400);
        Host.Run(0.1f);
        Assert.InRange(int.Parse(Text("ShowUserCoins")), 601, 999);
        Host.Run(1);
        Assert.Equal("1000", Text("ShowUserCoins"));
    }
}
