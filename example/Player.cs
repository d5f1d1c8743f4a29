// The player's commands, as the example reads them from standard input; the tests call the same.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Backtory.Core;

public static class Player
{
    /// <summary>
    /// Splits the line on spaces and dispatches on its first word. Only "screen" and "prefs" return
    /// lines to print; every other command returns an empty array. A missing argument fails at its
    /// index, and an unknown word throws ArgumentException.
    /// </summary>
    public static IEnumerable<string> Do(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "tick": Engine.Tick(Number(w[1])); break;
            case "tap": Tap(w[1], w.Skip(2).ToArray()); break;
            case "drag": Drag(Number(w[1]), Number(w[2]), Number(w[3]), Number(w[4])); break;
            case "touch": Touch(w[1]); break;
            case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
            case "install": AndroidDevice.Installed.Add(w[1]); break;
            case "opponent": Opponent(w.Skip(1).ToArray()); break;
            case "screen": return Screen();
            // An optional second word limits the output to one key, and keys are sorted. A string
            // value is shown as it is. Otherwise GetInt is asked with two different defaults, -1
            // and -2: a stored 7 gives 7 both times and is printed as an int, while differing
            // results fall through to GetFloat.
            case "prefs": return PlayerPrefs.Keys.Where(k => w.Length < 2 || k == w[1]).OrderBy(k => k)
                    .Select(k => k + " = " + (PlayerPrefs.GetString(k, null) ?? (PlayerPrefs.GetInt(k, -1) == PlayerPrefs.GetInt(k, -2) ? PlayerPrefs.GetInt(k) + "" : PlayerPrefs.GetFloat(k) + ""))).ToList();
            default: throw new ArgumentException("unknown command " + w[0]);
        }
        return new string[0];
    }

    /// <summary>
    /// Invariant culture parses "0.5" the same way whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// What a button's click does: the public method of that component in the scene.
    public static object Tap(string target, params string[] args)
    {
        // The target is written "Type.Method", such as "GameScript.Pause". The first public method
        // with that name and the given argument count is called. An IEnumerator result is started
        // as a coroutine on the same component, and one frame then runs so its effects show.
        string[] parts = target.Split('.');
        Component c = Find(parts[0]);
        if (c == null) throw new ArgumentException("no " + parts[0] + " in the scene");
        MethodInfo m = c.GetType().GetMethods().First(x => x.Name == parts[1] && x.GetParameters().Length == args.Length);
        object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        object result = m.Invoke(c, values);
        if (result is System.Collections.IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
        Engine.Frame();
        return result;
    }

    /// The component of that type in the scene, active ones first.
    public static Component Find(string typeName)
    {
        // Active objects come first; OrderBy is stable, so scene order is kept within each group.
        return Engine.Objects.OrderBy(g => g.activeInHierarchy ? 0 : 1)
            .Select(g => g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == typeName)).FirstOrDefault(x => x != null);
    }

    public static T Find<T>() where T : Component { return (T)Find(typeof(T).Name); }

    public static GameObject Object(string name)
    {
        return Engine.Objects.OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault(g => g.name == name);
    }

    static object Convert(string s, Type type)
    {
        // Object and component arguments are looked up by object name. A bool is true only for
        // "true" or "1".
        if (type == typeof(GameObject)) return Object(s);
        if (typeof(Component).IsAssignableFrom(type)) return Object(s).GetComponent(type);
        if (type == typeof(string)) return s;
        if (type == typeof(bool)) return s == "true" || s == "1";
        return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    /// The pointer pressed at one screen point, moved, and released at the other, over a few frames.
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Input.fire1 = true;
        // The pointer is held for five frames at quarter steps of the line, e.g. 100,100 to
        // 300,200 gives x 100, 150, 200, 250, 300. The release is seen on one more frame.
        for (int i = 0; i <= 4; i++)
        {
            Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4, 0);
            Engine.Frame();
        }
        Input.fire1 = false;
        Engine.Frame();
    }

    /// The engine reports that the ball in play touches the collider tagged so.
    public static void Touch(string tag)
    {
        // The ball is the last cloned object with a Rigidbody2D. The collider comes from the first
        // object with the tag that has a Collider2D, and First throws if there is none.
        GameObject ball = Engine.Objects.LastOrDefault(g => g.name.EndsWith("(Clone)") && g.GetComponent<Rigidbody2D>() != null);
        Collider2D collider = Engine.Objects.Where(g => g.tag == tag).Select(g => g.GetComponent<Collider2D>()).First(x => x != null);
        if (ball == null) throw new InvalidOperationException("no ball in play");
        foreach (MonoBehaviour m in ball.GetComponents<MonoBehaviour>().ToList())
        {
            // A trigger collider gets OnTriggerEnter2D; any other gets OnCollisionEnter2D, called
            // on every script of the ball.
            if (collider.isTrigger) Engine.Call(m, "OnTriggerEnter2D", collider);
            else Engine.Call(m, "OnCollisionEnter2D", new Collision2D(collider));
        }
        Engine.Frame();
    }

    public static void Key(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
    }

    /// <summary>
    /// The opponent's id and name are kept between calls; "wait" sets them, so sends before it use
    /// empty ones.
    /// </summary>
    static string opponent = "", opponentName = "";

    /// Another player through the back end's stand-in: waits for the next match asked for, sends
    /// its name or its score, or leaves.
    public static void Opponent(params string[] w)
    {
        if (w[0] == "wait")
        {
            opponentName = w[1];
            opponent = "opponent-" + w[1];
            BacktoryHost.AddWaitingPlayer(null, opponent, opponentName);
        }
        else if (w[0] == "send" && w[1] == "name")
            BacktoryHost.SendGameEvent(opponent, "Name", new Dictionary<string, string> { { "username", opponentName } });
        else if (w[0] == "send")
            BacktoryHost.SendGameEvent(opponent, "Score", new Dictionary<string, string>
                { { "score", w[2] }, { "acc", "0 %" }, { "num", "0" }, { "username", opponentName }, { "time", w.Length > 4 ? w[4] : "10" } });
        else if (w[0] == "leave") BacktoryHost.Leave(opponent);
        Engine.Frame();
    }

    /// The active scene's name, its active panels, and every active Text with its object's name.
    public static List<string> Screen()
    {
        List<string> lines = new List<string> { "scene: " + Engine.ActiveScene };
        // A panel is any active object whose name starts with "panel", in any case.
        lines.Add("panels: " + string.Join(", ", Engine.Objects.Where(g => g.activeInHierarchy && g.name.StartsWith("panel", StringComparison.OrdinalIgnoreCase)).Select(g => g.name)));
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
            foreach (Text t in g.GetComponents<Text>())
                if (t.enabled && t.text != "") lines.Add(g.name + ": " + t.text);
        return lines;
    }
}
