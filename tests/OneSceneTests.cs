/*
 * Tests the screen switching of a single-scene UI by building every panel under one UI Root, then
 * broadcasting button clicks and panel messages through Messenger and advancing Host's simulated
 * time. Build makes the scene fresh for each test and wires each panel's TweenAlpha end back to
 * UISwitcher. Click spaces clicks so each one is taken. Showing reads UISwitcher's panel fields by
 * reflection so that the asserts can compare active panels as one string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using B = ButtonsDefinition;

public class OneSceneTests : GameTest
{
    /// <summary>
    /// Each name must match a public UISwitcher field, spelled as that field is, because Build and
    /// Showing look the fields up with GetField; the order here sets the order of names in
    /// Showing's result.
    /// </summary>
    static readonly string[] panels = { "mainPanel", "bankPanel", "collectionPanel", "storePanle", "commonPanel", "gameingUIPanel", "globalAttackGameUIPanel", "pasulePanel", "globalAttackPanel", "processingPanel", "alertPanle", "conformPanel", "globalAttackConformPanel", "collectionDetailPanle", "globalAttackResultPanel", "battlefieldReportPanel" };
    /// <summary>
    /// Set by Build and read by every test after it.
    /// </summary>
    UISwitcher ui;

    static GameObject Make(string name, Transform parent, params Type[] components) { return Scenes.Make(name, parent, components); }

    /// <summary>
    /// Adds a child named "Label" carrying a UILabel and returns that UILabel for a panel's text
    /// field to point at.
    /// </summary>
    static UILabel Label(GameObject parent) { return Make("Label", parent.transform, typeof(UILabel)).GetComponent<UILabel>(); }

    static GlobalAttackModel Country(string name, int serial)
    {
        // ShowsPanels expects "Canada 10 2Min 120 EXP" from these numbers: enterCoins 10,
        // timeTotal 2 and baseAwardExp 120.
        return new GlobalAttackModel { countryName = name, serialNumber = serial, hpTotal = 30, hpLeft = 30, timeTotal = 2, timeLeft = 2, enterCoins = 10, baseAwardExp = 120 };
    }

    // The one-scene layout: the game and, over it, every panel with a tween whose end turns the left (or other gaming) panel off.
    void Build(bool attack)
    {
        // Host keeps the scene in static members that every test shares, so the reset has to come
        // before anything is built.
        Host.Reset();
        Host.Build(() =>
        {
            // ShowsPanels later expects a "level1(Clone)" of this prefab under the object tagged
            // CollectionDetailObject.
            Collection piece = new Collection { name = "level1", collection = Host.Prefab(Make("level1", null, typeof(Rigidbody), typeof(MeshCollider))) };
            Make("DocumentObject", null, typeof(DocumentObject)).GetComponent<DocumentObject>().levelCollections.Add(new LevelCollections { level = 1, collections = new[] { piece } });
            Make("AudioController", null, typeof(AudioController));
            Make("GameController", null, typeof(GameController)).GetComponent<GameController>().nomalCoin = Host.Prefab(Make("jinbi", null));
            ui = Make("UISwitcher", null, typeof(UISwitcher)).GetComponent<UISwitcher>();
            ui.mainCamera = Make("Main Camera", null);
            Transform root = Make("UI Root", null, typeof(UIRoot)).transform;
            foreach (string f in panels)
            {
                TweenAlpha t = Make(f, root, typeof(TweenAlpha)).GetComponent<TweenAlpha>();
                t.eventReceiver = ui.gameObject;
                // Only gameingUIPanel and globalAttackGameUIPanel contain "UIPanel" and so call
                // DeactiveGamingPanel when their tween ends; every other panel calls
                // DeactivePreviousPanel.
                t.callWhenFinished = f.Contains("UIPanel") ? "DeactiveGamingPanel" : "DeactivePreviousPanel";
                // Only these two panels start active, yet the first assert of SwitchesScreens
                // expects Showing to be just "mainPanel" after Build's 0.5 s run.
                t.gameObject.SetActive(f == "mainPanel" || f == "globalAttackConformPanel");
                // Stores the panel in the UISwitcher field with the same name, which is the field
                // Showing later reads back.
                typeof(UISwitcher).GetField(f).SetValue(ui, t.gameObject);
            }
            ui.alertPanle.AddComponent<AlertPanel>();
            Label(ui.alertPanle);
            ui.conformPanel.AddComponent<ConformPanel>().label = Label(ui.conformPanel);
            // The four labels are siblings with the same name, so the test reaches each of them
            // only through its field on the component.
            GlobalAttackConform c = ui.globalAttackConformPanel.AddComponent<GlobalAttackConform>();
            c.country = Label(ui.globalAttackConformPanel);
            c.coinsLimite = Label(ui.globalAttackConformPanel);
            c.time = Label(ui.globalAttackConformPanel);
            c.exp = Label(ui.globalAttackConformPanel);
            // ShowsPanels reads this label's text through Text("Bonus").
            Make("Bonus", ui.collectionDetailPanle.transform, typeof(CollectionLabel), typeof(UILabel));
            Make("Model", null).tag = "CollectionDetailObject";
            GlobalAttackPanel map = ui.globalAttackPanel.AddComponent<GlobalAttackPanel>();
            map.countries = Make("Countries", map.transform);
            map.statusButton = Make("StatusButton", map.transform);
            map.fallBackButton = Make("FallbackButton", map.transform);
            foreach (string name in new[] { "Iceland", "Canada" })
            {
                GlobalAttack ga = Make(name, map.countries.transform, typeof(GlobalAttack)).GetComponent<GlobalAttack>();
                ga.country = Country(name, name == "Iceland" ? 1 : 2);
                (ga.dot = Make("Dot", ga.transform, typeof(TweenAlpha))).SetActive(false);
            }
            Make("DragAbleCamera", null, typeof(UICamera), typeof(UIViewport), typeof(SmoothMove)).tag = "DragAbleCamera";
        });
        // Attack mode is set after the objects exist and before the first run, so the scene's
        // first frames already see it.
        if (attack) Attack();
        Host.Run(0.5f);
    }

    static void Attack()
    {
        Doc.isInGlobalAttackMode = true;
        Doc.country = Country("Iceland", 1);
    }

    // Clicks past the 0.3 s guard, letting the tweens end.
    static void Click(params B[] buttons)
    {
        // Each broadcast is followed by 0.4 s, so Click(PauseButton, BankButton, BackButton) gives
        // three clicks that each clear the guard.
        foreach (B b in buttons)
        {
            Messenger.Broadcast("ButtonClick", b);
            Host.Run(0.4f);
        }
    }

    // The active panels.
    string Showing() { return string.Join(" ", Array.FindAll(panels, f => { GameObject go = (GameObject)typeof(UISwitcher).GetField(f).GetValue(ui); return go && go.activeSelf; })); }

    // Play, Pause, Resume, Bank/Store/Collections and Back (to the game or the pause), Menu; a second click within 0.3 s is ignored
    [Fact]
    public void SwitchesScreens()
    {
        Build(false);
        Assert.Equal(new object[] { 0f, "mainPanel" }, new object[] { Time.timeScale, Showing() });
        // No time passes after Play, so the Bank click inside Click lands within the guard and is
        // ignored, which the next assert checks by finding the game panel and timeScale 1.
        Messenger.Broadcast("ButtonClick", B.PlayButton);
        Click(B.BankButton);
        Assert.Equal(new object[] { 1f, "gameingUIPanel", false }, new object[] { Time.timeScale, Showing(), GameController.Instance().isPasule });
        Click(B.PauseButton);
        Assert.Equal(new object[] { 0f, "gameingUIPanel pasulePanel" }, new object[] { Time.timeScale, Showing() });
        Click(B.ResumeButton);
        Assert.Equal(new object[] { 1f, "gameingUIPanel", false }, new object[] { Time.timeScale, Showing(), GameController.Instance().isPasule });
        Click(B.BankButton);
        // Bank opened from the game shows commonPanel alongside and sets timeScale to 0.
        Assert.Equal(new object[] { 0f, "bankPanel commonPanel" }, new object[] { Time.timeScale, Showing() });
        Click(B.BackButton);
        Assert.Equal(new object[] { 1f, "gameingUIPanel" }, new object[] { Time.timeScale, Showing() });
        foreach (KeyValuePair<B, string> p in new Dictionary<B, string> { { B.StoreButton, "storePanle" }, { B.CollectionButton, "collectionPanel" } })
        {
            Click(p.Key);
            Assert.Equal(p.Value + " commonPanel", Showing());
            Click(B.BackButton);
            Assert.Equal("gameingUIPanel", Showing());
        }
        // Bank opened from the pause panel, and Back from it, return to the pause with the main
        // camera still active.
        Click(B.PauseButton, B.BankButton, B.BackButton);
        Assert.Equal(new object[] { 0f, "gameingUIPanel pasulePanel", true }, new object[] { Time.timeScale, Showing(), ui.mainCamera.activeSelf });
        Click(B.MenuButton);
        Assert.Equal("mainPanel", Showing());
        // After Menu the back queue holds only the main panel.
        Assert.Equal(new[] { ui.mainPanel }, ui.backQueue);
    }

    // The alert (plain, attack, with callback), confirm, progress, collection-detail, attack-confirm, result and report panels
    [Fact]
    public void ShowsPanels()
    {
        Build(true);
        bool alerted = false, confirmed = false, attacked = false;
        Messenger.Broadcast("ShowGlobalAttackAlertPanle", "Out of time");
        Assert.Equal("Out of time", ui.alertPanle.GetComponentInChildren<UILabel>().text);
        Messenger.Broadcast<string, Callback>("ShowAlertPanleWithCallBack", "Hello", () => alerted = true);
        // The alert's OK message runs the callback given with "ShowAlertPanleWithCallBack", which
        // sets alerted.
        ui.alertPanle.SendMessage("OnOKClicked");
        Messenger.Broadcast<string, Callback, Callback>("ShowConformPanel", "Sure?", () => confirmed = true, null);
        Assert.Equal("Sure?", ui.conformPanel.GetComponent<ConformPanel>().label.text);
        ui.conformPanel.SendMessage("OnConform");
        Messenger.Broadcast<GlobalAttackModel, Callback, Callback>("ShowGlobalAttactConformPanel", Country("Canada", 2), () => attacked = true, null);
        GlobalAttackConform c = ui.globalAttackConformPanel.GetComponent<GlobalAttackConform>();
        Assert.Equal("Canada 10 2Min 120 EXP", string.Join(" ", c.country.text, c.coinsLimite.text, c.time.text, c.exp.text));
        // Runs the OK callback passed with the broadcast above, which sets attacked.
        c.OKClicked();
        Assert.Equal(new[] { true, true, true }, new[] { alerted, confirmed, attacked });
        Messenger.Broadcast("ShowProgressingPanel", true);
        Messenger.Broadcast<string, int>("ShowCollectionDetailPanel", "level1", 1);
        Messenger.Broadcast("ShowGlobalAttackResultPanel");
        Messenger.Broadcast("ShowBattlefieldReportPanel");
        // One frame runs before the active panels are read.
        Host.Frame();
        // The alert and confirm panels are missing here after their OK handlers, while mainPanel
        // stays on beneath the other panels.
        Assert.Equal("mainPanel processingPanel globalAttackConformPanel collectionDetailPanle globalAttackResultPanel battlefieldReportPanel", Showing());
        Assert.Equal("Base amount of War Tax : -2 sec", Text("Bonus"));
        Assert.True(Find("Model").transform.FindChild("level1(Clone)"));
        Messenger.Broadcast("ShowProgressingPanel", false);
        Assert.False(ui.processingPanel.activeSelf);
    }

    // The attack gaming panel in attack mode; Map and back; the abort's confirm switches to the normal panel; a defeat shows the map
    [Fact]
    public void AttackModeAndDefeat()
    {
        Build(true);
        // In attack mode Play opens the attack gaming panel instead of gameingUIPanel.
        Click(B.PlayButton);
        Assert.Equal("globalAttackGameUIPanel", Showing());
        Click(B.MapButton);
        Assert.Equal(new object[] { 0f, "globalAttackGameUIPanel globalAttackPanel" }, new object[] { Time.timeScale, Showing() });
        Click(B.GlobalAttackBackButton);
        Assert.Equal(new object[] { 1f, false }, new object[] { Time.timeScale, GameController.Instance().isPasule });
        Click(B.FallbackButton);
        Assert.Equal(new object[] { 0f, "globalAttackGameUIPanel conformPanel" }, new object[] { Time.timeScale, Showing() });
        ui.conformPanel.SendMessage("OnConform");
        // The 0.4 s run lets the confirm panel's tween end, and that end switches the game to the
        // normal gaming panel.
        Host.Run(0.4f);
        Assert.Equal(new object[] { 1f, false, "gameingUIPanel" }, new object[] { Time.timeScale, Doc.isInGlobalAttackMode, Showing() });
        Attack();
        Messenger.Broadcast("DefeatACountry");
        // The defeat pauses the game, shows the map, appends "Iceland;" to the defeated list and
        // moves the serial number from Iceland's 1 to 2.
        Assert.Equal(new object[] { 0f, "globalAttackPanel", "Iceland;", 2 }, new object[] { Time.timeScale, Showing(), Doc.defeatedCountries, Doc.countrySerialNumber });
    }
}
