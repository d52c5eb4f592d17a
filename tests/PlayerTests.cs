/*
 * Plays scene 1 and checks scoring and player health through the components found in the scene.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void EachHitRaisesTheScoreAndTheBestOutlivesTheScene()
    {
        Load(1);
        // One hit on this target adds 100 to the score once a frame has run.
        Shoot("MarineRifle 1");
        Engine.Frame();
        Assert.Equal(100, Find<ScoreController>("ScoreController").currentScore);

        // Reloading the scene resets currentScore, but bestScore keeps the 100.
        Application.LoadLevel(1);
        Engine.Run(0.1f);
        var score = Find<ScoreController>("ScoreController");
        Assert.Equal(0, score.currentScore);
        Assert.Equal(100, score.bestScore);
    }

    [Fact]
    public void AttacksAndTheFireZoneLowerHealthUntilTheLevelFails()
    {
        Load(1);
        var player = GameObject.Find("First Person Controls");
        var health = player.GetComponent<PlayerHealth>();
        // After style0 is clicked, two seconds of play are expected to cost between 0.1 and 10
        // health.
        Click("style0");
        Engine.Run(2);
        Assert.InRange(health.currentHealth, 90, 99.9f);

        // The player gets a collider so the trigger zone placed at its position can register it;
        // 1.5 seconds inside should cost 20 to 25 health.
        player.AddComponent<SphereCollider>();
        var zone = new GameObject("Fire");
        zone.transform.position = player.transform.position;
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<SimpleFire>();
        float before = health.currentHealth;
        Engine.Run(1.5f);
        Assert.InRange(before - health.currentHealth, 20, 25);

        // Twelve more seconds bring health to exactly 0, not below it, and set the level-fail flag
        // shown as Mission Failed.
        Engine.Run(12);
        Assert.Equal(0, health.currentHealth);
        Assert.True(Find<GUIController>("GUIController").isLevelFail);
        Assert.True(Shows("Mission Failed"));
    }
}
