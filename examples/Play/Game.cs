// The start: does the Unity player's part. It loads the scenes in the build (Scenes.cs),
// runs frames and reads the player's input as typed commands, one a line (see README).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    static void Main()
    {
        // Subscribed before Start because LoadScene only records the request; the scene is built
        // and sceneLoaded raised inside the first frame that Start runs.
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene loaded: " + scene.name);
        Start();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
            Run(line);
    }

    // Loads scene 0 into a new run.
    public static void Start()
    {
        // Reset removes even DontDestroyOnLoad objects, but a static field outlives it, so
        // GameControl.instance is cleared by hand.
        Engine.Reset();
        GameControl.instance = null;
        SceneManager.scenesInBuild = Scenes.InBuild;
        SceneManager.LoadScene(0);
        Frames(1);
    }

    public static void Run(string line)
    {
        // Text after '#' is dropped and repeated spaces collapse, so "key  Space # jump" gives
        // [key, Space]; a blank line gives no words, so FirstOrDefault is null and nothing runs.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "frames":
                    Frames(int.Parse(words[1]));
                    break;
                case "mouse":
                    // The mouse moves by (dx, dy) before each of n frames, so "mouse 2 0 5" ends
                    // 10 units further right; an n of 0 or less runs no frame.
                    for (int i = int.Parse(words[3]); i > 0; i--)
                    {
                        Input.mousePosition += new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                        Frames(1);
                    }
                    break;
                case "key":
                    // Frames clears keysDown after each frame, so GetKeyDown sees the key during
                    // exactly this one frame.
                    Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                    Frames(1);
                    break;
                case "axis":
                    Input.horizontal = float.Parse(words[1]);
                    Input.vertical = float.Parse(words[2]);
                    Frames(int.Parse(words[3]));
                    Input.horizontal = Input.vertical = 0;
                    break;
                case "click":
                    // A fourth word goes as an int when it parses, else as a string; Engine.Send
                    // then converts it to the method's parameter type.
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? (int.TryParse(words[3], out int n) ? n : words[3]) : null);
                    Frames(1);
                    break;
                case "slide":
                    Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2]);
                    Frames(1);
                    break;
                case "inspect":
                    Inspect(Find(words[1]));
                    break;
                default:
                    // Unknown commands, missing words, bad numbers and unknown objects all land in
                    // the catch, which prints the cause and keeps reading.
                    throw new FormatException("no such command");
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Cannot do \"" + line.Trim() + "\": " + e.Message);
        }
    }

    public static void Frames(int count)
    {
        // Stops early once a script sets Application.quitting.
        for (int i = 0; i < count && !Application.quitting; i++)
        {
            Engine.Frame();
            Input.keysDown.Clear();
        }
    }

    // Any object of the loaded scenes, inactive ones too.
    public static GameObject Find(string name) => GameObject.all.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("there is no object " + name);

    // What Unity's Inspector shows: public and [SerializeField] fields, and the built-in components' properties.
    static void Inspect(GameObject g)
    {
        Console.WriteLine(g.name + (g.activeSelf ? " (active)" : " (inactive)") + " at " + g.transform.position);
        // NonPublic lets private [SerializeField] fields reach the filter below; DeclaredOnly
        // leaves out inherited members such as Behaviour.enabled.
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        foreach (Component c in g.GetComponents<Component>())
        {
            Type type = c.GetType();
            var shown = type.GetFields(flags).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))).Select(f => f.Name + " = " + Show(f.GetValue(c)));
            // Properties are listed only for components defined alongside Engine, such as
            // Transform's position or Slider's value.
            if (type.Assembly == typeof(Engine).Assembly)
                shown = shown.Concat(type.GetProperties(flags).Where(p => p.GetMethod.IsPublic).Select(p => p.Name + " = " + Show(p.GetValue(c))));
            Console.WriteLine("  " + type.Name + ": " + string.Join(", ", shown));
        }
    }

    /// <summary>
    /// String comes before IEnumerable because a string is enumerable, and IDictionary before it so
    /// an Animator's parameters print as pairs like "Walk:True".
    /// </summary>
    static string Show(object value) => value switch
    {
        null => "None",
        string s => s,
        Component c => c.gameObject.name,
        GameObject g => g.name,
        Delegate d => d.GetInvocationList().Length + " listener(s)",
        IDictionary d => string.Join(" ", d.Keys.Cast<object>().Select(k => k + ":" + d[k])),
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]",
        _ => value.ToString(),
    };
}
