// Plays the Unity player's part: loads scene 0, then reads one command a line from standard input
// and runs one frame after each (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Scene 0 is laid out, woken and started before the first command is read.
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
    }

    public static void Start()
    {
        // Scene.name and SceneManager.LoadScene(string) both read this array, so it must be set
        // before the first load.
        Host.buildScenes = Scenes.Order;
        // Removing first keeps a single Layout handler if Start runs more than once, so a scene is
        // never laid out twice.
        SceneManager.sceneLoaded -= Scenes.Layout;
        SceneManager.sceneLoaded += Scenes.Layout;
        Host.Load(0);
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, and a blank line gives no words at all, so the
        // switch sees null and returns without running a frame.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case null: return;
                // Words from the fourth on are joined back with single spaces, so "press X Say a
                // b" passes "a b"; with only three words the method gets no argument.
                case "press": Press(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
                // Any other key word falls to default as an unknown command. PressKey only queues
                // the key, and GetKeyDown sees it during the frame run below.
                case "key" when w[1] == "escape": Host.PressKey(KeyCode.Escape); break;
                // The message name is built from the command word: "exit" gives "OnTriggerExit".
                case "enter": case "stay": case "exit": Contact(w[1], w[2], "OnTrigger" + char.ToUpper(w[0][0]) + w[0].Substring(1)); break;
                case "hit": Contact(w[1], w[2], "OnCollisionEnter"); break;
                case "wait":
                    // Seconds become a rounded frame count: "wait 1" at 1/30 s a frame runs 30
                    // frames, while "wait 0.01" rounds 0.3 to none. The return skips the extra
                    // frame below.
                    for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Host.FrameTime); i > 0 && !Host.quit; i--) Host.Frame();
                    return;
                case "show": Show(); break;
                case "prefs": foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value); break;
                default: throw new ArgumentException("unknown command: " + line);
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            // A missing word, a bad number or a failed lookup is reported, and the frame below
            // still runs.
            Console.WriteLine("error: " + e.Message);
        }
        Host.Frame();
    }

    // An object by its path from a scene root, or by a unique name anywhere, active or not.
    public static GameObject Find(string name)
    {
        GameObject[] roots = SceneManager.GetActiveScene().GetRootGameObjects();
        string[] path = name.Split('/');
        // A path keeps only the first root of that name, then the first child of each later name,
        // so it yields at most one object. A bare name searches every tree, inactive parts
        // included, so "checkPoints", which sits under each level, fails as more than one.
        GameObject[] found = path.Length > 1
            ? path.Skip(1).Aggregate(roots.Where(r => r.name == path[0]).Take(1), (o, part) => o.Select(x => x.transform.Find(part)).Where(t => t).Select(t => t.gameObject)).ToArray()
            : roots.SelectMany(Tree).Where(o => o.name == name).ToArray();
        if (found.Length != 1) throw new ArgumentException((found.Length == 0 ? "no object " : "more than one object ") + name);
        return found[0];
    }

    static IEnumerable<GameObject> Tree(GameObject o)
    {
        return Enumerable.Range(0, o.transform.childCount).SelectMany(i => Tree(o.transform.GetChild(i).gameObject)).Prepend(o);
    }

    // A button press: the public method of that name on the object's behaviour, with the
    // argument as the method takes it.
    static void Press(GameObject target, string method, string arg)
    {
        // Methods with at most one parameter are ranked so that a method whose parameter count
        // matches whether an argument was given comes first, since false sorts before true. With
        // no argument, Open() wins over Open(int).
        var (script, m) = target.GetComponents<MonoBehaviour>()
            .SelectMany(b => b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name == method && x.GetParameters().Length <= 1).Select(x => (b, x)))
            .OrderBy(p => p.x.GetParameters().Length != (arg == null ? 0 : 1)).FirstOrDefault();
        if (m == null) throw new ArgumentException("no method " + method + " on " + target.name);
        Type type = m.GetParameters().FirstOrDefault()?.ParameterType;
        // With no argument, an int or float parameter makes Parse throw an ArgumentException,
        // which Run reports; a string parameter gets "" and a GameObject parameter gets null.
        object value = type == null ? null
            : type == typeof(int) ? int.Parse(arg)
            : type == typeof(float) ? float.Parse(arg, CultureInfo.InvariantCulture)
            : type == typeof(GameObject) ? (arg == null ? null : Find(arg))
            : type == typeof(string) ? arg ?? ""
            : throw new ArgumentException(method + " takes a " + type.Name);
        // An exception inside the pressed method is printed by type and message, and the host goes
        // on.
        try { m.Invoke(script, type == null ? null : new[] { value }); }
        catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
    }

    // A trigger contact or a collision, delivered to the first object's scripts.
    static void Contact(string name, string otherName, string message)
    {
        GameObject target = Find(name), other = Find(otherName);
        Collider collider = other.GetComponent<Collider>();
        if (!collider) throw new ArgumentException(otherName + " has no collider");
        if (!target.activeInHierarchy || !other.activeInHierarchy) throw new ArgumentException((target.activeInHierarchy ? otherName : name) + " is inactive");
        Host.Send(target, message, message == "OnCollisionEnter" ? new Collision(other) : (object)collider);
    }

    static void Show()
    {
        Console.WriteLine(SceneManager.GetActiveScene().name + " timeScale=" + Time.timeScale + " volume=" + AudioListener.volume);
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root, 0);
    }

    static void Show(GameObject o, int depth)
    {
        // An inactive object hides its whole subtree.
        if (!o.activeSelf) return;
        string line = new string(' ', depth * 2) + o.name + (o.tag == "Untagged" ? "" : " #" + o.tag);
        if (o.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
        if (o.GetComponent<Image>() is Image image) line += " fill=" + image.fillAmount;
        if (o.GetComponent<Slider>() is Slider slider) line += " value=" + slider.value;
        Vector3 scale = o.transform.localScale;
        // Only x is printed, so a scale of (0.5, 0.5, 0.5) shows as "scale=0.5".
        if (scale.x != 1 || scale.y != 1 || scale.z != 1) line += " scale=" + scale.x;
        Console.WriteLine(line);
        for (int i = 0; i < o.transform.childCount; i++) Show(o.transform.GetChild(i).gameObject, depth + 1);
    }
}
