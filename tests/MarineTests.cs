/*
 * Checks the marine, helicopter and cover point AI scripts in a quiet level: taking and freeing
 * cover points, firing at the player, ducking and standing, region limits, parachute drops and
 * waypoints. HoldsFiresAndMovesOn runs one shared scenario for each marine script, and Marine<T>
 * sets fields such as bullet and firePoint through reflection, so one helper serves every script
 * type. Several scripts wait for the FirstFire preference, so tests set it with FirstShot at the
 * moment their timing starts. Damage is read from the health component QuietLevel returns, which
 * starts at 100.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MarineTests : GameTest
{
    // Four cover points of the tag in a row, each offering the ones beside it.
    static void Points(string tag)
    {
        // Each point is named Ground and carries the given tag; they sit at x = -15, -5, 5 and 15
        // on z = 40, 10 units apart.
        var points = Enumerable.Range(0, 4).Select(i => new GameObject("Ground") { tag = tag }.AddComponent<IntelligentTargetPoint>()).ToArray();
        for (int i = 0; i < 4; i++)
        {
            points[i].transform.position = new Vector3(-15 + 10 * i, 1, 40);
            points[i].stayTime = 3;
            // Neighbours are the points one index away, so the end points offer one and the middle
            // points offer two.
            points[i].nextTargets = points.Where((p, j) => Math.Abs(i - j) == 1).Select(p => p.transform).ToArray();
        }
    }

    // A soldier with the script, its bullet, fire point and muzzle flash where the script has them.
    static T Marine<T>(string name, params string[] clips) where T : MonoBehaviour, new()
    {
        var soldier = Scenes.Soldier(name, Scenes.Prefab("Blood"), clips);
        var ai = soldier.AddComponent<T>();
        // GetField returns null for a field the script lacks, and the null-conditional call then
        // skips it, so each script gets only the fields it declares.
        typeof(T).GetField("bullet")?.SetValue(ai, Scenes.Prefab("Bullet"));
        typeof(T).GetField("firePoint")?.SetValue(ai, Scenes.Child("Fire Point", soldier, Vector3.forward));
        typeof(T).GetField("muzzleFire")?.SetValue(ai, Scenes.Child("Muzzle", soldier, Vector3.forward));
        return ai;
    }

    static void FirstShot() => PlayerPrefs.SetInt("FirstFire", 1);

    // The marine takes a free point of its tag, fires from it (or only aims), and once its stay
    // ends moves on to a neighbour, freeing the point it held.
    static void HoldsFiresAndMovesOn<T>(string tag, bool damages, params string[] clips) where T : MonoBehaviour, new()
    {
        var health = QuietLevel();
        // For MarineRifleTargets the level's own points are used; any other tag gets four new
        // points.
        if (tag != "MarineRifleTargets") Points(tag);
        // Removing "AI" from the type name gives the object name, so MarineRifleAI becomes
        // "MarineRifle 1" and MarineGunAI_NavySniper becomes "MarineGun_NavySniper 1".
        var ai = Marine<T>(typeof(T).Name.Replace("AI", "") + " 1", clips);
        FirstShot();
        Engine.Frame();
        // currentTarget is read by reflection on every call, so each check sees the script's
        // latest choice.
        Transform Target() => (Transform)typeof(T).GetField("currentTarget").GetValue(ai);
        var first = Target();
        Assert.Equal(tag, first.tag);
        Assert.True(first.GetComponent<IntelligentTargetPoint>().isOccupied);
        // After one frame the marine already stands on the point it took, and that point is marked
        // occupied.
        Assert.Equal(first.position, ai.transform.position);

        if (damages)
            RunUntil(() => health.currentHealth < 100, 9);
        else
        {
            Engine.Run(2);
            Assert.Equal(100, health.currentHealth);
        }
        // clips[0] is the firing clip given for each type.
        Assert.True(ai.GetComponent<Animation>().IsPlaying(clips[0]));
        // Waits up to 15 s for the stay to end; the new target must be a neighbour of the first,
        // the first must be freed, and the marine must stand on the new point.
        RunUntil(() => Target() != first, 15);
        Assert.Contains(Target(), first.GetComponent<IntelligentTargetPoint>().nextTargets);
        Assert.False(first.GetComponent<IntelligentTargetPoint>().isOccupied);
        Assert.Equal(Target().position, ai.transform.position);
    }

    [Fact]
    public void RifleMarinesHoldFireAndMoveOn()
    {
        HoldsFiresAndMovesOn<MarineRifleAI>("MarineRifleTargets", true, "Fire_standing", "Run", "Walking", "IDLE");
        HoldsFiresAndMovesOn<MarineRifleAI_NavySniper>("MarineRifleTargets", true, "Fire_standing", "Run");
    }

    [Fact]
    public void GunMarinesHoldFireAndMoveOnAndTheNavySniperOneDealsNoDamage()
    {
        HoldsFiresAndMovesOn<MarineGunAI>("MarineGunTargets", true, "MG_TwoHhands_shooting_staying", "MG_run", "MG_Down_forward", "MG_Cautious_walk", "MG_IDLE", "MG_TwoHands_pointing_staying");
        // This variant takes rocket points and only aims, so health stays at 100.
        HoldsFiresAndMovesOn<MarineGunAI_NavySniper>("MarineRocketTargets", false, "MG_TwoHhands_shooting_staying", "MG_run", "MG_Jump");
    }

    [Fact]
    public void RocketMarinesHoldFireAndMoveOnAndTheDefaultOneStandsAndDucks()
    {
        HoldsFiresAndMovesOn<MarineRocketAI>("MarineRocketTargets", true, "MRG_Fire_squat", "MRG_Run", "MRG_IDLE", "MRG_Pointing_standing");
        // This variant takes rifle points.
        HoldsFiresAndMovesOn<MarineRocketAI_NavySniper>("MarineRifleTargets", true, "MRG_Fire_squat", "MRG_Run");

        // The default rocket marine uses no cover points; after the first shot it alternates
        // between ducking with its collider off and standing to fire.
        var health = QuietLevel();
        var marine = Marine<DefaultMarineRocketAI>("MarineRocket D", "MRG_Fire_squat", "MRG_Down_forward", "MRG_IDLE", "MRG_Pointing_standing");
        var collider = marine.GetComponent<Collider>();
        Engine.Run(1);
        FirstShot();
        float start = Time.time;
        // 0.1 s after the first shot it is already down with its collider off and has done no
        // damage.
        Engine.Run(0.1f);
        Assert.False(collider.enabled);
        Assert.Equal(100, health.currentHealth);
        // It ducks first for 4 to 8 s.
        RunUntil(() => collider.enabled, 9);
        Assert.InRange(Time.time - start, 4, 8.1f);
        float standing = health.currentHealth;
        Engine.Run(0.5f);
        // While standing it takes health within half a second and plays the squat fire clip.
        Assert.True(health.currentHealth < standing);
        Assert.True(marine.GetComponent<Animation>().IsPlaying("MRG_Fire_squat"));
        RunUntil(() => !collider.enabled, 8);
        float ducking = health.currentHealth;
        Engine.Run(0.5f);
        // Once it ducks again, it deals no damage.
        Assert.Equal(ducking, health.currentHealth);
    }

    [Fact]
    public void TheVehicleRiflemanFiresOnlyInsideItsRegionAfterTheFirstShot()
    {
        var health = QuietLevel();
        var marine = Marine<MarineRifleAI_VM>("MarineRifle VM", "Fire_standing", "Down_forward", "IDLE", "Pointing_standing");
        // At z = 30 the marine stands inside the region that runs from z = 20 to 40.
        marine.transform.position = new Vector3(0, 1, 30);
        marine.AttackRegionStart = new GameObject("Region Start").transform;
        marine.AttackRegionStart.position = new Vector3(0, 0, 20);
        marine.AttackRegionEnd = new GameObject("Region End").transform;
        marine.AttackRegionEnd.position = new Vector3(0, 0, 40);
        var animation = marine.GetComponent<Animation>();
        Engine.Run(3);
        Assert.Equal(100, health.currentHealth);
        // Before the first shot it does not fire and only idles or points.
        Assert.True(animation.IsPlaying("IDLE") || animation.IsPlaying("Pointing_standing"));

        FirstShot();
        float start = Time.time;
        RunUntil(() => health.currentHealth < 100, 8);
        Assert.True(animation.IsPlaying("Fire_standing"));
        // It ducks first for 2 to 6 s, then stands for 3 to 7 s.
        Assert.InRange(Time.time - start, 2, 6.1f);
        start = Time.time;
        RunUntil(() => animation.IsPlaying("Down_forward"), 8);
        Assert.InRange(Time.time - start, 3, 7.1f);

        // At z = 50, past the region's end, it stops dealing damage and goes back to idling or
        // pointing.
        marine.transform.position = new Vector3(0, 1, 50);
        float outside = health.currentHealth;
        Engine.Run(3);
        Assert.Equal(outside, health.currentHealth);
        Assert.True(animation.IsPlaying("IDLE") || animation.IsPlaying("Pointing_standing"));
    }

    [Fact]
    public void DroppedSoldiersWaitForLandingThenTakeTheirSpot()
    {
        var health = QuietLevel();
        var paratrooper = Marine<HeliEnemyAI>("MarineRifle P", "Fire_standing", "Run");
        // It drops with gravity from 20 units up; its spot is at (5, 1, 30).
        paratrooper.transform.position = new Vector3(0, 20, 30);
        paratrooper.GetComponent<Rigidbody>().useGravity = true;
        paratrooper.parachute = Scenes.Child("Parachute", paratrooper.gameObject, Vector3.up);
        paratrooper.targetPos = new GameObject("Spot").transform;
        paratrooper.targetPos.position = new Vector3(5, 1, 30);
        Engine.Run(1);
        // After 1 s it is still above 10 with the parachute open, and it has not fired.
        Assert.True(paratrooper.transform.position.y > 10);
        Assert.True(paratrooper.parachute.activeSelf);
        Assert.Equal(100, health.currentHealth);

        // Landing shows as the body turning kinematic within 2 s, which is also logged as
        // "kinematic"; the parachute then hides and the marine runs.
        RunUntil(() => paratrooper.GetComponent<Rigidbody>().isKinematic, 2);
        Assert.Contains("kinematic", lines);
        Assert.False(paratrooper.parachute.activeSelf);
        Assert.True(paratrooper.GetComponent<Animation>().IsPlaying("Run"));
        // It reaches the spot exactly within 3 s and starts firing within 1 s more.
        RunUntil(() => paratrooper.transform.position == paratrooper.targetPos.position, 3);
        RunUntil(() => health.currentHealth < 100, 1);
        Assert.True(paratrooper.GetComponent<Animation>().IsPlaying("Fire_standing"));

        // The navy one takes a point at once, falls from it onto an object named Collider, and
        // then climbs back onto the point and only aims.
        var ground = new GameObject("Collider");
        ground.transform.position = new Vector3(0, -5, 0);
        // A 100 by 1 by 100 box 5 units below the origin gives the falling rocket marine something
        // to land on.
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        var rocket = Marine<MarineRocketAIHeli_NavySniper>("MarineRocket H", "MRG_Fire_standing", "MRG_Run");
        rocket.GetComponent<Rigidbody>().useGravity = true;
        rocket.speed = 5;
        Engine.Frame();
        // The point taken in the first frame is kept to compare against after the climb back.
        var spot = rocket.currentTarget.position;
        Engine.Run(0.5f);
        Assert.False(rocket.isHeliMode);
        // Half a second later it is out of heli mode and has dropped below the point.
        Assert.True(rocket.transform.position.y < spot.y);
        RunUntil(() => rocket.isHeliMode, 2);
        RunUntil(() => rocket.isNormalMode, 3);
        Engine.Frame();
        Assert.Equal(spot, rocket.transform.position);
        Assert.True(rocket.GetComponent<Animation>().IsPlaying("MRG_Fire_standing"));
    }

    [Fact]
    public void HelicoptersDropSoldiers()
    {
        var health = QuietLevel();
        var army = new GameObject("Army Heli").AddComponent<HelicopterAI_ArmyBase>();
        // The army helicopter starts at (0, 30, 20), between its first point at z = 10 and its
        // last at z = 50.
        army.transform.position = new Vector3(0, 30, 20);
        army.firstPos = new GameObject("First").transform;
        army.firstPos.position = new Vector3(0, 30, 10);
        army.lastPos = new GameObject("Last").transform;
        army.lastPos.position = new Vector3(0, 30, 50);
        army.Enemy1 = Scenes.Prefab("Trooper");
        army.Enemy2 = Scenes.Prefab("Trooper");
        army.InsPoint1 = army.InsPoint2 = army.firstPos;
        Engine.Run(2);
        // Before the first shot it holds still, and 2.9 s after the shot it still has not moved.
        Assert.Equal(new Vector3(0, 30, 20), army.transform.position);
        FirstShot();
        Engine.Run(2.9f);
        Assert.Equal(new Vector3(0, 30, 20), army.transform.position);
        // It then reaches the last point within 4 s and stays there.
        RunUntil(() => army.transform.position == army.lastPos.position, 4);
        Engine.Run(3);
        Assert.Equal(army.lastPos.position, army.transform.position);

        health.currentHealth = 40;
        // With health at 40, two troopers appear within 6 s, counted among untagged objects by
        // clone name.
        RunUntil(() => GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "Trooper(Clone)") == 2, 6);
        health.currentHealth = 20;
        // With health at 20 no third trooper comes over 10 s, and the helicopter keeps its place.
        Engine.Run(10);
        Assert.Equal(army.lastPos.position, army.transform.position);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "Trooper(Clone)"));

        var navy = new GameObject("Navy Heli").AddComponent<HelicopterAI_NavySniper>();
        navy.wayPoints = Enumerable.Range(0, 5).Select(i => new GameObject("Way " + i).transform).ToArray();
        // The five waypoints run along x at height 40, 10 apart, so the sailor drop point,
        // waypoint 3, is at (30, 40, 0).
        for (int i = 0; i < 5; i++) navy.wayPoints[i].position = new Vector3(10 * i, 40, 0);
        navy.Enemy1 = Scenes.Prefab("Sailor");
        navy.InsPoint1 = navy.wayPoints[3];
        RunUntil(() => GameObject.Find("Sailor(Clone)"), 6);
        // After the first sailor the helicopter comes round to waypoint 0 with still one sailor,
        // and a second sailor follows within 10 s.
        RunUntil(() => navy.currentWayPoint == 0, 10);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Sailor(Clone)");
        RunUntil(() => GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "Sailor(Clone)") == 2, 10);
    }

    [Fact]
    public void AMarineWaitsWhileItsPickIsOccupiedAndRetries()
    {
        QuietLevel();
        var points = GameObject.FindGameObjectsWithTag("MarineRifleTargets").Select(p => p.GetComponent<IntelligentTargetPoint>()).ToArray();
        // With every rifle point occupied the marine takes none and stays at the origin for 3 s.
        foreach (var p in points) p.isOccupied = true;
        var marine = Marine<MarineRifleAI_NavySniper>("MarineRifle W", "Fire_standing", "Run");
        Engine.Run(3);
        Assert.Null(marine.currentTarget);
        Assert.Equal(new Vector3(0, 0, 0), marine.transform.position);

        foreach (var p in points) p.isOccupied = false;
        // Once the points are freed it takes one within 0.2 s and marks it occupied, so it keeps
        // retrying while it waits.
        RunUntil(() => marine.currentTarget, 0.2f);
        Assert.True(marine.currentTarget.GetComponent<IntelligentTargetPoint>().isOccupied);
    }

    [Fact]
    public void ATargetPointOffersAFreeNeighbourOnlyAndRerollsItsStay()
    {
        var point = new GameObject("Ground").AddComponent<IntelligentTargetPoint>();
        var next = new GameObject("Top").AddComponent<IntelligentTargetPoint>();
        point.nextTargets = new[] { next.transform };
        point.stayTime = 1;
        // A free neighbour is returned, and stayTime is redrawn from 1 into the range 4 to 7.
        Assert.Equal(next.transform, point.GetNextTarget());
        Assert.InRange(point.stayTime, 4, 7);

        next.isOccupied = true;
        // An occupied neighbour, or an empty neighbour list, gives null.
        Assert.Null(point.GetNextTarget());
        point.nextTargets = new Transform[0];
        Assert.Null(point.GetNextTarget());

        // A point without a stay keeps none.
        next.isOccupied = false;
        point.nextTargets = new[] { next.transform };
        point.stayTime = 0;
        point.GetNextTarget();
        Assert.Equal(0, point.stayTime);
    }
}
