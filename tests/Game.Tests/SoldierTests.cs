/*
 * Drives the soldier built by Scene.Rig, and a second, button-driven soldier built by Hero,
 * through input axes, buttons, keys and animation-event messages. It then checks positions,
 * velocities, animator states, HUD label texts and played clips. Each input change is followed by
 * Host.Frame or Host.Run, because the scripts react only on the frames after it. Events such as
 * BumChiu, BangChiu, SocLo and HoiSinh are sent by hand with SendMessage at the moment a test
 * wants them. Several checks pin the exact frame on which a spawned object first appears.
 */
using System.Linq;
using UnityEngine.Advertisements;
using UnityEngine;
using Xunit;

public class SoldierTests : Scene
{
    /// <summary>
    /// Holds the button for the given number of frames, then releases it without running another
    /// frame. The release is therefore only seen on the caller's next Frame or Run.
    /// </summary>
    static void Hold(string button, int frames = 1)
    {
        Host.SetButton(button, true);
        for (int i = 0; i < frames; i++) Host.Frame();
        Host.SetButton(button, false);
    }


    [Fact]
    public void RunsRightAtThreeUnitsASecondAndLandsOnTheGround()
    {
        // Dropped from y 3 with gravity scale 2, the body must settle between 0.3 and 0.45. That
        // range is around 0.35, where its 0.7-high collider rests on the floor's top at y 0.
        HandleCollision hc = Rig(0, 3);
        Host.Run(2);
        Assert.InRange(hc.transform.position.y, 0.3f, 0.45f);
        Host.SetAxis("Horizontal", 1);
        Host.Frame();
        // The start x is sampled after one frame of input, so the start-up frame is left out of
        // the timed run. Covering 3 units in Run(1) means a speed of 3 units per second.
        float x = hc.transform.position.x;
        Host.Run(1);
        Assert.InRange(hc.transform.position.x - x, 2.95f, 3.05f);
        Assert.Equal("Chay", State(hc.Foot));
    }

    [Fact]
    public void OnFootTurnsJumpsFromTheGroundOnlyAndFiresTheWayItFaces()
    {
        HandleCollision hc = Rig();
        Host.Run(0.5f);
        Assert.Equal("IDLE", State(hc.Foot));
        Host.SetAxis("Horizontal", 1);
        Host.Frame();
        Host.SetAxis("Horizontal", 0);
        // Pressing right turns the body to y 180, and the axis is zeroed at once. The later shot
        // therefore shows the way the soldier faces, not the way it runs.
        Assert.Equal(180, hc.transform.eulerAngles.y);
        Hold("Jump");
        // Jump gives an upward velocity of exactly 10 from the ground. The second Hold in mid-air
        // must not raise it, so the vertical speed only falls from there.
        Assert.Equal(10, Velocity(hc.gameObject).y);
        Host.Run(0.1f);
        Assert.Equal("Nhay", State(hc.SortGun));
        Assert.Equal("Nhay", State(hc.Foot));
        float vy = Velocity(hc.gameObject).y;
        Hold("Jump");
        Assert.True(Velocity(hc.gameObject).y < vy);
        Host.Run(2);
        Assert.Equal("IDLE", State(hc.Foot));

        Host.SetButton("Fire1", true);
        Host.Run(0.04f);
        Assert.Equal("fire", State(hc.SortGun));
        Assert.True(hc.pl.point.activeSelf);
        // BumChiu stands in for the fire animation's event. The bullet it causes is still absent
        // after the next 0.04 and appears one Frame later at the muzzle. One more Frame later it
        // is moving at (10, 0) while the body faces y 180.
        hc.SortGun.SendMessage("BumChiu");
        Host.Run(0.04f);
        Assert.Null(GameObject.FindGameObjectWithTag("Dan"));
        Host.Frame();
        GameObject bullet = GameObject.FindGameObjectWithTag("Dan");
        Assert.Equal(hc.pl.point.transform.position, bullet.transform.position);
        Assert.True(Played("PlayerFire"));
        Host.Frame();
        Assert.Equal(new Vector2(10, 0), Velocity(bullet));
    }

    [Fact]
    public void AimingUpCrouchingAndTouchingAnEnemyChangeTheShot()
    {
        HandleCollision hc = Rig();
        Host.Run(0.5f);
        Host.SetAxis("Horizontal", 1);
        Host.SetAxis("Vertical", 1);
        Host.Frame();
        float x = hc.transform.position.x;
        Host.SetButton("Fire1", true);
        Host.Run(0.2f);
        // With Vertical at 1 while firing, the soldier keeps its x even though Horizontal is 1.
        // The head switches to BanLenTren and the upward muzzle is shown.
        Assert.Equal(x, hc.transform.position.x);
        Assert.Equal("BanLenTren", State(hc.SortGun));
        Assert.True(hc.pl.pointUp.activeSelf);
        hc.SortGun.SendMessage("BangChiu");
        Host.Run(0.12f);
        // BangChiu in the up-firing state spawns a bullet turned to 90 degrees about z within the
        // following 0.12.
        Assert.Equal(90, GameObject.FindGameObjectWithTag("Dan").transform.eulerAngles.z);

        Host.SetButton("Fire1", false);
        Host.SetAxis("Vertical", -1);
        Host.Run(0.1f);
        Assert.Equal("NgoiIm", State(hc.SortGun));
        Assert.Equal("Ngoi", State(hc.Foot));
        // Crouching with Vertical -1 shrinks the body's collider from 0.4 by 0.7 to 0.4 by 0.58,
        // while the head shows NgoiIm and the feet show Ngoi.
        Assert.Equal(new Vector2(0.4f, 0.58f), hc.GetComponent<BoxCollider2D>().size);
        Hold("Fire1", 2);
        Assert.Equal("FireSit", State(hc.SortGun));

        Host.SetAxis("Vertical", 0);
        Host.SetAxis("Horizontal", 0);
        // An enemy body placed on the soldier, followed by 1.2 of running, makes the same two
        // frames of Fire1 end in DapChao instead of a shot.
        Body("enemy", hc.transform.position.x, hc.transform.position.y, "enemy");
        Host.Run(1.2f);
        Hold("Fire1", 2);
        Assert.Equal("DapChao", State(hc.SortGun));
    }

    [Fact]
    public void GrenadeIsThrownAtTheAimPointAndExplodesAtItsSecondCollision()
    {
        HandleCollision hc = Rig();
        // A block one wide and two high, its top at y 2, stands at x -16. After 1.8 the grenade is
        // still alive below y 0.5. One more Run of 1 removes it and leaves a lux blast.
        GameObject wall = Ground(-16, 1, 1, 2);
        Host.Run(0.5f);
        Hold("Fire2");
        // The bomb label drops to X14 on the press itself, but the grenade object only appears on
        // the next Frame.
        Assert.Equal("X14", hc.slBoom.text);
        Assert.Null(Object.FindObjectOfType(typeof(LuuDanPlayer)));
        Host.Frame();
        var bom = (LuuDanPlayer)Object.FindObjectOfType(typeof(LuuDanPlayer));
        // The throw velocity is 8 times the offset from the body to the aim point (child 4). The
        // aim sits at (-1, +1) from the body, so the grenade leaves at (-8, 8).
        Assert.Equal((Vector2)(hc.transform.GetChild(4).position - hc.transform.position) * 8, Velocity(bom.gameObject));
        Host.Run(1.8f);
        Assert.True(bom != null && bom.transform.position.y < 0.5f);
        Assert.Null(GameObject.FindGameObjectWithTag("lux"));
        Host.Run(1);
        Assert.True(bom == null);
        Assert.NotNull(GameObject.FindGameObjectWithTag("lux"));
        Assert.True(Played("PlayerBoom"));
    }

    [Fact]
    public void GrenadeExplodesAtOnceOnAnEnemyAndNoneIsThrownWithoutBombs()
    {
        HandleCollision hc = Rig();
        // A tall trigger enemy at x -4 stands in the grenade's path. Within 0.6 the grenade is
        // gone and the lux blast is at x -4, without a second collision.
        GameObject enemy = Sprite("enemy", -4, 3);
        enemy.tag = "enemy";
        enemy.transform.localScale = new Vector3(1, 4, 1);
        enemy.AddComponent<BoxCollider2D>().isTrigger = true;
        Host.Run(0.5f);
        Hold("Fire2");
        Host.Run(0.6f);
        Assert.Null(Object.FindObjectOfType(typeof(LuuDanPlayer)));
        Assert.Equal(-4, GameObject.FindGameObjectWithTag("lux").transform.position.x, 0);
        // With the bomb count forced to 0, three frames of Fire2 throw nothing. The label still
        // reads X14 from the earlier throw.
        hc.slBom = 0;
        Hold("Fire2", 3);
        Assert.Null(Object.FindObjectOfType(typeof(LuuDanPlayer)));
        Assert.Equal("X14", hc.slBoom.text);
    }

    [Fact]
    public void LongGunPickupFiresThreeRoundBurstsAndRefusesFastRepeats()
    {
        HandleCollision hc = Rig();
        Host.Run(0.5f);
        // The pickup trigger sits inside the soldier's collider, so one Frame is enough to consume
        // it. That Frame hides the short gun, shows and enables the long gun, disables Player and
        // shows 150 rounds.
        GameObject pickup = Body("item", 0, 0.5f, "itemLongGun");
        Host.Frame();
        Assert.True(pickup == null);
        Assert.False(hc.SortGun.activeSelf);
        Assert.True(hc.LongGun.activeSelf && hc.lg.enabled && !hc.pl.enabled);
        Assert.Equal("x150", hc.slDan.text);
        Host.Run(0.1f);
        Hold("Fire1", 2);
        Assert.Equal("Fire", State(hc.LongGun));
        // A second fire request only 0.1 after the first is refused and shows CamSungChay. A
        // request after a further 0.2 fires again.
        Host.Run(0.1f);
        Hold("Fire1", 2);
        Assert.Equal("CamSungChay", State(hc.LongGun));
        Host.Run(0.2f);
        Hold("Fire1", 2);
        Assert.Equal("Fire", State(hc.LongGun));
        // A single BangChiu starts a burst. Its first round exists at once and two more follow
        // within 0.32, all moving at (-10, 0) with the body facing its starting way.
        hc.LongGun.SendMessage("BangChiu");
        Assert.Single(GameObject.FindGameObjectsWithTag("Dan43"));
        Host.Run(0.32f);
        GameObject[] rounds = GameObject.FindGameObjectsWithTag("Dan43");
        Assert.Equal(3, rounds.Length);
        Assert.All(rounds, r => Assert.Equal(new Vector2(-10, 0), Velocity(r)));
        Assert.Equal("x148", hc.slDan.text);
        Assert.Equal(147, hc.Dan31);
    }

    [Fact]
    public void RocketPickupFiresOneRocketThatStopsOnAnEnemyAndFireUpFollowsTheWeapon()
    {
        HandleCollision hc = Rig();
        Host.Run(0.5f);
        Body("item", 0, 0.5f, "itemRocket");
        Host.Run(0.1f);
        // The rocket pickup loads 30 rounds. The rocket spawned by SocLo stands still for the
        // following 0.08 and is moving at (-13, 0) one Frame later. It stops in XeNo on reaching
        // the enemy at x -3.
        Assert.Equal("x30", hc.slDan.text);
        Body("enemy", -3, 0.4f, "enemy");
        hc.LongGun.SendMessage("SocLo");
        GameObject rocket = GameObject.FindGameObjectWithTag("Dan22");
        Host.Run(0.08f);
        Assert.Equal(Vector2.zero, Velocity(rocket));
        Host.Frame();
        Assert.Equal(new Vector2(-13, 0), Velocity(rocket));
        Host.Run(0.3f);
        Assert.Equal(Vector2.zero, Velocity(rocket));
        Assert.Equal("XeNo", State(rocket));
        Assert.True(Played("EnemyTankNo"));

        // FireUp fires whatever the current weapon fires. With rockets loaded it spawns a rocket
        // turned to 90 degrees. After a long-gun pickup it fires a three-round burst moving up at
        // 10.
        hc.LongGun.SendMessage("FireUp");
        Assert.Equal(90, GameObject.FindGameObjectsWithTag("Dan22").Last().transform.eulerAngles.z);
        Body("item", hc.transform.position.x, 0.5f, "itemLongGun");
        Host.Frame();
        hc.LongGun.SendMessage("FireUp");
        Host.Run(0.32f);
        GameObject[] rounds = GameObject.FindGameObjectsWithTag("Dan43");
        Assert.Equal(3, rounds.Length);
        Assert.All(rounds, r => Assert.Equal(10, Velocity(r).y, 3));
    }

    [Fact]
    public void EachLongGunFiredDryGoesBackToTheShortGun()
    {
        HandleCollision hc = Rig();
        Host.Run(0.5f);
        Body("item", 0, 0.5f, "itemLongGun");
        Host.Run(0.1f);
        // Setting the round count to 3 makes one burst empty the long gun, after which Player and
        // the short gun take over again. Later, a rocket count of 1 does the same one Frame after
        // SocLo.
        hc.Dan31 = 3;
        hc.LongGun.SendMessage("BangChiu");
        Host.Run(0.4f);
        Assert.True(hc.SortGun.activeSelf && !hc.LongGun.activeSelf && !hc.lg.enabled && hc.pl.enabled);
        Body("item", hc.transform.position.x, 0.5f, "itemRocket");
        Host.Run(0.1f);
        Assert.True(hc.lg.enabled && hc.LongGun.activeSelf);
        hc.Dan22 = 1;
        hc.LongGun.SendMessage("SocLo");
        Host.Frame();
        Assert.True(hc.SortGun.activeSelf && !hc.LongGun.activeSelf && !hc.lg.enabled && hc.pl.enabled);
    }

    [Fact]
    public void ReleasingSpaceEndsTheFireOfEitherGun()
    {
        HandleCollision hc = Rig();
        Host.Run(0.5f);
        // The loop runs once with the short gun and once after a long-gun pickup. Each time,
        // pressing Space shows the muzzle and releasing it hides the muzzle on the next Frame.
        for (int gun = 0; gun < 2; gun++)
        {
            Host.SetKey(KeyCode.Space, true);
            Host.Frame();
            Assert.True(hc.pl.point.activeSelf);
            Host.SetKey(KeyCode.Space, false);
            Host.Frame();
            Assert.False(hc.pl.point.activeSelf);
            Body("item", hc.transform.position.x, 0.5f, "itemLongGun");
            Host.Run(0.3f);
        }
    }

    [Fact]
    public void RoundsAndBulletsStopWhereTheyHit()
    {
        HandleCollision hc = Rig();
        Body("enemy", 3, 3, "enemy");
        Ground(-3, 3, 1);
        Host.Frame();
        // The round comes from the template registered by Rig and is given its velocity by hand.
        // The bullet gets no velocity, yet one Frame later its own script has it moving at (-10,
        // 0) toward the block at x -3.
        GameObject round = Object.Instantiate((GameObject)Resources.Load("Dan43"), new Vector3(0, 3, 0), Quaternion.identity);
        round.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        GameObject bullet = Object.Instantiate((GameObject)Resources.Load("Dan"), new Vector3(0, 3, 0), Quaternion.Euler(0, 180, 0));
        Host.Frame();
        Assert.Equal(new Vector2(-10, 0), Velocity(bullet));
        Host.Run(0.3f);
        // The round heading for the enemy at x 3 has stopped with its animator enabled. The bullet
        // has stopped in DanNo at the block and played Coli.
        Assert.Equal(Vector2.zero, Velocity(round));
        Assert.True(round.GetComponent<Animator>().enabled);
        Assert.Equal(Vector2.zero, Velocity(bullet));
        Assert.Equal("DanNo", State(bullet));
        Assert.True(Played("Coli"));
    }

    [Fact]
    public void SevenHitsKillAndHoiSinhBringsTheSoldierBack()
    {
        HandleCollision hc = Rig();
        Host.Run(0.5f);
        // Six hits with five different tags leave the health fill at 0.1 with control kept. The
        // seventh kills the soldier: the lives label reads x4, Player is disabled and children 0
        // to 3 are hidden.
        foreach (string tag in new[] { "DanDich", "BomRoi", "Trap", "biker", "DanDich", "DanDich" }) Hit(hc, tag);
        Assert.Equal(0.1f, hc.hp.image.fillAmount, 3);
        Assert.True(hc.pl.enabled);
        Hit(hc, "DanDich");
        Assert.Equal("x4", hc.slMang.text);
        Assert.False(hc.pl.enabled);
        Assert.All(Enumerable.Range(0, 4), i => Assert.False(hc.transform.GetChild(i).gameObject.activeSelf));
        Assert.Equal("idle", State(hc));
        Assert.True(Played("PlayerDie"));
        Camera.main.transform.position = new Vector3(5, 0, -10);
        hc.SendMessage("HoiSinh");
        // With the camera moved to x 5, HoiSinh puts the soldier at (5, 10). It refills health to
        // 1, sets the bomb label to x20 and gives control back.
        Assert.Equal(new Vector3(5, 10, 0), hc.transform.position);
        Assert.Equal(1, hc.hp.image.fillAmount);
        Assert.Equal("x20", hc.slBoom.text);
        Assert.True(hc.pl.enabled && hc.SortGun.activeSelf && hc.Foot.activeSelf);
    }

    [Fact]
    public void WithNoLivesLeftTheAdAndGameOverComeAndTheRewardedAdRevivesOnce()
    {
        Advertisement.Initialize("menu");
        HandleCollision hc = Rig();
        OpenAds ads = Obj("ads").AddComponent<OpenAds>();
        ads.hc = hc;
        Host.Run(0.5f);
        // Five BoxDie deaths, each followed by HoiSinh, use up the lives. The last death shows the
        // video ad and the game-over panel and hides the joystick and canvas.
        for (int i = 0; i < 5; i++)
        {
            Hit(hc, "BoxDie");
            hc.SendMessage("HoiSinh");
        }
        Assert.Equal("ad:video", Host.Events.Last(e => e.StartsWith("ad:")));
        Assert.True(hc.gOver.activeSelf);
        Assert.False(hc.joystick.activeSelf || hc.canvas.activeSelf);
        Host.Run(1);
        Vector3 row = hc.home.transform.parent.position;
        Near(new Vector3(row.x - 3.8f, row.y - 2.45f, 0), hc.home.transform.position);
        Near(new Vector3(row.x - 1.25f, row.y - 2.45f, 0), hc.respawn.transform.position);
        Near(new Vector3(row.x + 1.25f, row.y - 2.45f, 0), hc.replay.transform.position);
        Near(new Vector3(row.x + 3.78f, row.y - 2.45f, 0), hc.rate.transform.position);

        // Clicking OpenAds shows a rewarded video and revives the soldier with one life, closing
        // game over and giving back the joystick.
        Click(ads);
        Assert.Equal("ad:rewardedVideo", Host.Events.Last());
        Assert.Equal("x1", hc.slMang.text);
        Assert.False(hc.gOver.activeSelf);
        Assert.True(hc.pl.enabled && hc.joystick.activeSelf);
        Host.Run(1);
        Hit(hc, "BoxDie");
        hc.SendMessage("HoiSinh");
        Host.Run(1);
        // After the revived soldier dies again, the respawn button goes to (-8, +5.5) from the row
        // while home keeps its place. So the rewarded revive is offered only once.
        Near(new Vector3(row.x - 8, row.y + 5.5f, 0), hc.respawn.transform.position);
        Near(new Vector3(row.x - 3.8f, row.y - 2.45f, 0), hc.home.transform.position);
    }

    [Fact]
    public void TheSoldierIsHeldNearTheCameraAndEscapeGoesToTheIntro()
    {
        HandleCollision hc = Rig();
        Host.Frame();
        // With the camera at x 0, a soldier moved to x 20 is pulled back to 6, and one moved to
        // -20 is pulled back to -6, each within one Frame.
        hc.transform.position = new Vector3(20, 1, 0);
        Host.Frame();
        Assert.Equal(6, hc.transform.position.x);
        hc.transform.position = new Vector3(-20, 1, 0);
        Host.Frame();
        Assert.Equal(-6, hc.transform.position.x);
        PauseGame pause = Obj("pause").AddComponent<PauseGame>();
        pause.Pau = Obj("menu");
        pause.btn = Obj("button");
        // Pause is called first. Escape then loads introGame, and the test expects the time scale
        // to be back at 1.
        pause.Pause();
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.Equal("introGame", Host.LoadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CheckTriggerInTheAirSeatsTheSoldierInTheCannonThatAimsFiresAndLetsGo()
    {
        // Falling from y 4 into the tall check trigger at y 1.5 seats the soldier in the cannon.
        // Fire3Z takes over from Player, the short gun and feet are hidden, and gravity goes to 0.
        HandleCollision hc = Rig(0, 4);
        GameObject check = Sprite("check", 0, 1.5f);
        check.tag = "check";
        check.transform.localScale = new Vector3(1, 3, 1);
        check.AddComponent<BoxCollider2D>().isTrigger = true;
        Fire3Z z = hc.GetComponent<Fire3Z>();
        Host.Run(1.5f);
        Assert.True(z.enabled && !hc.pl.enabled && !hc.SortGun.activeSelf && !hc.Foot.activeSelf);
        Assert.Equal(0, hc.GetComponent<Rigidbody2D>().gravityScale);
        Host.SetAxis("Vertical", 1);
        Host.SetAxis("Horizontal", -0.6f);
        Host.Frame();
        // Vertical 1 with Horizontal -0.6 turns the barrel to 120 degrees. It picks entry 12 of
        // both sprite arrays and places the soldier at x 0.6.
        Assert.Equal(120, z.Rota.transform.localEulerAngles.z);
        Assert.Equal(z.gun[12], z.Gun3Z.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(z.player[12], hc.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0.6f, hc.transform.position.x, 3);
        Hold("Fire1");
        var shell = (LuuDanPlayer)Object.FindObjectOfType(typeof(LuuDanPlayer));
        // The shell leaves at 8 times the vector from the barrel to its end, just as the grenade
        // throw uses the aim point.
        Near((z.point.transform.position - z.Rota.transform.position) * 8, Velocity(shell.gameObject));
        Host.Run(0.22f);
        // Within 0.22 of that one press, PlayerFire has been played three times.
        Assert.Equal(3, Host.Events.Count(e => e == "clip:PlayerFire"));
        // Jump leaves the cannon with the usual upward speed of 10. It gives control back to
        // Player and shows the short gun and feet again.
        Hold("Jump");
        Assert.Equal(10, Velocity(hc.gameObject).y);
        Assert.True(hc.pl.enabled && !z.enabled && hc.SortGun.activeSelf && hc.Foot.activeSelf);
    }

    [Fact]
    public void ScriptedEntranceJumpsAtMarkersAndHandsOverAtTheFinish()
    {
        HandleCollision hc = Rig(-5);
        hc.pl.enabled = false;
        hc.transform.rotation = new Quaternion(0, 180, 0, 0);
        AutoPlayer auto = hc.gameObject.AddComponent<AutoPlayer>();
        GameObject[] markers = { Ground(-3, 0.3f, 0.2f, 0.6f), Ground(0, 0.3f, 0.2f, 0.6f) };
        foreach (GameObject m in markers) m.tag = "jumpt";
        GameObject finish = Sprite("finish", 3, 2);
        finish.tag = "Finish";
        finish.transform.localScale = new Vector3(1, 6, 1);
        finish.AddComponent<BoxCollider2D>().isTrigger = true;
        while (markers[0] != null) Host.Frame();
        Assert.Equal(6, Velocity(hc.gameObject).y);
        Host.Run(0.1f);
        Assert.Equal("Nhay", State(hc.Foot));
        Assert.False(hc.pl.enabled);
        while (markers[1] != null) Host.Frame();
        Assert.Equal(11, Velocity(hc.gameObject).y);
        Host.Run(2);
        // Reaching the finish trigger destroys both AutoPlayer and the trigger and enables Player.
        // With no input, the soldier then stays where it is.
        Assert.True(auto == null && finish == null && hc.pl.enabled);
        float x = hc.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, hc.transform.position.x);
    }

    /// <summary>
    /// Builds a separate scene for controll: a camera, a floor, the Bom and ChayChem templates, a
    /// solid body with gravity 1, and its HUD. It runs 0.5 so the body has landed before the test
    /// starts.
    /// </summary>
    static controll Hero()
    {
        Cam();
        Ground(0, -0.5f, 100);
        Host.Prefab("Bom", Body("Bom", 0, 0, "Dan"));
        Host.Prefab("ChayChem", Sprite("ChayChem")).tag = "enemy";
        controll c = Body("hero", 0, 0.5f, "Player", 1, true).AddComponent<controll>();
        c.Dan = Label("ammo");
        c.Mang = Label("lives");
        c.gOver = Obj("gameover");
        c.gOver.SetActive(false);
        c.pnal = Obj("controls");
        Host.Run(0.5f);
        return c;
    }

    [Fact]
    public void ButtonSoldierMovesAfterLandingShootsAheadAndJumpsOnlyFromTheGround()
    {
        controll c = Hero();
        // right() alone moves nothing until the NhayXong message arrives. After it, one Run of 1
        // covers about 3 units.
        c.right();
        Host.Run(0.5f);
        Assert.Equal(0, c.transform.position.x);
        c.SendMessage("NhayXong");
        Host.Run(1);
        Assert.Equal(3, c.transform.position.x, 1);
        c.DesRight();
        Host.SetKey(KeyCode.F, true);
        Host.Frame();
        Assert.Equal("Run", State(c));
        Host.SetKey(KeyCode.F, false);
        c.left();
        c.transform.position = new Vector3(-6, 0.5f, 0);
        Host.Run(0.5f);
        Assert.InRange(c.transform.position.x, -6.47f, -6.4f);
        c.DesLeft();
        c.oneShot();
        GameObject bullet = GameObject.FindGameObjectWithTag("Dan");
        // oneShot spawns the bullet 1 to the left of and 0.5 above the body, moving at (-5, 0),
        // and takes the ammo label to x49.
        Near(c.transform.position + new Vector3(-1, 0.5f, 0), bullet.transform.position);
        Assert.Equal(new Vector2(-5, 0), Velocity(bullet));
        Assert.Equal("x49", c.Dan.text);
        c.oneJumpt();
        Assert.Equal(5, Velocity(c.gameObject).y);
        Host.Run(0.1f);
        float vy = Velocity(c.gameObject).y;
        c.oneJumpt();
        // A second jump in mid-air leaves the vertical velocity unchanged.
        Assert.Equal(vy, Velocity(c.gameObject).y);
        Host.Run(1);
        Body("enemy", c.transform.position.x, c.transform.position.y, "enemy");
        Host.Run(0.1f);
        c.oneShot();
        // With an enemy on the body, oneShot plays ChemDao instead and spends no ammo, so the
        // label stays at x49.
        Assert.Equal("ChemDao", State(c));
        Assert.Equal("x49", c.Dan.text);
    }

    [Fact]
    public void ButtonSoldierLosesLivesToEnemyShotsRespawnsBlinkingAndCallsTroops()
    {
        controll c = Hero();
        // The first enemy shot costs a life (x2) and plays TrungDan. After HoiSinh, the body is 10
        // higher within 0.32.
        Hit(c, "DanDich");
        Assert.Equal("x2", c.Mang.text);
        Assert.Equal("TrungDan", State(c));
        float y = c.transform.position.y;
        c.SendMessage("HoiSinh");
        Host.Run(0.32f);
        Assert.Equal(y + 10, c.transform.position.y, 1);
        Host.Run(2);
        // A hit about 2.3 after respawning costs no life. After a further 3.2, hits count again.
        Hit(c, "DanDich");
        Assert.Equal("x2", c.Mang.text);
        Host.Run(3.2f);
        Hit(c, "DanDich");
        Hit(c, "DanDich");
        Assert.Equal("x1", c.Mang.text);
        c.SendMessage("HoiSinh");
        Host.Run(5.5f);
        // The last life takes the label to x0, shows game over and hides the control panel. A
        // spawn trigger then brings an enemy 13 to the left of the body.
        Hit(c, "DanDich");
        Assert.Equal("x0", c.Mang.text);
        Assert.True(c.gOver.activeSelf && !c.pnal.activeSelf);
        Hit(c, "spawn");
        Assert.Equal(c.transform.position.x - 13, GameObject.FindGameObjectWithTag("enemy").transform.position.x);
    }
}
