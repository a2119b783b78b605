// The host's side of the engine stand-in: starts the game and carries out the typed commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// True once Application.Quit has run, which stops Program's read loop before the next line is
    /// read.
    /// </summary>
    public static bool Quit { get { return Engine.quit; } }

    /// <summary>Starts at build scene 0, or at the scene named, as on a fresh install.</summary>
    public static void Start(string scene)
    {
        // With the invariant culture, float.Parse in the typed commands always takes a dot as the
        // decimal point, and printed numbers use one too.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset comes before Register because Reset clears the scene table that Register fills.
        Engine.Reset();
        Scenes.Register();
        // A null name means build index 0. A name that isn't registered makes Load log an error
        // and return false, and then no frame runs.
        if (Engine.Load(scene ?? (object)0)) Frames(1);
    }

    /// <summary>Runs frames; a scene that loads gets its first frame at once, so that it is drawn.</summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quit; i++)
        {
            // Frame returns true when it loaded a scene, so this inner loop gives a new scene its
            // own frame before the count goes on. For example, Frames(1) on a frame that loads a
            // scene makes two Frame calls.
            while (Engine.Frame() && !Engine.quit) { }
        }
    }

    /// <summary>
    /// For example, "1.5" / 0.02 gives 75 frames. A negative time gives a negative count, so no
    /// frame runs.
    /// </summary>
    static int FramesFor(string seconds) { return (int)Math.Round(float.Parse(seconds) / Engine.frameTime); }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A typed \n becomes a real line break, so text shown with \n by the show command can be
        // typed back the same way. The words list drops repeated spaces.
        string rest = string.Join(" ", words.Skip(1)).Replace("\\n", "\n");
        string last = words[words.Length - 1];
        // These are the words between the command and the last word. For "axis P1 Horizontal -1"
        // they are "P1 Horizontal", and for a two-word line they are empty.
        string allButLast = string.Join(" ", words.Skip(1).Take(words.Length - 2)).Replace("\\n", "\n");
        try
        {
            switch (words[0])
            {
                case "show": Show(); return;
                case "prefs":
                    foreach (var p in PlayerPrefs.prefs) Console.WriteLine(p.Key + " = " + p.Value);
                    return;
                case "inspect": Inspect(Find(rest), ""); return;
                case "wait": Frames(FramesFor(rest)); return;
                case "key": Input.Hold(Enum.Parse<KeyCode>(rest), 1); Frames(1); return;
                case "hold":
                    Input.Hold(Enum.Parse<KeyCode>(words[1]), FramesFor(last));
                    Frames(FramesFor(last));
                    return;
                case "axis": Input.SetAxis(allButLast, float.Parse(last)); Frames(1); return;
                case "pad":
                    // "off" disconnects the pad, "pro" connects a pro pad, and any other word, or
                    // none, connects a plain one.
                    Moga_ControllerManager.connected = rest != "off";
                    Moga_ControllerManager.pro = rest == "pro";
                    Frames(1);
                    return;
                case "click":
                    int n = 1;
                    // TryParse sets n to 0 when it fails, so the count falls back to 1 unless a
                    // number was read. "click Start Game 2" presses the second "Start Game"
                    // button. "click 3" is not numbered, because it has only two words.
                    bool numbered = words.Length > 2 && int.TryParse(last, out n);
                    string target = numbered ? allButLast : rest;
                    GUI.Press(target, numbered ? n : 1);
                    Frames(1);
                    // Pressed sets pressFound only when a control matching the target was drawn
                    // during that frame.
                    if (!GUI.pressFound) Console.WriteLine("No button \"" + target + "\" was drawn");
                    return;
                case "slide": GUI.Slide(allButLast, float.Parse(last)); Frames(1); return;
                // The object names here are single words, and a missing word raises
                // IndexOutOfRangeException.
                case "drive": Drive(Find(words[1]), Find(words[2])); return;
            }
            Console.WriteLine("Unknown command: " + words[0]);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Can't do \"" + line.Trim() + "\": " + e.Message);
        }
    }

    static GameObject Find(string name)
    {
        GameObject g = GameObject.Find(name);
        // Run reports this as a failed command.
        if (g == null) throw new ArgumentException("no active object named " + name);
        return g;
    }

    /// <summary>The controls of the last OnGUI pass, then the text of each live TextMesh.</summary>
    static void Show()
    {
        foreach (GUI.Control c in GUI.drawn)
        {
            // Line breaks are escaped so that each control prints on one line.
            string text = c.text == null ? "" : " \"" + c.text.Replace("\n", "\\n") + "\"";
            Console.WriteLine(c.kind + text + (c.name == null ? "" : " [" + c.name.Replace("\n", "\\n") + "]") + (c.value.HasValue ? " = " + c.value : "")
                + (c.disabled ? " (disabled)" : "") + (c.focus ? " (focus)" : ""));
        }
        // Every TextMesh in the scene list is printed, whatever its object's active state. A
        // prefab's object has been removed from that list.
        foreach (TextMesh t in Engine.scene.SelectMany(g => g.components).OfType<TextMesh>()) Console.WriteLine("TextMesh \"" + t.text + "\"");
    }

    /// <summary>The public fields and properties of each component of the object and its children.</summary>
    static void Inspect(GameObject g, string indent)
    {
        Console.WriteLine(indent + g.name + (g.activeInHierarchy ? "" : " (inactive)"));
        foreach (Component c in g.components)
        {
            Console.WriteLine(indent + "  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : ""));
            if (c is Transform t)
            {
                Console.WriteLine(indent + "    position = " + t.position + ", rotation = " + t.rotation);
                // A Transform prints only its position and rotation; its reflected members are
                // skipped.
                continue;
            }
            // GetFields gives public fields, including inherited ones. Properties are listed only
            // when the component's own type declares them.
            var fields = c.GetType().GetFields().Select(f => new { f.Name, Value = f.GetValue(c) });
            var properties = c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => new { p.Name, Value = p.GetValue(c) });
            foreach (var m in fields.Concat(properties)) Console.WriteLine(indent + "    " + m.Name + " = " + Format(m.Value));
        }
        foreach (Transform child in g.transform.children) Inspect(child.gameObject, indent + "  ");
    }

    static string Format(object value)
    {
        // An engine Object that tests false, such as a destroyed one, prints as null even though
        // the reference is set.
        if (value is UnityEngine.Object o && !o) return "null";
        // A string is left out here because it is also IEnumerable. For example,
        // skillSpeedPercents prints as [60, 80, 100].
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : value.ToString();
    }

    /// <summary>
    /// The physics engine's part: moves the object onto the target, and where the target is a
    /// trigger, calls its OnTriggerEnter with the object's collider. Then one frame runs.
    /// </summary>
    static void Drive(GameObject mover, GameObject target)
    {
        mover.transform.position = target.transform.position;
        Collider trigger = (Collider)target.GetComponent(typeof(Collider));
        // The mover's collider is passed as found. For example, "drive PlayerTruck Checkpoint0"
        // sends Checkpoint0's trigger message.
        if (trigger && trigger.isTrigger) Engine.Send(target, "OnTriggerEnter", mover.GetComponent(typeof(Collider)));
        Frames(1);
    }
}
