// The scenes MainMenu and Level1, built in code as the Unity player would load them from scene
// files: the plainest layout that lets every job run. Art, sound and animation are named
// placeholders. The tests load the same scenes.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Only stores the two builder methods under their scene names. Nothing is built here, so no
    /// object exists until the host runs a builder.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["MainMenu"] = BuildMainMenu;
        Host.Scenes["Level1"] = BuildLevel1;
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    static Texture2D Tex(string name) => new Texture2D { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };
    static AnimationClip Clip(string name, float length) => new AnimationClip { name = name, length = length };
    /// <summary>
    /// Makes one GUIStyle per argument, named after it and kept in argument order, so each entry in
    /// customStyles lines up with the name in the same place in the call.
    /// </summary>
    static GUISkin Skin(params string[] styles) => new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };

    static GameObject Obj(string name, Vector3 at, Transform parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        // The parent is set before the position, so at is a world position whatever the parent.
        // For example, the camera given (0, 1.6, 0) under the player at the origin ends up at
        // world (0, 1.6, 0).
        o.transform.parent = parent;
        o.transform.position = at;
        return o;
    }

    /// <summary>A box standing on the object's position.</summary>
    static GameObject Box(GameObject o, float width, float height, float depth)
    {
        var box = o.AddComponent<BoxCollider>();
        box.size = V(width, height, depth);
        // Lifting the center by half the height puts the bottom face on the object's y. The crate
        // at y 0 with height 2 spans y 0 to 2, not -1 to 1.
        box.center = V(0, height / 2, 0);
        return o;
    }

    static Rigidbody Body(GameObject o, bool kinematic)
    {
        var body = o.AddComponent<Rigidbody>();
        body.isKinematic = kinematic;
        return body;
    }

    static void Anim(GameObject o, params AnimationClip[] clips)
    {
        var animation = o.AddComponent<Animation>();
        // Each clip is added under its own name, so the names passed to Clip are the keys the
        // animation is played by.
        foreach (AnimationClip clip in clips) animation.AddClip(clip, clip.name);
    }

    static void BuildMainMenu()
    {
        var ads = new GameObject("Ads");
        // Both components sit on one object named Ads, separate from the menu object.
        ads.AddComponent<PluginTest>();
        ads.AddComponent<ADSintializer>();
        var menu = new GameObject("MainMenu");
        var m = menu.AddComponent<MainMenu>();
        // The styles carry only names; no font size or other setting is given.
        m.mySkin = Skin("play", "soundon", "soundoff", "musicon", "musicoff", "moregames", "share", "help", "closehelp", "settings", "yes", "no", "back");
        m.helpScreen = Tex("helpScreen");
        m.bg_wall = Tex("bg_wall");
        m.title = Tex("title");
        m.emptyProgressBar = Tex("emptyProgressBar");
        m.fullProgressBar = Tex("fullProgressBar");
        m.loadingtext = Tex("loadingtext");
        m.simplebg = Tex("simplebg");
        m.settingbg = Tex("settingbg");
        m.quittex = Tex("quittex");
        // The clip is only assigned; nothing here starts it playing.
        menu.AddComponent<AudioSource>().clip = Sound("menumusic");
    }

    static void BuildLevel1()
    {
        GameObject terrain = Obj("Terrain", V(0, 0, 0), null, "Terrain");
        terrain.AddComponent<Terrain>();
        // The collider's center is left at zero, so it spans x and z from -300 to 300 and y from
        // -1 to 1, a slab whose top is at y 1.
        terrain.AddComponent<BoxCollider>().size = V(600, 2, 600);
        // Two tagged solid boxes, 4 units either side of the path at z 10. They have no body, so
        // nothing moves them.
        Box(Obj("bunker", V(-4, 0, 10), null, "concrete"), 2, 3, 2);
        Box(Obj("crate", V(4, 0, 10), null, "wood"), 1, 2, 1);

        // Prefabs: effects, the ragdoll and the bullet trail.
        GameObject Prefab(string name) => Host.Prefab(new GameObject(name));
        // Each prefab is made once and the same object goes to every user: blood to both the
        // bullet and the melee gun, explosion to the bullet and the grenade.
        GameObject blood = Prefab("blood"), explosion = Prefab("explosion"), smallExplosion = Prefab("small explosion"), ragdoll = Prefab("ragdoll");
        GameObject trail = Prefab("bullettrail");
        Box(trail, 0.2f, 0.2f, 0.2f);
        // The trail's body is not kinematic, so a velocity given to it moves it. The player's body
        // below is kinematic.
        Body(trail, false);
        var bullet = trail.AddComponent<Bullet>();
        bullet.BloodEffect = blood;
        bullet.dirtEffect = Prefab("dirt impact");
        bullet.concreteEffect = Prefab("concrete impact");
        bullet.woodenEffect = Prefab("wood impact");
        bullet.prefebexplosion = explosion;

        // The player, with the camera, the gun and the start points of the trail and the grenade.
        GameObject player = Box(Obj("player 1", V(0, 0, 0), null, "player"), 1, 2, 1);
        Body(player, true);
        // gunhit, idle and throwClip are also handed to other scripts below. fire, Reload_ and
        // Dead_2 are only registered on the player's animation.
        AnimationClip fire = Clip("Standing_Fire_One_Shot", 0.3f), gunhit = Clip("gunhit", 0.7f), idle = Clip("idle", 1f), throwClip = Clip("throwgrenade", 1.5f);
        Anim(player, fire, Clip("Reload_", 1.5f), Clip("Dead_2", 1.6f), gunhit, idle, throwClip);
        // A child of the player 1.6 up, so it moves with the player. Its MainCamera tag is what
        // Camera.main looks up.
        GameObject camera = Obj("Main Camera", V(0, 1.6f, 0), player.transform, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<rotationlimit>();
        camera.AddComponent<MouseLook>();
        GameObject gun = Obj("gun", V(0, 1, 0.8f), player.transform);
        var gunBox = gun.AddComponent<BoxCollider>();
        gunBox.size = V(0.4f, 0.4f, 1f);
        // Built disabled, so the collider list used by raycasts and collision steps leaves it out
        // until something enables it.
        gunBox.enabled = false;
        var melee = gun.AddComponent<gunhitenemy>();
        melee.idleAnim = idle;
        melee.gunhitAnim = gunhit;
        melee.prefebBlood = blood;
        melee.deathsound = Sound("enemydeath");
        // The trail starts at the camera's point, 1.6 above the player's feet. Grenades start 0.5
        // to the side and ahead, at height 1.5.
        GameObject trailStart = Obj("trail start", V(0, 1.6f, 0), player.transform);
        GameObject grenadeStart = Obj("grenade start", V(0.5f, 1.5f, 0.5f), player.transform);

        // The main path, with stops at the vehicles (7), the ammunition store (9), the towers (11)
        // and the end; the tower path from tower 1 to tower 2.
        Vector3[] main = { V(0, 0, 0), V(0, 0, 10), V(0, 0, 20), V(0, 0, 30), V(0, 0, 40), V(0, 0, 50), V(0, 0, 60), V(0, 0, 70),
            V(0, 0, 80), V(0, 0, 90), V(0, 0, 100), V(0, 10, 110), V(0, 0, 125), V(0, 0, 135) };
        var mover = player.AddComponent<customehomove>();
        // Each point becomes a root object named waypoint plus its index. So stop 7 is the point
        // at z 70 and stop 13 is the last, at z 135.
        mover.waypoints = main.Select((p, i) => Obj("waypoint " + i, p).transform).ToArray();
        // Indices into waypoints in rising order. 13 is the final point, so the last stop is the
        // end of the path.
        mover.stopPoints = new[] { 7, 9, 11, 13 };
        var towerMover = player.AddComponent<hoMove>();
        // Tower waypoint 0 is the same point as main waypoint 11, (0, 10, 110), so the tower path
        // starts at the main path's third stop. Waypoint 1 lies 10 further along z.
        towerMover.waypoints = new[] { Obj("tower waypoint 0", V(0, 10, 110)).transform, Obj("tower waypoint 1", V(0, 10, 120)).transform };
        // Both movers sit on the player, but only customehomove is enabled when the level starts.
        towerMover.enabled = false;

        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.guiSkin = Skin("pause", "sniper", "grenade", "fire", "ammo", "cash", "grenades", "grenadetext", "menu", "resume", "restart", "failedrestart", "clearedrestart");
        manager.texBG = Tex("texBG");
        manager.pausetex = Tex("pausetex");
        manager.missionFailedtex = Tex("missionFailedtex");
        manager.missionCompletetex = Tex("missionCompletetex");
        manager.FireTexture = Tex("FireTexture");
        manager.gunhitTexture = Tex("gunhitTexture");
        manager.cashTexture = Tex("cashTexture");
        manager.bulletsTexture = Tex("bulletsTexture");
        manager.grenadeicon = Tex("grenadeicon");
        manager.crosshair = Tex("crosshair");
        manager.clockBG = Tex("clockBG");
        manager.clockFG = Tex("clockFG");
        manager.SniperbtnTexture = Tex("SniperbtnTexture");
        // manager holds the player object itself, while firebutton gets its transform.
        manager.player = player;

        GameObject firetask = new GameObject("firetask");
        firetask.AddComponent<AudioSource>();
        var gunFire = firetask.AddComponent<firebutton>();
        // A three-style skin of its own, separate from the manager's, though both have styles
        // named fire and ammo.
        gunFire.fireb = Skin("fire", "melee", "ammo");
        gunFire.player = player.transform;
        gunFire.guncollider = gun;
        gunFire.gunhitanim = gunhit;
        gunFire.FireSound = Sound("gunfire");
        gunFire.ReloadSound = Sound("reload");
        // This same Camera is later given to the grenade as blast.cam.
        gunFire.cam = camera.GetComponent<Camera>();
        gunFire.muzzletrail = trail;
        gunFire.trailpos = trailStart;

        // Grenade targets: the vehicles at waypoint 7 and the ammunition store at waypoint 9.
        GameObject vehiclesTarget = Box(Obj("VehiclesTarget", V(10, 0, 85), null, "grenadehitpoint"), 2, 2, 2);
        // Truck and jeep stand at z 90, on either side of the target's x; the target is 5 units
        // nearer, at z 85. The arrow at height 4 above it is an object with no components.
        Box(Obj("truck", V(8, 0, 90), null, "vehicle"), 3, 2, 3);
        Box(Obj("jeep", V(12, 0, 90), null, "vehicle"), 3, 2, 3);
        Obj("arrowredalert", V(10, 4, 85));
        GameObject storeTarget = Box(Obj("ammunitionStoreTarget", V(-10, 0, 105), null, "grenadehitpoint"), 2, 2, 2);
        Box(Obj("ammunition store 1", V(-8, 0, 109), null, "ammunitionstore"), 2, 2, 2);
        Box(Obj("ammunition store 2", V(-12, 0, 109), null, "ammunitionstore"), 2, 2, 2);
        Obj("arrowredalert2", V(-10, 4, 105));

        // Parked at y -50, well below the terrain slab's bottom at -1, and kinematic, so it
        // neither falls nor touches anything until moved.
        GameObject grenade = Box(Obj("Grenade 1", V(0, -50, 0), null, "Grenade"), 0.3f, 0.3f, 0.3f);
        Body(grenade, true);
        var blast = grenade.AddComponent<destroyGranadenew>();
        blast.prefabexplosion = explosion;
        blast.explosions = explosion;
        blast.smallexplosion = smallExplosion;
        blast.grenadeSound = Sound("grenadeblast");
        blast.cam = gunFire.cam;
        // Chained assignment makes explosionposition1 and explosionpos one object at the truck's
        // position. Likewise explosionposition2 and explosionpos2 are one object at the jeep's.
        blast.explosionposition1 = blast.explosionpos = Obj("explosionposition1", V(8, 0, 90));
        blast.explosionposition2 = blast.explosionpos2 = Obj("explosionposition2", V(12, 0, 90));
        // Midway between the two ammunition stores at x -8 and -12, z 109.
        blast.explosionposition3 = Obj("explosionposition3", V(-10, 0, 109));
        var thrower = new GameObject("grenadethrower").AddComponent<throwgranadenew>();
        // grenade and prefebG refer to the same scene object, not a separate prefab copy.
        thrower.grenade = thrower.prefebG = grenade;
        thrower.gernadethru = throwClip;
        thrower.mainplayer = player.transform;
        thrower.grenadePostion = grenadeStart;
        thrower.grenadeTexture = Tex("grenadeTexture");
        // Vehicles first, then the store, in the same order as their stops.
        thrower.targetArray = new[] { vehiclesTarget.transform, storeTarget.transform };

        // Barriers and sandbags on the path; barrier1 and sandbag02 knock their groups loose.
        foreach (var (name, tag, x, z) in new[] { ("barrier1", "barrier", 0f, 25f), ("barrier2", "barrier", 2.5f, 25f), ("sandbag01", "sandbags", -2.5f, 45f), ("sandbag02", "sandbags", 0f, 45f) })
        {
            // Each hurdle is 2 wide, 1 high and 0.5 deep. barrier1 and sandbag02 sit on the path
            // at x 0, with their partners 2.5 to one side.
            GameObject hurdle = Box(Obj(name, V(x, 0, z), null, tag), 2, 1, 0.5f);
            // FreezeAll (126) includes the position flags 2, 4 and 8, so MovePosition leaves this
            // body where it is.
            Body(hurdle, false).constraints = RigidbodyConstraints.FreezeAll;
            hurdle.AddComponent<OnPlayerCollision>().player = player;
        }

        // Four waves: wave 0 at the vehicles with its AI off until the blast, then the ammunition
        // store, the towers and the end.
        var sets = new GameObject("enemysets").AddComponent<enemysets>();
        sets.player = player;
        // Four empty parents at the origin under enemysets. Enemies are placed under them, so each
        // wave is switched as one through its parent.
        sets.enemyCollection = Enumerable.Range(0, 4).Select(i => Obj("enemy wave " + i, V(0, 0, 0), sets.transform)).ToArray();
        // An empty array, not null.
        sets.enemyCollectionsubset = new GameObject[0];
        Transform[] waves = sets.enemyCollection.Select(w => w.transform).ToArray();
        // Waves 1 to 3 start inactive, and their enemies with them, since a child is active in the
        // hierarchy only while every parent is. Wave 0 stays active.
        for (int i = 1; i < 4; i++) waves[i].gameObject.SetActive(false);

        AnimationClip run = Clip("run", 0.8f), shoot = Clip("shoot", 0.5f), stand = Clip("stand", 1f), deathBelt = Clip("death_belt", 2.7f),
            deathBack = Clip("death_back", 1f), deathSquat = Clip("death_squat", 1f), deathLying = Clip("death_lying", 0.5f), sitIdle = Clip("sitidle", 1f);
        AudioClip enemyFire = Sound("enemyfire"), enemyDeath = melee.deathsound;
        // Three points shared by every enemy's AI, beyond the last waypoint at z 135.
        GameObject[] ragdollPoints = { Obj("ragdoll point 1", V(10, 0, 160)), Obj("ragdoll point 2", V(-10, 0, 158)), Obj("ragdoll point 3", V(3, 0, 165)) };
        GameObject Enemy(string name, int wave, float x, float y, float z, string tag, params AnimationClip[] clips)
        {
            // Enemies go under their wave's object, but at the given world point, because Obj sets
            // the position after the parent. Each gets a 1 by 2 by 1 box, the listed clips and a
            // sound source.
            GameObject e = Box(Obj(name, V(x, y, z), waves[wave], tag), 1, 2, 1);
            Anim(e, clips);
            e.AddComponent<AudioSource>();
            return e;
        }
        GameObject Runner(string name, int wave, float x, float z)
        {
            GameObject e = Enemy(name, wave, x, 0, z, "rifleenemy", run, shoot, stand, deathBelt, deathBack, deathSquat);
            // Runners get a kinematic body; post and tower enemies get none.
            Body(e, true);
            var ai = e.AddComponent<MovingEnemiesAI>();
            ai.player = player.transform;
            ai.moveAnim = run; ai.attackAnim = shoot; ai.idleAnim = stand;
            ai.death_belt = deathBelt; ai.death_back = deathBack; ai.death_squat = deathSquat;
            ai.ragdoll = ragdoll; ai.ragdollpos = ragdollPoints;
            ai.deathsound = enemyDeath; ai.fireSound = enemyFire;
            // Wave 0 runners are built with their AI off and later runners with it on.
            // patrolenemy1 (wave 0) gets false; stairdownEnemy1 (wave 3) gets true.
            ai.enabled = wave > 0;
            return e;
        }
        // Built before the posts because every post enemy is handed these two.
        GameObject stairDown1 = Runner("stairdownEnemy1", 3, -4, 148), stairDown2 = Runner("stairdownEnemy2", 3, 4, 148);
        stairDown1.SetActive(false);
        // Switched off on their own as well as through wave 3. Activating wave 3 still leaves them
        // inactive until they are activated themselves.
        stairDown2.SetActive(false);
        void Post(string name, int wave, float x, float z)
        {
            // Post enemies carry no body, and each has an activation distance of 40.
            var ai = Enemy(name, wave, x, 0, z, "staticenemy", shoot, deathLying, sitIdle, deathBelt, deathBack, deathSquat).AddComponent<postenemyAI>();
            ai.Playr = player.transform;
            ai.activationdistance = 40;
            ai.attackAnim = shoot; ai.death_lying = deathLying; ai.sitidleAnim = sitIdle;
            ai.death_belt = deathBelt; ai.death_back = deathBack; ai.death_squat = deathSquat;
            ai.ragdoll = ragdoll; ai.ragdollpos = ragdollPoints;
            ai.StairDownEnemy1 = stairDown1; ai.StairDownEnemy2 = stairDown2;
            ai.deathsound = enemyDeath; ai.fireSound = enemyFire;
            // As with runners, hiddenenemy1 in wave 0 starts with its AI off, and every other post
            // starts with it on.
            ai.enabled = wave > 0;
        }
        Runner("patrolenemy1", 0, -6, 92);
        Runner("patrolenemy2", 0, 4, 95);
        Post("hiddenenemy1", 0, -3, 100);
        Post("hiddenenemy2", 1, 5, 115);
        Post("hiddenlyingEnemy", 1, -5, 118);
        AnimationClip towerDeath = Clip("tower_death", 1.1f);
        foreach (var (name, z) in new[] { ("towerrifleenemy1", 111.5f), ("towerrifleenemy2", 121.5f) })
        {
            // Tower enemies stand at y 10, the tower path's height, 1.5 beyond the tower waypoints
            // at z 110 and 120. enabled is never changed, so their AI starts on.
            var ai = Enemy(name, 2, 0, 10, z, "towerrifleenemy", stand, shoot, towerDeath).AddComponent<TowerEnemiesAI>();
            // Playr here takes the player object, where postenemyAI's Playr takes its transform.
            ai.Playr = player;
            ai.activation = 5;
            ai.idleAnim = ai.lookingaroundAnim = stand; ai.attackAnim = shoot; ai.deathAnim = towerDeath;
        }
        Post("PostEnemy1", 3, -6, 150);
        Post("PostEnemy2", 3, 6, 152);
        Post("watchtowerenemy", 3, 10, 160);
        Post("stairenemy1", 3, -10, 158);
        Post("stairenemy2", 3, 3, 165);
    }
}
