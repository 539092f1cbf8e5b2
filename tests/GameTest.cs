using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's world is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared world and drives the game as the example does.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Application.Clear();
    }

    /// <summary>
    /// Plugs in the pads, boots into the menu or the scene named, then runs the typed commands.
    /// </summary>
    protected static void Boot(string scene, int pads, params string[] commands)
    {
        for (int i = 0; i < pads; i++) Input.joysticks.Add("Pad");
        Scenes.Boot(scene);
        Do(commands);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    protected static T Get<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>()[0];
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string SceneList
    {
        get { return string.Join(",", GMBase.InstanceBase.scenes.Select(s => s.name)); }
    }

    protected static string[] Playing
    {
        get { return Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray(); }
    }
}
