// The start: stands in for the Unity player. It loads build index 0, then reads a person's commands
// from standard input until its end or `quit`, and runs one frame after each (README lists them).
// PlayerPrefs are written when it ends, as the Unity player writes them when the app quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // Setting the invariant culture makes printed numbers, such as positions and the values
        // after "= ", use a dot as the decimal separator on any machine; the explicit parses below
        // already use it.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // PLAYERPREFS_FILE picks the prefs file; without it, PlayerPrefs.txt in the working
        // directory is used.
        Engine.UsePrefsFile(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt");
        // Scenes must be registered before Load("0") can build build index 0.
        Scenes.Register();
        Engine.Load("0");
        string line;
        // QuitRequested is checked before each read, so a quit raised during the last frame stops
        // the loop without waiting for another line.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Only spaces separate words, and runs of them collapse: "click   A.B" gives ["click",
            // "A.B"].
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without an echo or a frame.
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            if (words[0] == "quit")
                break;
            // The echo shows the command with its spaces collapsed, so each output line can be
            // matched to its command.
            Console.WriteLine("> " + string.Join(" ", words));
            try
            {
                // A missing word, a bad number or an exception thrown by game code prints "? " and
                // its message, and the loop reads on; no frame runs for that command, because
                // Engine.Frame comes last in Command.
                Command(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        // Prefs are saved here on every exit path: quit, end of input or QuitRequested.
        PlayerPrefs.Save();
    }

    static void Command(string[] w)
    {
        // Commands that end in return skip the closing Engine.Frame; those that end in break run
        // exactly one frame after their effect.
        switch (w[0])
        {
            case "load":
                Engine.Load(w[1]);
                break;
            case "wait":
                Engine.Run(F(w[1]));
                return;
            case "click":
                Click(w);
                break;
            case "tap":
                Engine.Tap(F(w[1]), F(w[2]));
                return;
            case "key":
                Engine.Key(Enum.Parse<KeyCode>(w[1], true));
                return;
            case "drag":
                Engine.Drag(Named(w[1]), F(w[2]));
                return;
            case "enter":
            case "stay":
            case "exit":
                // The command word becomes the message name: "enter" gives "OnTriggerEnter",
                // "exit" gives "OnTriggerExit". Both operands go through Target, so each may be an
                // object name or a tag.
                Engine.Trigger("OnTrigger" + char.ToUpper(w[0][0]) + w[0].Substring(1), Target(w[1]), Target(w[2]));
                return;
            case "move":
                Named(w[1]).transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
                break;
            case "where":
                Transform t = Named(w[1]).transform;
                Console.WriteLine(w[1] + " at " + t.position + ", angles " + t.eulerAngles);
                break;
            case "pref":
                // A whole number is stored as an int: "pref Coins 500" stores 500. Anything else
                // stores every word from the third on, joined by single spaces, as a string.
                if (int.TryParse(w[2], out int value))
                    PlayerPrefs.SetInt(w[1], value);
                else
                    PlayerPrefs.SetString(w[1], string.Join(" ", w.Skip(2)));
                PlayerPrefs.Save();
                break;
            case "prefs":
                foreach (var pref in Engine.Prefs)
                    Console.WriteLine("  " + pref.Key + " = " + pref.Value);
                break;
            case "net":
                // Every word but "off" makes the network reachable.
                Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "show":
                // Only objects active in the hierarchy are listed; an object with a Text component
                // also shows its current text.
                foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
                {
                    UnityEngine.UI.Text text = o.GetComponent<UnityEngine.UI.Text>();
                    Console.WriteLine("  " + o.name + (text != null ? " = " + text.text : ""));
                }
                break;
            default:
                Console.WriteLine("? unknown command: " + w[0]);
                return;
        }
        Engine.Frame();
    }

    /// <summary>Calls the method on the first active component of that type, as a UI button's event does.</summary>
    static void Click(string[] w)
    {
        // The word is "Type.Method". A word without a dot makes name[1] throw, and Main reports
        // it.
        string[] name = w[1].Split('.');
        // The match uses the short type name only, so namespaces are ignored, and the first match
        // wins.
        Component target = Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.GetType().Name == name[0])
            ?? throw new ArgumentException("no active " + name[0]);
        // Overloads are told apart only by how many words follow the method name; the first public
        // method with that name and count is taken.
        MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == name[1] && m.GetParameters().Length == w.Length - 2)
            ?? throw new ArgumentException("no " + w[1] + " taking " + (w.Length - 2) + " arguments");
        object[] args = method.GetParameters().Select((p, i) => Arg(p.ParameterType, w[i + 2])).ToArray();
        object result = Engine.Call(target, method, args);
        // Only a non-void result is printed, after "= ".
        if (method.ReturnType != typeof(void))
            Console.WriteLine("= " + result);
    }

    static object Arg(Type type, string word)
    {
        if (type == typeof(int))
            return int.Parse(word, CultureInfo.InvariantCulture);
        if (type == typeof(float))
            return F(word);
        if (type == typeof(bool))
            return bool.Parse(word);
        if (type == typeof(string))
            return word;
        // Any other parameter type reads the word as an object name. A GameObject parameter gets
        // the object itself; a component type gets GetComponent on it, which is null when the
        // object has no such component.
        GameObject o = Named(word);
        return type == typeof(GameObject) ? o : o.GetComponent(type);
    }

    static float F(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Throwing here lets a wrong name show as "? no object X" rather than as a null reference
    /// further on.
    /// </summary>
    static GameObject Named(string name) => Engine.Find(name) ?? throw new ArgumentException("no object " + name);

    /// <summary>An object of that name, else an active object with that tag.</summary>
    static GameObject Target(string name) =>
        Engine.Find(name) ?? GameObject.FindGameObjectWithTag(name) ?? throw new ArgumentException("no object or tag " + name);
}
