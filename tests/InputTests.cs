using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
    [Fact]
    public void ControlsManagerAnswersTheKeyboardPlayers()
    {
        Boot(null, 0, "wait 0.05");
        ControlsManager controls = ControlsManager.Instance;
        // With no pads plugged in, D and W are expected to push player one's stick right and up,
        // and J to push player two's left, so player two's Y stays 0.
        foreach (KeyCode key in new[] { KeyCode.D, KeyCode.W, KeyCode.J, KeyCode.Return }) Input.SetKey(key, true);
        Application.RunFrame();
        Assert.Equal(1, controls.player1.LS_X());
        Assert.Equal(1, controls.player1.LS_Y());
        Assert.Equal(-1, controls.player2.LS_X());
        Assert.Equal(0, controls.player2.LS_Y());
        Assert.True(controls.GetA_Select());
        Assert.False(controls.GetB_Select());

        // Return is never released here, yet after the next frame A_Select is expected off and
        // B_Select on.
        Input.SetKey(KeyCode.Escape, true);
        Application.RunFrame();
        Assert.False(controls.GetA_Select());
        Assert.True(controls.GetB_Select());
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(5)]
    public void KeyboardProfilesFollowThePadsInOrder(int pads)
    {
        // With 5 pads the list still has four entries, all true, and the keyboard loop below runs
        // 4 - 5 = -1 times, so it does nothing.
        Boot(null, pads, "wait 0.05");
        ControlsManager controls = ControlsManager.Instance;
        Assert.Equal(pads > 0, controls.AnyControllerConnected);
        Assert.Equal(Enumerable.Range(0, 4).Select(i => i < pads), controls.PlayerController);
        Assert.Equal(4, controls.players.Count);

        // Each pad gets its own stick value, 0.5 + i, so the assertion can tell which player reads
        // which pad: pad 0 gives 0.5 and pad 1 gives 1.5.
        for (int i = 0; i < pads; i++) InputManager.Devices[i].LeftStickX.Set(0.5f + i);
        KeyCode[] left = { KeyCode.A, KeyCode.J, KeyCode.F, KeyCode.P };
        // The k-th keyboard profile must reach player pads + k; for example, with 1 pad and k = 0,
        // pressing A is expected to give 0.5, -1, 0, 0.
        for (int k = 0; k < 4 - pads; k++)
        {
            Input.SetKey(left[k], true);
            Application.RunFrame();
            // The key is already up when the assertion runs, yet -1 is still expected, so the
            // values checked are those of the frame just run; the release keeps only one keyboard
            // player at -1 on the next pass.
            Input.SetKey(left[k], false);
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i < pads ? 0.5f + i : i == pads + k ? -1 : 0),
                controls.players.Select(p => p.LS_X()));
        }
    }

    [Fact]
    public void PlayerControlsReadEveryPartOfAPad()
    {
        Boot(null, 1, "wait 0.05");
        PlayerControls player = ControlsManager.Instance.player1;
        InputDevice pad = player.iDevice;
        // The ten buttons are set straight on the device; the typed pad commands below set the
        // axes.
        foreach (InputControlType button in new[] { InputControlType.Action1, InputControlType.Action2, InputControlType.Action3,
            InputControlType.Action4, InputControlType.LeftBumper, InputControlType.RightBumper, InputControlType.LeftStickButton,
            InputControlType.RightStickButton, InputControlType.Pause, InputControlType.Back })
            pad.GetControl(button).Set(1);
        Do("pad 1 LeftStickY 0.7", "pad 1 RightStickX 0.3", "pad 1 RightStickY -0.3", "pad 1 DPadX 1", "pad 1 DPadY -1",
            "pad 1 LeftTrigger 0.2", "pad 1 RightTrigger 0.6");
        Application.RunFrame();
        // Select_Quit and A_Shoot are expected true along with the ten plain buttons.
        Assert.Equal(new[] { true, true, true, true, true, true, true, true, true, true, true, true },
            new[] { player.GetA(), player.GetB(), player.GetX(), player.GetY(), player.GetLB(), player.GetRB(), player.GetLS(),
                player.GetRS(), player.GetStart(), player.GetSelect(), player.GetSelect_Quit(), player.GetA_Shoot() });
        Assert.Equal(new[] { 0f, 0.7f, 0.3f, -0.3f, 1, -1, 0.2f, 0.6f },
            new[] { player.LS_X(), player.LS_Y(), player.RS_X(), player.RS_Y(), player.DP_X(), player.DP_Y(), player.LT(), player.RT() });

        // With every button still held on a second frame, GetA is expected false while GetA_Shoot
        // stays true.
        Application.RunFrame();
        Assert.False(player.GetA());
        Assert.True(player.GetA_Shoot());
        player.SetRumble(0.25f, 1);
        Assert.Equal(new[] { 0.25f, 1 }, new[] { pad.LeftMotor, pad.RightMotor });
    }

    [Fact]
    public void AFullTriggerWithSelectQuitsTheGameAndTenRightClicksRaiseTheEmergencyMouse()
    {
        // A right trigger at 0.9 with Select down is expected to leave the level loaded; only the
        // left trigger at 1 brings back the menu.
        Boot("Level_01", 1, "wait 0.05", "pad 1 RightTrigger 0.9", "pad 1 Select 1", "wait 0.05");
        Assert.Equal("Level_01", SceneList);
        Do("pad 1 LeftTrigger 1", "wait 0.05");
        Assert.Equal("Menu", SceneList);

        ControlsManager controls = ControlsManager.Instance;
        // Nine right clicks are not enough and the tenth raises the flag; the middle click that
        // follows drops it.
        for (int i = 0; i < 9; i++) Do("press Mouse1");
        Assert.False(controls.EmergencyMouse());
        Do("press Mouse1");
        Assert.True(controls.EmergencyMouse());
        Do("press Mouse2");
        Assert.False(controls.EmergencyMouse());
    }

    /// <summary>
    /// Builds a rows by columns grid of buttons placed at (column, -row, 0), so a button's x is its
    /// column and its y is minus its row, plus a separate highlight object.
    /// </summary>
    private static MenuNavigation Navigation(string name, MenuNavigation.NavDirection direction, int rows, int columns)
    {
        MenuNavigation nav = new GameObject(name).AddComponent<MenuNavigation>();
        nav.direction = direction;
        nav.buttonHighlight = new GameObject(name + "Highlight").transform;
        nav.rows = Enumerable.Range(0, rows).Select(r => new MenuNavigation.NavigationRow {
            columns = Enumerable.Range(0, columns).Select(c => new GameObject(name + r + c) { transform = { position = new Vector3(c, -r, 0) } }.transform).ToArray() }).ToArray();
        return nav;
    }

    [Fact]
    public void NavigationStopsAtBothEndsAcrossAndInAGrid()
    {
        // Registers a scene under a name so that Boot can load it; Column is vertical yet has one
        // row of 20 columns, and Jagged's second row is cut to 2 columns.
        Application.scenes["Navigation"] = () =>
        {
            Navigation("Across", MenuNavigation.NavDirection.Horizontal, 1, 3);
            Navigation("Grid", MenuNavigation.NavDirection.Both, 2, 2);
            Navigation("Column", MenuNavigation.NavDirection.Vertical, 1, 20);
            MenuNavigation jagged = Navigation("Jagged", MenuNavigation.NavDirection.Both, 2, 3);
            jagged.rows[1].columns = jagged.rows[1].columns.Take(2).ToArray();
        };
        // The stick is held right for one second, then the D-pad is held down for one second, and
        // both are released before the final wait.
        Boot("Navigation", 1, "wait 0.1", "pad 1 LeftStickX 1", "wait 1", "pad 1 LeftStickX 0", "pad 1 DPadY -1", "wait 1", "pad 1 DPadY 0", "wait 0.1");
        MenuNavigation across = Find<MenuNavigation>("Across"), grid = Find<MenuNavigation>("Grid");
        Assert.Equal(2, across.ColumnIndex);
        Assert.Equal(9, Find<MenuNavigation>("Column").ColumnIndex);
        // Jagged's second row has only two columns, so after moving right and then down the
        // highlight is expected at column 1, with z at -0.01 in front of the button.
        Assert.Equal(new Vector3(1, -1, -0.01f), Find<MenuNavigation>("Jagged").buttonHighlight.position);
        // TableIndex 3 equals row 1 times two columns plus column 1.
        Assert.Equal(new[] { 1, 1, 3 }, new[] { grid.RowIndex, grid.ColumnIndex, grid.TableIndex });
        Assert.Equal(new Vector3(1, -1, -0.01f), grid.buttonHighlight.position);

        // Three lefts from column 2 are expected to stop at 0, and the extra up press stops at row
        // 0.
        Do("press LeftArrow", "press LeftArrow", "press LeftArrow", "press UpArrow", "press UpArrow", "wait 0.05");
        Assert.Equal(0, across.ColumnIndex);
        Assert.Equal(new[] { 0, 0 }, new[] { grid.RowIndex, grid.ColumnIndex });
        Assert.Equal(new Vector3(0, 0, -0.01f), grid.buttonHighlight.position);
    }

    [Theory]
    [InlineData(0, "Btn_Keyboard")]
    [InlineData(1, "Btn_Controller")]
    public void MenuButtonsShowThePromptOfTheDevicesAndTheirState(int pads, string prompt)
    {
        // The 8 seconds covers the menu intro, which ends at 2 + 4.4 + 1.6 seconds in MenuTests.
        Boot(null, pads, "wait 8");
        MenuController menu = Get<MenuController>();
        Assert.Equal(new[] { prompt }, menu.aButton.GetComponentsInChildren<ManualSprite>().Select(s => s.name));
        Assert.Equal(new[] { Color.white, Color.white }, new[] { menu.aButton.GetComponentInChildren<ManualSprite>().color,
            menu.aButton.GetComponentInChildren<SpriteText>().color });
        Assert.Equal(new[] { new Color(0.51f, 0.51f, 0.51f, 1), new Color(0.25f, 0.25f, 0.25f, 1) },
            new[] { menu.bButton.GetComponentInChildren<ManualSprite>().color, menu.bButton.GetComponentInChildren<SpriteText>().color });
        Assert.True(menu.aButton.controlIsEnabled);
        Assert.False(menu.bButton.controlIsEnabled);

        // With the override on, SetState is expected to tint the enabled B button's text with
        // cActiveButton.
        GameManager.Instance.overRideButtonColour = true;
        GameManager.Instance.cActiveButton = Color.blue;
        menu.SetState(menu.bButton, true);
        Assert.Equal(Color.blue, menu.bButton.GetComponentInChildren<SpriteText>().color);
        Assert.True(menu.bButton.controlIsEnabled);
    }
}
