/*
 * Drives the game from a console: Main takes an optional --pads count and a scene name from the
 * arguments, boots through Scenes.Boot, then passes each line of standard input to Command until
 * the input ends or the game quits. Command matches a verb and its word count to a key, button or
 * pad action, each followed by frames of 1/60 s run by Frames. The show command prints the state
 * through Show, which names objects by their Path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game on the stand-in engine: boots, then runs frames for the commands typed on
/// standard input, one a line (see README).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string open = null;
        for (int i = 0; i < args.Length; i++)
        {
            // With --pads 2 the names "Pad 2" then "Pad 1" are added, and InputManager.Setup reads
            // only how many there are. Any other argument is the scene to open, and the last one
            // given is used.
            if (args[i] == "--pads")
                for (int pad = int.Parse(args[++i]); pad > 0; pad--) Input.joysticks.Add("Pad " + pad);
            else
                open = args[i];
        }
        Scenes.Boot(open);

        string line;
        // The quit flag is checked before reading, so no further line is taken once the game has
        // quit.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            // Each line is echoed with the game time, so after 90 frames it shows [1.50].
            Console.WriteLine("[{0:F2}] {1}", Time.time, line);
            // A FormatException comes from float.Parse of a command's number; that command is
            // dropped and the loop goes on.
            try { Command(line); }
            catch (FormatException) { Console.WriteLine("Not a number in: " + line); }
        }
        if (Application.hasQuit) Console.WriteLine("The game quit.");
    }

    private static void Frames(float seconds)
    {
        // For example, wait 0.5 runs 30 frames and 1/60f rounds to one frame; a quit during the
        // wait ends it early.
        for (int i = 0; i < Math.Round(seconds * 60) && !Application.hasQuit; i++) Application.RunFrame();
    }

    /// <summary>
    /// Carries out one typed command.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        KeyCode key;
        InputControlType control;
        // The case joins verb and word count, so "hold A" has two words, matches no case and falls
        // to default.
        switch (words[0] + "/" + words.Length)
        {
            case "wait/2":
                Frames(float.Parse(words[1]));
                break;
            case "press/2":
            case "hold/3":
                // Enum.TryParse also accepts digits, so IsDefined turns away numbers that name no
                // KeyCode.
                if (!Enum.TryParse(words[1], out key) || !Enum.IsDefined(typeof(KeyCode), key))
                {
                    Console.WriteLine("Unknown key: " + words[1]);
                    break;
                }
                // SetKey dates the key from the next frame, so GetKeyDown is true in the first
                // frame run. A press holds the key for one frame and a hold for the seconds given.
                // The frame after the release lets scripts see the key up before the next command.
                Input.SetKey(key, true);
                Frames(words.Length == 3 ? float.Parse(words[2]) : 1 / 60f);
                Input.SetKey(key, false);
                Frames(1 / 60f);
                break;
            case "click/2":
                GameObject obj = GameObject.Find(words[1]);
                UIButton button = obj == null ? null : obj.GetComponent<UIButton>();
                if (button == null)
                {
                    Console.WriteLine("No button named " + words[1]);
                    break;
                }
                // Tap does nothing while the button is disabled or has no bound method.
                button.Tap();
                Frames(1 / 60f);
                break;
            case "pad/4":
                // Pads get SortOrder 1 to N, so "pad 1 LeftStickX 0.5" addresses the first pad.
                // Set only stores the value until the device's next Update, so a wait or press
                // must follow before scripts read it.
                InputDevice device = InputManager.Devices.FirstOrDefault(d => d.SortOrder.ToString() == words[1]);
                if (device == null || !Enum.TryParse(words[2], out control) || !Enum.IsDefined(typeof(InputControlType), control))
                    Console.WriteLine("No pad " + words[1] + " with a control " + words[2]);
                else
                    device.GetControl(control).Set(float.Parse(words[3]));
                break;
            case "show/1":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + string.Join(" ", words));
                break;
        }
    }

    private static string Path(Transform t)
    {
        // For a player this gives "Level_01/Player1".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// A line per active object that shows something, then the sounds playing and the scenes tracked.
    /// </summary>
    private static void Show()
    {
        // Highlights carry no sprite, button or renderer, so they are collected here to be printed
        // anyway.
        HashSet<Transform> highlights = new HashSet<Transform>(Object.FindObjectsOfType<MenuNavigation>().Select(n => n.buttonHighlight));
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            List<string> parts = new List<string>();
            SpriteRoot sprite = t.GetComponent<SpriteRoot>();
            SpriteText text = sprite as SpriteText;
            if (sprite != null)
                parts.Add((text != null ? "\"" + text.Text + "\"" : "sprite") + " alpha " + sprite.color.a.ToString("F2"));
            UIButton button = t.GetComponent<UIButton>();
            if (button != null) parts.Add(button.controlIsEnabled ? "enabled" : "disabled");
            if (t.renderer != null) parts.Add("colour " + t.renderer.material.color);
            // An object is listed when it shows something, has a rigidbody, or is a highlight; a
            // player has none of the first three, so its line gives its position alone.
            if (parts.Count == 0 && t.rigidbody == null && !highlights.Contains(t)) continue;
            parts.Add("at " + t.position);
            if (t.localScale.x != 1) parts.Add("scale " + t.localScale.x.ToString("F2"));
            Console.WriteLine("  " + Path(t) + ": " + string.Join(", ", parts));
        }
        // A clip that does not loop stops counting as playing once its length has passed.
        Console.WriteLine("  sounds: " + string.Join(", ", Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name)));
        GameObject manager = GameObject.Find("_GameManager");
        if (manager != null)
            Console.WriteLine("  scenes: " + string.Join(", ", manager.GetComponent<GMBase>().scenes.Where(s => s != null).Select(s => s.name)));
    }
}
