/*
 * Turns one typed command into game input, lets the hosted game run, and prints what changed. Do
 * checks the first word and the number of words against arguments, then snapshots the active
 * objects, every visible label's text, Scenes.loads and the coin total. It applies the command and
 * runs Host for half a second or the wait time. Afterwards it lists objects that appeared or went
 * away and labels whose text changed, but only when no scene was built in the meantime, and it
 * always reports a changed coin total. show instead prints the active object tree with
 * per-component values from values and runs no frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs one input line as the player's hand, the device or the table's physics would, runs half a second of frames,
/// then prints what the player sees change: objects that appeared or went away (with their texts) and the coins.
/// </summary>
public static class Player
{
    public const string Usage = "Lines: button NAME | click NAME | check NAME | tap X Z | pinch DISTANCE ANGLE | tilt X Y | table METHOD [ARG] | broadcast MESSAGE | wait SECONDS | pause | resume | back | show";

    // The arguments each line needs.
    static readonly Dictionary<string, int> arguments = new Dictionary<string, int> {
        { "button", 1 }, { "click", 1 }, { "check", 1 }, { "tap", 2 }, { "pinch", 2 }, { "tilt", 2 }, { "table", 1 },
        { "broadcast", 1 }, { "wait", 1 }, { "pause", 0 }, { "resume", 0 }, { "back", 0 }, { "show", 0 } };

    // What show prints of a component.
    static readonly KeyValuePair<Type, Func<Component, string>>[] values =
    {
        Value(typeof(UILabel), c => " \"" + ((UILabel)c).text + "\""),
        Value(typeof(UISlider), c => " [" + ((UISlider)c).sliderValue.ToString("0.00", CultureInfo.InvariantCulture) + "]"),
        Value(typeof(UICheckbox), c => ((UICheckbox)c).isChecked ? " [x]" : " [ ]"),
        Value(typeof(UIButton), c => ((UIButton)c).isEnabled ? "" : " (disabled)"),
        Value(typeof(UISprite), c => " sprite " + ((UISprite)c).spriteName + (c.transform.localScale == Vector3.one ? "" : " scale " + c.transform.localScale)),
        Value(typeof(UIViewport), c => " zoom " + ((UIViewport)c).fullSize.ToString("0.00", CultureInfo.InvariantCulture)),
        Value(typeof(TweenAlpha), c => " alpha " + ((TweenAlpha)c).alpha.ToString("0.00", CultureInfo.InvariantCulture)),
        Value(typeof(UIPanel), c => " clip " + ((UIPanel)c).clipRange),
        Value(typeof(Renderer), c => Place(c) + (((Renderer)c).enabled ? "" : " (hidden)")),
        Value(typeof(Camera), Place),
    };

    /// <summary>
    /// The position is always printed; the Euler angles are added only when the rotation is not the
    /// identity. Both the Renderer and the Camera rows of values use this.
    /// </summary>
    static string Place(Component c) { return " at " + c.transform.position + (c.transform.rotation == Quaternion.identity ? "" : " turned " + c.transform.eulerAngles); }

    static KeyValuePair<Type, Func<Component, string>> Value(Type t, Func<Component, string> f) { return new KeyValuePair<Type, Func<Component, string>>(t, f); }

    public static void Do(string line)
    {
        // Splitting into at most two parts keeps the rest of the line whole in arg, while a holds
        // it word by word for the count check and the numeric commands. For example, "table Push
        // 5" gives w = ["table", "Push 5"], arg "Push 5" and a = ["Push", "5"].
        string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string arg = w.Length > 1 ? w[1].Trim() : null;
        string[] a = arg == null ? new string[0] : arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int needed;
        // An unknown command, or too few words, prints Usage and does nothing else. Extra words
        // are accepted, and commands that read arg receive all of them.
        if (!arguments.TryGetValue(w[0], out needed) || a.Length < needed)
        {
            Console.WriteLine(Usage);
            return;
        }
        // The snapshots are taken before the command runs, so the comparisons after Host.Run cover
        // both the command's immediate effects and those of the frames.
        HashSet<GameObject> before = Visible();
        Dictionary<UILabel, string> texts = Texts(before);
        int loads = Scenes.loads, coins = Coins();
        float seconds = 0.5f;
        try
        {
            switch (w[0])
            {
                case "button":
                    // Enum.Parse throws for a name outside ButtonsDefinition; the catch below
                    // prints the message and the frames still run.
                    Messenger.Broadcast<ButtonsDefinition>("ButtonClick", (ButtonsDefinition)Enum.Parse(typeof(ButtonsDefinition), arg));
                    break;
                case "click":
                case "check":
                    // Only an active object is found. On a miss Do returns at once, so no frames
                    // run.
                    GameObject go = GameObject.Find(arg);
                    if (go == null)
                    {
                        Console.WriteLine("No active object " + arg);
                        return;
                    }
                    UICamera.Notify(go, "OnClick", null);
                    // The checkbox state is read right after the click, before any frame runs.
                    if (w[0] == "check") Console.WriteLine(arg + (go.GetComponent<UICheckbox>().isChecked ? " checked" : " unchecked"));
                    break;
                case "tap":
                    // This is one finger lifting at screen point X, Z, with no earlier phases.
                    Host.nextTouches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(F(a[0]), F(a[1])) } };
                    break;
                case "pinch":
                    // Two fingers 200 apart across the screen's centre move to 200 + DISTANCE apart, their line turned by ANGLE.
                    float turn = F(a[1]) * Mathf.Deg2Rad;
                    Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2), from = new Vector2(100, 0);
                    // For "pinch 100 90", turn is pi/2 and to = (0, 1) * 150. The fingers go from
                    // the centre plus and minus (100, 0) to plus and minus (0, 150), so they move
                    // from 200 to 300 apart and their line turns a quarter.
                    Vector2 to = new Vector2(Mathf.Cos(turn), Mathf.Sin(turn)) * ((200 + F(a[0])) / 2);
                    // Each finger's deltaPosition is its move, so one Touch carries both the
                    // previous and the current position.
                    Host.nextTouches = new[] { Moved(0, centre - from, centre - to), Moved(1, centre + from, centre + to) };
                    break;
                case "tilt":
                    // X and Y go straight into the quaternion, with w 1 and no normalising; "tilt
                    // 0 0" gives the identity attitude.
                    Host.gyroAttitude = new Quaternion(F(a[0]), F(a[1]), 0, 1);
                    break;
                case "table":
                    GameObject table = GameObject.Find("GameController");
                    int n;
                    // A second word that parses as an int is sent as an int, and any other as a
                    // string: "table M 50" sends M the int 50, while "table M x" sends "x". Words
                    // past the second are ignored.
                    if (table == null) Console.WriteLine("No coin table in this scene");
                    else if (a.Length == 1) table.SendMessage(a[0]);
                    else table.SendMessage(a[0], int.TryParse(a[1], out n) ? (object)n : a[1]);
                    break;
                case "broadcast":
                    Messenger.Broadcast(arg);
                    break;
                case "wait":
                    // "wait 3" replaces the half second with 3 s of frames. A word that isn't a
                    // number throws here, which leaves seconds at 0.5.
                    seconds = F(arg);
                    break;
                case "pause":
                case "resume":
                    // pause sends true and resume sends false to every object's
                    // OnApplicationPause. resume then waits for the time request, so the frames
                    // that follow can see its answer.
                    Host.SendToAll("OnApplicationPause", w[0] == "pause");
                    if (w[0] == "resume") AwaitInternetTime();
                    break;
                case "back":
                    QuitGame.OnQuit();
                    break;
                case "show":
                    Console.WriteLine("Scene " + Application.loadedLevelName + ", coins " + Coins());
                    // Returning here skips Host.Run and the change report.
                    List(Roots(), "  ");
                    return;
            }
        }
        catch (Exception e)
        {
            // Any exception from the command is reported and Do carries on: the frames run and the
            // changes print as usual.
            Console.WriteLine("Error: " + e.Message);
        }
        Host.Run(seconds);
        // A scene built during the frames raises Scenes.loads. The object comparison is then
        // skipped, so the builder's scene line serves as the report.
        if (Scenes.loads == loads)
        {
            HashSet<GameObject> now = Visible(), shown = new HashSet<GameObject>(now), gone = new HashSet<GameObject>(before);
            shown.ExceptWith(before);
            gone.ExceptWith(now);
            Changes("+ ", shown);
            Changes("- ", gone);
            // Only labels present both before and after are compared; a new label's text appears
            // through Changes instead.
            foreach (KeyValuePair<UILabel, string> l in Texts(now)) if (texts.ContainsKey(l.Key) && texts[l.Key] != l.Value) Console.WriteLine("~ " + l.Key.name + " \"" + l.Value + "\"");
        }
        // The total is compared with the snapshot even across a scene change.
        if (Coins() != coins) Console.WriteLine("Coins: " + Coins());
    }

    /// <summary>Frames run faster than the wall clock here: gives the time requests (real threads) up to 5 s to answer.</summary>
    public static void AwaitInternetTime()
    {
        SensesController router = UnityEngine.Object.FindObjectOfType<SensesController>();
        // Polls every 10 ms, at most 500 times. It stops at once when no SensesController exists
        // or it was destroyed, when its internetTime is set, or when Host reports no network.
        for (int i = 0; i < 500 && router && router.internetTime == null && Host.reachability != NetworkReachability.NotReachable; i++) System.Threading.Thread.Sleep(10);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way in every locale. Text that is not a
    /// number throws FormatException, which Do's catch reports.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static Touch Moved(int finger, Vector2 from, Vector2 to)
    {
        return new Touch { fingerId = finger, phase = TouchPhase.Moved, position = to, deltaPosition = to - from };
    }

    /// <summary>
    /// Gives 0 when no DocumentObject instance exists, so the coin comparisons still work in scenes
    /// without one.
    /// </summary>
    static int Coins() { return DocumentObject.instance ? DocumentObject.instance.document.userCoins : 0; }

    // The tween engine's driver is hidden, as in the editor.
    static HashSet<GameObject> Visible() { return new HashSet<GameObject>(Host.objects.FindAll(go => go.activeInHierarchy && go.name != "HOTween")); }

    /// <summary>
    /// Maps each label on the given objects to its current text; Do calls this before and after the
    /// frames.
    /// </summary>
    static Dictionary<UILabel, string> Texts(HashSet<GameObject> objects)
    {
        Dictionary<UILabel, string> texts = new Dictionary<UILabel, string>();
        foreach (GameObject go in objects)
        {
            UILabel l = go.GetComponent<UILabel>();
            if (l != null) texts[l] = l.text;
        }
        return texts;
    }

    static List<Transform> Roots()
    {
        List<Transform> roots = new List<Transform>();
        // Casting to object compares the parent reference itself, bypassing Unity's overloaded
        // equality.
        foreach (GameObject go in Host.objects) if ((object)go.transform.parent == null && go.name != "HOTween") roots.Add(go.transform);
        return roots;
    }

    // The topmost objects of a change, same names counted, with the texts of the ones that appeared.
    static void Changes(string sign, HashSet<GameObject> set)
    {
        List<GameObject> top = new List<GameObject>();
        // An object counts as top when its parent is not in the same set, so a subtree that
        // appears together prints once, by its root.
        foreach (GameObject go in set) if ((object)go.transform.parent == null || !set.Contains(go.transform.parent.gameObject)) top.Add(go);
        foreach (GameObject go in top)
        {
            int count = top.FindAll(o => o.name == go.name).Count;
            // Only the first object of each name prints, together with the count: three new
            // "jinbi" coins print "+ jinbi x3".
            if (!ReferenceEquals(top.Find(o => o.name == go.name), go)) continue;
            string texts = "";
            // A gone object may already be destroyed, and the bool check then skips its texts.
            // Empty texts are left out.
            if (go) foreach (UILabel l in go.GetComponentsInChildren<UILabel>()) if (l.text.Length > 0) texts += " \"" + l.text + "\"";
            Console.WriteLine(sign + go.name + (count > 1 ? " x" + count : "") + texts);
        }
    }

    // The active objects as a tree, siblings of one name counted.
    static void List(List<Transform> items, string indent)
    {
        List<Transform> active = items.FindAll(t => t.gameObject.activeInHierarchy);
        foreach (Transform t in active)
        {
            // As in Changes, each name prints once per sibling list, and only the first sibling of
            // that name has its children listed.
            if (!ReferenceEquals(active.Find(o => o.name == t.name), t)) continue;
            int count = active.FindAll(o => o.name == t.name).Count;
            string text = "";
            // Every matching row adds its part in array order: a disabled button with sprite
            // "coins_01" prints " (disabled) sprite coins_01".
            foreach (KeyValuePair<Type, Func<Component, string>> v in values)
            {
                Component c = t.GetComponent(v.Key);
                if (c != null) text += v.Value(c);
            }
            Console.WriteLine(indent + t.name + (count > 1 ? " x" + count : "") + text);
            List<Transform> children = new List<Transform>();
            // Enumerating a Transform yields its direct children, and each level of recursion
            // indents by two more spaces.
            foreach (Transform child in t) children.Add(child);
            List(children, indent + "  ");
        }
    }
}
