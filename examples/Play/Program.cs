// The start: does Unity's part with the real scripts on the engine stand-in. It builds the menu and
// a short stretch of the soldier level ("map1") as their scenes would, sends the clicks and the
// clips' animation events, and plays from the menu until the enemy soldier is dead (exit 0), or
// gives up (exit 1). Each second, and at each level load, it prints what the game did.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Menu fills play and runner and Map1 fills soldier and enemy, so each is null until its
	/// level's builder has run.
	/// </summary>
	static btnplay play;
	static ReadyPlayer runner;
	static HandleCollision soldier;
	static BanSungLuc enemy;
	/// <summary>
	/// frames counts every frame run through Run, over all levels; reported is how many Host.Events
	/// entries have already been printed, so each line adds only the newer ones.
	/// </summary>
	static int frames, reported;
	/// <summary>
	/// The level seen after the previous frame; when it changes, Run reports at once.
	/// </summary>
	static string level = "";

	static int Main()
	{
		// Prefabs and builders must be registered before the first load, because Resources.Load
		// and the level load look them up by these names. Body's last two arguments mean only Bom
		// falls (gravity 1) and has a solid collider; the others are weightless triggers.
		Host.Prefab("Dan", Body("Dan", "Dan", 0, false)).AddComponent<B53>();
		Host.Prefab("Bom", Body("Bom", "Untagged", 1, true)).AddComponent<LuuDanPlayer>();
		Host.Prefab("No2", Body("No2", "lux", 0, false)).AddComponent<No2>();
		Host.Prefab("DanDich", Body("DanDich", "DanDich", 0, false));
		Host.Level("menu", Menu);
		Host.Level("map1", Map1);
		// Host.Frame loads a requested level only at the end of a frame, so Menu's scripts start
		// on the frame after; Run(3) is 150 frames of 0.02 s.
		Application.LoadLevel("menu");
		Run(3);

		play.SendMessage("OnMouseDown");
		// Each row pairs an Animator state with the message sent once the runner is seen in that
		// state, in this order; sent indexes the next row.
		string[,] clips = { { "LetGo", "letgo" }, { "NhanhCmnl", "Nhanhcmnl" } };
		// The bound counts frames from the start, so with the menu's 150 already run this waits at
		// most about 850 more frames for map1.
		for (int sent = 0; Host.LoadedLevel != "map1" && frames < 1000;)
		{
			Run(Host.FrameTime);
			// This is checked every frame, so each message goes out on the first frame its state
			// shows; after both rows, sent is 2 and nothing more is sent.
			if (sent < 2 && runner != null && Host.State(runner.GetComponent<Animator>()) == clips[sent, 0]) runner.SendMessage(clips[sent++, 1]);
		}

		// Holds Horizontal at 1 for 50 frames, then releases it.
		Host.SetAxis("Horizontal", 1);
		Run(1);
		Host.SetAxis("Horizontal", 0);
		// Fire1 is held for 5 frames, and the named message reaches the head object while it is
		// still held.
		Host.SetButton("Fire1", true);
		Run(0.1f);
		soldier.SortGun.SendMessage("BumChiu");
		Host.SetButton("Fire1", false);
		Run(0.5f);
		// A 25-frame gap, then Fire2 is held for 5 frames.
		Host.SetButton("Fire2", true);
		Run(0.1f);
		Host.SetButton("Fire2", false);
		// Up to 250 more frames (5 s) for the enemy to read as dead.
		for (int i = 0; i < 250 && !Dead(); i++) Run(Host.FrameTime);
		if (!Dead()) { Report(); Console.WriteLine("the enemy soldier never died"); return 1; }
		// Dead can hold while the enemy is still there, in a Chet state; then it gets this message
		// and 75 more frames, and the exit code is 0 only if enemy compares equal to null by then.
		enemy.SendMessage("NhapNhay");
		Run(1.5f);
		Report();
		return enemy == null ? 0 : 1;
	}

	/// <summary>
	/// State may be null before the animator plays anything, and ?? "" turns that into a non-match
	/// instead of a throw.
	/// </summary>
	static bool Dead() => enemy == null || (Host.State(enemy.GetComponent<Animator>()) ?? "").StartsWith("Chet");

	/// <summary>
	/// Seconds are rounded to whole frames: 0.1 gives 5, 1.5 gives 75, and Host.FrameTime gives 1.
	/// </summary>
	static void Run(float seconds)
	{
		for (int n = (int)Math.Round(seconds / Host.FrameTime); n > 0; n--)
		{
			Host.Frame();
			// Every 50th frame is once a second at 0.02 s. level is updated only after this check,
			// so a level change is reported exactly once.
			if (++frames % 50 == 0 || Host.LoadedLevel != level) Report();
			level = Host.LoadedLevel;
		}
	}

	/// <summary>One line: the level, the soldier, the HUD, the enemy, and what the game reported since the last line.</summary>
	static void Report()
	{
		string line = $"t={Time.time:0.00} level={Host.LoadedLevel}";
		if (soldier != null)
			line += $" soldier={soldier.transform.position} lives={soldier.slMang.text} rounds={soldier.slDan.text} bombs={soldier.slBoom.text} health={soldier.hp.image.fillAmount:0.##}";
		if (enemy != null) line += " enemy=" + (Host.State(enemy.GetComponent<Animator>()) ?? "waiting");
		// Skip(reported) keeps only the events added since the previous line.
		Console.WriteLine(line + " | " + string.Join(", ", Host.Events.Skip(reported)));
		reported = Host.Events.Count;
	}

	/// <summary>
	/// Fields are set right after AddComponent, which is early enough because Start only runs on
	/// the next frame. The three shot sprites start inactive.
	/// </summary>
	static void Menu()
	{
		Camera();
		GameObject rate = Sprite("rate", -3, -1.3f), sound = Sprite("sound", 3, -1.3f);
		sound.AddComponent<AudioSource>();
		// Blank gives this script's AudioClip and Sprite fields named blank assets.
		Blank(sound.AddComponent<btnSound>());
		play = Blank(Sprite("play", 0, -1.3f).AddComponent<btnplay>());
		play.rate = rate;
		play.sound = sound;
		play.Logo = Sprite("logo", 0, 2);
		play.Shot1 = Sprite("shot1", -2, 2);
		play.Shot2 = Sprite("shot2", 0, 2);
		play.Shot3 = Sprite("shot3", 2, 2);
		new[] { play.Shot1, play.Shot2, play.Shot3 }.ToList().ForEach(s => s.SetActive(false));
		GameObject r = Sprite("runner", -6, -2.1f);
		r.AddComponent<Animator>();
		for (int i = 0; i < 4; i++) Sprite("bubble" + i, -6, -1, r.transform);
		runner = r.AddComponent<ReadyPlayer>();
		GameObject main = Sprite("mainPlayer", 6, -2);
		for (int i = 0; i < 2; i++) Sprite("part" + i, 6, -2, main.transform).AddComponent<Animator>();
		main.AddComponent<mainPlayer>();
	}

	/// <summary>
	/// The soldier's Animator, PlayerLonggun and Fire3Z start disabled, and longHead and both
	/// muzzles start inactive.
	/// </summary>
	static void Map1()
	{
		Camera().AddComponent<CameraFollow>();
		GameObject ground = Sprite("ground", 0, -0.5f);
		ground.tag = "ground";
		ground.layer = 13;
		ground.transform.localScale = new Vector3(60, 1, 1);
		ground.AddComponent<BoxCollider2D>();
		GameObject hs = Sprite("HandleSound", 0, 0);
		hs.AddComponent<AudioSource>();
		Blank(hs.AddComponent<HandleSound>());

		GameObject body = Sprite("soldier", -4, 0.4f);
		body.tag = "Player";
		// With its renderer disabled, Host.Frame never counts the body as seen, so the body itself
		// gets no OnBecameVisible.
		body.GetComponent<SpriteRenderer>().enabled = false;
		body.AddComponent<Rigidbody2D>().gravityScale = 2;
		body.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.7f);
		body.AddComponent<Animator>().enabled = false;
		GameObject head = Sprite("head", -4, 0.4f, body.transform), feet = Sprite("feet", -4, 0.2f, body.transform);
		Sprite("probe", -4, 0.05f, body.transform);
		GameObject longHead = Sprite("longgun", -4, 0.4f, body.transform);
		Sprite("aim", -5, 1.4f, body.transform);
		GameObject muzzle = Sprite("muzzle", -4.5f, 0.4f, head.transform), muzzleUp = Sprite("muzzleUp", -4, 1, head.transform);
		foreach (GameObject g in new[] { head, feet, longHead }) g.AddComponent<Animator>();
		foreach (GameObject g in new[] { longHead, muzzle, muzzleUp }) g.SetActive(false);
		Player pl = body.AddComponent<Player>();
		pl.point = muzzle;
		pl.pointUp = muzzleUp;
		pl.in1 = Sprite("joystick", 0, 0);
		HeadPlayer hp = head.AddComponent<HeadPlayer>();
		hp.point = muzzle.transform;
		hp.pointUp = muzzleUp.transform;
		// These find the prefabs that Main registered under the same names.
		hp.Dan = (GameObject)Resources.Load("Dan");
		PlayerLonggun lg = body.AddComponent<PlayerLonggun>();
		lg.enabled = false;
		lg.pointFire = muzzle;
		lg.pointFireUp = muzzleUp;
		body.AddComponent<Fire3Z>().enabled = false;
		soldier = body.AddComponent<HandleCollision>();
		soldier.SortGun = head;
		soldier.LongGun = longHead;
		soldier.Foot = feet;
		soldier.lg = lg;
		soldier.pl = pl;
		soldier.Bom = (GameObject)Resources.Load("Bom");
		// These are bare unparented objects holding UI parts; Report reads their text and the
		// Button's image fill.
		soldier.slMang = new GameObject("lives").AddComponent<Text>();
		soldier.slDan = new GameObject("rounds").AddComponent<Text>();
		soldier.slBoom = new GameObject("bombs").AddComponent<Text>();
		soldier.hp = new GameObject("health").AddComponent<Button>();
		soldier.joystick = pl.in1;
		soldier.canvas = new GameObject("canvas");
		Head2 h2 = longHead.AddComponent<Head2>();
		h2.pl = lg;
		h2.hc = soldier;
		h2.slDan = soldier.slDan;

		// The enemy has a trigger collider and no Rigidbody2D.
		GameObject e = Sprite("enemy", 6, 0.45f);
		e.tag = "enemy";
		e.AddComponent<BoxCollider2D>().isTrigger = true;
		e.AddComponent<Animator>();
		Sprite("foot", 6, 0, e.transform);
		Sprite("front", 5.7f, 0.3f, e.transform);
		enemy = e.AddComponent<BanSungLuc>();
		enemy.point = Sprite("gun", 5.6f, 0.5f, e.transform);
		enemy.point2 = Sprite("gunEnd", 5.4f, 0.5f, e.transform);
		enemy.Dan = (GameObject)Resources.Load("DanDich");
	}

	/// <summary>
	/// The MainCamera tag is what lets Camera.main find it; Host.Frame uses that camera to decide
	/// OnBecameVisible and OnBecameInvisible.
	/// </summary>
	static GameObject Camera()
	{
		GameObject c = new GameObject("Main Camera") { tag = "MainCamera" };
		c.transform.position = new Vector3(0, 0, -10);
		c.AddComponent<Camera>();
		c.AddComponent<AudioSource>();
		return c;
	}

	/// <summary>
	/// Position is set after the parent, as a world position, so a child keeps the coordinates
	/// given; muzzle at x=-4.5 sits 0.5 left of head at x=-4.
	/// </summary>
	static GameObject Sprite(string name, float x, float y, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<SpriteRenderer>();
		return g;
	}

	/// <summary>
	/// Prefab bodies are scaled to 0.3; solid=false makes the collider a trigger.
	/// </summary>
	static GameObject Body(string name, string tag, float gravity, bool solid)
	{
		GameObject g = Sprite(name, 0, 0);
		g.tag = tag;
		g.transform.localScale = new Vector3(0.3f, 0.3f, 1);
		g.AddComponent<Rigidbody2D>().gravityScale = gravity;
		g.AddComponent<BoxCollider2D>().isTrigger = !solid;
		g.AddComponent<Animator>();
		return g;
	}

	/// <summary>Blank placeholders for the script's clips and sprites, named after their fields.</summary>
	static T Blank<T>(T script) where T : Component
	{
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
			else if (f.FieldType == typeof(Sprite)) f.SetValue(script, new Sprite(f.Name));
		return script;
	}
}
