/*
 * Turns typed lines into game input for a console run. Start resets Host, registers the scene
 * builders and loads Boot. Run splits a line into words and sends it to one of several actions: a
 * reflective call on a live component, a key press, an arrow placed on a named object, a wait, or
 * a printout of the shown object tree. Only wait and a full restart go through Start or Wait; all
 * other timing is one FrameLength step per command.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's typed commands: what a tap on a button wired in Unity's inspector, a bow shot, a key
/// or time passing would do. Each command but wait and screen is followed by one frame.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Thirty frames per game second, so Wait(1) steps 30 frames of about 0.0333 s each.
    /// </summary>
    public const float FrameLength = 1f / 30f;

    /// <summary>A fresh start of the game: the first scene, then the main menu.</summary>
    public static void Start()
    {
        // Registering before the load lets Host resolve "Boot". Boot's builder then loads MainMenu
        // itself, so a fresh start ends in the main menu.
        Host.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Boot");
        Host.Frame(FrameLength);
        Host.Frame(FrameLength);
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so a blank line yields an empty array and
        // FirstOrDefault gives null, which returns without a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "click" when words.Length >= 3:
                // Any words after the method are rejoined with single spaces into one argument, so
                // "click A B hello   world" passes "hello world".
                Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "wait" when words.Length == 2:
                // The invariant culture makes "0.5" mean half a second whatever the machine's
                // locale.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            // A name TryParse cannot match, such as an unknown key, fails the guard and falls
            // through to the help line.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Host.PressKey(key);
                break;
            case "shoot" when words.Length == 2:
                Shoot(words[1]);
                break;
            case "screen":
                // ToList takes a snapshot before printing. Only active objects without a parent
                // start a tree.
                foreach (GameObject o in Host.Objects.Where(o => o.transform.parent == null && o.activeSelf).ToList())
                    Print(o, "");
                return;
            default:
                Console.WriteLine("commands: click Type Method [argument], wait seconds, key Name, shoot Name, screen");
                return;
        }
        Host.Frame(FrameLength);
    }

    public static void Wait(float seconds)
    {
        // The frame count is rounded: Wait(0.5) runs 15 frames, and Wait(0.01) runs round(0.3) = 0
        // frames.
        for (int i = 0; i < Math.Round(seconds / FrameLength); i++)
            Host.Frame(FrameLength);
    }

    static void Click(string type, string method, string argument)
    {
        // Takes the first matching component, in Host.Objects order, on any object active in the
        // hierarchy; the class name must match exactly. GetMethod without flags finds only public
        // methods.
        MonoBehaviour target = Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == type);
        MethodInfo call = target?.GetType().GetMethod(method);
        if (call == null)
        {
            Console.WriteLine("no active " + type + " with a public " + method);
            return;
        }
        ParameterInfo[] parameters = call.GetParameters();
        // Only the first parameter is filled. An int parameter parses the argument, or "0" when
        // none was given, so "click UIScreens setScreen 4" calls setScreen(4); any other parameter
        // type receives the raw string or null.
        object[] arguments = parameters.Length == 0 ? null
            : new object[] { parameters[0].ParameterType == typeof(int) ? int.Parse(argument ?? "0") : argument };
        // An exception thrown inside the called method is logged rather than ending the console
        // loop.
        try { call.Invoke(target, arguments); }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
    }

    // An arrow from the bow reaches the named object; it flies on and is gone a second later.
    static void Shoot(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("nothing named " + name + " to shoot");
            return;
        }
        // The tagged arrow is placed on the target's position, so its small collider overlaps the
        // target's. One arrow is taken from the controller's stock per shot.
        GameObject arrow = new GameObject("Arrow") { tag = "arrow" };
        arrow.AddComponent<Collider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        arrow.AddComponent<MeshRenderer>();
        arrow.transform.position = target.transform.position;
        Singleton<Game_Controller>.Instance.Consume_Arrow(1);
        UnityEngine.Object.Destroy(arrow, 1f);
    }

    /// <summary>
    /// Prints one line per object: name, then shown text in quotes, then sprite name in brackets,
    /// then position for objects with a Rigidbody. Children active themselves follow, indented two
    /// more spaces.
    /// </summary>
    static void Print(GameObject o, string indent)
    {
        string line = indent + o.name;
        Text text = o.GetComponent<Text>();
        if (text != null && text.enabled)
            line += " \"" + text.text + "\"";
        Image image = o.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
            line += " [" + image.sprite.name + "]";
        if (o.GetComponent<Rigidbody>() != null)
            line += " at " + o.transform.position;
        Console.WriteLine(line);
        for (int i = 0; i < o.transform.childCount; i++)
            if (o.transform.GetChild(i).gameObject.activeSelf)
                Print(o.transform.GetChild(i).gameObject, indent + "  ");
    }
}
