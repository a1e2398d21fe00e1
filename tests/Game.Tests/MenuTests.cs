/*
 * Drives the menu, intro, button and pause scripts through scripted time and checks what they
 * leave behind: positions, scales, fades, active flags, the loaded level and the ordered strings
 * in Host.Events. Each test builds its objects with inherited helpers, then advances time with
 * Host.Frame or Host.Run(seconds). Timings are bracketed: a check just before a threshold expects
 * nothing yet, and one just after expects the change.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
    /// <summary>
    /// Builds the menu the intro needs: camera, a sound button with an AudioSource, and a play
    /// button wired to the rate sprite, sound object, logo and three shot sprites. The shots start
    /// inactive so the intro test can see each one switched on.
    /// </summary>
    static btnplay Menu()
    {
        Cam();
        GameObject sound = Sprite("sound", 3, -1.3f);
        sound.AddComponent<AudioSource>();
        Blank(sound.AddComponent<btnSound>());
        btnplay play = Blank(Sprite("play", 0, -1.3f).AddComponent<btnplay>());
        play.rate = Sprite("rate", -3, -1.3f);
        play.sound = sound;
        play.Logo = Sprite("logo", 0, 2);
        play.Shot1 = Sprite("shot1");
        play.Shot2 = Sprite("shot2");
        play.Shot3 = Sprite("shot3");
        foreach (GameObject s in new[] { play.Shot1, play.Shot2, play.Shot3 }) s.SetActive(false);
        return play;
    }

    /// <summary>
    /// The tests read these objects by child index, so bubbles 0 to 3 and parts 0 to 1 must keep
    /// this creation order.
    /// </summary>
    static ReadyPlayer Runner()
    {
        GameObject r = Sprite("runner", -6, -2.1f);
        r.AddComponent<Animator>();
        for (int i = 0; i < 4; i++) Sprite("bubble" + i, -6, -1, r.transform);
        GameObject main = Sprite("mainPlayer", 6, -2);
        for (int i = 0; i < 2; i++) Sprite("part" + i, 6, -2, main.transform).AddComponent<Animator>();
        main.AddComponent<mainPlayer>();
        return r.AddComponent<ReadyPlayer>();
    }

    [Fact]
    public void IntroStartsTheServicesScalesTheLogoAndFiresThreeShots()
    {
        btnplay play = Menu();
        Host.Frame();
        // The first frame starts the services in this exact order: ad initialisation, then the
        // four SDK log lines.
        Assert.Equal(new[] { "ad:init YOUR_UNITY_ADS_GAME_ID", "log:SDK startSDK", "log:SDK trackAppView", "log:SDK banner listener", "log:SDK banner load" }, Host.Events);
        // At 1.04 s the logo has grown to 1.2 while the first shot is still hidden. The shots then
        // appear near 1.32 s, 1.82 s and 2.32 s, each with one GunShot clip.
        Host.Run(1.04f);
        Assert.Equal(1.2f, play.Logo.transform.localScale.x, 3);
        Assert.False(play.Shot1.activeSelf);
        Host.Run(0.28f);
        Assert.True(play.Shot1.activeSelf);
        Assert.False(play.Shot2.activeSelf);
        Host.Run(0.5f);
        Assert.True(play.Shot2.activeSelf);
        Host.Run(0.5f);
        Assert.True(play.Shot3.activeSelf);
        Assert.Equal(3, Host.Events.Count(e => e == "clip:GunShot"));
        // Just after the third shot the camera is off centre, and 0.2 s later it is back at (0, 0,
        // -10).
        Host.Run(0.04f);
        Assert.NotEqual(0, Camera.main.transform.position.x);
        Host.Run(0.2f);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.Equal("quit", Host.Events.Last());
    }

    [Fact]
    public void LoadingTheMenuAgainStartsNothingTwice()
    {
        // Registers a builder so Application.LoadLevel can rebuild the menu. Two loads must still
        // leave one SDK start and one ad initialisation.
        Host.Level("menu", () => Menu());
        for (int i = 0; i < 2; i++)
        {
            Application.LoadLevel("menu");
            Host.Run(0.1f);
        }
        Assert.Single(Host.Events, "log:SDK startSDK");
        Assert.Single(Host.Events, e => e.StartsWith("ad:init"));
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Assert.Equal("quit", Host.Events.Last());
    }

    [Fact]
    public void PlayFadesTheButtonsInTurnStartsTheRunnerAndLoadsMap1()
    {
        btnplay play = Menu();
        ReadyPlayer runner = Runner();
        Host.Frame();
        // By 0.5 s the rate sprite has risen to -1 while play stays at -1.3. By 1.1 s rate has
        // faded to alpha 0, play has risen to -1, and the next frame puts the runner in LetGo.
        Click(play);
        Host.Run(0.5f);
        Assert.Equal(-1f, play.rate.transform.position.y, 2);
        Assert.Equal(-1.3f, play.transform.position.y, 2);
        Host.Run(0.6f);
        Assert.Equal(0, play.rate.GetComponent<SpriteRenderer>().material.color.a, 2);
        Assert.Equal(-1f, play.transform.position.y, 2);
        Host.Frame();
        Assert.Equal("LetGo", State(runner));
        // Play then sinks to -1.8 and fades out, and map1 loads only 0.04 s after that.
        Host.Run(1.04f);
        Assert.Equal(-1.8f, play.transform.position.y, 2);
        Assert.Equal(0, play.GetComponent<SpriteRenderer>().material.color.a, 2);
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(0.04f);
        Assert.Equal("map1", Host.LoadedLevel);
    }

    [Fact]
    public void RunnerShedsItsBubblesSpeedsUpTheHeroAndLeavesForPlay1()
    {
        Cam();
        ReadyPlayer runner = Runner();
        mainPlayer main = Object.FindObjectOfType(typeof(mainPlayer)) as mainPlayer;
        Host.Frame();
        // letgo hides bubble 0 and sets the static mainPlayer.speed to 0.8 at once. Over the next
        // 0.5 s the runner moves from -6 to -4.5, 3 units a second.
        runner.SendMessage("letgo");
        Assert.False(runner.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0.8f, mainPlayer.speed);
        Host.Run(0.5f);
        Assert.Equal(-4.5f, runner.transform.position.x, 1);
        Host.Run(0.52f);
        // The animator reaches NhanhCmnl without further messages. After Nhanhcmnl, bubbles 1, 2
        // and 3 go in turn, speed reaches 7, part1's animator runs at 2, and Play1 loads 3 s
        // later.
        Assert.Equal("NhanhCmnl", State(runner));
        runner.SendMessage("Nhanhcmnl");
        Host.Run(1.02f);
        Assert.False(runner.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(runner.transform.GetChild(2).gameObject.activeSelf);
        Host.Run(1.52f);
        Assert.False(runner.transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal(7, mainPlayer.speed);
        Assert.Equal(2, main.transform.GetChild(1).GetComponent<Animator>().speed);
        Host.Run(1);
        Assert.False(runner.transform.GetChild(3).gameObject.activeSelf);
        Host.Run(3);
        Assert.Equal("Play1", Host.LoadedLevel);
    }

    [Fact]
    public void SoundButtonFlipsThePreferenceAndShowsTheMatchingSprite()
    {
        // A stored sound value of 1 means muted: the first frame shows SoundOff and disables the
        // AudioSource.
        PlayerPrefs.SetInt("sound", 1);
        GameObject g = Sprite("sound");
        AudioSource source = g.AddComponent<AudioSource>();
        btnSound b = Blank(g.AddComponent<btnSound>());
        Host.Frame();
        Assert.Equal(b.SoundOff, g.GetComponent<SpriteRenderer>().sprite);
        Assert.False(source.enabled);
        // A click flips the stored value and the AudioSource at once, but the sprite swaps only
        // after a spin. At 0.06 s the object is rotated and still shows SoundOff; by 0.56 s it
        // shows SoundOn at angle 0.
        Click(b);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(source.enabled);
        Host.Run(0.06f);
        Assert.NotEqual(0, g.transform.eulerAngles.z);
        Assert.Equal(b.SoundOff, g.GetComponent<SpriteRenderer>().sprite);
        Host.Run(0.5f);
        Assert.Equal(b.SoundOn, g.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0, g.transform.eulerAngles.z);
        Click(b);
        Host.Run(0.52f);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.False(source.enabled);
        Assert.Equal(b.SoundOff, g.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void WithSoundOffNothingPlaysAndTheCamerasMuteTheirMusic()
    {
        // With sound muted the gun still fires a Dan object but no clip plays, and both camera
        // scripts leave their AudioSource disabled.
        PlayerPrefs.SetInt("sound", 1);
        HandleCollision hc = Rig();
        Camera.main.gameObject.AddComponent<CameraFollow>();
        GameObject other = Obj("camera1");
        other.AddComponent<AudioSource>();
        other.AddComponent<CameraFollow1>();
        Host.Frame();
        hc.SortGun.SendMessage("BumChiu");
        Host.Run(0.1f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Dan"));
        Assert.DoesNotContain(Host.Events, e => e.StartsWith("clip:"));
        Assert.False(Camera.main.GetComponent<AudioSource>().enabled || other.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void RateButtonsOpenTheStorePage()
    {
        btnRate rate = Sprite("rate").AddComponent<btnRate>();
        rate.hoho = Sprite("hoho");
        btnRate2 rate2 = Blank(Sprite("rate2").AddComponent<btnRate2>());
        Host.Frame();
        // The rate button waits about a second before opening the page, with hoho scaled to 1.4 by
        // then.
        Click(rate);
        Host.Run(0.5f);
        Assert.Empty(Host.Events);
        Host.Run(0.54f);
        Assert.Equal(1.4f, rate.hoho.transform.localScale.x, 3);
        Assert.Equal(new[] { "url:https://play.google.com/store/apps/details?id=com.example.metaslug" }, Host.Events);
        Click(Obj("rate1").AddComponent<rate1>());
        Assert.Equal("url:https://play.google.com/store/apps/details?id=com.example.metalslug.contra", Host.Events.Last());
        // btnRate2 plays the press clip only when the stored value is 0, yet both of its clicks
        // open a page. One page from btnRate, one from rate1 and two from btnRate2 make the 4 url
        // events.
        PlayerPrefs.SetInt("sound", 1);
        Click(rate2);
        Assert.DoesNotContain("clip:press", Host.Events);
        PlayerPrefs.SetInt("sound", 0);
        Click(rate2);
        Assert.Equal("clip:press", Host.Events.Last());
        Host.Run(0.62f);
        Assert.Equal(4, Host.Events.Count(e => e.StartsWith("url:")));
    }

    [Fact]
    public void ShareStartsAChooserForAPlainTextSendIntent()
    {
        Face share = Sprite("share").AddComponent<Face>();
        share.hoho = Sprite("hoho");
        Host.Frame();
        // The share button waits about a second, then logs one intent: a chooser wrapping a
        // plain-text send with subject and link extras.
        Click(share);
        Host.Run(0.98f);
        Assert.Empty(Host.Events);
        Host.Run(0.04f);
        string intent = Assert.Single(Host.Events);
        Assert.StartsWith("intent:currentActivity android.content.Intent[createChooser(android.content.Intent[setAction(ACTION_SEND) setType(text/plain)", intent);
        Assert.Contains("putExtra(EXTRA_SUBJECT, Check out! This game very awesome!) putExtra(EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.example.game)], YO BRO! WANNA SHARE?)]", intent);
    }

    [Fact]
    public void HomeAndReplayButtonsLoadTheirLevels()
    {
        btnReplay replay = Sprite("replay").AddComponent<btnReplay>();
        replay.to = Sprite("to");
        // Replay's scale is 0.9 at about 1 s and back to 1 at about 2 s. A click loads Scene1 a
        // second later.
        Host.Run(1.02f);
        Assert.Equal(0.9f, replay.transform.localScale.x, 2);
        Host.Run(1);
        Assert.Equal(1f, replay.transform.localScale.x, 2);
        Click(replay);
        Host.Run(1.02f);
        Assert.Equal("Scene1", Host.LoadedLevel);

        btnHome home = Sprite("home").AddComponent<btnHome>();
        home.hoho = Sprite("hoho");
        Host.Frame();
        // Home loads StartGame between 0.98 s and 1.04 s after the click. Home1 and replayg load
        // their levels by the next frame.
        Click(home);
        Host.Run(0.98f);
        Assert.Equal("Scene1", Host.LoadedLevel);
        Host.Run(0.06f);
        Assert.Equal("StartGame", Host.LoadedLevel);

        Click(Obj("home1").AddComponent<Home1>());
        Host.Frame();
        Assert.Equal("introGame", Host.LoadedLevel);
        Click(Obj("replayg").AddComponent<replayg>());
        Host.Frame();
        Assert.Equal("map1", Host.LoadedLevel);
    }

    [Fact]
    public void PauseStopsTimeUntilResume()
    {
        Cam();
        PauseGame pause = Obj("pause").AddComponent<PauseGame>();
        pause.btn = Sprite("pauseButton");
        pause.Pau = Sprite("panel");
        btnResume resume = Sprite("resume").AddComponent<btnResume>();
        resume.btn = pause.btn;
        resume.Pau = pause.Pau;
        DanTank shell = Obj("shell", 3).AddComponent<DanTank>();
        btnHome home = Sprite("home").AddComponent<btnHome>();
        home.hoho = Sprite("hoho");
        Host.Run(1.02f);
        Assert.Equal(0.5f, resume.transform.localScale.x, 2);
        // While paused, a home click and two seconds of frames leave the shell still and no level
        // loaded, so both run on scaled time.
        pause.Pause();
        Assert.False(pause.btn.activeSelf);
        Assert.True(pause.Pau.activeSelf);
        Click(home);
        float x = shell.transform.position.x;
        Host.Run(2);
        Assert.Equal(x, shell.transform.position.x);
        Assert.Equal("", Host.LoadedLevel);
        // After resume the shell moves 2.5 left in 0.5 s. Home's load completes about a second of
        // unpaused time after its click.
        Click(resume);
        Assert.True(pause.btn.activeSelf);
        Assert.False(pause.Pau.activeSelf);
        Host.Run(0.5f);
        Assert.Equal(x - 2.5f, shell.transform.position.x, 2);
        Host.Run(0.54f);
        Assert.Equal("StartGame", Host.LoadedLevel);
    }

    [Fact]
    public void WebFetchLogsThePageBody()
    {
        // Binding to port 0 lets the system choose a free port. The probe is stopped so
        // HttpListener can take that port for TestWWW's single request.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add($"http://127.0.0.1:{port}/");
        server.Start();
        Task.Run(async () =>
        {
            HttpListenerContext ctx = await server.GetContextAsync();
            byte[] body = Encoding.UTF8.GetBytes("a page from this machine");
            ctx.Response.OutputStream.Write(body);
            ctx.Response.Close();
        });
        Obj("www").AddComponent<TestWWW>().url = $"http://127.0.0.1:{port}/";
        // Frames run with 10 ms pauses until an event arrives, at most 500 times, about five
        // seconds.
        for (int i = 0; i < 500 && Host.Events.Count == 0; i++) { Host.Frame(); Thread.Sleep(10); }
        Assert.Equal(new[] { "log:a page from this machine" }, Host.Events);
    }

    [Fact]
    public void UiCallbackLogs()
    {
        // The callback works when called directly, with no frame run first.
        Obj("ui").AddComponent<test>().even();
        Assert.Equal(new[] { "log:hihi" }, Host.Events);
    }
}
