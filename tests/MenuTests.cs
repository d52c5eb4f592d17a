/*
 * Drives the menu scene with simulated clicks and key presses, then checks the static
 * MenuController screen flags, the loaded scene index and the lines recorded during play. Each
 * test sets those flags before Load(0), so the menu opens on the screen the flags select. Steps
 * that check recorded lines depend on the order of the clicks before them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Runs two frames after the key press so the assertions that follow see the screen the press
    /// led to.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Frame();
        Engine.Frame();
    }

    [Fact]
    public void PlayOpensModeSelectionRateAndMoreOpenAddressesExitQuits()
    {
        // No flags are set first, so the scene opens on the main menu; Rate and More each record
        // one url line, checked in that order.
        Load(0);
        Click("Rate");
        Click("More");
        Assert.Equal(new[] { "url: market://details?id=com.example.game", "url: https://play.google.com/store/apps/developer?id=Example+Studio" },
            lines.Where(l => l.StartsWith("url")));

        Click("Play");
        Assert.True(MenuController.isModeSelection);
        Assert.False(MenuController.isMainMenu);
        // Opening mode selection is expected to pause audio as well.
        Assert.True(AudioListener.pause);

        // Escape returns to the main menu, where Exit sets the engine's quit flag.
        Press(KeyCode.Escape);
        Click("Exit");
        Assert.True(Engine.quit);
    }

    [Theory]
    [InlineData("style23", "style26", "style28", 1)]
    [InlineData("style24", "style30", "style32", 4)]
    [InlineData("style25", "style34", "style36", 7)]
    public void ModePagesLoadTheirScenes(string mode, string first, string third, int firstScene)
    {
        // Setting both flags before loading opens the menu straight on mode selection.
        MenuController.isMainMenu = false;
        MenuController.isModeSelection = true;
        Load(0);
        Click(mode);
        Click(third);
        // The third button loads two scenes after the first; for the second row, style32 loads 4 +
        // 2 = 6.
        Assert.Equal(firstScene + 2, Application.loadedLevel);

        // The mode is not clicked again, because the chosen mode page is held in static flags that
        // last across the reload.
        Load(0);
        Click(first);
        Assert.Equal(firstScene, Application.loadedLevel);
    }

    [Fact]
    public void NextAndBackPageAndEscapeStepsBackOneScreen()
    {
        MenuController.isMainMenu = false;
        MenuController.isModeSelection = true;
        Load(0);
        Click("style23");
        Click("style17");
        // style17 moves to page 2, and a second click leaves pageNo at 2.
        Assert.Equal(2, MenuController.pageNo);
        Assert.Contains(GUI.record, e => e.style == "style29");
        Click("style17");
        Assert.Equal(2, MenuController.pageNo);
        // Page 2's level buttons load nothing.
        Click("style29");
        Assert.False(Application.isLoadingLevel);

        // style16 steps back one page, then from page 1 back to mode selection, which clears
        // isGroundMode.
        Click("style16");
        Assert.Equal(1, MenuController.pageNo);
        Assert.True(MenuController.isGroundMode);
        Click("style16");
        Assert.True(MenuController.isModeSelection);
        Assert.False(MenuController.isGroundMode);

        Click("style25");
        // Escape also steps back one screen at a time: first from the style25 mode page to mode
        // selection, clearing isHeliMode, then to the main menu.
        Press(KeyCode.Escape);
        Assert.True(MenuController.isModeSelection);
        Assert.False(MenuController.isHeliMode);
        Press(KeyCode.Escape);
        Assert.True(MenuController.isMainMenu);
        Assert.False(MenuController.isModeSelection);
        // From the main menu Escape goes nowhere.
        Press(KeyCode.Escape);
        Assert.True(MenuController.isMainMenu);
    }

    [Fact]
    public void LevelsGridLoadsOpenLevelsOnlyAndBackReturnsToTheMainMenu()
    {
        MenuController.isMainMenu = false;
        MenuController.isLevelsSelection = true;
        Load(0);
        Assert.True(Shows("Levels"));
        // A style49 label drawn on the same rect as the "2" button marks level 2 as locked, and
        // clicking that button loads nothing.
        Assert.Contains(GUI.record, e => e.kind == "Label" && e.style == "style49" && e.rect.Equals(GUI.record.First(b => b.text == "2").rect));

        Click("2");
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(Application.isLoadingLevel);

        // After the level2 pref is set and one frame runs, the label is gone and the same click
        // loads scene 2; level 1 loads without any pref.
        PlayerPrefs.SetInt("level2", 1);
        Engine.Frame();
        Assert.DoesNotContain(GUI.record, e => e.style == "style49" && e.rect.Equals(GUI.record.First(b => b.text == "2").rect));
        Click("2");
        Assert.Equal(2, Application.loadedLevel);

        Load(0);
        Click("1");
        Assert.Equal(1, Application.loadedLevel);

        Load(0);
        Click("Back");
        Assert.True(MenuController.isMainMenu);
        Assert.False(MenuController.isLevelsSelection);
    }

    [Fact]
    public void TheLoadingIndicatorStartsWhileALevelLoads()
    {
        MenuController.isMainMenu = false;
        MenuController.isLevelsSelection = true;
        Load(0);
        Click("1");
        // Clicking a level records the activity indicator line just before the scene line, so
        // these are the last two entries.
        Assert.Equal(new[] { "activity indicator: Large", "scene: 1 1" }, lines.Skip(lines.Count - 2));

        Engine.Frame();
        // After one frame in scene 1, clicking style4 and then Menu returns to scene 0 with the
        // same indicator line first.
        Click("style4");
        Click("Menu");
        Assert.Equal(new[] { "activity indicator: Large", "scene: 0 Menu" }, lines.Skip(lines.Count - 2));
    }
}
