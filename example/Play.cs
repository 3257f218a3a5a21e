// The example's commands: what a player's touches and walking would do, and what Unity's inspector
// would show. Program reads them from standard input; the tests call them too.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns command lines into a player's or the inspector's actions on the simulated engine. Launch
/// resets Engine, registers the scenes and loads one. Run splits each line, finds the named object
/// for look, go and show, and dispatches the command. Press calls a public method on an active
/// script by reflection, Look and Go move the Player and run a frame, and Show and Format print
/// public members. Run expects Launch first, since Launch opens the PlayerPrefs file and registers
/// the scenes.
/// </summary>
public static class Play
{
    /// <summary>
    /// Invariant culture, so numbers parse and print with a dot on any locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Starts the game on that PlayerPrefs file: the scene loads and runs its first frame.</summary>
    public static void Launch(string prefsFile, string scene = "Menu")
    {
        Engine.Reset(prefsFile);
        Scenes.Register();
        // LoadScene only records the name. Flush then builds the scene and runs Awake, and Frame
        // gives Start and the first Update.
        SceneManager.LoadScene(scene);
        Engine.Flush();
        Engine.Frame();
    }

    /// <summary>The scene object of that name, active ones first.</summary>
    public static GameObject Find(string name) =>
        Engine.Live.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();

    public static void Run(string line)
    {
        // Splitting in two keeps spaces inside the argument, so "slide SliderDistance 4" gives
        // "slide" and "SliderDistance 4".
        var parts = line.Trim().Split(' ', 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        bool onObject = parts[0] == "look" || parts[0] == "go" || parts[0] == "show";
        var target = onObject ? Find(rest) : null;
        if (onObject && target == null)
        {
            Console.WriteLine("no object named " + rest);
            return;
        }
        switch (parts[0])
        {
            case "press": Press(rest); break;
            case "slide":
                // The value follows the last space, so the slider name may hold spaces.
                int at = rest.LastIndexOf(' ');
                Find(rest.Substring(0, at)).GetComponent<Slider>().value = float.Parse(rest.Substring(at + 1), Inv);
                break;
            case "look": Look(target); break;
            case "go": Go(target); break;
            case "wait":
                // Seconds become 0.02 s frames, rounded: "wait 0.5" runs 25. The count ignores
                // Time.timeScale, so at scale 0 the frames still run while game time stands still.
                for (int n = (int)Math.Round(float.Parse(rest, Inv) / 0.02f); n > 0 && !Engine.Quitting; n--) Engine.Frame();
                break;
            case "show": Show(target); break;
            case "pref":
                float f = PlayerPrefs.GetFloat(rest);
                // A nonzero float reading wins. Otherwise the int reading is shown, as for
                // PlayerPrefsX's bools kept as 1 or 0.
                Console.WriteLine(!PlayerPrefs.HasKey(rest) ? rest + " is not set" : rest + " = " + (f != 0 ? f.ToString(Inv) : PlayerPrefs.GetInt(rest).ToString()));
                break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        // A scene that the command loaded gets its first frame.
        if (Engine.Flush()) Engine.Frame();
    }

    /// <summary>A button: the public method on the active component of that type, with its argument.</summary>
    static void Press(string rest)
    {
        var parts = rest.Split(' ', 2);
        int dot = parts[0].IndexOf('.');
        // The argument reads "Type.Method text", split at the first dot and the first space.
        string typeName = parts[0].Substring(0, dot), methodName = parts[0].Substring(dot + 1), arg = parts.Length > 1 ? parts[1] : "";
        // Takes the first script, in Engine.Live order, on an active object whose short type name
        // matches.
        var script = Engine.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == typeName);
        var method = script?.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
        if (method == null)
        {
            Console.WriteLine("no active " + parts[0]);
            return;
        }
        // Every parameter gets the same text, converted to its own type.
        var args = method.GetParameters().Select(p => Argument(p.ParameterType, arg)).ToArray();
        Engine.Invoke(() => method.Invoke(script, args), parts[0]);
    }

    static object Argument(Type type, string text)
    {
        if (type == typeof(int)) return int.Parse(text, Inv);
        if (type == typeof(float)) return float.Parse(text, Inv);
        if (type == typeof(bool)) return bool.Parse(text);
        if (type == typeof(string)) return text;
        var g = Find(text);
        // Any other type is read as a scene object name. It gives the object itself, its component
        // of that type, or null when no object has that name.
        return type == typeof(GameObject) ? g : g?.GetComponent(type);
    }

    /// <summary>The player walks up to 1.5 m from the object and aims the camera at its centre.</summary>
    static void Look(GameObject target)
    {
        var player = Find("Player").transform;
        var cam = Find("PlayerCamera").transform;
        var box = target.GetComponent<BoxCollider>();
        var centre = box ? target.transform.position + target.transform.rotation * box.center : target.transform.position;
        var away = player.position - centre;
        away.y = 0;
        // Standing on the centre gives no direction, so the player backs off along -z.
        if (away.magnitude < 0.01f) away = new Vector3(0, 0, -1);
        var camOffset = cam.position - player.position;
        // The camera's horizontal offset is taken off, so the camera ends 1.5 m from the centre.
        // From (0, 0, -6) toward an opening at (4, 1, 6), the direction is about (-0.32, 0, -0.95)
        // and the player moves to about (3.53, 0, 4.58).
        player.position = new Vector3(centre.x - camOffset.x, player.position.y, centre.z - camOffset.z) + away.normalized * 1.5f;
        // cam.position is read after the move, so this needs the camera to follow its parent
        // Player.
        cam.rotation = Quaternion.LookRotation(centre - cam.position);
        Engine.Frame();
    }

    /// <summary>The player walks to stand where the object stands.</summary>
    static void Go(GameObject target)
    {
        var player = Find("Player").transform;
        player.position = new Vector3(target.transform.position.x, player.position.y, target.transform.position.z);
        Engine.Frame();
    }

    /// <summary>Whether the object is active, and each of its components' public values.</summary>
    static void Show(GameObject g)
    {
        Console.WriteLine(g.name + ": " + (g.activeSelf ? g.activeInHierarchy ? "active" : "active, its parent inactive" : "inactive")
            + ", tag " + g.tag + ", layer " + g.layer);
        foreach (var c in g.GetComponents<Component>())
        {
            var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + " " + Format(f.GetValue(c), 0));
            // Left out: indexers, properties of Component and Object themselves, properties
            // holding a component, and the Hidden names.
            var properties = c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object)
                    && !typeof(Component).IsAssignableFrom(p.PropertyType) && !Hidden.Contains(p.Name))
                .Select(p => p.Name + " " + Format(p.GetValue(c), 0));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields.Concat(properties)));
        }
    }

    static readonly string[] Hidden = { "localPosition", "localRotation", "rotation", "forward", "childCount" };

    static string Format(object v, int depth)
    {
        switch (v)
        {
            case null: return "null";
            // Material comes before the general Object case, so it prints its shader and colours
            // rather than its name.
            case Material m: return m ? m.ToString() : "null";
            case UnityEngine.Object o: return o ? o.name : "null";
            case string s: return "\"" + s + "\"";
            // 1.23456 prints 1.235 and 2 prints 2.
            case float f: return f.ToString("0.###", Inv);
            case Array a: return "[" + string.Join(", ", a.Cast<object>().Select(e => Format(e, depth + 1))) + "]";
        }
        var type = v.GetType();
        // A plain class at depth 0 lists its fields at depth 1. A class reached at depth 2, say
        // inside an array there, stops at ToString.
        if (type.IsPrimitive || type.IsEnum || type.Namespace == "UnityEngine" || depth > 1) return v.ToString();
        return "{" + string.Join(", ", type.GetFields().Select(f => f.Name + " " + Format(f.GetValue(v), depth + 1))) + "}";
    }
}
