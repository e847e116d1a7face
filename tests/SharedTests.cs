using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SharedTests : GameTest
{
    static void Attack(Document d, float minutes)
    {
        d.isInGlobalAttackMode = true;
        d.country = new GlobalAttackModel { countryName = "Iceland", hpTotal = 30, hpLeft = 30, timeTotal = 2000, timeLeft = minutes };
    }

    // Seconds as text, zero parts dropped
    [Theory]
    [InlineData(59, "59s")]
    [InlineData(60, "1m")]
    [InlineData(61, "1m1s")]
    [InlineData(3600, "1h")]
    [InlineData(3725, "1h2m5s")]
    public void SecondsText(int seconds, string text)
    {
        Assert.Equal(text, GlobalAttackTimerLabel.FormatTime(seconds));
    }

    // The attack timer's minutes as text on its label
    [Theory]
    [InlineData(1530f, "1d1h30m")]
    [InlineData(1470f, "24h30m")]
    [InlineData(60f, "60m0s")]
    [InlineData(2.5f, "2m30s")]
    [InlineData(0.5f, "30s")]
    public void MinutesText(float minutes, string text)
    {
        Start("PlayButton", d => Attack(d, minutes));
        Assert.Equal(text, Text("TimerLabel"));
    }

    // The map camera moves smoothly to the country; a pinch zooms it, a step out of 0.3..1.5 is dropped
    [Fact]
    public void MapCamera()
    {
        Start("MapButton");
        GameObject cam = Find("DragAbleCamera");
        Assert.InRange(Vector3.Distance(cam.transform.position, Find("Iceland").transform.position), 0f, 1f);
        Do("pinch 60 10");
        Assert.Equal(0.8f, cam.GetComponent<UIViewport>().fullSize, 3);
        Do("pinch 200 0");
        Assert.Equal(0.8f, cam.GetComponent<UIViewport>().fullSize, 3);
    }

    // The gyro tilts the camera, a special coin explodes once and sends its effect (even when re-enabled), the raid coin turns, parachutes lift then go, the pause panel tweens in
    [Fact]
    public void TablePieces()
    {
        List<Model> table = new List<Model>();
        foreach (string name in new[] { "ShakeCoin", "RaidCoin" })
        {
            Model m = new Model { name = name };
            m.SetPosition(Vector3.zero);
            m.SetRotation(Quaternion.identity);
            m.SetType(ModelTypeEnum.SpecialCoinType);
            table.Add(m);
        }
        CoinDB.Instance.SaveModels(table);
        Start("PlayButton");
        int shakes = 0;
        float turn = Find("RaidCoin").transform.eulerAngles.z;
        Messenger.AddListener("Shake", () => shakes++);
        PlayExplosion explosion = Find("ShakeCoin").GetComponent<PlayExplosion>();
        explosion.enabled = false;
        explosion.enabled = true;
        Do("tilt 0.3 0.5", "wait 1");
        Assert.True(Find("ShakeCoin").transform.FindChild("Explosion(Clone)") && shakes == 1);
        Assert.InRange(Find("Main Camera").transform.eulerAngles.y, 357.4f, 358f);
        Assert.InRange((Find("RaidCoin").transform.eulerAngles.z - turn + 360) % 360, 120f, 150f);
        Do("broadcast Airborne", "wait 0.5");
        Assert.True(Find<Parachute>().transform.parent.rigidbody.velocity.y > 0);
        Do("wait 1.5");
        Assert.Null(Find<Parachute>());
        Do("click PasuleButton");
        Assert.True(Find("PasulePanel(Clone)").GetComponent<TweenAlpha>().tweenFactor > 0);
    }

    // The first-start hint blinks then goes, iOS objects hide, the attack model shows in attack mode, the defeat text is one of its texts
    [Fact]
    public void PiecesAroundTheTable()
    {
        new Document { lastExitTime = DateTime.UtcNow.AddHours(-1).ToFileTimeUtc().ToString() }.Save();
        Start();
        Do("wait 1.5");
        Assert.False(Find("TapHereHint(Clone)").renderer.enabled);
        Do("wait 0.5");
        Assert.True(Find("TapHereHint(Clone)").renderer.enabled);
        Do("wait 2.5");
        Assert.Null(Find("TapHereHint(Clone)"));
        Host.Build(() => new GameObject("iOSOnly").AddComponent<Platforms>());
        Assert.Null(Find("iOSOnly"));
        Attack(Doc, 2);
        Do("button PlayButton");
        Assert.True(Find("GlobalAttackModel") && !Find("NomalModel"));
        Do("click FallbackButton");
        Assert.Contains(Text("DefeatedLabel"), Find("DefeatedLabel").GetComponent<DefeatedLabels>().text);
    }
}
