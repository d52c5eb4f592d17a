// The scenes the engine player would load from the game's build: the menu and the level. They hold
// only what the scripts look up and need, with blank clips, sounds and prefabs where art would be.
using UnityEngine;

public static class Scenes
{
    public const int soldiers = 3;

    // The menu is scene 0 and the level is built for each of the scenes 1 to 12.
    public static void Register()
    {
        Engine.AddScene(0, "Menu", Menu);
        for (int i = 1; i <= 12; i++) Engine.AddScene(i, i.ToString(), Level);
    }

    // A skin of 50 custom styles, each named by its index.
    public static GUISkin Skin()
    {
        var skin = new GUISkin { customStyles = new GUIStyle[50] };
        for (int i = 0; i < skin.customStyles.Length; i++) skin.customStyles[i] = new GUIStyle { name = "style" + i };
        return skin;
    }

    public static void Menu()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        new GameObject("MenuController").AddComponent<MenuController>().ButtonSkin = Skin();
    }

    public static void Level()
    {
        var skin = Skin();
        var player = new GameObject("First Person Controls");
        player.transform.position = new Vector3(0, 2, 0);
        player.AddComponent<PlayerHealth>();

        // The view looks a little down, so that a shot at nothing hits the ground.
        var camera = Child("Main Camera", player, new Vector3(0, 0.6f, 0));
        camera.tag = "MainCamera";
        camera.transform.localEulerAngles = new Vector3(10, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>().clip = Sound("combat");
        camera.AddComponent<ParticleSystem>();
        var fps = camera.AddComponent<FPSController>();
        fps.SniperSkin = skin;
        fps.bulletOriginPoint = Child("Bullet Origin", camera, new Vector3(0, -0.2f, 1));
        fps.gunFireSound = new[] { Sound("gunFire") };
        fps.gunReloadSound = new[] { Sound("gunReload") };
        fps.totalEnemies = soldiers;
        var actionBullet = new GameObject("Action Bullet");
        var actionCamera = Child("Action Camera", actionBullet, new Vector3(0, 0, -1));
        actionCamera.AddComponent<Camera>();
        actionCamera.AddComponent<ActionCamera>();
        fps.actionBullet = Engine.Prefab(actionBullet);
        fps.bulletExplode = Prefab("Bullet Explode");
        fps.bulletSign = Prefab("Bullet Hole");

        var sniper = Child("Sniper", camera, new Vector3(0.3f, -0.3f, 0.5f));
        sniper.SetActive(false);
        var gun = sniper.AddComponent<Animation>();
        gun.AddClip(new AnimationClip { name = "Fire", length = 0.3f }, "Fire");
        gun.AddClip(new AnimationClip { name = "Reload", length = 2 }, "Reload");

        var rpg = Child("r-p-g", camera, new Vector3(0.3f, -0.3f, 0.5f));
        rpg.SetActive(false);
        rpg.AddComponent<Animation>();
        rpg.AddComponent<Animator>();
        var launcher = rpg.AddComponent<RPG_Controller>();
        launcher.rocket = Prefab("Rocket");
        launcher.firePoint = Child("Fire Point", rpg, new Vector3(0, 0, 0.5f)).transform;
        launcher.rocketRotation = rpg.transform;
        launcher.Explosion = Prefab("Explosion");

        var weapons = camera.AddComponent<WeaponController>();
        weapons.weaponList = new[] { sniper, rpg };
        weapons.ButtonSkin = skin;

        new GameObject("GUIController").AddComponent<GUIController>().ButtonSkin = skin;
        new GameObject("ScoreController").AddComponent<ScoreController>();
        var line = new GameObject("LineRenderer");
        line.AddComponent<LineRenderer>();
        var tracer = line.AddComponent<LineTest>();
        tracer.origin = fps.bulletOriginPoint.transform;
        tracer.destination = Child("Line End", camera, new Vector3(0, 0, 50)).transform;
        var terrain = new GameObject("Terrain");
        terrain.transform.position = new Vector3(0, -0.5f, 0);
        terrain.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);

        // Five cover points in a ring, each offering its two neighbours.
        var points = new IntelligentTargetPoint[5];
        for (int i = 0; i < points.Length; i++)
        {
            var point = new GameObject("Ground") { tag = "MarineRifleTargets" };
            point.transform.position = new Vector3(-20 + 10 * i, 1, 30 + 5 * (i % 2));
            points[i] = point.AddComponent<IntelligentTargetPoint>();
            points[i].stayTime = 5;
        }
        for (int i = 0; i < points.Length; i++)
            points[i].nextTargets = new[] { points[(i + 1) % 5].transform, points[(i + 4) % 5].transform };

        var bullet = Prefab("Enemy Bullet");
        var blood = Prefab("Blood");
        for (int i = 1; i <= soldiers; i++)
        {
            var soldier = Soldier("MarineRifle " + i, blood, "Fire_standing", "Run", "Walking", "IDLE");
            var ai = soldier.AddComponent<MarineRifleAI>();
            ai.bullet = bullet;
            ai.firePoint = Child("Fire Point", soldier, new Vector3(0, 0.5f, 0.5f));
        }
    }

    // An enemy body: tag, health, a collider that the player's shots meet, a body without gravity
    // and looping clips under the names its script plays, with the three death clips.
    public static GameObject Soldier(string name, GameObject blood, params string[] loops)
    {
        var soldier = new GameObject(name) { tag = "Enemy" };
        soldier.AddComponent<EnemyHealthController>().bloodEffect = blood;
        soldier.AddComponent<SphereCollider>().radius = 1;
        soldier.AddComponent<Rigidbody>().useGravity = false;
        var animation = soldier.AddComponent<Animation>();
        foreach (var clip in loops) animation.AddClip(new AnimationClip { name = clip, wrapMode = WrapMode.Loop }, clip);
        foreach (var clip in new[] { "Daying_on_belt", "MG_Die_on_belt", "MRG_Daying_on_belt" })
            animation.AddClip(new AnimationClip { name = clip, length = 1.5f }, clip);
        return soldier;
    }

    public static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        child.transform.localRotation = Quaternion.identity;
        return child;
    }

    public static GameObject Prefab(string name) => Engine.Prefab(new GameObject(name));

    public static AudioClip Sound(string name) => new AudioClip { name = name };

    // Turns the player's view at the first object whose name starts so, as a drag does on a phone.
    public static bool Aim(string name)
    {
        foreach (var o in Engine.sceneObjects)
            if (o.name.StartsWith(name) && o.activeInHierarchy)
            {
                Camera.main.transform.LookAt(o.transform.position);
                return true;
            }
        return false;
    }
}
