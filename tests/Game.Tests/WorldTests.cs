/*
 * Builds enemies, projectiles, vehicles, cameras, pickups and level exits one at a time around a
 * bare player body. It checks how their scripts answer contact, elapsed time and sent messages.
 * The Enemy, Trigger, Captive and local Shot helpers supply the child objects, trigger colliders
 * and templates the scripts expect. At moves an object and runs one Frame, so triggers and
 * followers react before the next check. Many tests step time to just before and just after an
 * expected moment, such as 9.98 followed by one Frame, to pin when something happens.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests : Scene
{
    /// <summary>
    /// Each enemy body gets four empty children at its own position before the script is added. The
    /// script type is only known at run time, so it is added through Add.
    /// </summary>
    static MonoBehaviour Enemy(Type type, float x, float y = 0.5f)
    {
        GameObject e = Body(type.Name, x, y, "enemy");
        for (int i = 0; i < 4; i++) Obj("probe" + i, x, y, e.transform);
        return Add(e, type);
    }

    /// <summary>
    /// The height scales the object along y only. This stretches its box so that contacts above and
    /// below the center are caught.
    /// </summary>
    static GameObject Trigger(string name, float x, float y, string tag, float height = 1)
    {
        GameObject g = Sprite(name, x, y);
        g.tag = tag;
        g.transform.localScale = new Vector3(1, height, 1);
        g.AddComponent<BoxCollider2D>().isTrigger = true;
        return g;
    }

    /// <summary>
    /// Moves the object and then runs one Frame, so any trigger or follower sees the new position
    /// before the next assertion.
    /// </summary>
    static void At(GameObject g, float x, float y = 0)
    {
        g.transform.position = new Vector3(x, y, 0);
        Host.Frame();
    }

    [Fact]
    public void CarBringsTheSoldierInAndTheCameraFollowsItForward()
    {
        HandleCollision hc = Rig();
        GameObject cam = Camera.main.gameObject;
        MoveCamera mv = cam.AddComponent<MoveCamera>();
        GameObject car = Sprite("car", -25, 0.5f);
        car.AddComponent<Rigidbody2D>().isKinematic = true;
        car.AddComponent<PolygonCollider2D>().isTrigger = true;
        // The car is a kinematic trigger with nine parts whose animators start disabled. OtoNo and
        // MoveCamera are wired to each other and to the soldier, and Player is disabled for the
        // ride.
        for (int i = 0; i < 9; i++) Sprite("part" + i, -25, 0.5f, car.transform).AddComponent<Animator>().enabled = false;
        OtoNo oto = car.AddComponent<OtoNo>();
        oto.bg = Sprite("garage");
        oto.mv = mv;
        oto.hd = hc;
        mv.Oto = car;
        mv.player = hc.gameObject;
        mv.sg = Sprite("sky").AddComponent<ScrollBg>();
        GameObject finish = Trigger("finish", -14, 0.5f, "Finish");
        Host.Frame();
        hc.pl.enabled = false;
        // The camera stays at y 0 until 2.98 and has risen to 2.45 after a further 1.04.
        Host.Run(2.98f);
        Assert.Equal(0, cam.transform.position.y);
        Host.Run(1.04f);
        Assert.Equal(2.45f, cam.transform.position.y, 3);
        Host.Run(1);
        Assert.True(Played("XeChay"));
        Assert.True(car.transform.position.x > -25);
        while (mv.stop) Host.Frame();
        Assert.True(finish == null && hc.pl.enabled && hc.Foot.activeSelf && Played("EnemyTankNo"));
        Assert.All(Enumerable.Range(0, 9), i => Assert.True(car.transform.GetChild(i).GetComponent<Animator>().enabled));
        Assert.Equal(2, hc.GetComponent<Rigidbody2D>().gravityScale);
        // The sky texture offset is 0 at the hand-over. In the last check it tracks Time.time
        // times 0.2.
        Assert.Equal(0, mv.sg.GetComponent<Renderer>().material.mainTextureOffset.x);
        Host.Run(0.32f);
        Assert.True(oto.bg == null);
        Assert.Equal(0, cam.transform.position.y);
        // The camera follows forward only: after the soldier goes to x 3 and back to 1, the camera
        // stays at 3.
        At(hc.gameObject, 3, 0.4f);
        At(hc.gameObject, 1, 0.4f);
        Assert.Equal(3, cam.transform.position.x);
        // After the soldier has reached 86 and 1.04 has passed, a move to 95 leaves the camera at
        // 91, 4 behind.
        At(hc.gameObject, 86, 0.4f);
        Host.Run(1.04f);
        At(hc.gameObject, 95, 0.4f);
        Assert.Equal(91, cam.transform.position.x, 3);
        Assert.Equal(Time.time * 0.2f, mv.sg.GetComponent<Renderer>().material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void CamerasFollowForwardThroughTheArenasAndHold()
    {
        Sound();
        GameObject p = Body("player", 0, 0, "Player");
        Cam();
        Transform cam = Camera.main.transform;
        CameraFollow follow = cam.gameObject.AddComponent<CameraFollow>();
        GameObject other = Obj("camera1");
        other.AddComponent<AudioSource>();
        other.AddComponent<CameraFollow1>();
        MoveCamera mv = Obj("mv").AddComponent<MoveCamera>();
        mv.player = p;
        mv.Oto = Obj("car");
        GameObject tank = Obj("tank");
        tank.SetActive(false);
        StopCamera stop = Trigger("stop", 150, 0, "Untagged").AddComponent<StopCamera>();
        stop.mv = mv;
        stop.XeTank = tank;
        Host.Frame();
        // CameraFollow moves only forward: after the player goes to 10 and then 5, the camera
        // stays at 10.
        At(p, 10);
        At(p, 5);
        Assert.Equal(10, cam.position.x);
        follow.stop = true;
        // Each pair is a player x and the camera position expected 1.04 after follow.stop is set.
        // x 40 and x 45 both hold the camera at (45.5, 5.5); 56 moves it to (63, 9), 74 to (80,
        // 5.5) and 86 to (92, 0).
        foreach (var (x, view) in new[] { (40f, new Vector3(45.5f, 5.5f, -10)), (45f, new Vector3(45.5f, 5.5f, -10)), (56f, new Vector3(63, 9, -10)), (74f, new Vector3(80, 5.5f, -10)), (86f, new Vector3(92, 0, -10)) })
        {
            At(p, x);
            Host.Run(1.04f);
            Near(view, cam.position);
        }
        // Past those areas the main camera follows forward again from 124, and the second camera
        // object, with CameraFollow1, follows to 135.
        At(p, 124);
        At(p, 130);
        Assert.Equal(124, cam.position.x);
        At(p, 135);
        At(p, 140);
        Assert.Equal(135, other.transform.position.x);
        mv.stop = false;
        // Reaching the stop trigger at x 150 with mv.stop cleared sets stop again, activates the
        // tank and destroys the trigger.
        At(p, 150);
        Assert.True(mv.stop && tank.activeSelf && stop == null);
    }

    [Fact]
    public void RunningBaoCaoStopsWhereAShotKillsIt()
    {
        Sound();
        Cam();
        Body("player", 0, 0.5f, "Player");
        // BaoCao starts in ChayBo. Once a Dan hit has put it in Chet3, it keeps the x it had at
        // the hit.
        MonoBehaviour e = Enemy(typeof(BaoCao), 5);
        Host.Run(0.5f);
        Assert.Equal("ChayBo", State(e));
        Hit(e, "Dan");
        float x = e.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal("Chet3", State(e));
        Assert.Equal(x, e.transform.position.x);
    }

    [Fact]
    public void PistolSoldierFacesDrawsFiresSlashesAndDiesByABullet()
    {
        Sound();
        Cam();
        GameObject player = Body("player", 0, 0.5f, "Player");
        var e = (BanSungLuc)Enemy(typeof(BanSungLuc), 4);
        // Both points lie between the enemy at x 4 and the player. The shot leaves from point2 at
        // 8 times (point2 - point): (3.2 - 3.6) × 8 gives a velocity of (-3.2, 0).
        e.point = Obj("point", 3.6f, 0.6f, e.transform);
        e.point2 = Obj("point2", 3.2f, 0.6f, e.transform);
        e.Dan = Host.Prefab("DanDich", Body("DanDich", 0, 0, "DanDich"));
        Host.Frame();
        Assert.Equal(0, e.transform.eulerAngles.y);
        // Facing is checked after one Frame at y 0; after 3.6 the enemy has drawn and shows
        // RutSungLuc.
        Host.Run(3.6f);
        Assert.Equal("RutSungLuc", State(e));
        e.SendMessage("BanSung");
        GameObject shot = GameObject.FindGameObjectWithTag("DanDich");
        Near(e.point2.transform.position, shot.transform.position);
        Near((e.point2.transform.position - e.point.transform.position) * 8, Velocity(shot));
        // With the player on top of it, the enemy stands in DungNhin and switches to ChemDao after
        // 0.52. Moving the player away and back starts again at DungNhin.
        At(player, 4, 0.5f);
        Assert.Equal("DungNhin", State(e));
        Host.Run(0.52f);
        Assert.Equal("ChemDao", State(e));
        At(player, 0, 0.5f);
        At(player, 4, 0.5f);
        Assert.Equal("DungNhin", State(e));
        Hit(e, "Dan");
        Host.Run(0.5f);
        Assert.Equal("Chet3", State(e));
        Assert.True(Played("EnemyDie1"));
        // NhapNhay stands in for the death animation's event. 1.22 later the enemy has been
        // destroyed.
        e.SendMessage("NhapNhay");
        Host.Run(1.22f);
        Assert.True(e == null);
    }

    [Theory]
    [InlineData(typeof(BanPhao2), "Player=DungNhin Dan=Chet1 Dan43=Chet1 DaoPlayer=ChetDao lux=ChetBoom Dan22=ChetBoom")]
    [InlineData(typeof(BanSungDai), "Player=DungNhin Dan=Chet3 Dan43=Chet3 DaoPlayer=ChetDao lux=ChetBoom Dan22=ChetBoom")]
    [InlineData(typeof(BanSungLuc), "Player=DungNhin Dan=Chet3 Dan43=Chet3 DaoPlayer=ChetDao lux=ChetBoom Dan22=ChetBoom")]
    [InlineData(typeof(BaoCao), "Player= Dan=Chet3 Dan43= DaoPlayer=ChetDao lux=ChetBoom Dan22=")]
    [InlineData(typeof(ChayChem), "Player=ChemDao Dan=Chet1 Dan43=ChayBo DaoPlayer=ChetDao lux=ChetBoom Dan22=ChayBo")]
    [InlineData(typeof(ChayChem1), "Player=ChemDao Dan=Chet1 Dan43=ChayBo DaoPlayer=ChetDao lux=ChetBoom Dan22=ChayBo")]
    [InlineData(typeof(NemBoom2), "Player= Dan=Chet1 Dan43= DaoPlayer=ChetDao lux=ChetBoom Dan22=")]
    [InlineData(typeof(NemBoomLan), "Player=DungNhin Dan=Chet1 Dan43= DaoPlayer=ChetDao lux=ChetBoom Dan22=")]
    public void EachSoldierAnswersATouchOrAHitByItsOwnRules(Type type, string rules)
    {
        // Each rule is tag=state: a body with that tag is dropped onto its own copy of the enemy,
        // and the copy's animator state must then match the text. An empty text means no state at
        // all, so a null state is compared as "".
        Sound();
        Cam();
        Sprite("player", -8, 0.5f).tag = "Player";
        string[][] cases = rules.Split(' ').Select(r => r.Split('=')).ToArray();
        // The copies sit at x 6 in rows 1.5 apart starting at y -4. Six rules use y -4, -2.5, -1,
        // 0.5, 2 and 3.5, so no two rows touch.
        MonoBehaviour[] enemies = cases.Select((c, i) => Enemy(type, 6, i * 1.5f - 4)).ToArray();
        Host.Frame();
        for (int i = 0; i < cases.Length; i++) Body(cases[i][0], 6, i * 1.5f - 4, cases[i][0]);
        // Events are counted from just before the contact frame, and at least three new ones must
        // appear in it.
        int clips = Host.Events.Count;
        Host.Frame();
        for (int i = 0; i < cases.Length; i++)
            Assert.Equal(cases[i][1], State(enemies[i]) ?? "");
        Assert.True(Host.Events.Count - clips >= 3);
        // For every row that ended in a Chet state, a Player body is placed on the dead enemy and
        // later moved away. The death state must survive both, so a dead enemy reacts neither to
        // the touch nor to its end.
        int[] dead = Enumerable.Range(0, cases.Length).Where(i => cases[i][1].StartsWith("Chet")).ToArray();
        GameObject[] touches = dead.Select(i => Body("Player", 6, i * 1.5f - 4, "Player")).ToArray();
        Host.Run(0.6f);
        Assert.All(dead, i => Assert.Equal(cases[i][1], State(enemies[i])));
        foreach (GameObject t in touches) t.transform.position = new Vector3(20, 20, 0);
        Host.Frame();
        Assert.All(dead, i => Assert.Equal(cases[i][1], State(enemies[i])));
    }

    [Fact]
    public void SoldiersSeenAgainKeepOneAttackLoop()
    {
        Sound();
        Cam();
        Sprite("player", -8, 0.5f).tag = "Player";
        // Each type is paired with its attack clip and the time between attacks.
        foreach (var (type, clip, period) in new[] { (typeof(BanPhao2), "BanPhao", 4f), (typeof(BanSungDai), "BanSungDai", 4f), (typeof(BanSungLuc), "RutSungLuc", 2.5f) })
        {
            MonoBehaviour e = Enemy(type, 5);
            Host.Run(3.6f);
            // Moving the enemy out to x 50 and back makes it leave and re-enter view. Playing an
            // empty name clears the state, so each new start of the clip can be counted.
            At(e.gameObject, 50);
            At(e.gameObject, 5);
            e.GetComponent<Animator>().Play("");
            int plays = 0;
            // Over one period plus 0.3, the attack clip must start exactly once, so seeing the
            // player again has not started a second loop.
            for (float t = 0; t < period + 0.3f; t += Host.FrameTime)
            {
                Host.Frame();
                if (State(e) == clip) { plays++; e.GetComponent<Animator>().Play(""); }
            }
            Assert.Equal(1, plays);
            Object.Destroy(e.gameObject);
        }
    }

    [Fact]
    public void ChayChem1FacingRightTurnsAtAWallAhead()
    {
        Sound();
        Cam();
        Sprite("player", -8, 0.5f).tag = "Player";
        MonoBehaviour e = Enemy(typeof(ChayChem1), 0);
        // Turned to y 180 with a ground block 1.2 ahead, ChayChem1 is back at y 0 within 0.1.
        e.transform.rotation = Quaternion.Euler(0, 180, 0);
        Ground(1.2f, 0.5f, 0.2f);
        Host.Run(0.1f);
        Assert.Equal(0, e.transform.eulerAngles.y);
    }

    [Fact]
    public void ShotsLaunchAsTheirCodeSaysAndGoWhereItSays()
    {
        Sound();
        Cam();
        Host.Prefab("No", Sprite("No")).tag = "lux";
        Body("player", 0, 0, "Player");
        // Shot makes a DanDich body with one child, both in place before the script is added.
        GameObject Shot<T>(float x, float y) where T : Component
        {
            GameObject g = Body(typeof(T).Name, x, y, "DanDich");
            Obj("tip", x, y, g.transform);
            g.AddComponent<T>();
            return g;
        }
        GameObject luc = Shot<SungLuc>(3, 2), bay = Shot<BomBay>(4, 3), bay1 = Shot<BomBay1>(3, 4), bay2 = Shot<BomBay2>(6, -2), lan = Shot<BomLan>(2, -3);
        Host.Run(0.2f);
        // After 0.2, SungLuc has moved from x 3 to 2, BomBay flies at (-5, 4), BomBay1 at (-5, 0)
        // and BomBay2 at (-4, 5), and BomLan has moved from x 2 to 1.4.
        Assert.Equal(2, luc.transform.position.x, 2);
        Assert.Equal(new Vector2(-5, 4), Velocity(bay));
        Assert.Equal(new Vector2(-5, 0), Velocity(bay1));
        Assert.Equal(-4, Velocity(bay2).x, 3);
        Assert.Equal(5, Velocity(bay2).y);
        Assert.Equal(1.4f, lan.transform.position.x, 2);
        Assert.True(Played("EnemyFire") && Played("BomRoi"));
        // Ground removes SungLuc and a Dan hit removes BomLan, after which a lux object exists.
        foreach (GameObject g in new[] { luc, bay, bay1, bay2 }) Hit(g.transform, "ground");
        Hit(lan.transform, "Dan");
        Assert.True(luc == null && lan == null);
        Assert.NotNull(GameObject.FindGameObjectWithTag("lux"));
        foreach (GameObject g in new[] { bay, bay1, bay2 })
        {
            // The three flying bombs lose their Rigidbody2D and play LuuDanNo on touching ground.
            // They are only destroyed once huy has been sent and a Frame has run.
            Assert.Null(g.GetComponent<Rigidbody2D>());
            Assert.Equal("LuuDanNo", State(g));
            g.SendMessage("huy");
        }
        Assert.True(Played("EnemyBoom"));
        Host.Frame();
        Assert.True(bay == null && bay1 == null && bay2 == null);
    }

    [Fact]
    public void TankFiresAndCallsTroopsOnceSeenAndDiesAtExactlyZero()
    {
        Sound();
        Cam();
        GameObject player = Body("player", 0, 0, "Player");
        CameraFollow follow = Camera.main.gameObject.AddComponent<CameraFollow>();
        Host.Prefab("DanTank", Body("DanTank", 0, 0, "DanDich")).AddComponent<DanTank>();
        Host.Prefab("ChayChem", Sprite("ChayChem")).tag = "enemy";
        XeTank tank = Body("tank", 5, 0, "tank", 0, true).AddComponent<XeTank>();
        tank.helth = 15;
        tank.cmr = follow;
        // One Frame after the tank appears, the camera is held and two ChayChem troops stand at x
        // -15 and 10.
        Host.Frame();
        Assert.True(follow.stop);
        Assert.Equal(new[] { -15f, 10f }, GameObject.FindGameObjectsWithTag("enemy").Select(t => t.transform.position.x).OrderBy(x => x));
        // No shot exists at 1.98. One Frame later a DanTank shot stands at (3.65, 0.4), and within
        // 0.7 it has gone.
        Host.Run(1.98f);
        Assert.Null(GameObject.FindGameObjectWithTag("DanDich"));
        Host.Frame();
        Near(new Vector3(3.65f, 0.4f, 0), GameObject.FindGameObjectWithTag("DanDich").transform.position);
        Host.Run(0.7f);
        Assert.Null(GameObject.FindGameObjectWithTag("DanDich"));
        // With the player moved to y 20, the tank still fires. After 2.2 a shot is near 3.65 - 5 ×
        // 0.42 = 1.55.
        At(player, 0, 20);
        Host.Run(2.2f);
        Assert.Equal(3.65f - 5 * 0.42f, GameObject.FindGameObjectWithTag("DanDich").transform.position.x, 1);
        Host.Run(2);
        Assert.Null(GameObject.FindGameObjectWithTag("DanDich"));
        // A lux blast on the tank takes health from 15 to 5 without TankNo. One Dan hit then gives
        // TankNo, frees the camera and plays EnemyTankNo, and the No message destroys the tank.
        GameObject blast = Sprite("blast", 5, 0);
        blast.tag = "lux";
        blast.AddComponent<BoxCollider2D>();
        Host.Frame();
        Assert.Equal(5, tank.helth);
        Assert.NotEqual("TankNo", State(tank));
        Hit(tank, "Dan");
        Assert.Equal("TankNo", State(tank));
        Assert.False(follow.stop);
        Assert.True(Played("EnemyTankNo"));
        tank.SendMessage("No");
        Host.Frame();
        Assert.True(tank == null);
        // From 12, three Dan hits end at -3 without ever equalling 0, and this tank shows no state
        // at all.
        XeTank tough = Body("tank", 5, 10, "tank", 0, true).AddComponent<XeTank>();
        tough.helth = 12;
        for (int i = 0; i < 3; i++) Hit(tough, "Dan");
        Assert.Equal(-3, tough.helth);
        Assert.Null(State(tough));
    }

    [Fact]
    public void TankInViewHoldsTheCameraOnItsArenaUntilItDies()
    {
        Sound();
        Cam(30);
        GameObject player = Body("player", 30, 0, "Player");
        CameraFollow follow = Camera.main.gameObject.AddComponent<CameraFollow>();
        Host.Prefab("ChayChem", Sprite("ChayChem"));
        XeTank tank = Body("tank", 50, 0, "tank", 0, true).AddComponent<XeTank>();
        tank.helth = 5;
        tank.cmr = follow;
        Host.Frame();
        // Near the tank's area, after 1.04 the camera sits at (45.5, 5.5), and moving the player
        // to 48 does not move it. After the tank's last hit, a move to 49 puts the camera at 49.
        At(player, 45);
        Host.Run(1.04f);
        Near(new Vector3(45.5f, 5.5f, -10), Camera.main.transform.position);
        At(player, 48);
        Assert.Equal(45.5f, Camera.main.transform.position.x);
        Hit(tank, "Dan");
        At(player, 49);
        Assert.Equal(49, Camera.main.transform.position.x);
    }

    [Fact]
    public void BigTankTakesSeventyAndItsTurretFiresUntilItDies()
    {
        Cam();
        GameObject player = Body("player", -5, 0, "Player");
        MoveCamera mv = Obj("mv").AddComponent<MoveCamera>();
        mv.player = player;
        mv.Oto = Obj("car");
        GameObject big = Body("bigtank", 4, 0, "tank");
        for (int i = 0; i < 3; i++) Sprite("part" + i, 4, 0, big.transform).AddComponent<Animator>().enabled = false;
        big.GetComponent<Animator>().enabled = false;
        HandleTank tank = big.AddComponent<HandleTank>();
        tank.mv = mv;
        GameObject turret = Sprite("turret", 4, 1);
        turret.AddComponent<Animator>();
        TankFire fire = turret.AddComponent<TankFire>();
        fire.hd = tank;
        fire.Khoi = Obj("smoke", 3, 1);
        fire.Khoi.SetActive(false);
        fire.Dan = Host.Prefab("shell", Body("shell", 0, 0, "DanDich"));
        // The turret starts in TankFire. After BumChiu the smoke is shown and the shell starts at
        // the smoke's position, moving at (-5, 0).
        Host.Frame();
        Assert.Equal("TankFire", State(turret));
        turret.SendMessage("BumChiu");
        Assert.True(fire.Khoi.activeSelf);
        GameObject shell = GameObject.FindGameObjectWithTag("DanDich");
        Near(fire.Khoi.transform.position, shell.transform.position);
        Assert.Equal(new Vector2(-5, 0), Velocity(shell));
        // Twelve hits of Dan, Dan43 and Dan22 leave hp at 10 with the camera still held. A lux hit
        // then kills the tank, releases the camera, enables every animator and shows MayBayNo on
        // the turret.
        foreach (string tag in "Dan Dan Dan Dan Dan Dan43 Dan43 Dan43 Dan22 Dan22 Dan22 Dan22".Split(' ')) Hit(tank, tag);
        Assert.Equal(10, tank.hp);
        Assert.True(mv.stop);
        Hit(tank, "lux");
        Assert.True(tank.isDie && !mv.stop && big.GetComponent<Animator>().enabled);
        Assert.All(Enumerable.Range(0, 3), i => Assert.True(big.transform.GetChild(i).GetComponent<Animator>().enabled));
        Assert.Equal("MayBayNo", State(turret));
    }

    [Fact]
    public void RaidSendsThreeRoundsThenTheBoatBombAndThePlane()
    {
        HandleCollision hc = Rig();
        SpawnEnemy raid = Obj("raid").AddComponent<SpawnEnemy>();
        // This local Blank hides Scene.Blank and makes empty templates tagged with their own
        // names, so counting each tag counts the raid's spawns.
        GameObject Blank(string tag) => Host.Prefab(tag, Obj(tag, 0, 0, null, tag));
        raid.obj1 = Blank("o1"); raid.obj2 = Blank("o2"); raid.obj3 = Blank("o3"); raid.obj4 = Blank("o4");
        raid.Bomroi = Blank("bomroi"); raid.MayBay = Blank("maybay"); raid.BomOto = Blank("bomoto");
        raid.CaMap = Obj("boat", 0, -3);
        raid.hd = hc;
        // The first spawn is due just after 9.98: one more Frame brings o1 at (6, 7).
        Host.Run(9.98f);
        Assert.Null(GameObject.FindGameObjectWithTag("o1"));
        Host.Frame();
        Near(new Vector3(6, 7, 0), GameObject.FindGameObjectWithTag("o1").transform.position);
        // By about 60 one plane is out. By about 138, each of o1 to o4 and bomroi has come three
        // times and the boat bomb is near x 8; 2 later the boat is at x 20.
        Host.Run(50.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("maybay"));
        Host.Run(78.2f);
        foreach (string tag in new[] { "o1", "o2", "o3", "o4", "bomroi" }) Assert.Equal(3, GameObject.FindGameObjectsWithTag(tag).Length);
        Assert.Equal(8, GameObject.FindGameObjectWithTag("bomoto").transform.position.x, 0);
        Host.Run(2);
        Assert.Equal(20, raid.CaMap.transform.position.x, 3);
    }

    [Fact]
    public void BikerDrivesInOnceSeenAndThePlaneWeavesUntilItsFourthKnife()
    {
        Sound();
        Cam();
        GameObject bike = Body("biker", 12, 0, "biker");
        bike.AddComponent<AudioSource>().enabled = false;
        bike.AddComponent<Biker>();
        PlayerPrefs.SetInt("sound", 1);
        // After 0.2 at x 12 the bike has not moved. Once it is moved to 8, its AudioSource stays
        // disabled while the sound preference is 1. With the preference at 0 and 0.2 more, it has
        // driven to about 7.
        Host.Run(0.2f);
        Assert.Equal(12, bike.transform.position.x);
        At(bike, 8);
        Assert.False(bike.GetComponent<AudioSource>().enabled);
        PlayerPrefs.SetInt("sound", 0);
        Host.Run(0.2f);
        Assert.Equal(7, bike.transform.position.x, 1);
        // Two Dan hits and one Dan43 do not destroy the bike. A second Dan43 gives XeNo1 and
        // EnemyTankNo, after which it stays where it is.
        foreach (string tag in new[] { "Dan", "Dan", "Dan43" }) Hit(bike.transform, tag);
        Assert.NotEqual("XeNo1", State(bike));
        Hit(bike.transform, "Dan43");
        Assert.Equal("XeNo1", State(bike));
        Assert.True(Played("EnemyTankNo"));
        float x = bike.transform.position.x;
        Host.Run(0.2f);
        Assert.Equal(x, bike.transform.position.x);

        GameObject plane = Trigger("plane", 0, 0, "Untagged");
        Obj("hatch", 0, -0.5f, plane.transform);
        plane.AddComponent<Maybay>().Dan = Host.Prefab("drop", Sprite("drop"));
        // The plane climbs to y 5.5 within 1.04 and then moves right by 1 every 0.5. One knife hit
        // turns it left. After the fourth knife it rises 2 without moving in x and is gone within
        // 5.
        Host.Run(1.04f);
        Assert.Equal(5.5f, plane.transform.position.y, 1);
        x = plane.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x + 1, plane.transform.position.x, 1);
        Hit(plane.transform, "knife");
        x = plane.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x - 1, plane.transform.position.x, 1);
        for (int i = 0; i < 3; i++) Hit(plane.transform, "knife");
        Vector3 at = plane.transform.position;
        Host.Run(1);
        Assert.Equal(at.y + 2, plane.transform.position.y, 1);
        Assert.Equal(at.x, plane.transform.position.x, 0);
        Host.Run(5);
        Assert.True(plane == null);
    }

    [Fact]
    public void BombsExplodeOnceOnThePlayerOrAShotAndTheB52OnTheGround()
    {
        Sound();
        Cam();
        Host.Prefab("No", Sprite("No")).tag = "lux";
        // The hanging bomb is a child of a holder. A Dan hit gives XeNo; a later Player contact
        // must not set it off again, since only one EnemyBoom clip is played. Its Du object ends
        // turned to 130.
        GameObject hanging = Sprite("bomroi", 2, 2, Obj("holder", 2, 2).transform);
        hanging.AddComponent<Animator>();
        hanging.AddComponent<PolygonCollider2D>().isTrigger = true;
        BomRoi bomb = hanging.AddComponent<BomRoi>();
        bomb.Du = Obj("du");
        Hit(bomb, "Dan");
        Assert.Equal("XeNo", State(bomb));
        Hit(bomb, "Player");
        Host.Run(2);
        Assert.Equal(130, bomb.Du.transform.eulerAngles.z, 2);
        Assert.Single(Host.Events, "clip:EnemyBoom");

        GameObject player = Body("player", -20, 0, "Player");
        Ground(13, -0.5f, 4);
        GameObject b52 = Body("b52", 0, 0, "BomRoi", 1);
        b52.AddComponent<B52>();
        // When the player enters, the drop trigger spawns the b52 template at the ground block's x
        // 13, plays BomRoi and destroys itself. The B52 explodes at x 13 within 1.5.
        SpawnBomRoi drop = Trigger("drop", 0, 0, "Untagged").AddComponent<SpawnBomRoi>();
        drop.Bom = Host.Prefab("b52", b52);
        At(player, 0);
        Host.Frame();
        Assert.True(drop == null);
        Assert.Equal(13, Object.FindObjectOfType(typeof(B52)) is B52 falling ? falling.transform.position.x : 0);
        Assert.True(Played("BomRoi"));
        Host.Run(1.5f);
        Assert.Null(Object.FindObjectOfType(typeof(B52)));
        Assert.Equal(13, GameObject.FindGameObjectsWithTag("lux").Last().transform.position.x);
    }

    /// <summary>
    /// Puts an Animator and the script on a trigger, then sets the script's public item field by
    /// reflection to a gift template.
    /// </summary>
    static MonoBehaviour Captive(Type type)
    {
        GameObject c = Trigger(type.Name, 0, 0, "Untagged");
        c.AddComponent<Animator>();
        var script = Add(c, type);
        type.GetField("item").SetValue(script, Host.Prefab("gift", Obj("gift", 0, 0, null, "gift")));
        return script;
    }

    [Fact]
    public void CaptiveCallsUntilFreedWalksGivesItsItemAndRunsOff()
    {
        Sound();
        Cam();
        GameObject player = Body("player", -5, 0, "Player");
        var captive = (CuGia1)Captive(typeof(CuGia1));
        Host.Run(3.6f);
        // While waiting, the captive is in Alo or ImHere. A Dan hit frees it to Thoat and retags
        // it water, and it keeps Thoat until Di is sent.
        Assert.Contains(State(captive), new[] { "Alo", "ImHere" });
        Hit(captive, "Dan");
        Assert.Equal("Thoat", State(captive));
        Assert.Equal("water", captive.gameObject.tag);
        Host.Run(4);
        Assert.Equal("Thoat", State(captive));
        // After Di it walks left, about 1 in 0.5, and has turned to y 180 after 0.6 more. Meeting
        // the player plays Item and Coli, disables its collider and stops it.
        captive.SendMessage("Di");
        Host.Run(0.5f);
        Assert.Equal(-1, captive.transform.position.x, 1);
        Host.Run(0.6f);
        Assert.Equal(180, captive.transform.eulerAngles.y);
        At(player, captive.transform.position.x);
        Assert.Equal("Item", State(captive));
        Assert.False(captive.GetComponent<BoxCollider2D>().enabled);
        Assert.True(Played("Coli"));
        float x = captive.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, captive.transform.position.x);
        // SpawnItem puts the gift 0.5 below the captive. HoangSo plays Fraid, and the captive is
        // gone within 2.
        captive.SendMessage("SpawnItem");
        Near(captive.transform.position + Vector3.down * 0.5f, GameObject.FindGameObjectWithTag("gift").transform.position);
        captive.SendMessage("HoangSo");
        Assert.Equal("Fraid", State(captive));
        Host.Run(2);
        Assert.True(captive == null);
    }

    [Theory]
    [InlineData(typeof(CuGia1), "DaoPlayer", "Thoat")]
    [InlineData(typeof(CuGia2), "Dan22", "Thoat2")]
    [InlineData(typeof(CuGia2), "DaoPlayer", "Thoat")]
    public void CaptivesAreFreedByShotsAndTheKnife(Type type, string tag, string clip)
    {
        Sound();
        MonoBehaviour captive = Captive(type);
        Host.Frame();
        // A Player touch leaves the captive with no state. Only the given shot tag frees it with
        // that clip and retags it water.
        Hit(captive, "Player");
        Assert.Null(State(captive));
        Hit(captive, tag);
        Assert.Equal(clip, State(captive));
        Assert.Equal("water", captive.gameObject.tag);
    }

    [Fact]
    public void ItemShowsItsScoreDigitsOneByOneThenGoes()
    {
        Sound();
        GameObject g = Trigger("item", 2, 0, "Untagged");
        item it = g.AddComponent<item>();
        // The three digit templates share the tag digit, so one lookup finds every spawned digit.
        it.num = Enumerable.Range(0, 3).Select(i => Host.Prefab("digit" + i, Obj("digit" + i, 0, 0, null, "digit"))).ToArray();
        Host.Frame();
        Body("player", 2, 0, "Player");
        Host.Frame();
        Assert.True(Played("Item"));
        // On contact the item plays Item and turns fully transparent. One digit appears at once
        // and a second by 0.22, the first at (3, 1.4); 0.6 later the item and all digits are gone.
        Assert.Equal(0, g.GetComponent<SpriteRenderer>().color.a);
        Assert.Single(GameObject.FindGameObjectsWithTag("digit"));
        Host.Run(0.22f);
        GameObject[] digits = GameObject.FindGameObjectsWithTag("digit");
        Assert.Equal(2, digits.Length);
        Near(new Vector3(3, 1.4f, 0), digits[0].transform.position);
        Host.Run(0.6f);
        Assert.True(it == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("digit"));
    }

    [Fact]
    public void ParatrooperWalksAimsByTheAngleAndFallsWhenShot()
    {
        Sound();
        Cam();
        GameObject player = Body("player", -3, 0, "Player");
        GameObject g = Body("para", 0, 4, "enemy");
        g.GetComponent<Animator>().enabled = false;
        ThaDu1 para = g.AddComponent<ThaDu1>();
        para.arr = Enumerable.Range(0, 4).Select(i => new Sprite("aim" + i)).ToArray();
        para.point = Enumerable.Range(0, 4).Select(i => Obj("point" + i, 0, 4, g.transform).transform).ToArray();
        para.Du = Sprite("chute", 0, 5);
        para.Dan = Host.Prefab("DanDich", Sprite("DanDich"));
        Host.Run(0.5f);
        // After 0.5 the paratrooper has walked 0.75 toward the player on its left.
        Assert.Equal(-0.75f, g.transform.position.x, 2);
        // Each row moves the player and checks which aim sprite is shown, with the paratrooper
        // near (-0.75, 4). A player at (-5, 0) gives entry 1, (-1.5, 0) gives 0, (-9, 3.8) gives 2
        // and (-3, 6) gives 3.
        foreach (var (px, py, aim) in new[] { (-5f, 0f, 1), (-1.5f, 0f, 0), (-9f, 3.8f, 2), (-3f, 6f, 3) })
        {
            At(player, px, py);
            Assert.Equal(para.arr[aim], g.GetComponent<SpriteRenderer>().sprite);
        }
        // With the player to its right it turns to y 180 and walks 0.3 in 0.2.
        At(player, 3, 0);
        Assert.Equal(180, g.transform.eulerAngles.y);
        float x = g.transform.position.x;
        Host.Run(0.2f);
        Assert.Equal(x + 0.3f, g.transform.position.x, 2);
        // The copy is made before para is hit, so it is still unharmed for the Fram messages. The
        // Dan43 hit retags para water, enables its animator and sets gravity to 0.5; the chute
        // fades out in 0.52 and para is gone 2.5 later.
        ThaDu1 other = Object.Instantiate(para, new Vector3(5, 4, 0), Quaternion.identity);
        Hit(para, "Dan43");
        Assert.Equal("water", g.tag);
        Assert.True(g.GetComponent<Animator>().enabled);
        Assert.Equal(0.5f, g.GetComponent<Rigidbody2D>().gravityScale);
        Host.Run(0.52f);
        Assert.Equal(0, para.Du.GetComponent<Renderer>().material.color.a, 2);
        Host.Run(2.5f);
        Assert.True(para == null);
        // Fram1 sets the copy's sprite alpha to 0.9, and after Fram4 the copy is destroyed on the
        // next Frame.
        other.SendMessage("Fram1");
        Assert.Equal(0.9f, other.GetComponent<SpriteRenderer>().color.a, 3);
        other.SendMessage("Fram4");
        Host.Frame();
        Assert.True(other == null);
    }

    [Fact]
    public void TrapGoesOffOnceAndTheCrateBreaksInStages()
    {
        Sound();
        Host.Prefab("No", Sprite("No")).tag = "lux";
        GameObject t = Sprite("trap", 0, 0);
        t.AddComponent<Animator>();
        t.AddComponent<PolygonCollider2D>().isTrigger = true;
        Trap trap = t.AddComponent<Trap>();
        // The Player contact sets the trap off, and the later Dan hit does not play it again, so
        // exactly one Trap clip exists. Des then removes the trap.
        Hit(trap, "Player");
        Hit(trap, "Dan");
        Assert.Equal("TrapNo", State(trap));
        Assert.Single(Host.Events, "clip:Trap");
        trap.SendMessage("Des");
        Host.Frame();
        Assert.True(trap == null);

        GameObject c = Sprite("crate", 5, 0);
        c.AddComponent<PolygonCollider2D>().isTrigger = true;
        ThungGo crate = Blank(c.AddComponent<ThungGo>());
        // At health 80, two Dan hits show stt1. Six more show stt2 and leave one blast, and eight
        // more break the crate with a second blast. EnemyTankNo is played three times in all.
        crate.health = 80;
        for (int i = 0; i < 2; i++) Hit(crate, "Dan");
        Assert.Equal(crate.stt1, c.GetComponent<SpriteRenderer>().sprite);
        Assert.Null(GameObject.FindGameObjectWithTag("lux"));
        for (int i = 0; i < 6; i++) Hit(crate, "Dan");
        Assert.Equal(crate.stt2, c.GetComponent<SpriteRenderer>().sprite);
        Assert.Single(GameObject.FindGameObjectsWithTag("lux"));
        for (int i = 0; i < 8; i++) Hit(crate, "Dan");
        Assert.True(crate == null);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("lux").Length);
        Assert.Equal(3, Host.Events.Count(e => e == "clip:EnemyTankNo"));
    }

    [Fact]
    public void PillarSinksUnderThePlayerAndAnyContactFreezesTime()
    {
        GameObject pillar = Sprite("pillar", 0, -0.5f);
        pillar.AddComponent<BoxCollider2D>();
        pillar.AddComponent<ScaleCot>();
        GameObject player = Body("player", 0, 0.6f, "Player", 2, true);
        // The pillar sinks about 1 in a Run of 1 while the solid player stands on it, and it stays
        // still while the player is away.
        Host.Run(0.1f);
        float top = pillar.transform.position.y;
        Host.Run(1);
        Assert.InRange(top - pillar.transform.position.y, 0.95f, 1.05f);
        At(player, 10, 5);
        float y = pillar.transform.position.y;
        Host.Run(0.5f);
        Assert.Equal(y, pillar.transform.position.y);
        // Contact with the tall CrashDevice trigger stops time at scale 0, and within 3 more a
        // quit event appears.
        Trigger("device", 10, 0, "Untagged", 10).AddComponent<CrashDevice>();
        Host.Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        Host.Run(3);
        Assert.Contains("quit", Host.Events);
    }

    [Fact]
    public void FishSpawnsAndTheBombardmentFansItsShells()
    {
        Cam();
        GameObject player = Body("player", -10, 0, "Player");
        boxSpawnFish box = Trigger("fishbox", 0, 0, "Untagged").AddComponent<boxSpawnFish>();
        box.Fish = Host.Prefab("fish", Obj("fish", 0, 0, null, "fish"));
        Host.Prefab("Fish", box.Fish);
        // When the player enters, the fish box spawns a fish at x ±2 and destroys itself.
        // SpawnFish on the water at (3, -1) puts a fish at (3, -0.5).
        At(player, 0);
        Host.Frame();
        Assert.True(box == null);
        Assert.Equal(2, Math.Abs(GameObject.FindGameObjectWithTag("fish").transform.position.x));
        CaNgoiLen water = Obj("water", 3, -1).AddComponent<CaNgoiLen>();
        water.SendMessage("SpawnFish");
        Near(new Vector3(3, -0.5f, 0), GameObject.FindGameObjectsWithTag("fish").Last().transform.position);
        GameObject boom = Sprite("boom", 100, 5);
        boom.AddComponent<Animator>().enabled = false;
        boom.AddComponent<BoomTrum>();
        Host.Prefab("1943", Obj("shell", 0, 0, null, "shell"));
        Host.Run(1.04f);
        // BoomTrum moves from (100, 5) to (124, 0) within 1.04 and enables its animator.
        // BangBangBang then spawns 17 shells turned from 10 to 170 degrees in steps of 10.
        Near(new Vector3(124, 0, 0), boom.transform.position);
        Assert.True(boom.GetComponent<Animator>().enabled);
        boom.SendMessage("BangBangBang");
        Assert.Equal(Enumerable.Range(1, 17).Select(i => i * 10f), GameObject.FindGameObjectsWithTag("shell").Select(s => s.transform.eulerAngles.z));
        // Each remaining object gets the message that removes it, and after one Frame none of
        // their scripts is left.
        water.SendMessage("DesWater");
        boom.SendMessage("Des");
        Obj("bag").AddComponent<BaoCatNo>().SendMessage("phahuy");
        Obj("blast").AddComponent<No2>().SendMessage("huy");
        Host.Frame();
        Assert.Null(Object.FindObjectOfType(typeof(No2)) ?? Object.FindObjectOfType(typeof(BaoCatNo)) ?? Object.FindObjectOfType(typeof(BoomTrum)) ?? Object.FindObjectOfType(typeof(CaNgoiLen)));
    }

    [Fact]
    public void LevelExitsTakeThePlayerOnToTheirLevels()
    {
        Cam();
        GameObject player = Body("player", -6, 0, "Player", 0, true);
        GameObject truck = Sprite("truck", 0, 0);
        truck.AddComponent<BoxCollider2D>();
        Sprite("door", 0, 0, truck.transform);
        Sprite("flag", 0, 0, truck.transform).SetActive(false);
        truck.AddComponent<EndMap>();
        Host.Frame();
        // Reaching the truck removes the player and shows the flag. The door turns to 240 in about
        // 1, the truck rolls to x 3.5 by 3 and tilts to 30 by 3.4 with no level loaded yet, and
        // map2 loads within 3 more.
        At(player, -0.8f);
        Host.Frame();
        Assert.True(player == null);
        Assert.True(truck.transform.GetChild(1).gameObject.activeSelf);
        Host.Run(1.02f);
        Assert.Equal(240, truck.transform.GetChild(0).eulerAngles.z, 1);
        Host.Run(2.02f);
        Assert.Equal(3.5f, truck.transform.position.x, 1);
        Host.Run(0.42f);
        Assert.Equal(30, truck.transform.eulerAngles.z, 1);
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(3);
        Assert.Equal("map2", Host.LoadedLevel);

        // Each exit ignores a body tagged Dan and loads its level only when a Player body touches
        // it: ChangeScene loads Play2 and NextLevel loads Scene2.
        foreach (var (exit, level) in new[] { ("ChangeScene", "Play2"), ("NextLevel", "Scene2") })
        {
            GameObject door = Trigger(exit, 0, 0, "Untagged");
            if (exit == "NextLevel") door.AddComponent<NextLevel>(); else door.AddComponent<ChangeScene>();
            Body("crate", 0, 0, "Dan");
            Host.Frame();
            Assert.NotEqual(level, Host.LoadedLevel);
            Body("player", 0, 0, "Player");
            Host.Frame();
            Assert.Equal(level, Host.LoadedLevel);
        }
    }
}
