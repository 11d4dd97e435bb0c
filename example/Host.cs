// Plays Unity's part for the game's scripts: builds a scene from commands, feeds the player's
// pointer, ticks the frames and prints what the game does. The README lists the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;

public class Host
{
    static readonly Assembly[] Assemblies = { typeof(SoundManager).Assembly, typeof(GameObject).Assembly };
    static readonly Regex PurchaseFlag = new Regex("Purchased|^isProTool.*Unlocked$|^isLevel.*Unlocked$");
    readonly MonoBehaviour runner;
    GameObject dragged;

    // A new scene: the camera and the singletons of the game's first scene come first.
    public Host()
    {
        // EngineLoop.Reset runs before any object is created, so the camera, the EventSystem and
        // the singletons below are all made after it.
        EngineLoop.Reset();
        new GameObject("Main Camera").AddComponent<Camera>();
        // This plain MonoBehaviour is the coroutine runner that Call falls back on when a static
        // method returns an IEnumerator.
        runner = new GameObject("EventSystem").AddComponent<MonoBehaviour>();
        // Each singleton gets its AudioSource before its script is added. The script's class is
        // then found by name in both assemblies.
        foreach (var singleton in new[] { "SoundManager", "MusicBase" })
        {
            var go = new GameObject(singleton);
            go.AddComponent<AudioSource>();
            go.AddComponent(FindType(singleton));
        }
        new GameObject("GameData").AddComponent<GameData>();
    }

    /// <summary>
    /// Lines are read until ReadLine gives null. Execute catches and prints each failure, so a bad
    /// line doesn't stop the lines after it.
    /// </summary>
    public void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null) Execute(line);
    }

    // Runs the lines of a script and gives back what they printed.
    public string Run(string script)
    {
        // The previous writer is kept and restored in finally, so output goes back to it even if
        // Run throws.
        var before = EngineLoop.Out;
        var output = new StringWriter();
        EngineLoop.Out = output;
        try { Run(new StringReader(script)); }
        finally { EngineLoop.Out = before; }
        return output.ToString();
    }

    public void Execute(string line)
    {
        // Blank lines and lines starting with # are skipped without an echo. Any other line is
        // echoed with "> " before it runs, so the output interleaves commands and results.
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        EngineLoop.Print("> " + line);
        // RemoveEmptyEntries drops the empty words that repeated spaces would make. Because the
        // line was trimmed and is not empty, words[0] always exists.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Any exception is printed as an error line, including an index out of range from a
        // missing argument.
        try { Command(words[0], words.Skip(1).ToArray()); }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown by an invoked game method in
            // TargetInvocationException. Unwrapping it shows the game's own exception type and
            // message.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            EngineLoop.Print("[error] " + e.GetType().Name + ": " + e.Message);
        }
    }

    void Command(string verb, string[] a)
    {
        switch (verb)
        {
            // Only "off" as the second word creates the object inactive. Example: obj Canvas/Popup
            // off.
            case "obj": MakePath(a[0], a.Length < 2 || a[1] != "off"); break;
            // The third word "off" passes false to AddComponent; anything else, or no third word,
            // passes true.
            case "add": Find(a[0]).AddComponent(FindType(a[1]), a.Length < 3 || a[2] != "off"); break;
            case "on": Find(a[0]).SetActive(true); break;
            case "off": Find(a[0]).SetActive(false); break;
            case "set": SetField(a); break;
            case "call": Call(a); break;
            // Coordinates are viewport fractions, so move 0.5 0.5 puts the pointer at the screen
            // centre.
            case "move": Move(Number(a[0]), Number(a[1])); break;
            case "press": Press(Find(a[0])); break;
            case "drag": BeginDrag(Find(a[0])); break;
            case "drop": EndDrag(Find(a[0])); break;
            // Release ends the drag over nothing, so no object gets a drop.
            case "release": EndDrag(null); break;
            case "wait": EngineLoop.RunSeconds(Number(a[0])); break;
            case "show": Show(Resolve(a[0]), ""); break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All) EngineLoop.Print("  " + kv.Key + " = " + kv.Value);
                break;
            // The value is all remaining words joined by single spaces, so "pref Title a  b"
            // stores "a b".
            case "pref": SetPref(a[0], string.Join(" ", a.Skip(1))); break;
            case "ad": MakeAdAvailable(a[0]); break;
            // The cast truncates, so 800.9 becomes 800.
            case "screen": Screen.width = (int)Number(a[0]); Screen.height = (int)Number(a[1]); break;
            default: throw new ArgumentException("unknown command " + verb);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any machine locale. Text that isn't a
    /// number throws FormatException, which Execute prints.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Types are matched by simple name, searching the game's assembly before the engine's, so a
    /// game class wins a name clash.
    /// </summary>
    static Type FindType(string name)
    {
        foreach (var asm in Assemblies)
        {
            var t = asm.GetTypes().FirstOrDefault(x => x.Name == name);
            if (t != null) return t;
        }
        throw new ArgumentException("no class " + name);
    }

    // The static forms of call and set reach the game's own classes only, never the engine's.
    static Type GameType(string name)
    {
        var t = FindType(name);
        // Example: Camera is found in the engine assembly, so "call Camera.X" fails here.
        if (t.Assembly != Assemblies[0]) throw new ArgumentException(name + " is not a class of the game");
        return t;
    }

    // Objects are named by their path from a scene root, e.g. Canvas/Popup/Item1a.
    public GameObject Find(string path)
    {
        var go = TryFind(path);
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    /// <summary>
    /// Each path segment takes the first child with that name. Any missing segment makes the result
    /// null rather than throwing.
    /// </summary>
    static GameObject TryFind(string path)
    {
        var parts = path.Split('/');
        var go = EngineLoop.Roots.FirstOrDefault(r => r.name == parts[0]);
        for (int i = 1; go != null && i < parts.Length; i++) go = Child(go, parts[i]);
        return go;
    }

    static GameObject Child(GameObject go, string name)
    {
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.name == name) return go.transform.GetChild(i).gameObject;
        return null;
    }

    static void MakePath(string path, bool active)
    {
        var parts = path.Split('/');
        // Existing objects along the path are reused and only the missing ones are created. Only
        // the last object can be switched off, and an existing inactive one is never switched back
        // on.
        var go = EngineLoop.Roots.FirstOrDefault(r => r.name == parts[0]) ?? new GameObject(parts[0]);
        for (int i = 1; i < parts.Length; i++)
        {
            var child = Child(go, parts[i]);
            if (child == null)
            {
                child = new GameObject(parts[i]);
                child.transform.SetParent(go.transform);
            }
            go = child;
        }
        if (!active) go.SetActive(false);
    }

    object Script(GameObject go, string className)
    {
        // The type name must match exactly; a base class name does not match a subclass.
        var script = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == className);
        if (script == null) throw new ArgumentException(go.name + " has no " + className);
        return script;
    }

    // An object, or a scene field's placeholder written PATH:FIELD or PATH:FIELD[i], and a child
    // of it written PATH:FIELD/CHILD.
    public GameObject Resolve(string reference)
    {
        int colon = reference.IndexOf(':');
        if (colon < 0) return Find(reference);
        var go = Find(reference.Substring(0, colon));
        // Group 1 is the field name, group 2 the optional index and group 3 the optional child
        // path. For example, Canvas:Items[2]/Icon reads field Items, takes element 2, then finds
        // the child Icon.
        var m = Regex.Match(reference.Substring(colon + 1), @"^(\w+)(?:\[(\d+)\])?(?:/(.+))?$");
        // The first MonoBehaviour on the object that has a public field of that name supplies the
        // value.
        var script = go.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetField(m.Groups[1].Value) != null)
            ?? throw new ArgumentException("no field " + reference);
        var value = script.GetType().GetField(m.Groups[1].Value).GetValue(script);
        if (m.Groups[2].Success) value = ((Array)value).GetValue(int.Parse(m.Groups[2].Value));
        // A component resolves to its GameObject. Any other value is cast to GameObject, which
        // throws if it is a different type.
        var found = value is Component c ? c.gameObject : (GameObject)value;
        foreach (var part in m.Groups[3].Success ? m.Groups[3].Value.Split('/') : new string[0])
            found = Child(found, part) ?? throw new ArgumentException("no object " + reference);
        return found;
    }

    // set PATH SCRIPT.FIELD[i] VALUE, or set CLASS.FIELD VALUE for a static flag or number.
    void SetField(string[] a)
    {
        // Two words select the static form. Three or more select the instance form, where the
        // value is all the words after the field.
        if (a.Length == 2)
        {
            var parts = a[0].Split('.');
            var f = GameType(parts[0]).GetField(parts[1], BindingFlags.Static | BindingFlags.Public)
                ?? throw new ArgumentException("no static field " + a[0]);
            // Fields declared on SharedPreferences hold PlayerPrefs key names, so they are
            // refused.
            if (f.DeclaringType == typeof(SharedPreferences)) throw new ArgumentException(a[0] + " is a PlayerPrefs key, not a value a screen sets");
            if (f.FieldType.IsArray) throw new ArgumentException("only single values are set");
            f.SetValue(null, Convert(a[1], f.FieldType));
            return;
        }
        var m = Regex.Match(a[1], @"^(\w+)\.(\w+)(?:\[(\d+)\])?$");
        var script = Script(Find(a[0]), m.Groups[1].Value);
        var field = script.GetType().GetField(m.Groups[2].Value) ?? throw new ArgumentException("no field " + a[1]);
        var text = string.Join(" ", a.Skip(2));
        if (m.Groups[3].Success)
            ((Array)field.GetValue(script)).SetValue(Convert(text, field.FieldType.GetElementType()), int.Parse(m.Groups[3].Value));
        else field.SetValue(script, Convert(text, field.FieldType));
    }

    object Convert(string text, Type type)
    {
        // The leading @ is optional, so @Canvas/Popup and Canvas/Popup resolve alike.
        if (type == typeof(GameObject)) return Resolve(text.TrimStart('@'));
        if (typeof(Component).IsAssignableFrom(type))
        {
            var go = Resolve(text.TrimStart('@'));
            // The first component of the requested type is reused; if there is none, one is added.
            // This means setting a field can add a component to the scene.
            return go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type);
        }
        if (type == typeof(string)) return text;
        // All other types go through ChangeType with the invariant culture; for example, "1.5"
        // becomes a float and "true" a bool.
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // call PATH SCRIPT.METHOD [ARG] as a wired button does, or call CLASS.METHOD [ARG] for a static.
    void Call(string[] a)
    {
        // A dot in the second word selects the instance form, e.g. call Canvas/Shop Shop.Buy 3.
        // Otherwise the first word is CLASS.METHOD and every later word is an argument.
        bool onScript = a.Length > 1 && a[1].Contains('.');
        var target = onScript ? Script(Find(a[0]), a[1].Split('.')[0]) : null;
        var type = onScript ? target.GetType() : GameType(a[0].Split('.')[0]);
        var name = (onScript ? a[1] : a[0]).Split('.')[1];
        var args = a.Skip(onScript ? 2 : 1).ToArray();
        // A method is chosen by name and parameter count only. When two overloads have the same
        // count, the first one returned wins.
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length)
            ?? throw new ArgumentException("no method " + name);
        var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        var result = method.Invoke(target, values);
        // A returned IEnumerator is started as a coroutine, on the target script or on the runner
        // for a static. Without this, only the iterator would be created and its body would never
        // run.
        if (result is System.Collections.IEnumerator routine) ((target as MonoBehaviour) ?? runner).StartCoroutine(routine);
    }

    static void SetPref(string key, string value)
    {
        // The check runs before anything is written, so a matching key is never stored.
        if (PurchaseFlag.IsMatch(key)) throw new ArgumentException(key + " is a purchase flag; the host never sets one");
        // A whole-number value is stored as an int, so "007" becomes 7. Anything else, such as
        // "3.5", is stored as a string.
        if (int.TryParse(value, out int n)) PlayerPrefs.SetInt(key, n);
        else PlayerPrefs.SetString(key, value);
    }

    // One ad becomes available: a Unity ad ending finished, skipped or failed, or an AppLovin
    // interstitial.
    static void MakeAdAvailable(string kind)
    {
        // Any kind other than "applovin" is parsed case-insensitively as a ShowResult name, e.g.
        // finished or skipped.
        if (kind == "applovin") AppLovin.MakeAvailable(true);
        else UnityEngine.Advertisements.Advertisement.MakeAvailable(Enum.Parse<UnityEngine.Advertisements.ShowResult>(kind, true));
    }

    // The pointer in viewport units; while an object is dragged, it gets the drag.
    void Move(float x, float y)
    {
        // The screen size is read at the moment of the move, so a later screen command doesn't
        // shift a pointer already placed.
        Input.mousePosition = new Vector3(x * Screen.width, y * Screen.height, 0);
        if (dragged != null) Deliver<IDragHandler>(dragged, h => h.OnDrag(Pointer(null)));
    }

    PointerEventData Pointer(GameObject under)
    {
        // A fresh event is built for each delivery, taking the current mouse position and the
        // current drag.
        return new PointerEventData { position = Input.mousePosition, pointerDrag = dragged, pointerEnter = under };
    }

    void Press(GameObject go)
    {
        Input.Press();
        Deliver<IPointerDownHandler>(go, h => h.OnPointerDown(Pointer(go)));
    }

    void BeginDrag(GameObject go)
    {
        // An inactive object, or one with no enabled drag handler, is refused. The current drag,
        // if any, then continues unchanged.
        if (Handlers<IDragHandler>(go).Length == 0 && Handlers<IBeginDragHandler>(go).Length == 0)
        {
            EngineLoop.Print("[pointer] " + go.name + " can't be dragged");
            return;
        }
        dragged = go;
        Deliver<IBeginDragHandler>(go, h => h.OnBeginDrag(Pointer(null)));
    }

    // The drop reaches the object under the pointer first, then the dragged object's end of drag.
    void EndDrag(GameObject under)
    {
        if (dragged == null) { EngineLoop.Print("[pointer] nothing is dragged"); return; }
        // The drop comes first, while dragged is still set, so OnDrop handlers such as Item03's
        // can read pointerDrag.
        if (under != null) Deliver<IDropHandler>(under, h => h.OnDrop(Pointer(under)));
        var go = dragged;
        // End-of-drag handlers receive the object under the pointer as pointerEnter;
        // DragsHandlerBreakFast walks up from it looking for the Bowl.
        Deliver<IEndDragHandler>(go, h => h.OnEndDrag(Pointer(under)));
        // The drag is cleared only after both deliveries, so each handler above still sees it.
        dragged = null;
    }

    // As Unity's event system: only enabled scripts on an active object get the event.
    static T[] Handlers<T>(GameObject go)
    {
        if (!go.activeInHierarchy) return new T[0];
        // Components that are not Behaviours have no enabled flag and always count as handlers.
        return go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToArray();
    }

    static void Deliver<T>(GameObject go, Action<T> send)
    {
        foreach (var h in Handlers<T>(go)) send(h);
    }

    static void Show(GameObject go, string indent)
    {
        // The marker uses activeSelf, so a child under an inactive parent prints without "(off)".
        var line = indent + go.name + (go.activeSelf ? "" : " (off)");
        foreach (var c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            line += " | " + Describe(c) + (c is Behaviour b && !b.enabled ? " (disabled)" : "");
        }
        EngineLoop.Print(line);
        // Children are printed depth-first, indented two more spaces per level.
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case UnityEngine.UI.Image image:
                var white = new Color(1, 1, 1, 1);
                // The fill is shown only below 1, with two decimals, so fillAmount 0.25 prints
                // fill=0.25. The color is shown only when it is not opaque white.
                return "Image " + (image.sprite == null ? "none" : image.sprite.name)
                    + (image.fillAmount < 1 ? " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "")
                    + (image.color.Equals(white) ? "" : " color=" + image.color);
            case UnityEngine.UI.Button button:
                return "Button" + (button.interactable ? "" : " (not interactable)");
            default:
                return c.GetType().Name;
        }
    }
}
