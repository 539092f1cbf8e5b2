// Stand-in for Unity's static services (Time, Input, Application, Resources, Debug) and small
// classes (WaitForSeconds, AddComponentMenuAttribute), with the calls the host makes to run it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get { return World.frame / 60f; } }
    }

    public static class Input
    {
        private static Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

        /// <summary>The pads that the host has plugged in.</summary>
        public static readonly List<string> joysticks = new List<string>();

        /// <summary>Host: holds or releases a key between frames.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (!down) held.Remove(key);
            else if (!held.ContainsKey(key)) held[key] = World.frame + 1;
        }

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }

        public static bool GetKeyDown(KeyCode key)
        {
            int first;
            return held.TryGetValue(key, out first) && first == World.frame;
        }

        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        public static string[] GetJoystickNames() { return joysticks.ToArray(); }

        internal static void Clear()
        {
            held.Clear();
            joysticks.Clear();
        }
    }

    public static class Application
    {
        /// <summary>Host: the scenes by name, each a builder of its objects.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Set once the game has called Quit.</summary>
        public static bool hasQuit { get; private set; }

        public static void LoadLevelAdditive(string name)
        {
            if (scenes.ContainsKey(name)) World.loads.Add(name);
            else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        public static void Quit() { hasQuit = true; }

        /// <summary>Host: runs one frame of 1/60 s.</summary>
        public static void RunFrame() { World.Frame(); }

        /// <summary>Host: clears the objects, the scenes asked for, input and time.</summary>
        public static void Clear()
        {
            World.Clear();
            Input.Clear();
            hasQuit = false;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// "Prefabs/X" is a template object X carrying the component class X; anything else is a file
        /// under Resources/ beside the program.
        /// </summary>
        public static Object Load(string path)
        {
            string name = Path.GetFileName(path);
            if (path.StartsWith("Prefabs/"))
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name))
                    .FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
                if (type == null) return null;
                GameObject prefab = new GameObject(name, false);
                prefab.AddComponent(type);
                return prefab;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".wav"))
            {
                byte[] wav = File.ReadAllBytes(file + ".wav");
                return new AudioClip { name = name, length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
            }
            foreach (string ext in new[] { ".txt", ".json" })
                if (File.Exists(file + ext)) return new TextAsset { name = name, text = File.ReadAllText(file + ext) };
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName) { }
    }
}
