/*
 * Runs a scene from standard input: each line is applied as one command, then the scene advances
 * 100 frames of 1/60 second and what it shows is printed. A command is a controller button, a key
 * name, an axis with a value, or a name looked up by reflection on the scene's scripts. When a
 * scene load empties the host during those frames, the scene named by Host.LoadedScene is built
 * again before the next frame. Host.QuitAsked ends both the frame loop and the reading loop.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part around the scripts: builds a scene, runs its frames at 60 a second and
/// feeds it the lines of standard input, printing what the scene shows after each line.
/// </summary>
public static class Program
{
    /// <summary>
    /// An entry's index is its joystick button number: "X" is at index 2, so it presses
    /// KeyCode.JoystickButton0 + 2, which is JoystickButton2.
    /// </summary>
    static readonly string[] Buttons = { "A", "B", "X", "Y" };
    static readonly string[] Axes = { "Vertical", "Horizontal", "LeftTrigger", "RightTrigger" };

    public static void Main(string[] args)
    {
        Scenes.Build(args.Length > 0 ? args[0] : "Trans_between");
        string line;
        while (!Host.QuitAsked && (line = Console.ReadLine()) != null)
        {
            Apply(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            // A pressed key is down only in the first of these frames, because Host.Step clears it
            // after one frame. An axis value stays until another line sets it.
            for (int frame = 0; frame < 100 && !Host.QuitAsked; frame++)
            {
                Host.Step(1f / 60);
                if (Host.Objects.Count == 0) Scenes.Build(Host.LoadedScene);
            }
            Print();
        }
    }

    static void Apply(string[] words)
    {
        if (words.Length == 0) return;
        string name = words[0];
        int button = Array.IndexOf(Buttons, name);
        // Button names are tried before key names. The letter test keeps a bare number such as "3"
        // from parsing as a KeyCode, which Enum.TryParse would accept as the member with that
        // value.
        if (button >= 0)
            Host.Press(KeyCode.JoystickButton0 + button);
        else if (char.IsLetter(name[0]) && Enum.TryParse(name, out KeyCode key))
            Host.Press(key);
        else if (Axes.Contains(name) && words.Length == 2)
            Host.SetAxis(name, float.Parse(words[1]));
        else if (!Call(name, words.Skip(1).ToArray()))
            Console.WriteLine("Nothing in the scene answers " + name);
    }

    /// <summary>
    /// Calls the public method, or sets the public field, of that name on each script that has
    /// one, as the engine's UI events and inspector do.
    /// </summary>
    static bool Call(string name, string[] args)
    {
        // Every script with a matching member is called, not just the first; found reports whether
        // any was.
        bool found = false;
        foreach (var script in Scenes.Scripts.Where(s => s))
        {
            var method = script.GetType().GetMethod(name);
            var field = script.GetType().GetField(name);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(script, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
            else if (field != null && args.Length == 1)
                field.SetValue(script, Convert.ChangeType(args[0], field.FieldType));
            else
                continue;
            found = true;
        }
        return found;
    }

    static void Print()
    {
        Console.WriteLine($"scene {Scenes.Name}, player at {Scenes.Player.transform.position}");
        foreach (var g in Host.Objects)
        {
            // The first of Text, TMP_Text and TextMesh that exists gives the text. Newlines print
            // as " / " so that each object stays on one line.
            string text = g.GetComponent<Text>()?.text ?? g.GetComponent<TMP_Text>()?.text ?? g.GetComponent<TextMesh>()?.text;
            if (text != null) Console.WriteLine($"  {g.name}: {text.Replace("\n", " / ")}");
            var image = g.GetComponent<Image>();
            if (image != null) Console.WriteLine($"  {g.name}: {(image.sprite ? image.sprite.name : "no sprite")}, {(image.enabled ? "lit" : "dark")}");
            var audio = g.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying) Console.WriteLine($"  {g.name} plays {audio.clip.name}");
            if (g.activeSelf && g.GetComponent<destroyMe>() != null) Console.WriteLine($"  marker at {g.transform.position}");
        }
        Console.WriteLine("  inactive: " + string.Join(", ", Host.Objects.Where(g => !g.activeSelf).Select(g => g.name)));
        foreach (var watch in Scenes.Watch) Console.WriteLine("  " + watch());
        if (Host.QuitAsked) Console.WriteLine("quit");
    }
}
