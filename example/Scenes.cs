/*
 * Builds every scene from code. Install registers the build list and a builder that Host calls
 * with a scene name. The builder runs one method per scene, then counts the build in loads and
 * prints the scene's name. Install also fills Store.catalog from products. Each scene method
 * creates objects through Make, Add, Label and Button, sets component fields as an inspector
 * would, and passes objects meant for copying through Host.Prefab. Boot creates the lasting
 * controllers and popup prefabs; Game and Map read PopupPanelsController.instance, so they rely on
 * Boot's objects already existing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The build list and one builder per scene: the objects, components and inspector values the scene files hold, with
/// named placeholders for art. Prefabs are made inside the builder and marked with Host.Prefab; the scripts copy them.
/// </summary>
public static class Scenes
{
    // Scenes built so far: Player tells a scene change by it.
    public static int loads;

    // Country, HP, minutes, coins to enter, EXP; the serial number is the row, from 1.
    static readonly string[] countries = { "Iceland 30 2 10 120", "Canada 60 15 50 150", "Brazil 100 30 100 200", "Egypt 150 45 200 250", "India 250 60 400 300", "Russia 400 90 800 400" };
    // The store's products 001..009: title before the app name, price.
    static readonly string[] products = { "Remove Ads|$1.99", "Double Coins|$2.99", "1,000 Coins|$0.99", "2,500 Coins|$1.99", "6,000 Coins|$4.99", "15,000 Coins|$9.99", "40,000 Coins|$19.99", "100,000 Coins|$49.99", "250,000 Coins|$99.99" };

    public static void Install()
    {
        Host.scenes = new List<string> { "Boot", "Coin", "MainMenu", "NomalGameSense", "GlobalAttackGameSense", "GlobalAttack", "Bank", "Store", "Collections" };
        // A name that matches no case builds nothing but is still counted and printed.
        Host.sceneBuilder = name =>
        {
            switch (name)
            {
                case "Boot": Boot(); break;
                // The Coin scene is only a fresh UI root with a "Loading..." label.
                case "Coin": Label("Loading", UI(), "Loading..."); break;
                case "MainMenu": MainMenu(); break;
                case "NomalGameSense": Game(false); break;
                case "GlobalAttackGameSense": Game(true); break;
                case "GlobalAttack": Map(); break;
                case "Bank": Bank(); break;
                case "Store": Shop(); break;
                case "Collections": Collections(); break;
            }
            loads++;
            Console.WriteLine("== Scene: " + name + " ==");
        };
        // Clearing first keeps a repeated Install from doubling the products.
        Store.catalog.Clear();
        for (int i = 0; i < products.Length; i++)
        {
            string[] p = products[i].Split('|');
            // Entry i gets the SKU suffix "00" + (i + 1), so the first product ends in "001", with
            // title "Remove Ads (Example Game)" and price "$1.99". The fixed "00" gives three
            // digits only while there are nine products or fewer.
            Store.catalog.Add(new Store.InfoResponse { productSku = "dralalia0004.iap.00" + (i + 1), productTitle = p[0] + " (Example Game)", productPrice = p[1], productDescription = p[0] });
        }
    }

    /// <summary>
    /// A null parent leaves the object at the root, and components are added in the order given.
    /// </summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// T is added first, then the extras; the result is the T on the new object.
    /// </summary>
    static T Add<T>(string name, Transform parent, params Type[] more) where T : Component
    {
        GameObject go = Make(name, parent, typeof(T));
        foreach (Type t in more) go.AddComponent(t);
        return go.GetComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string text)
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    // A button; with a function, its UIButtonMessage sends it to target.
    static GameObject Button(string name, Transform parent, GameObject target, string function, params Type[] more)
    {
        GameObject go = Make(name, parent, typeof(UIButton));
        // Without a function no UIButtonMessage is added, and the button acts only through its
        // extra components.
        if (function != null)
        {
            UIButtonMessage m = go.AddComponent<UIButtonMessage>();
            m.target = target;
            m.functionName = function;
        }
        foreach (Type t in more) go.AddComponent(t);
        return go;
    }

    // A click hides target (NGUI's UIButtonActivate with state off).
    static void Hide(GameObject button, GameObject target)
    {
        // With state false, the click deactivates target instead of activating it.
        UIButtonActivate hide = button.AddComponent<UIButtonActivate>();
        hide.target = target;
        hide.state = false;
    }

    /// <summary>
    /// Every call makes a new root object named "UI Root".
    /// </summary>
    static Transform UI() { return Make("UI Root", null, typeof(UIRoot)).transform; }

    /// <summary>
    /// The scene's music choice is stored on a root object named SenseMusicObject.
    /// </summary>
    static void Music(AudioController.MusicEnum music) { Add<SenseMusicObject>("SenseMusicObject", null).music = music; }

    // A panel with an AlertPanel, its text and an OK button that closes it (the caller marks it a prefab).
    static GameObject Popup(string name, string ok, string text, params Type[] more)
    {
        // The panel sits at the root because callers turn it into a prefab. Its OK button sends
        // OnOKClicked to the panel itself.
        GameObject panel = Make(name, null, typeof(AlertPanel));
        foreach (Type t in more) panel.AddComponent(t);
        Label("Label", panel.transform, text);
        Button(ok, panel.transform, panel, "OnOKClicked");
        return panel;
    }

    static void Boot()
    {
        // 15 levels of 6 pieces: level N holds "levelN" and the next 5 other names, in CollectionLabel's order.
        DocumentObject doc = Add<DocumentObject>("DocumentObject", null);
        List<string> names = new List<string>();
        // Every UserCollections field whose name does not start with "level" is a candidate, in
        // the order GetFields returns them. There are exactly 75, the 15 × 5 the loop uses.
        foreach (FieldInfo f in typeof(UserCollections).GetFields()) if (!f.Name.StartsWith("level")) names.Add(f.Name);
        for (int level = 1; level <= 15; level++)
        {
            Collection[] row = new Collection[6];
            for (int i = 0; i < 6; i++)
            {
                // Piece 0 is "levelN", and piece i of level N is names[(N - 1) * 5 + i - 1]. For
                // example, level 2 piece 1 takes names[5], and level 15 piece 5 takes names[74],
                // the last one.
                string n = i == 0 ? "level" + level : names[(level - 1) * 5 + i - 1];
                // Each piece's prefab is named after the piece and carries a Renderer, a Rigidbody
                // and a MeshCollider.
                row[i] = new Collection { name = n, collection = Host.Prefab(Make(n, null, typeof(Renderer), typeof(Rigidbody), typeof(MeshCollider))) };
            }
            doc.levelCollections.Add(new LevelCollections { level = level, collections = row });
        }
        AudioController audio = Add<AudioController>("AudioController", null);
        // The effect clips are added by name in this fixed order.
        foreach (string s in new[] { "airborneEffect", "get_collections", "mapCountryAnimateEffect", "collectedCoins", "badEffect" }) audio.soundEffects.Add(new AudioClip(s));
        // One clip is added per MusicEnum name, in GetNames order.
        foreach (string s in Enum.GetNames(typeof(AudioController.MusicEnum))) audio.musics.Add(new AudioClip(s));

        PopupPanelsController popups = Add<PopupPanelsController>("PopupPanelsController", null);
        // These first three popups differ only in name and OK button name, and their text starts
        // empty.
        popups.alertPanel = Host.Prefab(Popup("AlertPanel", "AlertOK", ""));
        popups.getTaxPanel = Host.Prefab(Popup("GetTaxPanel", "TaxOK", ""));
        popups.messagePanel = Host.Prefab(Popup("MessagePanel", "MessageOK", ""));
        // Only this popup gets a fixed text.
        popups.notEnoughCoinsPanel = Host.Prefab(Popup("NotEnoughCoinsPanel", "NotEnoughOK", "You don't have enough coins!"));
        ConformPanel conform = Add<ConformPanel>("ConformPanel", null);
        // The confirm panel is built by hand rather than with Popup: its label is wired to the
        // field, and its two buttons send OnConform and OnCancel to the panel.
        conform.label = Label("Label", conform.transform, "");
        Button("ConformOK", conform.transform, conform.gameObject, "OnConform");
        Button("ConformCancel", conform.transform, conform.gameObject, "OnCancel");
        popups.conformPanel = Host.Prefab(conform.gameObject);
        GlobalAttackVictoryResult victory = Add<GlobalAttackVictoryResult>("GlobalAttackVictoryPanel", null);
        Transform v = victory.transform;
        Label("Title", v, "Victory!");
        victory.timeLabel = Label("Time", v, "");
        victory.battleLabel = Label("Battle", v, "");
        victory.expLabel = Label("Exp", v, "");
        victory.timeout = Label("Timeout", v, "Out of time!").gameObject;
        // The timeout label starts inactive.
        victory.timeout.SetActive(false);
        // VictoryOK gets no message target; its GlobalAttackResult component is its only
        // behaviour.
        Button("VictoryOK", v, null, null, typeof(GlobalAttackResult));
        popups.globalAttackVictoryPanel = Host.Prefab(victory.gameObject);
        GameObject progress = Make("ProgressingPanel", null);
        Label("Label", progress.transform, "Please wait...");
        Make("Spinner", progress.transform, typeof(UISprite), typeof(SelfRotation));
        popups.progressingPanel = Host.Prefab(progress);
        // Popup puts BattleFieldReport and TweenAlpha on the panel root, and GetComponent fetches
        // that BattleFieldReport so the four labels can be wired to it.
        BattleFieldReport report = Popup("BattlefieldReportPanel", "ReportClose", "Battlefield report", typeof(BattleFieldReport), typeof(TweenAlpha)).GetComponent<BattleFieldReport>();
        report.timeLabel = Label("Time", report.transform, "");
        report.battleLabel = Label("Battle", report.transform, "");
        report.hpLabel = Label("HP", report.transform, "");
        report.expLabel = Label("Exp", report.transform, "");
        popups.battlefieldReportPanel = Host.Prefab(report.gameObject);
        GameObject defeated = Make("GlobalAttackDefeatedPanel", null);
        // One object holds both DefeatedLabels and a UILabel; DefeatedLabels gets three texts.
        Add<DefeatedLabels>("DefeatedLabel", defeated.transform, typeof(UILabel)).text = new[] { "Our troops have retreated.", "The enemy held the line.", "We will be back stronger!" };
        Button("DefeatedOK", defeated.transform, null, null, typeof(GlobalAttackDefeatedOKButton));
        popups.globalAttackDefeatedPanel = Host.Prefab(defeated);

        Make("SensesController", null, typeof(SensesController));
        QuitGame quit = Add<QuitGame>("QuitGame", null, typeof(PlayHaven.PlayHavenContentRequester));
        // The content requester on the QuitGame object is assigned to game_exit and given the
        // placement "game_exit".
        quit.game_exit = quit.GetComponent<PlayHaven.PlayHavenContentRequester>();
        quit.game_exit.placement = "game_exit";
        Make("AdMobManager", null, typeof(AdMobManager));
        // The loading script sits under its own UI root and has a Progress slider child.
        LoadCoinSense load = Add<LoadCoinSense>("LoadCoinSense", UI());
        load.progress = Add<UISlider>("Progress", load.transform);
    }

    static void MainMenu()
    {
        Transform ui = UI();
        UILabel coins = Add<UILabel>("UserCoins", ui, typeof(UserCoinsLabel));
        TimeDeliveryCoins tax = Add<TimeDeliveryCoins>("TimeDeliveryCoins", ui, typeof(UIButton));
        // The tax effect aims at the coin label's transform, and both effect objects are
        // root-level prefabs.
        tax.effectTargetTransform = coins.transform;
        tax.collectCoinsEffect = Host.Prefab(Make("CoinEffect", null, typeof(UISprite)));
        tax.firstStartCollectCoinsEffect = Host.Prefab(Make("TapHereHint", null, typeof(Renderer), typeof(TapHere)));
        foreach (Type t in new[] { typeof(MusicCheckBox), typeof(SoundCheckBox) })
        {
            UICheckbox box = Add<UICheckbox>(t.Name, ui, t);
            // Each checkbox reports to its own object: MusicCheckBox calls "MusicControll" and
            // SoundCheckBox calls "SoundControll".
            box.eventReceiver = box.gameObject;
            box.functionName = t == typeof(MusicCheckBox) ? "MusicControll" : "SoundControll";
        }
        Make("ChartBoostShowOnStart", ui, typeof(ChartBoostShowOnStart));
        Make("TabForTabButton", ui, typeof(UIButton), typeof(TabForTabButton));
        Add<HelpButton>("HelpButton", ui, typeof(UIButton)).helpPanel = Host.Prefab(Popup("HelpPanel", "HelpOK", "Tap the table to drop a coin; coins pushed over the edge are yours."));
        Music(AudioController.MusicEnum.mainmenubg);
    }

    static void Game(bool attack)
    {
        GameController game = Add<GameController>("GameController", null);
        game.nomalCoin = Host.Prefab(Make("jinbi", null, typeof(Renderer), typeof(Rigidbody)));
        // The two arrays pair up by index: Shake with "10", PushFurther with "Tireless",
        // ArmyAttack with "Blockbuster" and Airborne with "RushedToSupport".
        string[] effects = { "Shake", "PushFurther", "ArmyAttack", "Airborne" }, percentages = { "10", "Tireless", "Blockbuster", "RushedToSupport" };
        GameObject explosion = Host.Prefab(Make("Explosion", null, typeof(Renderer)));
        for (int i = 0; i < effects.Length; i++)
        {
            // Each special coin is a PlayExplosion named after its effect plus "Coin", with delay
            // 1. All of them share one explosion prefab and the clip name "explosion".
            PlayExplosion p = Add<PlayExplosion>(effects[i] + "Coin", null, typeof(Renderer), typeof(Rigidbody));
            p.delay = 1;
            p.explosionPrefab = explosion;
            p.explosionAudio = new AudioClip("explosion");
            p.animationMessengerName = effects[i];
            game.specialCoins.Add(new GameController.SpecialCoins { specialCoin = Host.Prefab(p.gameObject), percentage = percentages[i], name = effects[i] });
        }
        game.raidCoin = Host.Prefab(Make("RaidCoin", null, typeof(Renderer), typeof(Rigidbody), typeof(SelfRotation)));
        GameObject airborne = Make("ParachuteCoin", null, typeof(Renderer), typeof(Rigidbody));
        // The parachute is a child object, so copies of the prefab bring it along with the coin.
        Make("Parachute", airborne.transform, typeof(Renderer), typeof(Parachute));
        game.airboneObject = Host.Prefab(airborne);

        // The table's box covers x -10..10, z -15..15 under the camera at height 20: "tap 0 0" hits it.
        Make("Table", null, typeof(BoxCollider), typeof(TouchWithObject)).transform.localScale = new Vector3(20, 1, 30);
        GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(GyroCamera));
        // The MainCamera tag lets Camera.main return this camera, which sits 20 above the origin.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 20, 0);
        PushAndShake machine = Add<PushAndShake>("Machine", null);
        machine.pusher = Make("Pusher", machine.transform, typeof(Renderer)).transform;
        // The pusher starts at z -12, inside the table's depth of -15..15.
        machine.pusher.position = new Vector3(0, 1, -12);
        machine.boarder = Make("Border", machine.transform, typeof(Renderer)).transform;
        machine.shakeObject = Make("Shaker", machine.transform, typeof(Renderer)).transform;
        GameSwitch models = Add<GameSwitch>("GameSwitch", null);
        models.nomalModel = Make("NomalModel", models.transform, typeof(Renderer));
        models.globalAttackModel = Make("GlobalAttackModel", models.transform, typeof(Renderer));
        // GameSwitch gets both models, with only the normal one active.
        models.globalAttackModel.SetActive(false);

        // The pause panel goes under the button's grandparent: the UI root.
        Transform hud = Make("GameUI", UI()).transform;
        Add<UILabel>("ShowUserCoins", hud, typeof(ShowUserCoins));
        Make("FreeCoinProgress", hud, typeof(UISlider), typeof(FreeCoinProgressEffect));
        // The pause panel is made at the root, like the other prefabs, not under the HUD.
        GameObject pause = Make("PasulePanel", null, typeof(PasuleWhenShow), typeof(TweenAlpha), typeof(UITweenOnEnableAndDisable));
        Label("Label", pause.transform, "Paused");
        // ResumeButton sends DestroySelf to the pause panel.
        Button("ResumeButton", pause.transform, pause, "DestroySelf", typeof(ResumeButton));
        Add<PasuleButton>("PasuleButton", hud, typeof(UIButton)).pasulePanel = Host.Prefab(pause);
        Add<NomalGameMapButton>("MapButton", hud).arrow = Host.Prefab(Make("Arrow", null, typeof(UISprite)));
        // Only the attack game gets the HP, timer, spent-time, report and fallback controls.
        if (attack)
        {
            GlobalAttackHP hp = Add<GlobalAttackHP>("HP", hud, typeof(UISlider));
            hp.label = Label("HPLabel", hp.transform, "");
            GlobalAttackTimer timer = Add<GlobalAttackTimer>("Timer", hud, typeof(UISlider));
            timer.label = Label("TimerLabel", timer.transform, "");
            Add<UILabel>("SpentTime", hud, typeof(GlobalAttackTimerLabel));
            Make("BattleFileReportButton", hud, typeof(UIButton), typeof(BattleFileReportButton));
            // This reads the defeated panel that Boot's PopupPanelsController holds, so Boot must
            // already have been built.
            Add<FallbackButton>("FallbackButton", hud, typeof(UIButton)).defeatedPanel = PopupPanelsController.instance.globalAttackDefeatedPanel;
        }
        Music(attack ? AudioController.MusicEnum.globalattackbg : AudioController.MusicEnum.gamebg);
    }

    static void Map()
    {
        Transform ui = UI();
        GlobalAttackPanel panel = Add<GlobalAttackPanel>("GlobalAttackPanel", ui);
        panel.countries = Make("Countries", panel.transform);
        for (int i = 0; i < countries.Length; i++)
        {
            string[] c = countries[i].Split(' ');
            GlobalAttack ga = Add<GlobalAttack>(c[0], panel.countries.transform);
            ga.transform.localPosition = new Vector3(100 * i, 40 * i, 0);
            // "Canada 60 15 50 150" at i = 1 gives serialNumber 2, hpTotal 60, timeTotal 15,
            // enterCoins 50, baseAwardExp 150 and baseAwardCoins 100 (twice the entry coins),
            // placed at (100, 40, 0).
            ga.country = new GlobalAttackModel { countryName = c[0], serialNumber = i + 1, hpTotal = int.Parse(c[1]), timeTotal = int.Parse(c[2]), enterCoins = int.Parse(c[3]), baseAwardExp = int.Parse(c[4]), baseAwardCoins = 2 * int.Parse(c[3]) };
            ga.dot = Make("Dot", ga.transform, typeof(UISprite), typeof(TweenAlpha));
            // Each country's dot starts inactive.
            ga.dot.SetActive(false);
            // The clickable label shows the country's name.
            Add<UILabel>(c[0] + "Label", ga.transform, typeof(UIButton), typeof(GlobalAttackCountryLabel)).text = c[0];
        }
        panel.statusButton = Make("StatusButton", ui, typeof(UIButton), typeof(BattleFileReportButton));
        panel.fallBackButton = Make("FallbackButton", ui, typeof(UIButton), typeof(FallbackButton));
        panel.fallBackButton.GetComponent<FallbackButton>().defeatedPanel = PopupPanelsController.instance.globalAttackDefeatedPanel;
        GlobalAttackConform conform = Add<GlobalAttackConform>("GlobalAttackConform", ui, typeof(TweenAlpha));
        Transform t = conform.transform;
        conform.country = Label("Country", t, "");
        conform.coinsLimite = Label("Coins", t, "");
        conform.time = Label("Time", t, "");
        conform.exp = Label("Exp", t, "");
        // Both buttons send their message to the confirm panel and also hide it on the same click.
        Hide(Button("AttackOK", t, conform.gameObject, "OKClicked"), conform.gameObject);
        Hide(Button("AttackCancel", t, conform.gameObject, "CancelClicked"), conform.gameObject);
        // All the map camera components sit on one object, tagged "DragAbleCamera".
        Make("DragAbleCamera", ui, typeof(Camera), typeof(UICamera), typeof(UIViewport), typeof(SmoothMove), typeof(UIDraggableCamera), typeof(iOSScale)).tag = "DragAbleCamera";
        Music(AudioController.MusicEnum.globalattackbg);
    }

    static GameObject IAP(string name, Transform parent)
    {
        // Each store button carries Cash and Title labels and a sprite set to "coins_01".
        IAPButton b = Add<IAPButton>(name, parent, typeof(UIButton));
        b.cash = Label("Cash", b.transform, "");
        b.coins = Label("Title", b.transform, "");
        b.coinsSprite = Add<UISprite>("CoinsSprite", b.transform);
        b.coinsSprite.spriteName = "coins_01";
        return b.gameObject;
    }

    static void Bank()
    {
        Transform ui = UI();
        Add<UILabel>("UserCoins", ui, typeof(UserCoinsLabel));
        LoadIAPs iaps = Add<LoadIAPs>("IAPs", ui, typeof(UITable));
        // The generic button prefab is built at the root, while RemoveAds and DoubleCoins are
        // built under the table and start inactive.
        iaps.IAPGenericButton = Host.Prefab(IAP("IAPButton", null));
        (iaps.removeAds = IAP("RemoveAds", iaps.transform)).SetActive(false);
        (iaps.doubleCoins = IAP("DoubleCoins", iaps.transform)).SetActive(false);
        // Platforms: the restore button is iOS's (hidden here), the SponsorPay offers Android's.
        Make("IAPRestoreButton", ui, typeof(Platforms), typeof(UIButton), typeof(IAPRestoreButton));
        // The two offer buttons get Platform.Android; the restore button keeps the default value
        // of Platforms.
        foreach (Type t in new[] { typeof(SponsorPayButton), typeof(SponsorPayRequestCoinsButton) })
        {
            Make(t.Name, ui, typeof(Platforms), typeof(UIButton), t).GetComponent<Platforms>().platform = Platforms.Platform.Android;
        }
        PlayHaven.PlayHavenContentRequester exit = Add<PlayHaven.PlayHavenContentRequester>("StoreExitRequester", null);
        // The exit requester sits at the root with placement "store_exit_without_purchase" and is
        // handed to ShoppingMonitor.
        exit.placement = "store_exit_without_purchase";
        Add<ShoppingMonitor>("ShoppingMonitor", ui).store_exit_without_purchase = exit;
        Music(AudioController.MusicEnum.mainmenubg);
    }

    static void Shop()
    {
        // One statement creates both the UI root and the Skills table, with the table under the
        // root.
        Transform ui = UI(), table = Make("Skills", ui, typeof(UITable)).transform;
        Add<UILabel>("UserCoins", ui, typeof(UserCoinsLabel));
        foreach (string s in Enum.GetNames(typeof(SkillsEnum)))
        {
            UISkill row = Add<UISkill>(s, table);
            Transform r = row.transform;
            row.m = new SkillsUpgradeModel { title = s, description = "Upgrade " + s, iconName = "upgrades_" + s, skillPropertiesName = s, price = new int[10] };
            // price[k] = 20 × (k + 1)², which gives 20, 80, 180 and so on, up to 2000 for k = 9.
            for (int k = 0; k < 10; k++) row.m.price[k] = 20 * (k + 1) * (k + 1);
            row.title = Label("Title", r, s);
            row.description = Label("Description", r, row.m.description);
            row.skill = Add<UISlider>("Level", r);
            row.icon = Add<UISprite>("Icon", r);
            row.icon.spriteName = row.m.iconName;
            row.priceGroup = Make("PriceGroup", r);
            row.price = Label("Price", row.priceGroup.transform, "");
            // The buy button sends "Buy" to its own row.
            row.buyButton = Button("Buy" + s, r, row.gameObject, "Buy");
            row.toogle = Make("Toggle", r);
        }
        Music(AudioController.MusicEnum.mainmenubg);
    }

    static void Collections()
    {
        Transform ui = UI();
        UIPanel panel = Add<UIPanel>("CollectionsPanel", ui, typeof(DragAblePanelAutoReClip));
        // The clip rectangle is centred at the origin, 600 wide and 800 high.
        panel.clipRange = new Vector4(0, 0, 600, 800);
        // DragPanelEnhance is handed the same panel.
        panel.gameObject.AddComponent<DragPanelEnhance>().panel = panel;
        // A row: its title, the lock, and six buttons (renamed to their pieces) under Items, each with its sprite.
        LevelCollectionsHelper row = Add<LevelCollectionsHelper>("LevelRow", null);
        row.title = Label("Title", row.transform, "");
        row.locked = Make("Locked", row.transform, typeof(UISprite));
        row.locked.SetActive(false);
        Transform items = Make("Items", row.transform).transform;
        row.collectionSprites = new List<UISprite>();
        // Item1 to Item6 each get a UIButton, a CollectionButtonClick and a Sprite child, and
        // collectionSprites keeps those sprites in item order.
        for (int i = 1; i <= 6; i++) row.collectionSprites.Add(Add<UISprite>("Sprite", Make("Item" + i, items, typeof(UIButton), typeof(CollectionButtonClick)).transform));
        // The row becomes a prefab handed to the Grid's helper.
        Add<CollectionsPanelHelper>("Grid", panel.transform, typeof(UIGrid)).levelCollectionsPrefab = Host.Prefab(row.gameObject);
        UIScrollBar bar = Add<UIScrollBar>("ScrollBar", ui, typeof(CollectionPanelScrollHelper));
        bar.background = Add<UISprite>("Background", bar.transform);
        CollectionDetailPanel detail = Add<CollectionDetailPanel>("CollectionDetailPanel", ui, typeof(TweenAlpha));
        Add<CollectionLabel>("Bonus", detail.transform, typeof(UILabel));
        detail.collectionDetailObject = Make("Model", detail.transform);
        // The model holder is put on layer 8.
        detail.collectionDetailObject.layer = 8;
        // DetailClose sends no message; a click only hides the detail panel.
        Hide(Button("DetailClose", detail.transform, null, null), detail.gameObject);
        Music(AudioController.MusicEnum.mainmenubg);
    }
}
