using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine afresh, with the game's statics as when the app starts. The engine's
// lines are kept, and a script that throws fails the test.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> lines = new List<string>();

    protected GameTest()
    {
        Engine.Reset();
        Engine.output = lines.Add;
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        AudioListener.pause = false;
        MenuController.isMainMenu = true;
        MenuController.isModeSelection = MenuController.isGroundMode = MenuController.isVehicleMode = MenuController.isHeliMode = MenuController.isLevelsSelection = false;
        MenuController.pageNo = 1;
        ScoreController.isScoreUpdate = false;
        ActionCamera.isHitted = false;
        Scenes.Register();
    }

    public void Dispose() => Assert.DoesNotContain(lines, l => l.StartsWith("error"));

    // Loads a scene of the game as the start does and runs its first frame.
    protected static void Load(int scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    // The level without its own soldiers, for other marines and effects.
    protected static PlayerHealth QuietLevel()
    {
        Engine.LoadScene(1);
        foreach (var soldier in GameObject.FindGameObjectsWithTag("Enemy")) soldier.SetActive(false);
        Engine.Frame();
        return Find<PlayerHealth>("First Person Controls");
    }

    protected static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Engine.frameStep) Engine.Frame();
        Assert.True(done());
    }

    protected static void Click(Rect r)
    {
        Input.Press(r.x + r.width / 2, Screen.height - (r.y + r.height / 2));
        Engine.Frame();
        Input.Release();
        Engine.Frame();
        // One frame more, as the start runs, so that the record shows what the click led to.
        Engine.Frame();
    }

    // Clicks the button with that text, or of that style, that the last frame drew.
    protected static void Click(string button) => Click(GUI.record.Last(e => e.kind == "Button" && (e.text == button || e.style == button)).rect);

    protected static bool Shows(string text) => GUI.record.Any(e => e.text == text);

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // Aims at the object and presses the fire button.
    protected static void Shoot(string target)
    {
        Assert.True(Scenes.Aim(target));
        Click("style0");
    }
}
