/*
 * Tests the game manager's scene list, its positional parameter readers, the camera and listener
 * handlers, object persistence, the progress-bar interpolator, atlas-based sprite setup and the
 * sound manager. Each test registers scene factories in Application.scenes and boots through the
 * GameTest base. It then advances simulated time with Do("wait ...") so queued loads, deletions
 * and animations can finish. Finally it checks state through SceneList, Find and Playing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class UtilityTests : GameTest
{
    /// <summary>
    /// Boots into scene A; the scenes A and B are each a root object with AddSceneOnLoad.
    /// </summary>
    private static GMBase BootIntoA()
    {
        foreach (string name in new[] { "A", "B" })
            Application.scenes[name] = () => new GameObject(name).AddComponent<AddSceneOnLoad>();
        // The short wait after booting lets the AddSceneOnLoad component on scene A's root run
        // before the caller inspects the scene list.
        Boot("A", 0, "wait 0.05");
        return GMBase.InstanceBase;
    }

    [Fact]
    public void ScenesAreTrackedLoadedReloadedAndSwapped()
    {
        GMBase manager = BootIntoA();
        Assert.Equal("A", SceneList);

        manager.LoadScene("B");
        // No factory is registered for "Missing", so this load adds nothing; the list that follows
        // holds only A and B.
        manager.LoadScene("Missing");
        Do("wait 0.05");
        Assert.Equal("A,B", SceneList);
        GameObject first = GameObject.Find("A");

        // Reloading removes the old copy and appends a fresh one, so "A,B" becomes "B,A". Unity's
        // overloaded == reports the destroyed first object as null, which Assert.Null would not
        // see.
        manager.ReloadScene("A");
        Do("wait 0.05");
        Assert.Equal("B,A", SceneList);
        Assert.True(first == null);
        Assert.Equal("B", manager.CurrentScene);

        // From "B,A", loading A gives "B,A,A" and deleting B leaves "A,A".
        manager.LoadAndDelete("A", "B");
        Do("wait 0.05");
        Assert.Equal("A,A", SceneList);
        Assert.Null(GameObject.Find("B"));
    }

    [Fact]
    public void DeletingRemovesEveryCopyAndLeavesNoCurrentScene()
    {
        GMBase manager = BootIntoA();
        manager.LoadScene("A");
        manager.LoadScene("B");
        manager.LoadScene("A");
        manager.LoadScene("B");
        Do("wait 0.05");
        Assert.Equal("A,A,B,A,B", SceneList);

        // Deletion removes every copy of the name, so "A,A,B,A,B" becomes "B,B".
        manager.DeleteScene("A");
        Do("wait 0.05");
        Assert.Equal("B,B", SceneList);
        Assert.Null(GameObject.Find("A"));

        manager.LoadScene("A");
        Do("wait 0.05");
        // The list is "B,B,A" here; keeping only B removes the single A.
        manager.DeleteAllExcept("B");
        Do("wait 0.05");
        Assert.Equal("B,B", SceneList);

        manager.DeleteAll();
        Do("wait 0.05");
        Assert.Null(GameObject.Find("B"));
        // With no scenes left, reading CurrentScene indexes an empty list and throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => manager.CurrentScene);
    }

    [Fact]
    public void ParametersAreReadByTheirPlace()
    {
        GameObject obj = new GameObject("Parameters");
        obj.AddComponent<BoolParameter>().state = true;
        obj.AddComponent<IntParameter>().number = 7;
        obj.AddComponent<FloatParameter>().number = 2.5f;
        obj.AddComponent<StringParameter>().text = "text";
        // The order is Int, Float, String, Bool, and each reader picks its parameter by index.
        // When no index is given, position 0 is read.
        object[] parameters = { obj.GetComponent<IntParameter>(), obj.GetComponent<FloatParameter>(),
            obj.GetComponent<StringParameter>(), obj.GetComponent<BoolParameter>() };
        Assert.Equal(7, GMBase.GetInt(parameters));
        Assert.Equal(2.5f, GMBase.GetFloat(parameters, 1));
        Assert.Equal("text", GMBase.GetString(parameters, 2));
        Assert.True(GMBase.GetBool(parameters, 3));
        // Without an index GetFloat reads position 0, which holds the IntParameter, so the cast
        // fails.
        Assert.Throws<InvalidCastException>(() => GMBase.GetFloat(parameters));
    }

    [Fact]
    public void ParametersDefaultOnANullOrEmptyArray()
    {
        // Null or empty arrays yield the type's default, even when the index (3 here) lies past
        // the end.
        Assert.Equal(0, GMBase.GetInt(null));
        Assert.Equal(0f, GMBase.GetFloat(new object[0], 3));
        Assert.Equal(string.Empty, GMBase.GetString(null));
        Assert.False(GMBase.GetBool(new object[0]));
    }

    [Fact]
    public void CamerasRegisterTheListenerAndTheBackground()
    {
        // Only the main camera carries an AudioListener, so the handlers must tell the two cameras
        // apart.
        Application.scenes["Cameras"] = () =>
        {
            GameObject main = new GameObject("Main_Camera");
            main.AddComponent<Camera>();
            main.AddComponent<AudioListener>();
            main.AddComponent<BGCameraHandler>();
            main.AddComponent<AudioListenerHandler>();
            GameObject background = new GameObject("BG_Camera");
            background.AddComponent<Camera>();
            background.AddComponent<BGCameraHandler>();
            background.AddComponent<AudioListenerHandler>();
        };
        Boot("Cameras", 0, "wait 0.05");
        Camera main = Find<Camera>("Main_Camera"), background = Find<Camera>("BG_Camera");
        // The main camera is set to clear to solid black. The background camera is registered as
        // bgCamera and keeps a skybox clear. The registered listener is the main camera's own.
        Assert.Equal(CameraClearFlags.SolidColor, main.clearFlags);
        Assert.Equal(Color.black, main.backgroundColor);
        Assert.Same(background, GMBase.InstanceBase.bgCamera);
        Assert.Equal(CameraClearFlags.Skybox, background.clearFlags);
        Assert.Same(main.GetComponent<AudioListener>(), GMBase.InstanceBase.listener);
        Assert.Null(background.GetComponent<AudioListener>());
    }

    [Fact]
    public void MakePersistentKeepsItsObjectAcrossLoads()
    {
        GameObject obj = new GameObject("Kept");
        obj.AddComponent<MakePersistent>();
        // One frame must run so the component's startup code executes before the flag is checked.
        Application.RunFrame();
        Assert.True(obj.dontDestroyOnLoad);
    }

    [Fact]
    public void BarMovesToItsAmountOnlyInItsDirection()
    {
        Application.scenes["Bar"] = () =>
        {
            BarValueInterpolator interpolator = new GameObject("Bar").AddComponent<BarValueInterpolator>();
            interpolator.bar = interpolator.gameObject.AddComponent<UIProgressBar>();
            interpolator.amount = 0.3f;
        };
        Boot("Bar", 0, "wait 0.05");
        BarValueInterpolator bar = Find<BarValueInterpolator>("Bar");
        Assert.Equal(0.3f, bar.bar.Value);

        // Raising the target without setting increase leaves the bar at 0.3 and not animating,
        // even after half a second.
        bar.amount = 0.5f;
        Do("wait 0.5");
        Assert.False(bar.BarAnimating());
        Assert.Equal(0.3f, bar.bar.Value);

        // Once increase is set, the bar goes from 0.3 to about 0.45 in 0.5 s. It stops at 0.5
        // after a further 0.5 s.
        bar.increase = true;
        Assert.True(bar.BarAnimating());
        Do("wait 0.5");
        Assert.InRange(bar.bar.Value, 0.44f, 0.46f);
        Do("wait 0.5");
        Assert.InRange(bar.bar.Value, 0.5f, 0.505f);
        Assert.False(bar.BarAnimating());

        // Instant sets both the shown value and the target at once, with no animation.
        bar.Instant(0.1f);
        Assert.Equal(new[] { 0.1f, 0.1f }, new[] { bar.bar.Value, bar.amount });
    }

    [Fact]
    public void SpriteTakesItsRectangleFromTheAtlas()
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Files");
        Directory.CreateDirectory(folder);
        // "bigbutton.png" also contains "button", so the lookup must pick the exact frame and not
        // a neighbour.
        File.WriteAllText(Path.Combine(folder, "atlas.json"), "{\"frames\": {\n\"other.png\":\n{\n\t\"frame\": {\"x\":1,\"y\":2,\"w\":3,\"h\":4},\n},\n" +
            "\"button.png\":\n{\n\t\"frame\": {\"x\":10,\"y\":20,\"w\":30,\"h\":40},\n\t\"rotated\": false\n},\n" +
            "\"bigbutton.png\":\n{\n\t\"frame\": {\"x\":5,\"y\":6,\"w\":7,\"h\":8},\n}}}\n");
        ManualSprite sprite = new GameObject("Button").AddComponent<ManualSprite>();
        TexturePackerToSprite packer = sprite.gameObject.AddComponent<TexturePackerToSprite>();
        packer.spriteName = "button";
        packer.fileName = "atlas";
        packer.SetSprite();
        // The frame (x 10, y 20, w 30, h 40) gives a lower-left y of 20 + 40 = 60, its bottom
        // edge, while width and height pass through unchanged.
        Assert.Equal(new Rect(10, 60, 30, 40), sprite.uvRect);
        Assert.Equal(new Vector2(10, 60), sprite.lowerLeftPixel);
        Assert.Equal(new Vector2(30, 40), sprite.pixelDimensions);
    }

    [Fact]
    public void SoundManagerPlaysStopsAndClearsNamedSounds()
    {
        SoundManager sounds = SoundManager.Instance;
        Assert.Equal("_SoundManager", sounds.name);
        // After the replay of SwitchOn, the looped title and the unknown name, Playing lists one
        // SwitchOn and the title.
        sounds.Play("SwitchOn");
        Do("wait 0.1");
        sounds.Play("SwitchOn");
        sounds.Play("TempleTwinsTitle", true);
        sounds.Play("Missing");
        Assert.Equal(new[] { "SwitchOn", "TempleTwinsTitle" }, Playing);

        // By now the non-looping SwitchOn has ended, but the looped title stays until it is
        // stopped explicitly.
        Do("wait 0.2");
        Assert.Equal(new[] { "TempleTwinsTitle" }, Playing);
        Do("wait 1");
        Assert.Equal(new[] { "TempleTwinsTitle" }, Playing);
        sounds.Stop("TempleTwinsTitle");
        Assert.Empty(Playing);

        sounds.Play("TempleTwinsTitle", true);
        // The wait lets the cleared sources be destroyed, so no AudioSource remains in the scene.
        sounds.ClearAllSources();
        Do("wait 0.05");
        Assert.Empty(Object.FindObjectsOfType<AudioSource>());
    }
}
