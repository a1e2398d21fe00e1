/*
 * Exercises the plane level: the plane's movement, gun and launcher, lives and the ad revive,
 * pause, enemy hit counts, wave spawners, the boss and its parts, and scrolling backgrounds. Plane
 * builds the player rig and runs one frame before returning it. Enemy and the boss test's Part
 * fill script fields by reflection, and the ?. skips any field the type lacks. Hits go through Hit
 * and Hits, and results are read from sprites, colliders, velocities, levels and Host.Events.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

public class PlaneTests : Scene
{
    /// <summary>The plane as the level holds it, with the HUD, the pause and game-over objects, and SoundControll.</summary>
    static PlayerControll Plane(int lives = 3)
    {
        // The mang preference holds the starting lives, so the label reads x3 by default. Child 0
        // is the visible sprite and child 1 the gun, the indices the tests read.
        PlayerPrefs.SetInt("mang", lives);
        Cam();
        Blank(Obj("sounds").AddComponent<SoundControll>());
        GameObject body = Sprite("plane", 0, 0);
        body.tag = "Player";
        body.GetComponent<SpriteRenderer>().enabled = false;
        body.AddComponent<Animator>().enabled = false;
        body.AddComponent<PolygonCollider2D>();
        body.AddComponent<Rigidbody2D>().gravityScale = 0;
        Sprite("sprite", 0, 0, body.transform);
        GameObject gun = Obj("gun", 0, 0, body.transform), muzzle = Obj("muzzle", 1, 0, gun.transform), launcher = Obj("launcher", 0.5f, -0.3f, body.transform);
        muzzle.SetActive(false);
        launcher.SetActive(false);
        // Rockets carry the Dan22 tag and bullets Dan43, the two player-shot tags the enemy tests
        // hit with.
        GameObject rocket = Body("rocket", 0, 0, "Dan22");
        rocket.AddComponent<RocketControll>();
        RocketFire fire = Blank(launcher.AddComponent<RocketFire>());
        fire.Rocket = Host.Prefab("rocket", rocket);
        PlayerControll pc = Blank(body.AddComponent<PlayerControll>());
        pc.Dan = Host.Prefab("bullet", Body("bullet", 0, 0, "Dan43"));
        pc.point = muzzle;
        pc.RocketPoint = launcher;
        pc.Mang = Label("lives");
        pc.HP = Obj("health").AddComponent<UnityEngine.UI.Button>();
        pc.PauseGame = Obj("pause");
        pc.Gover = Obj("gameover");
        pc.PauseGame.SetActive(false);
        pc.Gover.SetActive(false);
        pc.joystick = Obj("joystick");
        pc.canvas = Obj("canvas");
        Transform row = Obj("buttons").transform;
        // All four buttons start together at (-8, 5.5) so the game-over test can watch them spread
        // into a row.
        pc.home = Obj("home", -8, 5.5f, row); pc.respawn = Obj("respawn", -8, 5.5f, row); pc.replay = Obj("replay", -8, 5.5f, row); pc.rate = Obj("rate", -8, 5.5f, row);
        pc.obj = Host.Prefab("wave", Obj("wave", 0, 0, null, "wave"));
        pc.vic = Obj("banner", 0, 8);
        Host.Frame();
        return pc;
    }

    static void Hits(Component target, string tag, int count)
    {
        for (int i = 0; i < count; i++) Hit(target, tag);
    }

    [Fact]
    public void PlaneFliesWithinTheScreenAimsItsGunAndFiresBursts()
    {
        PlayerControll pc = Plane();
        Assert.Equal("x3", pc.Mang.text);
        // Vertical 1 for 0.5 s lifts the plane to y = 2, 4 units a second. Four seconds of full
        // input would go far beyond the screen, yet it stops at (7.5, 4.5).
        Host.SetAxis("Vertical", 1);
        Host.Run(0.5f);
        Assert.Equal(2, pc.transform.position.y, 1);
        Assert.Equal(pc.FlyUp, pc.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Host.SetAxis("Horizontal", 1);
        Host.Run(4);
        Assert.Equal(new Vector2(7.5f, 4.5f), (Vector2)pc.transform.position);
        // The gun angle is 60 with horizontal 0.5 and vertical 1, and 300 with vertical -0.5,
        // where the sprite is back to FlyIDLE.
        Host.SetAxis("Horizontal", 0.5f);
        Host.Frame();
        Assert.Equal(60, pc.transform.GetChild(1).localEulerAngles.z, 2);
        Host.SetAxis("Vertical", -0.5f);
        Host.Frame();
        Assert.Equal(300, pc.transform.GetChild(1).localEulerAngles.z, 2);
        Assert.Equal(pc.FlyIDLE, pc.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        // A press and release fires the first bullet. Holding Fire1 for 0.2 s leaves three bullets
        // and three sm clips in all.
        Host.SetButton("Fire1", true);
        Host.Frame();
        Host.SetButton("Fire1", false);
        Host.Frame();
        GameObject first = GameObject.FindGameObjectWithTag("Dan43");
        Host.SetButton("Fire1", true);
        Host.Run(0.2f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Dan43").Length);
        Assert.Equal(3, Host.Events.Count(e => e == "clip:sm"));
        // The first bullet flies along the 300-degree gun at 15 units a second: (15 cos 300°, 15
        // sin 300°) = (7.5, -12.99).
        Near(new Vector3(7.5f, -15 * 0.866f, 0), Velocity(first));
    }

    [Fact]
    public void LauncherFiresARocketThatExplodesOnAnEnemy()
    {
        PlayerControll pc = Plane();
        Body("enemy", 5, -0.3f, "enemy");
        // Shot and DoneShot are sent by hand: the rocket leaves at (13, 0) with the audi sound,
        // then the launcher switches off.
        Host.SetButton("Fire2", true);
        Host.Frame();
        Assert.True(pc.RocketPoint.activeSelf);
        pc.RocketPoint.SendMessage("Shot");
        GameObject rocket = GameObject.FindGameObjectWithTag("Dan22");
        Assert.Equal(new Vector2(13, 0), Velocity(rocket));
        Assert.True(Played("audi"));
        pc.RocketPoint.SendMessage("DoneShot");
        Assert.False(pc.RocketPoint.activeSelf);
        // The enemy 5 units ahead stops the rocket within 0.4 s, in state LuuDanNo with the rocket
        // sound played.
        Host.Run(0.4f);
        Assert.Equal(Vector2.zero, Velocity(rocket));
        Assert.Equal("LuuDanNo", State(rocket));
        Assert.True(Played("rocket"));
    }

    [Fact]
    public void HitsTakeALifeAndHoiSinhBringsThePlaneBackBlinking()
    {
        PlayerControll pc = Plane();
        // Each DanDich or crep hit costs 0.15 of the fill: six leave 1 - 0.9 = 0.1. A seventh
        // empties it, drops x3 to x2, hides sprite and gun and sets maybayno.
        Hits(pc, "DanDich", 3);
        Hits(pc, "crep", 3);
        Assert.Equal(0.1f, pc.HP.image.fillAmount, 3);
        Hit(pc, "DanDich");
        Assert.Equal("x2", pc.Mang.text);
        Assert.False(pc.transform.GetChild(0).gameObject.activeSelf || pc.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("maybayno", State(pc));
        // HoiSinh brings the plane back at (-6.5, 2, -5) with fill 1 and alpha 0.6. Hits are
        // ignored at first, but after 1.1 s one costs 0.15 again.
        pc.SendMessage("HoiSinh");
        Near(new Vector3(-6.5f, 2, -5), pc.transform.position);
        Assert.True(pc.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1, pc.HP.image.fillAmount);
        Assert.Equal(0.6f, pc.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a, 3);
        Hit(pc, "DanDich");
        Assert.Equal(1, pc.HP.image.fillAmount);
        Host.Run(1.1f);
        Hit(pc, "DanDich");
        Assert.Equal(0.85f, pc.HP.image.fillAmount, 3);
    }

    [Fact]
    public void WithNoLivesLeftTheWaveStopsAndTheRewardedAdRevivesOncePerLevel()
    {
        // Initialize makes IsReady true. Show calls its callback with Finished straight away, so
        // each ad's effect appears within the same step.
        Advertisement.Initialize("menu");
        PlayerControll pc = Plane(1);
        respawn button = pc.respawn.AddComponent<respawn>();
        button.pc = pc;
        Body("enemy", 5, 3, "enemy");
        // With one life, seven hits at 0.15 take 1.05, more than the full fill. The next frame
        // clears enemies, shows the video ad and game-over, and hides joystick and canvas.
        Hits(pc, "DanDich", 7);
        pc.SendMessage("HoiSinh");
        Assert.Equal(1, PlayerPrefs.GetInt("die"));
        Host.Frame();
        Assert.Null(GameObject.FindGameObjectWithTag("enemy"));
        Assert.Equal("ad:video", Host.Events.Last());
        Assert.True(pc.Gover.activeSelf && !pc.joystick.activeSelf && !pc.canvas.activeSelf);
        // Within a second the buttons slide into a row at y = -3.4.
        Host.Run(1);
        Near(new Vector3(-5.3f, -3.4f, 0), pc.home.transform.position);
        Near(new Vector3(-1.78f, -3.4f, 0), pc.respawn.transform.position);
        Near(new Vector3(1.75f, -3.4f, 0), pc.replay.transform.position);
        Near(new Vector3(5.25f, -3.4f, 0), pc.rate.transform.position);
        // The respawn click shows the rewarded video, restores x1 and die = 0, spawns a wave at
        // (13, 0, -5) and shows the plane.
        Click(button);
        Assert.Equal("ad:rewardedVideo", Host.Events.Last());
        Assert.Equal("x1", pc.Mang.text);
        Assert.Equal(0, PlayerPrefs.GetInt("die"));
        Near(new Vector3(13, 0, -5), GameObject.FindGameObjectWithTag("wave").transform.position);
        Assert.True(!pc.Gover.activeSelf && pc.transform.GetChild(0).gameObject.activeSelf);
        // A second death spreads the buttons again but leaves respawn at its start, so the
        // rewarded revive comes once per level.
        Host.Run(1.3f);
        Hits(pc, "DanDich", 7);
        pc.SendMessage("HoiSinh");
        Host.Run(1);
        Near(new Vector3(-8, 5.5f, 0), pc.respawn.transform.position);
        Near(new Vector3(-5.3f, -3.4f, 0), pc.home.transform.position);
    }

    [Fact]
    public void PauseFreezesUntilContinueAndEscapeLeaves()
    {
        PlayerControll pc = Plane();
        // Pause sets timeScale to 0, so held input moves nothing. After Continue the same input
        // lifts the plane 2 units in 0.5 s, and Escape while paused loads map2 with timeScale back
        // at 1.
        Host.SetButton("Pause", true);
        Host.Frame();
        Host.SetButton("Pause", false);
        Assert.True(pc.PauseGame.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Host.SetAxis("Vertical", 1);
        Host.Run(0.5f);
        Assert.Equal(0, pc.transform.position.y);
        pc.Continue();
        Assert.False(pc.PauseGame.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(2, pc.transform.position.y, 1);
        Host.SetButton("Pause", true);
        Host.Frame();
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.Equal("map2", Host.LoadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>An enemy of the plane level with the collider its script turns off when it dies.</summary>
    static MonoBehaviour Enemy(Type type, float x, float y)
    {
        GameObject e = Sprite(type.Name, x, y);
        e.tag = "enemy";
        e.AddComponent<Rigidbody2D>().gravityScale = 0;
        e.AddComponent<Animator>();
        // rkEnemy gets a BoxCollider2D, Globle a CircleCollider2D and any other type a
        // PolygonCollider2D. The tests later read it as the single Collider2D.
        Collider2D c = type == typeof(rkEnemy) ? e.AddComponent<BoxCollider2D>() : type == typeof(Globle) ? e.AddComponent<CircleCollider2D>() : e.AddComponent<PolygonCollider2D>();
        c.isTrigger = true;
        for (int i = 0; i < 3; i++) Obj("part" + i, x, y, e.transform);
        var script = Add(e, type);
        // arr receives five pose sprites, duoi a tail object and Dan a DanDich shot template.
        type.GetField("arr")?.SetValue(script, Enumerable.Range(0, 5).Select(i => new Sprite("pose" + i)).ToArray());
        type.GetField("duoi")?.SetValue(script, Obj("tail"));
        type.GetField("Dan")?.SetValue(script, Host.Prefab("DanDich", Body("DanDich", 0, 0, "DanDich")));
        return script;
    }

    [Fact]
    public void EnemyPlaneFliesAtThePlaneFiresAtItAndFallsWhenShotDown()
    {
        PlayerControll pc = Plane();
        Host.Prefab("DanMaybay", Body("DanMaybay", 0, 0, "DanDich"));
        var e = (Enemy1)Enemy(typeof(Enemy1), 3, -3);
        Host.Frame();
        Assert.Equal(3 - 0.06f, e.transform.position.x, 3);
        Assert.Equal(e.arr[1], e.GetComponent<SpriteRenderer>().sprite);
        GameObject shot = null;
        // Resetting the position before each frame keeps the shot's origin fixed, and the
        // 2000-frame cap bounds the loop.
        for (int i = 0; i < 2000 && shot == null; i++)
        {
            e.transform.position = new Vector3(3, -3, 0);
            Host.Frame();
            shot = GameObject.FindGameObjectWithTag("DanDich");
        }
        // The shot's velocity is half its offset to the plane, so it covers that offset in two
        // seconds. Three Dan43 hits then bring Enemy1 down.
        Near((pc.transform.position - shot.transform.position) / 2, Velocity(shot));
        Hits(e, "Dan43", 3);
        Assert.Equal(e.arr[4], e.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0.5f, e.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(Played("pilotDie"));
    }

    /// <summary>
    /// Each row gives an enemy type, a hit tag and the hits that end it. Wherever both tags appear,
    /// the Dan22 count is half the Dan43 count.
    /// </summary>
    [Theory]
    [InlineData(typeof(Enemy1), "Dan22", 1)]
    [InlineData(typeof(BikerMap2), "Dan43", 4)]
    [InlineData(typeof(BikerMap2), "Dan22", 2)]
    [InlineData(typeof(BikerMap2), "Player", 1)]
    [InlineData(typeof(Crep), "Dan43", 1)]
    [InlineData(typeof(PilotEnemy), "Dan43", 10)]
    [InlineData(typeof(PilotEnemy), "Dan22", 5)]
    [InlineData(typeof(rkEnemy), "Dan43", 2)]
    [InlineData(typeof(rkEnemy), "Dan22", 1)]
    [InlineData(typeof(Globle), "Dan43", 2)]
    [InlineData(typeof(Globle), "Dan22", 1)]
    public void EachEnemyFallsToItsOwnCountOfHits(Type type, string tag, int hits)
    {
        PlayerPrefs.SetInt("sound", 1);
        Plane();
        MonoBehaviour e = Enemy(type, 4, 3);
        Collider2D c = e.GetComponent<Collider2D>();
        Hits(e, tag, hits - 1);
        Host.Run(0.1f);
        Assert.True(c.enabled);
        Hit(e, tag);
        Host.Run(0.1f);
        Assert.False(c.enabled);
    }

    [Fact]
    public void PilotsRocketsCrepsAndDebrisMoveAsTheirCodeSays()
    {
        PlayerControll pc = Plane();
        var pilot = (PilotEnemy)Enemy(typeof(PilotEnemy), 10, 2);
        // The pilot goes from x = 10 to 6.5 in 1.54 s and by 4.64 s has fired a shot aimed at half
        // its offset to the plane.
        Host.Run(1.54f);
        Assert.Equal(6.5f, pilot.transform.position.x, 3);
        Host.Run(3.1f);
        GameObject shot = GameObject.FindGameObjectWithTag("DanDich");
        Assert.NotNull(shot);
        Assert.Equal((Vector2)((pc.transform.position - pilot.transform.position) / 2), Velocity(shot));
        Object.Destroy(pilot.gameObject);

        // From (4, 3) the rocket starts 5 units from the plane (a 3-4-5 triangle) and closes 1
        // unit in 0.5 s.
        Transform rocket = Obj("rocket", 4, 3).AddComponent<RocketEnemy>().transform;
        Host.Run(0.5f);
        Assert.Equal(5 - 1, Vector3.Distance(rocket.position, pc.transform.position), 1);

        Crep crep = (Crep)Enemy(typeof(Crep), 3, -3);
        // A layer-8 collider in the crep's path makes it turn: crepVisible plays, the state is
        // RotateCrep, and after DoneRotate it moves 1 right in 0.2 s.
        Obj("wall", 0.5f, -3).AddComponent<BoxCollider2D>().gameObject.layer = 8;
        Host.Run(0.3f);
        Assert.True(Played("crepVisible"));
        Assert.Equal("RotateCrep", State(crep));
        float x = crep.transform.position.x;
        crep.SendMessage("DoneRotate");
        Host.Run(0.2f);
        Assert.Equal(x + 1, crep.transform.position.x, 1);

        // Debris moves 0.4 left in 0.2 s and is destroyed within another 0.2 s. Unity's overloaded
        // == makes a destroyed object equal null.
        ManhVoMayBay debris = Sprite("debris", -8.8f, 0).AddComponent<ManhVoMayBay>();
        Host.Run(0.2f);
        Assert.Equal(-9.2f, debris.transform.position.x, 2);
        Host.Run(0.2f);
        Assert.True(debris == null);
    }

    [Fact]
    public void WavesComeOnceWhenTheirChildrenThinOutAndGoWhenEmpty()
    {
        Cam();
        // Waves come only with die at 0; the next test sets 1 and none comes.
        PlayerPrefs.SetInt("die", 0);
        SpawnCrep creps = Obj("creps").AddComponent<SpawnCrep>();
        SpawnPilot pilots = Obj("pilots", 20, 0).AddComponent<SpawnPilot>();
        creps.nextCrep = Host.Prefab("crepWave", Obj("crepWave", 0, 0, null, "crepWave"));
        pilots.nextCrep = Host.Prefab("pilotWave", Obj("pilotWave", 0, 0, null, "pilotWave"));
        // With slChild 1 and two children each, nothing spawns while both remain. One wave per
        // spawner comes when one child is left, and each spawner is destroyed once it is empty.
        creps.slChild = pilots.slChild = 1;
        GameObject[] kids = { Obj("c1", 0, 0, creps.transform), Obj("c2", 0, 0, creps.transform), Obj("p1", 20, 0, pilots.transform), Obj("p2", 20, 0, pilots.transform) };
        // SpawnPilot slides from 20 to 8 in 1.52 s. After the thinning it is at 13, with waves
        // placed at (13, 0, -5) and (15, 0, -5).
        Host.Run(1.52f);
        Assert.Equal(8, pilots.transform.position.x, 3);
        Assert.Null(GameObject.FindGameObjectWithTag("crepWave"));
        Object.Destroy(kids[0]);
        Object.Destroy(kids[2]);
        Host.Run(2.1f);
        Near(new Vector3(15, 0, -5), GameObject.FindGameObjectWithTag("crepWave").transform.position);
        Near(new Vector3(13, 0, -5), GameObject.FindGameObjectWithTag("pilotWave").transform.position);
        Assert.Equal(13, pilots.transform.position.x, 3);
        Object.Destroy(kids[1]);
        Object.Destroy(kids[3]);
        Host.Run(0.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("crepWave"));
        Assert.True(creps == null && pilots == null);
    }

    [Fact]
    public void NoWaveComesAfterGameOver()
    {
        PlayerPrefs.SetInt("die", 1);
        SpawnCrep creps = Obj("creps").AddComponent<SpawnCrep>();
        creps.nextCrep = Host.Prefab("crepWave", Obj("crepWave", 0, 0, null, "crepWave"));
        creps.slChild = 1;
        Obj("c1", 0, 0, creps.transform);
        Host.Run(0.5f);
        Assert.Null(GameObject.FindGameObjectWithTag("crepWave"));
    }

    [Fact]
    public void BossSlidesInFiresWhileItsPartsLastAndFallsWhenAllAreSpent()
    {
        PlayerControll pc = Plane();
        GameObject boss = Obj("boss", 0, -2);
        boss.AddComponent<Rigidbody2D>().gravityScale = 0;
        boss.AddComponent<BossMap2>();
        // Builds a boss part as a trigger-collider sprite with a muzzle child. Vun1 to Vun3 get
        // debris templates and Dan and glo get shot templates, where the type declares them.
        T Part<T>(string name, float y) where T : MonoBehaviour
        {
            GameObject g = Sprite(name, -7, y, boss.transform);
            g.AddComponent<PolygonCollider2D>().isTrigger = true;
            Obj(name + "Muzzle", -6, y, g.transform);
            T part = Blank(g.AddComponent<T>());
            foreach (string field in new[] { "Vun1", "Vun2", "Vun3" }) typeof(T).GetField(field)?.SetValue(part, Host.Prefab(field, Obj(field, 0, 0, null, "debris")));
            foreach (string field in new[] { "Dan", "glo" }) typeof(T).GetField(field)?.SetValue(part, Host.Prefab(field, Body(field, 0, 0, "DanDich")));
            return part;
        }
        GunPlane gun = Part<GunPlane>("gun", -1);
        NamLo nam = Part<NamLo>("nam", 0);
        OngXaKhoi ong = Part<OngXaKhoi>("ong", 1);
        Victory core = Part<Victory>("core", 2);
        BossPlane wing = Part<BossPlane>("wing", 3);
        gun.HP = 2; nam.HP = 21; ong.HP = 21; core.HP = 1; wing.hp = 21;
        core.gp = gun; core.nl = nam; core.oxk = ong;
        Host.Run(1.5f);
        Assert.Equal(-30, boss.transform.position.x);
        Host.Run(2.04f);
        Assert.Equal(-7.8f, boss.transform.position.x, 3);
        // The boss holds at -30, slides to -7.8 by 3.54 s, and eight seconds later shots are in
        // flight at (-4, 1), at rest, and rightward above 3.
        Host.Run(8);
        Assert.Contains(GameObject.FindGameObjectsWithTag("DanDich"), s => Velocity(s).Equals(new Vector2(-4, 1)));
        Assert.Contains(GameObject.FindGameObjectsWithTag("DanDich"), s => Velocity(s).Equals(Vector2.zero));
        Assert.Contains(GameObject.FindGameObjectsWithTag("DanDich"), s => Velocity(s).x > 3);
        void Shoot(Component part, string tag, int count)
        {
            for (int i = 0; i < count; i++) { Hit(part, tag); Host.Run(0.1f); }
        }
        // For nam, ong and wing, stale debris is cleared first. The Dan43 hit flashes black and
        // drops one debris; five Dan22 hits later SapChet shows with a second debris, though wing
        // shows SapChet at once and drops no more. Five more leave the part red with its collider
        // off.
        foreach (MonoBehaviour part in new MonoBehaviour[] { nam, ong, wing })
        {
            GameObject.FindGameObjectsWithTag("debris").ToList().ForEach(d => Object.Destroy(d));
            Hit(part, "Dan43");
            Assert.Equal(new Color(0, 0, 0, 1), part.GetComponent<SpriteRenderer>().color);
            Host.Run(0.1f);
            Assert.Single(GameObject.FindGameObjectsWithTag("debris"));
            Assert.Equal(part == wing ? "SapChet" : null, part.GetComponent<SpriteRenderer>().sprite?.name);
            Shoot(part, "Dan22", 5);
            Assert.Equal(part == wing ? 1 : 2, GameObject.FindGameObjectsWithTag("debris").Length);
            Assert.Equal("SapChet", part.GetComponent<SpriteRenderer>().sprite.name);
            Shoot(part, "Dan22", 5);
            Assert.Equal(new Color(1, 0, 0, 1), part.GetComponent<SpriteRenderer>().color);
            Assert.False(part.GetComponent<Collider2D>().enabled);
        }
        // The gun hit leaves pc.victory false. The core hit drops the boss with gravity 0.5, and
        // within 0.2 s the joystick is hidden and the plane is near x = 1.
        Hit(gun, "Dan22");
        Host.Frame();
        Assert.False(pc.victory);
        Hit(core, "Dan43");
        Assert.Equal(0.5f, boss.GetComponent<Rigidbody2D>().gravityScale);
        Host.Run(0.2f);
        Assert.False(pc.joystick.activeSelf);
        Assert.Equal(1, pc.transform.position.x, 0);
    }

    [Fact]
    public void BossPartsPassEachStageOnceWhenHitsStepOverItOrLandTogether()
    {
        // From 22, one Dan43 and eleven Dan22 hits land in one step. Each stage still passes once:
        // three debris for NamLo and OngXaKhoi, two for BossPlane, then SapChet and a disabled
        // collider.
        foreach (Type type in new[] { typeof(NamLo), typeof(OngXaKhoi), typeof(BossPlane) })
        {
            GameObject g = Sprite(type.Name, 0, 0);
            g.AddComponent<PolygonCollider2D>().isTrigger = true;
            MonoBehaviour part = Blank(Add(g, type));
            foreach (string field in new[] { "Vun1", "Vun2", "Vun3" }) type.GetField(field)?.SetValue(part, Host.Prefab(field, Obj(field, 0, 0, null, "debris")));
            (type.GetField("HP") ?? type.GetField("hp")).SetValue(part, 22);
            Hit(part, "Dan43");
            Hits(part, "Dan22", 11);
            Host.Run(0.1f);
            Assert.Equal(type == typeof(BossPlane) ? 2 : 3, GameObject.FindGameObjectsWithTag("debris").Length);
            Assert.Equal("SapChet", g.GetComponent<SpriteRenderer>().sprite.name);
            Assert.False(g.GetComponent<Collider2D>().enabled);
            GameObject.FindGameObjectsWithTag("debris").ToList().ForEach(d => Object.Destroy(d));
            Host.Frame();
        }
    }

    [Fact]
    public void BackgroundsScrollWithTheirClocks()
    {
        Renderer sky = Sprite("sky").GetComponent<Renderer>(), sea = Sprite("sea").GetComponent<Renderer>();
        sky.gameObject.AddComponent<Movebg>();
        sea.gameObject.AddComponent<MoveBackGround>();
        // Over 12 s the sky offset reaches 0.6, 0.05 a second, and the sea 0.2. With timeScale 0
        // another second leaves the sky unchanged.
        Host.Run(12);
        Assert.Equal(0.6f, sky.material.mainTextureOffset.x, 2);
        Assert.Equal(0.2f, sea.material.mainTextureOffset.x, 2);
        Time.timeScale = 0;
        Host.Run(1);
        Assert.Equal(0.6f, sky.material.mainTextureOffset.x, 2);
    }
}
