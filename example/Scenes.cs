/*
 * Builds each scene's objects in code. Boot stores a builder per scene name in Application.scenes
 * and queues "Boot", whose builder makes the GameStarter and, when a scene was named, queues that
 * scene in the menu's place. Every builder starts with Root, so its objects hang under an object
 * named for the scene. Obj, Add, Text, Button and Navigation nest objects by parent and place them
 * at local offsets. Fields are assigned as soon as each piece exists, linking controllers to the
 * objects they use.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code with the objects and fields that the scripts use, as Unity
/// would load them from the scene files.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers the scenes and asks for the boot scene, which loads the menu, or the scene named.
    /// </summary>
    public static void Boot(string open)
    {
        Application.scenes[GMBase.MENU] = Menu;
        Application.scenes[GameManager.LEVEL_01] = Level;
        Application.scenes[GMBase.END] = End;
        // The builder closes over open, so the argument given to Boot still applies when the scene
        // is built later.
        Application.scenes["Boot"] = () =>
        {
            GameStarter starter = Add<GameStarter>("Boot", null);
            if (open != null)
            {
                // The starter's load state is set to None and the named scene is queued in the
                // menu's place; an unknown name only logs an error through LoadLevelAdditive.
                starter.loadState = GameStarter.LoadState.None;
                Application.LoadLevelAdditive(open);
            }
        };
        Application.LoadLevelAdditive("Boot");
    }

    /// <summary>
    /// The position is local, so x, y and z are offsets from the parent, and a null parent makes a
    /// top-level object.
    /// </summary>
    private static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    private static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    /// <summary>
    /// Only y can be set, so labels stack vertically under their parent.
    /// </summary>
    private static SpriteText Text(string name, Transform parent, string text, float y = 0)
    {
        SpriteText label = Add<SpriteText>(name, parent, 0, y);
        label.Text = text;
        return label;
    }

    /// <summary>
    /// The scene root is named for the scene, so Program's paths begin with it, as in
    /// "Level_01/Camera".
    /// </summary>
    private static Transform Root(string scene)
    {
        return Add<AddSceneOnLoad>(scene, null).transform;
    }

    /// <summary>
    /// Each button sits at y -4 with its own x, as A at 3 and B at 5, and gets a Label text and
    /// controller and keyboard sprites as children.
    /// </summary>
    private static UIButton Button(string name, Transform parent, string label, float x)
    {
        UIButton button = Add<UIButton>(name, parent, x, -4);
        Text("Label", button.transform, label);
        Add<ManualSprite>("Btn_Controller", button.transform);
        Add<ManualSprite>("Btn_Keyboard", button.transform);
        return button;
    }

    /// <summary>
    /// One row whose columns are text labels a unit apart, the i-th at y -i. Names lose their
    /// spaces, so "Main Menu" becomes MainMenu at y -1. The highlight is an empty child object.
    /// </summary>
    private static MenuNavigation Navigation(string name, Transform parent, params string[] buttons)
    {
        MenuNavigation nav = Add<MenuNavigation>(name, parent);
        nav.rows = new[] { new MenuNavigation.NavigationRow {
            columns = buttons.Select((b, i) => Text(b.Replace(" ", ""), nav.transform, b, -i).transform).ToArray() } };
        nav.buttonHighlight = Obj("Highlight", nav.transform).transform;
        return nav;
    }

    private static void Menu()
    {
        Transform root = Root(GMBase.MENU);
        GameObject camera = Obj("Main_Camera", root);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<AudioListenerHandler>();
        camera.AddComponent<BGCameraHandler>();

        MenuController menu = Add<MenuController>("MenuController", root);
        menu.panelManager = Add<UIPanelManager>("PanelManager", root);
        // UIPanelManager treats its children as panels found by name, so these object names are
        // the panel names.
        Transform title = Obj("TitleScreen", menu.panelManager.transform).transform;
        menu.gameLogoTop = Add<ManualSprite>("GameLogoTop", title, 0, 1);
        menu.gameLogoBottom = Add<ManualSprite>("GameLogoBottom", title, 0, -1);

        ControlsPanel controls = Add<ControlsPanel>("Controls_Panel", menu.panelManager.transform);
        controls.backButton = Obj("BackButton", controls.transform);
        // Index 0 is player one and index 1 is player two, for each of the three arrays.
        controls.inputDevice = new[] { Text("P1_Device", controls.transform, ""), Text("P2_Device", controls.transform, "") };
        controls.movement = new[] { Text("P1_Movement", controls.transform, ""), Text("P2_Movement", controls.transform, "") };
        controls.shooting = new[] { Text("P1_Shoot", controls.transform, ""), Text("P2_Shoot", controls.transform, "") };

        CreditsPanel credits = Add<CreditsPanel>("Credits_Panel", menu.panelManager.transform);
        credits.version = Text("Version", credits.transform, "");
        credits.backButton = Obj("BackButton", credits.transform);
        credits.scroll = Add<AutoScroll>("CreditsList", credits.transform);
        // The scroll list sits on the same object as AutoScroll.
        credits.scroll.list = credits.scroll.gameObject.AddComponent<UIScrollList>();
        string[] lines = { "Design", "Programming", "Art", "Music", "Thanks for playing" };
        for (int i = 0; i < lines.Length; i++)
            Text("Container" + i.ToString("00"), credits.scroll.transform, lines[i]);

        menu.secondaryPanelManager = Add<UIPanelManager>("SecondaryPanelManager", root);
        menu.nav = Navigation("MainButtons", menu.secondaryPanelManager.transform, "Play", "Controls", "Credits", "Quit");
        menu.logo = Add<ManualSprite>("TeamLogo", root);
        menu.logoText = Text("TeamLogoText", menu.logo.transform, "Team Logo", -1);
        menu.aButton = Button("AButton", root, "Select", 3);
        menu.bButton = Button("BButton", root, "Back", 5);
    }

    private static GameObject Player(string name, Transform root, int slot, float x)
    {
        // The slot is 1-based, as PlayerController reads players[player - 1].
        PlayerController player = Add<PlayerController>(name, root, x, 0.5f);
        player.player = slot;
        player.tag = "Player";
        // PlayerController writes its velocity to this Rigidbody.
        player.gameObject.AddComponent<Rigidbody>();
        player.gameObject.AddComponent<Collider>();
        return player.gameObject;
    }

    private static Teleport Pad(string name, Transform root, float x, float z, bool sender)
    {
        Teleport pad = Add<Teleport>(name, root, x, 0, z);
        pad.sender = sender;
        pad.gameObject.AddComponent<Renderer>();
        // A trigger collider, so the pad is a trigger zone.
        pad.gameObject.AddComponent<Collider>().isTrigger = true;
        return pad;
    }

    private static void Level()
    {
        Transform root = Root(GameManager.LEVEL_01);
        CameraController camera = Add<CameraController>("Camera", root, 0, 10, -10);
        camera.playerOne = Player("Player1", root, 1, 0);
        camera.playerTwo = Player("Player2", root, 2, -3);
        Teleport receiver = Pad("ReceiverPad", root, 3, 6, false);
        // SenderPad at x 3 sends to ReceiverPad at x 3, z 6.
        Pad("SenderPad", root, 3, 0, true).PadToTeleport = receiver.gameObject;
        Teleport end = Pad("EndPad", root, -3, 4, true);
        // EndPad is an EndLevel pad whose target is itself.
        end.teleType = Teleport.TeleportType.EndLevel;
        end.PadToTeleport = end.gameObject;
    }

    private static void End()
    {
        Transform root = Root(GMBase.END);
        EndScreen end = Add<EndScreen>("EndScreen", root);
        // Only an A button is built here, under the Replay and MainMenu labels.
        end.nav = Navigation("EndButtons", root, "Replay", "Main Menu");
        end.aButton = Button("AButton", root, "Select", 3);
    }
}
