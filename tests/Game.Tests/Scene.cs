/*
 * Builds test fixtures for the game's scripts inside a static engine world that the constructor
 * resets, so every test begins from an empty one. Small factories make named objects, sprites,
 * physics bodies, the main camera, ground strips and the sound handler. Rig puts these together
 * into the whole soldier, with its children, HUD labels, end-game buttons and projectile templates
 * registered through Host.Prefab. The remaining helpers drive that world from the tests: Hit drops
 * a tagged body onto a target for one frame and removes it, while State, Velocity, Played and
 * Click read or prod what the scripts did.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the objects that the game's scenes hold, as Unity would load them. The engine is one
/// static world, so each test starts from a reset one.
/// </summary>
public abstract class Scene
{
    /// <summary>
    /// xUnit creates a new instance of the test class for every test, so this constructor resets
    /// the shared world before each one. Because parallel runs are turned off for the assembly, no
    /// two tests use the world at the same time.
    /// </summary>
    protected Scene() { Host.Reset(); }

    /// <summary>
    /// Every helper builds its objects through here. The tag therefore defaults to Untagged, and z
    /// is 0 unless a caller moves the object afterwards, as Cam does.
    /// </summary>
    protected static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x and y are world coordinates even under a
        // moved parent. For example, a button given x -8 under a row at (0, -10) starts at (-8, 0)
        // in the world.
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    protected static GameObject Sprite(string name, float x = 0, float y = 0, Transform parent = null)
    {
        GameObject g = Obj(name, x, y, parent);
        g.AddComponent<SpriteRenderer>();
        return g;
    }

    /// <summary>AddComponent for a script named by its type.</summary>
    protected static MonoBehaviour Add(GameObject g, System.Type type) =>
        (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(g, null);

    /// <summary>Gives the script's unset public clips and sprites a blank placeholder named after the field.</summary>
    protected static T Blank<T>(T script) where T : Component
    {
        // GetFields with no flags lists only public fields. A field that already holds a clip or
        // sprite is left as it is. Each null one gets a new object named after the field, so later
        // assertions can tell the placeholders apart by name.
        foreach (FieldInfo f in script.GetType().GetFields())
            if (f.GetValue(script) == null && f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
            else if (f.GetValue(script) == null && f.FieldType == typeof(Sprite)) f.SetValue(script, new Sprite(f.Name));
        return script;
    }

    /// <summary>A body with a box collider (a trigger unless solid), a renderer and an animator.</summary>
    protected static GameObject Body(string name, float x = 0, float y = 0, string tag = "Untagged", float gravity = 0, bool solid = false)
    {
        // Gravity defaults to 0, so a body stays where it is placed. The collider is a trigger
        // unless solid is set, which lets Hit and pickups report contact without pushing the
        // target.
        GameObject g = Obj(name, x, y, null, tag);
        g.AddComponent<Rigidbody2D>().gravityScale = gravity;
        g.AddComponent<BoxCollider2D>().isTrigger = !solid;
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Animator>();
        return g;
    }

    protected static GameObject Cam(float x = 0, float y = 0)
    {
        GameObject c = Obj("Main Camera", x, y, null, "MainCamera");
        // Obj set z to 0, so the camera is moved back to z -10 here. The MainCamera tag is what
        // lets Camera.main find it.
        c.transform.position = new Vector3(x, y, -10);
        c.AddComponent<Camera>();
        c.AddComponent<AudioSource>();
        return c;
    }

    protected static GameObject Ground(float x, float y, float width, float height = 1)
    {
        // With the default height of 1, the collider spans y - 0.5 to y + 0.5. So Ground(0, -0.5f,
        // 400) has its top at y 0, the floor that Rig and most tests stand on.
        GameObject g = Obj("ground", x, y, null, "ground");
        g.layer = 13;
        g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return g;
    }

    protected static HandleSound Sound()
    {
        GameObject g = Obj("sound");
        g.AddComponent<AudioSource>();
        // The script gets a placeholder clip for every public clip field left empty, so scripts
        // that play sounds through it have a clip to use.
        return Blank(g.AddComponent<HandleSound>());
    }

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} is not {actual}");
    /// <summary>A shot, blade or trap with this tag touches the target once.</summary>
    protected static void Hit(Component target, string tag)
    {
        // The shot is a trigger body with zero gravity placed exactly on the target, so the first
        // Frame reports the contact. Destroy only takes effect at the end of a frame, so the
        // second Frame is what removes the shot before the next Hit or assertion.
        GameObject s = Body(tag, target.transform.position.x, target.transform.position.y, tag);
        Host.Frame();
        Object.Destroy(s);
        Host.Frame();
    }

    protected static Vector2 Velocity(GameObject g) => g.GetComponent<Rigidbody2D>().velocity;
    protected static Text Label(string name) => Obj(name).AddComponent<Text>();
    /// <summary>
    /// Reads the animator's current state name through Host. Tests compare the result with a clip
    /// name, or with null when no state has been entered.
    /// </summary>
    protected static string State(GameObject g) => Host.State(g.GetComponent<Animator>());
    protected static string State(Component c) => State(c.gameObject);
    protected static bool Played(string clip) => Host.Events.Contains("clip:" + clip);
    protected static void Click(Component c) => c.SendMessage("OnMouseDown");

    /// <summary>
    /// The soldier as the level holds it, with a camera, HandleSound, the HUD and the ground (top at
    /// y 0) around it: the body with HandleCollision, Player, PlayerLonggun and Fire3Z, and its
    /// children 0 head, 1 feet, 2 ground probe, 3 long-gun head and 4 grenade aim point.
    /// </summary>
    protected static HandleCollision Rig(float x = 0, float y = 0.35f)
    {
        // The floor is 400 wide with its top at y 0. The default y of 0.35 is half of the body's
        // 0.7-high collider, so the soldier starts resting on that floor.
        Cam();
        Sound();
        Ground(0, -0.5f, 400);
        GameObject body = Obj("soldier", x, y, null, "Player");
        body.AddComponent<Rigidbody2D>().gravityScale = 2;
        body.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.7f);
        body.AddComponent<SpriteRenderer>().enabled = false;
        body.AddComponent<Animator>().enabled = false;
        // Only these five objects are children of the body, and they are created in this order
        // because tests reach them with GetChild(0) to GetChild(4). The muzzles are made under
        // head so they do not shift those indexes.
        GameObject head = Obj("head", x, y, body.transform), feet = Obj("feet", x, y - 0.2f, body.transform);
        Obj("probe", x, y - 0.35f, body.transform);
        GameObject longHead = Obj("longgun", x, y, body.transform);
        Obj("aim", x - 1, y + 1, body.transform);
        GameObject muzzle = Obj("muzzle", x - 0.5f, y, head.transform), muzzleUp = Obj("muzzleUp", x, y + 0.6f, head.transform);
        // Both muzzles start inactive. Tests read their activeSelf to see that a fire state has
        // shown them.
        muzzle.SetActive(false);
        muzzleUp.SetActive(false);
        head.AddComponent<Animator>();
        feet.AddComponent<Animator>();
        longHead.AddComponent<Animator>();
        longHead.SetActive(false);

        // The projectile templates are built in the scene and registered below under the names the
        // game loads them by. So Resources.Load("Dan43") in a test returns this round.
        GameObject bullet = Body("Dan", 0, 0, "Dan");
        bullet.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        bullet.AddComponent<B53>();
        GameObject round = Body("Dan43", 0, 0, "Dan43");
        round.transform.localScale = bullet.transform.localScale;
        round.GetComponent<Animator>().enabled = false;
        round.AddComponent<Dan43>();
        GameObject rocket = Body("Rocket", 0, 0, "Dan22");
        rocket.transform.localScale = bullet.transform.localScale;
        rocket.AddComponent<Rocket>();
        GameObject bom = Body("Bom", 0, 0, "Untagged", 1, true);
        bom.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        bom.AddComponent<LuuDanPlayer>();
        GameObject blast = Body("No2", 0, 0, "lux");
        blast.AddComponent<No2>();
        Host.Prefab("Dan", bullet); Host.Prefab("Dan43", round); Host.Prefab("Rocket", rocket); Host.Prefab("Bom", bom); Host.Prefab("No2", blast);

        Player pl = body.AddComponent<Player>();
        pl.point = muzzle; pl.pointUp = muzzleUp; pl.in1 = Obj("joystick");
        HeadPlayer hp = head.AddComponent<HeadPlayer>();
        hp.point = muzzle.transform; hp.pointUp = muzzleUp.transform; hp.Dan = bullet;
        PlayerLonggun lg = body.AddComponent<PlayerLonggun>();
        lg.enabled = false;
        lg.pointFire = muzzle; lg.pointFireUp = muzzleUp;
        Fire3Z z = body.AddComponent<Fire3Z>();
        z.enabled = false;
        // Fire3Z gets 19 distinct gun sprites and 19 distinct seat sprites, so a test can check
        // which index the aiming picked, such as entry 12 for a 120 degree barrel.
        z.gun = new Sprite[19]; z.player = new Sprite[19];
        for (int i = 0; i < 19; i++) { z.gun[i] = new Sprite("gun" + i); z.player[i] = new Sprite("seat" + i); }
        z.Gun3Z = Obj("gun3z"); z.Gun3Z.AddComponent<SpriteRenderer>();
        z.pl = body; z.Rota = Obj("barrel", x, y); z.point = Obj("barrelEnd", x + 1, y, z.Rota.transform); z.in1 = pl.in1;

        HandleCollision hc = body.AddComponent<HandleCollision>();
        hc.SortGun = head; hc.LongGun = longHead; hc.Foot = feet; hc.lg = lg; hc.pl = pl; hc.Bom = bom;
        hc.slMang = Label("lives"); hc.slDan = Label("rounds"); hc.slBoom = Label("bombs");
        hc.hp = Obj("health").AddComponent<Button>();
        hc.joystick = pl.in1; hc.canvas = Obj("canvas"); hc.gOver = Obj("gameover");
        hc.gOver.SetActive(false);
        // The four end-game buttons share one parent row at (0, -10), each starting at world (-8,
        // 0). This lets the game-over test measure their final positions relative to the row.
        Transform row = Obj("buttons", 0, -10).transform;
        hc.home = Obj("home", -8, 0, row); hc.respawn = Obj("respawn", -8, 0, row); hc.replay = Obj("replay", -8, 0, row); hc.rate = Obj("rate", -8, 0, row);

        Head2 h2 = longHead.AddComponent<Head2>();
        h2.Rocket = rocket; h2.Dan = round; h2.pointFire = muzzle.transform; h2.pointFireUp = muzzleUp.transform;
        h2.pl = lg; h2.hc = hc; h2.slDan = hc.slDan;
        return hc;
    }
}
