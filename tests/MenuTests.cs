/*
 * Checks the menu flow from boot: the intro timeline, button navigation, the controls and credits
 * panels, and moving between Menu, Level_01 and End. Each test boots with a set number of pads and
 * then types commands that hold or press keys, click buttons or wait. Most tests wait 8 seconds
 * first, since the intro only hands over the navigation at 2 + 4.4 + 1.6 seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    [Fact]
    public void BootCreatesTheManagerAndLoadsTheMenu()
    {
        // A null scene name boots into Menu alone.
        Boot(null, 0, "wait 0.05");
        Assert.IsType<GameManager>(GMBase.InstanceBase);
        Assert.Equal("_GameManager", GMBase.InstanceBase.name);
        Assert.Equal("Menu", SceneList);
    }

    [Fact]
    public void IntroFadesTheTeamLogoThenSlidesTheGameLogoTogether()
    {
        // At 2 seconds the team logo is expected half faded, the top game logo still at x -30, no
        // sound playing and the buttons hidden.
        Boot(null, 0, "wait 2");
        MenuController menu = Get<MenuController>();
        Assert.InRange(menu.logo.color.a, 0.4f, 0.6f);
        Assert.Equal(-30, menu.gameLogoTop.transform.localPosition.x);
        Assert.False(menu.nav.gameObject.activeInHierarchy);
        Assert.Empty(Playing);

        Do("wait 4.4");
        Assert.Equal(0, menu.logo.color.a);
        Assert.InRange(menu.gameLogoTop.transform.localPosition.x, -29, -1);
        // The bottom logo mirrors the top one, so their x values are negatives of each other.
        Assert.Equal(-menu.gameLogoTop.transform.localPosition.x, menu.gameLogoBottom.transform.localPosition.x);
        Assert.Equal(new[] { "TempleTwinsTitle" }, Playing);
        Assert.False(menu.nav.gameObject.activeInHierarchy);

        Do("wait 1.6");
        Assert.Equal(0, menu.gameLogoTop.transform.localPosition.x);
        Assert.Equal(1, menu.gameLogoTop.color.a);
        Assert.True(menu.nav.gameObject.activeInHierarchy);
        Assert.True(menu.nav.canUse);
        Assert.True(menu.aButton.gameObject.activeSelf);
    }

    [Fact]
    public void NavigationMovesTheHighlightWithinTheButtons()
    {
        // Two down presses land on button 2, whose action is Credits.
        Boot(null, 0, "wait 8", "press DownArrow", "press DownArrow");
        MenuController menu = Get<MenuController>();
        Assert.Equal(2, menu.nav.buttonPosition);
        Assert.Equal("Credits", menu.aButton.methodToInvoke);

        // Holding S moves one step further, to Quit at 3, with the highlight at y -3.
        Do("hold S 0.5");
        Assert.Equal(3, menu.nav.buttonPosition);
        Assert.Equal(-3, menu.nav.buttonHighlight.position.y);
        Assert.Equal("Quit", menu.aButton.methodToInvoke);

        // Four up presses from 3 are expected to stop at 0, on Play.
        Do("press UpArrow", "press UpArrow", "press UpArrow", "press UpArrow");
        Assert.Equal(0, menu.nav.buttonPosition);
        Assert.Equal("Play", menu.aButton.methodToInvoke);
    }

    /// <summary>
    /// With one pad, player one shows Controller and the first keyboard profile moves to player
    /// two.
    /// </summary>
    [Theory]
    [InlineData(0, "Keyboard|Keyboard", "W, A, S, D|I, J, K, L", "Q|O")]
    [InlineData(1, "Controller|Keyboard", "Left Stick|W, A, S, D", "A|Q")]
    public void ControlsPanelShowsEachPlayersKeysAndGoesBack(int pads, string devices, string movement, string shooting)
    {
        Boot(null, pads, "wait 8", "press DownArrow", "press Return", "wait 0.1");
        MenuController menu = Get<MenuController>();
        ControlsPanel panel = Get<ControlsPanel>();
        Assert.Equal(devices, string.Join("|", panel.inputDevice.Select(t => t.Text)));
        Assert.Equal(movement, string.Join("|", panel.movement.Select(t => t.Text)));
        Assert.Equal(shooting, string.Join("|", panel.shooting.Select(t => t.Text)));
        Assert.False(menu.nav.canUse);

        // Clicking BButton and pressing Escape are both expected to close the panel; only the
        // click is checked for giving the navigation back.
        Do("click BButton", "wait 0.05");
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(menu.nav.canUse);

        Do("press Return", "wait 0.05", "press Escape");
        Assert.False(panel.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("TitleScreen"));
    }

    [Fact]
    public void CreditsScrollAndWrapAndBackResetsThem()
    {
        Boot(null, 0, "wait 8", "press DownArrow", "press DownArrow", "press Return", "wait 2");
        AutoScroll scroll = Get<AutoScroll>();
        Assert.Equal("v0.0.0", Find<SpriteText>("Version").Text);
        Assert.InRange(scroll.position, 0.09f, 0.11f);
        // Each container sits at ScrollPosition times 5, and Container04 sits 4 below Container00.
        Assert.Equal(scroll.list.ScrollPosition * 5, Find<SpriteText>("Container00").transform.localPosition.y, 3);
        Assert.Equal(scroll.list.ScrollPosition * 5 - 4, Find<SpriteText>("Container04").transform.localPosition.y, 3);

        // If the rate seen at 2 seconds holds (0.1 in 2 s), 21 seconds gives 1.05, which wraps to
        // 0.05, inside the range.
        Do("wait 19");
        Assert.InRange(scroll.position, 0f, 0.06f);

        Do("press Escape");
        Assert.Equal(0, scroll.position);
        Assert.Equal(0, scroll.list.ScrollPosition);
        Assert.False(scroll.canScroll);
        Assert.NotNull(GameObject.Find("TitleScreen"));
    }

    [Fact]
    public void PlayStopsTheThemeAndSwapsTheMenuForTheLevel()
    {
        // Return on the first button plays: the theme stops and the menu objects are gone.
        Boot(null, 0, "wait 8", "press Return", "wait 0.1");
        Assert.Equal("Level_01", SceneList);
        Assert.Empty(Playing);
        Assert.Null(GameObject.Find("MenuController"));
        Assert.NotNull(GameObject.Find("Player1"));
        Assert.True(GameManager.Instance.canQuit);
    }

    [Fact]
    public void EscapeFromTheGameReturnsToTheMenuWithoutItsIntro()
    {
        // Escape from the level is expected to give back a usable menu within 0.1 s, with only the
        // title theme's audio source present.
        Boot(null, 0, "wait 8", "press Return", "wait 0.1", "hold D 1", "press Escape", "wait 0.1");
        Assert.Equal("Menu", SceneList);
        Assert.Null(GameObject.Find("Player1"));
        Assert.True(Get<MenuController>().nav.canUse);
        Assert.False(GameManager.Instance.canQuit);
        Assert.False(GameManager.Instance.skipMenuIntro);
        Assert.Equal(new[] { "TempleTwinsTitle" }, Object.FindObjectsOfType<AudioSource>().Select(s => s.clip.name));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // Three down presses reach Quit.
        Boot(null, 0, "wait 8", "press DownArrow", "press DownArrow", "press DownArrow", "press Return");
        Assert.True(Application.hasQuit);
    }

    [Theory]
    [InlineData("wait 0.05", "Level_01")]
    [InlineData("press DownArrow", "Menu")]
    public void EndScreenReplaysOrGoesToTheMenu(string move, string scene)
    {
        // On End, the first choice replays Level_01 and one down press selects Menu, whose
        // navigation is the only one expected to be usable.
        Boot("End", 0, "wait 0.05", move, "press Return", "wait 0.1");
        Assert.Equal(scene, SceneList);
        Assert.Null(GameObject.Find("EndScreen"));
        Assert.Equal(scene == "Menu", Object.FindObjectsOfType<MenuNavigation>().Any(n => n.canUse));
    }
}
