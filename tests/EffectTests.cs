/*
 * Drives spawner and effect components through frames of game time and checks what they create,
 * move and destroy. Each test builds its scene objects by hand, fills the public fields a
 * component reads, then alternates Engine.Frame or Engine.Run with assertions on positions, clone
 * counts and object lifetime. A destroyed Unity object compares as false, so Assert.True and
 * Assert.False on an object check whether it still exists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    /// <summary>
    /// Creates a bare transform at the given position to serve as a spawn, explosion, path or line
    /// point.
    /// </summary>
    static Transform Point(string name, Vector3 position)
    {
        var point = new GameObject(name).transform;
        point.position = position;
        return point;
    }

    /// <summary>
    /// Counts live scene objects by exact name; instantiated prefabs carry the "(Clone)" suffix, so
    /// the tests count names such as "Marine(Clone)".
    /// </summary>
    static int Count(string name) => Engine.sceneObjects.Count(o => o.name == name);

    [Fact]
    public void SpawnersFillADestroyedEnemysSlotAtItsSpawnPoint()
    {
        var spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
        spawner.spawnEnemies = new[] { Scenes.Prefab("Enemy") };
        spawner.currentEnemies = new GameObject[1];
        spawner.spawnPositions = new[] { Point("Spawn", new Vector3(3, 0, 9)) };
        var level4 = new GameObject("Level4").AddComponent<EnemySpawnController_Level4>();
        // One prefab fills all five level-4 slots, so five clones cover every slot and a refill
        // must keep the count at five.
        level4.enemy1 = level4.enemy2 = level4.enemy3 = level4.enemy4 = level4.enemy5 = Scenes.Prefab("Marine");
        // Four insertion points share one transform at the origin; only point 3 gets its own
        // position, so the test can tell where the third slot respawns.
        level4.InsPoint1 = level4.InsPoint2 = level4.InsPoint4 = level4.InsPoint5 = Point("Ins", Vector3.zero);
        level4.InsPoint3 = Point("Ins 3", new Vector3(7, 0, 7));
        Engine.Frame();
        var first = spawner.currentEnemies[0];
        var third = level4.enemyIns3;
        Assert.Equal(new Vector3(3, 0, 9), first.transform.position);
        Assert.Equal(5, Count("Marine(Clone)"));

        // One enemy is destroyed in each spawner; the checks below expect each slot to be refilled
        // with a new object at its own point, (3, 0, 9) and (7, 0, 7), and no extra marines.
        Object.Destroy(first);
        Object.Destroy(third);
        Engine.Frame();
        Engine.Frame();
        Assert.NotSame(first, spawner.currentEnemies[0]);
        Assert.Equal(new Vector3(3, 0, 9), spawner.currentEnemies[0].transform.position);
        Assert.NotSame(third, level4.enemyIns3);
        Assert.Equal(new Vector3(7, 0, 7), level4.enemyIns3.transform.position);
        Assert.Equal(5, Count("Marine(Clone)"));
    }

    [Fact]
    public void ExplosionsStartWithTheFirstShotAndGoAfterSixSeconds()
    {
        var explosions = new GameObject("Explosions").AddComponent<ExplosionController>();
        explosions.explosion = new[] { Scenes.Prefab("Boom") };
        explosions.explosionPoints = new[] { Point("A", new Vector3(0, 0, 20)), Point("B", new Vector3(10, 0, 20)) };
        // Five seconds pass with no explosion because the FirstFire preference is not set yet.
        Engine.Run(5);
        Assert.Equal(0, Count("Boom(Clone)"));

        PlayerPrefs.SetInt("FirstFire", 1);
        Engine.Frame();
        var boom = GameObject.Find("Boom(Clone)");
        Assert.Contains(boom.transform.position, explosions.explosionPoints.Select(p => p.position));
        // The first explosion must outlive 5.9 s while others appear, then be gone 0.2 s later, so
        // its lifetime falls between 5.9 and 6.1 s.
        Engine.Run(5.9f);
        Assert.True(boom);
        Assert.True(Count("Boom(Clone)") > 1);
        Engine.Run(0.2f);
        Assert.False(boom);
    }

    [Fact]
    public void TheHitCameraLeavesItsBulletCirclesTheTargetAndGoes()
    {
        var bullet = Scenes.Child("Bullet", new GameObject("Holder"), new Vector3(0, 1, 30));
        // The camera starts as a child of the bullet, one unit behind it.
        var camera = Scenes.Child("Action Camera", bullet, new Vector3(0, 0, -1)).AddComponent<ActionCamera>();
        Engine.Run(1);
        Assert.Equal(bullet.transform, camera.transform.parent);

        ActionCamera.isHitted = true;
        Engine.Frame();
        Assert.Null(camera.transform.parent);
        // The bullet at (0, 1, 30) plus an offset of (10, 10, 0) gives (10, 11, 30); that offset
        // is about 14.1 units long, which is why the orbit check below allows 13 to 16.
        Assert.Equal(new Vector3(10, 11, 30), camera.transform.position);
        Engine.Run(2);
        Assert.InRange(Vector3.Distance(camera.transform.position, bullet.transform.position), 13, 16);
        Assert.NotEqual(new Vector3(10, 11, 30), camera.transform.position);
        Engine.Run(3.1f);
        // About 5.1 s after the hit the camera is destroyed and the static isHitted flag is
        // cleared, so later tests do not start in hit mode.
        Assert.False(camera);
        Assert.False(ActionCamera.isHitted);
    }

    [Fact]
    public void TheLineGrowsFromItsOriginTowardItsDestination()
    {
        var line = new GameObject("LineRenderer");
        var renderer = line.AddComponent<LineRenderer>();
        var tracer = line.AddComponent<LineTest>();
        tracer.origin = Point("Origin", new Vector3(0, 1, 0));
        tracer.destination = Point("Destination", new Vector3(0, 1, 10));
        Engine.Frame();
        Assert.Equal(new Vector3(0, 1, 0), renderer.GetPosition(0));
        Assert.Equal(0.45f, renderer.startWidth);
        // After one frame the end point has covered one sixtieth of the 10-unit distance, about
        // 0.167; half a second later it is near 5, and one second after that it sits on the
        // destination.
        Assert.Equal(10 / 60f, renderer.GetPosition(1).z, 3);
        Engine.Run(0.5f);
        Assert.InRange(renderer.GetPosition(1).z, 4.9f, 5.3f);
        Engine.Run(1);
        Assert.Equal(new Vector3(0, 1, 10), renderer.GetPosition(1));
    }

    [Fact]
    public void AFireZoneSendsOneDamagePerDelay()
    {
        var health = QuietLevel();
        health.gameObject.AddComponent<SphereCollider>();
        var zone = new GameObject("Fire");
        zone.transform.position = health.transform.position;
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<SimpleFire>();
        Engine.Run(3.5f);
        // Health starts at 100, so 70 means the zone took 30 in 3.5 s.
        Assert.Equal(70, health.currentHealth);
    }

    [Fact]
    public void ThePatrolCarShuttlesAndGoesWithItsEnemy()
    {
        var car = new GameObject("Car").AddComponent<AICarNew>();
        car.initialPoint = Point("Start", Vector3.zero);
        car.finalPoint = Point("End", new Vector3(0, 0, 30));
        car.enemy = new GameObject("Driver");
        Engine.Run(2);
        // About 10 units in 2 s, checked to zero decimal places, which is roughly 5 units per
        // second.
        Assert.Equal(10, car.transform.position.z, 0);
        RunUntil(() => car.transform.position.z > 25, 4);
        Engine.Run(1);
        // Within a second of passing z = 25 the car is back between 19 and 25 and turned to 180
        // degrees, so it has reversed at the end point.
        Assert.InRange(car.transform.position.z, 19, 25);
        Assert.Equal(180, car.transform.localEulerAngles.y, 1);

        // Destroying the driver must remove the car within two frames.
        Object.Destroy(car.enemy);
        Engine.Frame();
        Engine.Frame();
        Assert.False(car);
    }

    [Fact]
    public void SmallEffectsEndOnTime()
    {
        var spark = new GameObject("Spark").AddComponent<AutoDestroy>();
        spark.maxTime = 1;
        var door = new GameObject("Door").AddComponent<Rotate>();
        door.speed = 45;
        Engine.Run(0.95f);
        Assert.True(spark);
        Engine.Run(0.1f);
        Assert.False(spark);
        Engine.Run(2);
        // At 45 degrees per second the door would pass 137 after 3.05 s, so a reading of 90 to 91
        // that holds for another second means the rotation stops near 90.
        Assert.InRange(door.angle, 90, 91);
        Assert.Equal(door.angle, door.transform.localEulerAngles.y, 1);
        Engine.Run(1);
        Assert.InRange(door.angle, 90, 91);
    }
}
