/*
 * Checks how enemy health reacts to death and to player hits in a loaded level: the death clip,
 * the freed cover point, the disabled collider, the static kill count, the health bar and the
 * removal of the body.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void DeathPlaysTheClipFreesThePointCountsTheKillAndRemovesTheBody()
    {
        Load(1);
        var soldier = GameObject.Find("MarineRifle 1");
        var point = soldier.GetComponent<MarineRifleAI>().currentTarget.GetComponent<IntelligentTargetPoint>();
        // Before dying the marine holds the point it was given.
        Assert.True(point.isOccupied);

        soldier.GetComponent<EnemyHealthController>().DeathAnimation();

        Assert.True(soldier.GetComponent<Animation>().IsPlaying("Daying_on_belt"));
        Assert.False(point.isOccupied);
        Assert.False(soldier.GetComponent<Collider>().enabled);
        Assert.Equal(1, EnemyHealthController.totalEnemiesKilled);
        // The body stays for just under 5 s and is gone by 5.1 s.
        Engine.Run(4.9f);
        Assert.True(soldier);
        Engine.Run(0.2f);
        Assert.False(soldier);

        // A marine still waiting for a free point dies as well.
        Engine.LoadScene(1);
        // With every point occupied the marine has no target, and its death must still count; the
        // count reads 1 again, so the first death no longer counts after the reload.
        foreach (var p in GameObject.FindGameObjectsWithTag("MarineRifleTargets")) p.GetComponent<IntelligentTargetPoint>().isOccupied = true;
        Engine.Frame();
        GameObject.Find("MarineRifle 1").GetComponent<EnemyHealthController>().DeathAnimation();
        Assert.Equal(1, EnemyHealthController.totalEnemiesKilled);
    }

    [Fact]
    public void PlayerHitsShowTheHealthBarAndKillOnce()
    {
        Load(1);
        var soldier = GameObject.Find("MarineRifle 2").GetComponent<EnemyHealthController>();
        soldier.isShootbyPlayer = true;
        Engine.Frame();
        // 1280 * 0.23 - 250 is 44.4, so one player hit must leave health between 0 and 44.4.
        Assert.InRange(soldier.currentHealth, 0, 1280 * 0.23f - 250);
        Assert.Contains(GUI.record, e => e.rect.Equals(soldier.healthBarBGRect));
        soldier.isShootbyPlayer = true;
        // The flag is set again before each frame, so every frame takes another hit; three hits
        // kill, and the kill is counted once.
        Engine.Frame();
        soldier.isShootbyPlayer = true;
        Engine.Frame();
        Assert.True(soldier.isDeath);
        Assert.Equal(0, soldier.currentHealth);
        Assert.Equal(1, EnemyHealthController.totalEnemiesKilled);
        // About 2.1 s after death the bar is no longer drawn.
        Engine.Run(2.1f);
        Assert.DoesNotContain(GUI.record, e => e.rect.Equals(soldier.healthBarBGRect));
    }
}
