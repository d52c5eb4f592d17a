/*
 * Plays level 1 through its input and GUI layer and checks shooting, reloading, zoom, pause, the
 * mission dialogs, weapon choice and the ad shown on pause. Shots come from clicks on GUI styles
 * or from Shoot, time moves with Engine.Run, and results are read from FPSController fields,
 * PlayerPrefs, Time.timeScale and the text the GUI records. Several checks depend on order, such
 * as a kill counting only once the bullet arrives, or a gap between shots having to pass before
 * the next click is taken.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Each access searches again, so after a scene load these lookups find the current scene's
    /// objects.
    /// </summary>
    static GameObject Camera => GameObject.Find("Main Camera");
    static FPSController Fps => Camera.GetComponent<FPSController>();
    static GUIController Gui => Find<GUIController>("GUIController");

    static void PressFire()
    {
        // Holds the press for exactly one frame, then releases it so later frames see no press.
        Input.Press(1203, 80);
        Engine.Frame();
        Input.Release();
    }

    [Fact]
    public void AShotKillsWhenTheBulletArrivesAMissRestartsTheLineAndZoomSetsTheView()
    {
        Load(1);
        var soldier = GameObject.Find("MarineRifle 1").GetComponent<EnemyHealthController>();
        Scenes.Aim("MarineRifle 1");
        PressFire();
        // Health drops to zero at once, but death and the kill count wait up to 0.2 s for the
        // bullet to arrive.
        Assert.Equal(0, soldier.currentHealth);
        Assert.False(soldier.isDeath);
        Assert.Equal(0, EnemyHealthController.totalEnemiesKilled);
        Engine.Run(0.2f);
        Assert.True(soldier.isDeath);
        Assert.Equal(1, EnemyHealthController.totalEnemiesKilled);

        var line = GameObject.Find("LineRenderer").GetComponent<LineRenderer>();
        var origin = Fps.bulletOriginPoint.transform.position;
        Engine.Run(1);
        // One second on, the end of the line lies 45 to 50 units from the bullet origin.
        Assert.InRange(Vector3.Distance(line.GetPosition(1), origin), 45, 50);
        Camera.transform.localEulerAngles = new Vector3(10, 0, 0);
        Click("style0");
        // Tilting the view down 10 degrees and firing restarts the line, so its end is back within
        // 5 units of the origin, and the shot leaves a bullet hole.
        Assert.InRange(Vector3.Distance(line.GetPosition(1), origin), 0, 5);
        Assert.True(GameObject.Find("Bullet Hole(Clone)"));
        // A shot at the empty sky hits nothing and still counts.
        Camera.transform.localEulerAngles = new Vector3(-30, 0, 0);
        Engine.Run(0.2f);
        Click("style0");
        // Three shots so far, the kill, the ground shot and the sky shot, take the counter from 10
        // to 7.
        Assert.Equal(3, Fps.totalBulletsFired);
        Assert.Equal(7, Fps.reloadCounter);

        Click("style1");
        // The first style1 click narrows the view to 10 degrees and draws style2; the second click
        // restores 60.
        Assert.Equal(10, Camera.GetComponent<Camera>().fieldOfView);
        Assert.Contains(GUI.record, e => e.style == "style2");
        Click("style1");
        Assert.Equal(60, Camera.GetComponent<Camera>().fieldOfView);
    }

    [Fact]
    public void TenShotsEmptyTheClipAndTheReloadHoldsTheEleventh()
    {
        Load(1);
        // Shots are at least 0.15 s apart.
        Click("style0");
        // The second click comes in the same instant and is refused, so the count stays at 1.
        Click("style0");
        Assert.Equal(1, Fps.totalBulletsFired);
        // Nine more shots 0.2 s apart bring the total to ten and empty the clip.
        for (int i = 1; i < 10; i++)
        {
            Engine.Run(0.2f);
            Click("style0");
        }
        Assert.Equal(10, Fps.totalBulletsFired);
        Assert.True(Fps.playerGun.GetComponent<Animation>().IsPlaying("Reload"));
        Assert.Contains("sound: gunReload", lines);
        // A click during the reload is ignored; 2 s later the eleventh shot goes through and the
        // counter reads 9, one below the full 10.
        Click("style0");
        Assert.Equal(10, Fps.totalBulletsFired);
        Engine.Run(2);
        Click("style0");
        Assert.Equal(11, Fps.totalBulletsFired);
        Assert.Equal(9, Fps.reloadCounter);
    }

    [Fact]
    public void OverlayCountsKillsPausesAndCompletesTheMissionIntoTheNextLevel()
    {
        Load(1);
        Assert.True(Shows("Killed:0/3"));
        // style4 pauses and sets timeScale to 0; Escape toggles the same pause on and off.
        Click("style4");
        Assert.True(Gui.isPause);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shows("Game Paused") && Shows("Menu") && Shows("Resume") && Shows("Replay"));
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);

        for (int i = 1; i <= 3; i++)
        {
            Shoot("MarineRifle " + i);
            Engine.Run(0.5f);
        }
        Assert.True(Shows("Killed:3/3"));
        // The counter shows all three kills at once, but the complete dialog appears only about 2
        // s later.
        Assert.False(Gui.isLevelComplete);
        Engine.Run(2);
        Assert.True(Shows("Mission Complete"));
        // Three shots and three kills give 100.0% and a score of 300, and the best shown equals
        // that score.
        Assert.True(Shows("Bullets Fired: 3") && Shows("Enemies Killed: 3") && Shows("Accuray: 100.0%") && Shows("Score: 300") && Shows("Best: 300"));
        Assert.Contains(GUI.record, e => e.text.StartsWith("Time: ") && e.text.EndsWith(" secs"));

        Click("Next");
        // Next unlocks level2 in PlayerPrefs, adds between 5 and 11 to earnings and loads level 2.
        Assert.Equal(1, PlayerPrefs.GetInt("level2"));
        Assert.InRange(PlayerPrefs.GetInt("earnings"), 5, 11);
        Assert.Equal(2, Application.loadedLevel);
    }

    // Shoots once the marine stands to fire, as it can be hit only then.
    static void ShootWhenHittable(string soldier)
    {
        // Waits up to 10 s for the collider to turn on, then 0.5 s for the shot to land.
        RunUntil(() => GameObject.Find(soldier).GetComponent<Collider>().enabled, 10);
        Shoot(soldier);
        Engine.Run(0.5f);
    }

    [Fact]
    public void TheMissionEndsOnlyWithAllKillsAndItsFiguresCountMissesMinutesAndTheBest()
    {
        PlayerPrefs.SetInt("bestScore", 500);
        Load(1);
        // Health is set high enough that a minute of the marines' fire cannot fail the mission.
        Find<PlayerHealth>("First Person Controls").currentHealth = 10000;
        // This shot hits nothing and is the miss: 4 fired and 3 kills give 75.0%.
        Click("style0");
        Engine.Run(60);
        ShootWhenHittable("MarineRifle 1");
        ShootWhenHittable("MarineRifle 2");
        // Two kills out of three plus 5 more seconds still leave the mission open.
        Engine.Run(5);
        Assert.False(Gui.isLevelComplete);
        ShootWhenHittable("MarineRifle 3");
        Engine.Run(2);
        // A score of 300 is below the saved best of 500, so Best stays 500, and after more than 60
        // s the time is shown in minutes starting with "1.".
        Assert.True(Shows("Bullets Fired: 4") && Shows("Accuray: 75.0%") && Shows("Score: 300") && Shows("Best: 500"));
        Assert.Contains(GUI.record, e => e.text.StartsWith("Time: 1.") && e.text.EndsWith(" mins"));
    }

    [Fact]
    public void PauseWinsOverTheOtherDialogsAndEachLeavesWithTimeRunning()
    {
        Load(1);
        // With both flags set the complete dialog wins over the failed one; once pause is also
        // set, the pause dialog wins.
        Gui.isLevelFail = Gui.isLevelComplete = true;
        Engine.Frame();
        Assert.True(Shows("Mission Complete"));
        Assert.False(Shows("Mission Failed"));
        Gui.isPause = true;
        Engine.Frame();
        Assert.True(Shows("Game Paused"));
        Assert.False(Shows("Mission Complete"));
        // Replay reloads level 1 and clears both pause and complete.
        Click("Replay");
        Assert.Equal("1", Application.loadedLevelName);
        Assert.False(Gui.isPause || Gui.isLevelComplete);

        Engine.Frame();
        // 150 damage fails the mission and stops time.
        Find<PlayerHealth>("First Person Controls").TakeDamage(150);
        Engine.Frame();
        Assert.True(Shows("Mission Failed") && Shows("Menu") && Shows("Replay"));
        Assert.Equal(0, Time.timeScale);
        Click("Replay");
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Gui.isLevelFail);

        Engine.Frame();
        // While the menu loads the marines still fire, but the level fails only once.
        Click("style0");
        // A second 150 damage arrives after the fire click; Menu must still load level 0 and leave
        // time running at 1.
        Find<PlayerHealth>("First Person Controls").TakeDamage(150);
        Engine.Frame();
        Click("Menu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheSavedWeaponStartsAndTheButtonCyclesThroughTheList()
    {
        PlayerPrefs.SetInt("selectedWeapon", 1);
        Load(1);
        // Saved choice 1 starts with r-p-g active and Sniper absent.
        Assert.True(GameObject.Find("r-p-g"));
        Assert.Null(GameObject.Find("Sniper"));
        Assert.Equal("r-p-g", Fps.playerGun.name);

        // style38 switches to Sniper and saves choice 0; a second click goes back to r-p-g.
        Click("style38");
        Assert.True(GameObject.Find("Sniper"));
        Assert.Null(GameObject.Find("r-p-g"));
        Assert.Equal("Sniper", Fps.playerGun.name);
        Assert.Equal(0, PlayerPrefs.GetInt("selectedWeapon"));
        Click("style38");
        Assert.Equal("r-p-g", Fps.playerGun.name);
    }

    [Fact]
    public void ARocketFliesToTheHitPointAndKillsOnImpact()
    {
        PlayerPrefs.SetInt("selectedWeapon", 1);
        Load(1);
        var soldier = GameObject.Find("MarineRifle 1").GetComponent<EnemyHealthController>();
        // The rocket spawns at once and health is zero at once, but death waits up to 4 s for the
        // impact, where the rocket sits on the recorded hit point and an explosion appears.
        Shoot("MarineRifle 1");
        var rocket = GameObject.Find("Rocket(Clone)");
        Assert.True(rocket);
        Assert.Equal(0, soldier.currentHealth);
        Assert.False(soldier.isDeath);
        Engine.Run(4);
        Assert.True(soldier.isDeath);
        Assert.Equal(Fps.bulletHit.point, rocket.transform.position);
        Assert.True(GameObject.Find("Explosion(Clone)"));

        Engine.Run(1);
        // A sky shot counts as fired, and no rocket exists afterwards: the first has gone and this
        // shot spawns none.
        Camera.transform.localEulerAngles = new Vector3(-30, 0, 0);
        Click("style0");
        Assert.Equal(2, Fps.totalBulletsFired);
        Assert.False(GameObject.Find("Rocket(Clone)"));
    }

    [Fact]
    public void APauseShowsTheInterstitialOnce()
    {
        Load(1);
        Input.PressKey(KeyCode.Escape);
        Engine.Run(1);
        // Exactly one interstitial line after a second of pause, so the ad is not repeated each
        // frame.
        Assert.Single(lines, l => l.StartsWith("ad: interstitial"));
    }
}
