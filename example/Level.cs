// The host's part: one small level made in code as a scene would hold it, started, and the helpers that play it.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds a one-screen level in code and plays it in fixed frames; Program and the tests call Build
/// first, then move things with Put and advance time with Run.
/// </summary>
public static class Level
{
    /// <summary>
    /// LoadScene empties the object list first, so every call starts from nothing and returns a
    /// controller set to level 1. Objects are made in a set order: Hero W, its hand, dust and relay
    /// come before Hero Arrows', so Find and Hero(0) return Hero W's objects.
    /// </summary>
    public static GameController Build()
    {
        SceneManager.LoadScene("Level1");
        GameController game = Make("GameController", 0, 0, "GameController").AddComponent<GameController>();
        game.links = new List<GameObject>();
        game.capacity = 5;
        game.maxLength = 3;
        game.level = 1;
        Make("Current", 0, 0).AddComponent<LineRenderer>();
        Make("White", 0, 0, "Finish").AddComponent<Animator>();
        GameObject camera = Make("Main Camera", 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraCtrl>();
        // The ground is centred at x 10 and is 60 wide, so it spans x -20 to 40 with its top at y
        // 0. A 1-high hero at y 0.5 just touches it, because Bounds.Intersects counts touching
        // edges.
        Make("Ground", 10, -0.5f, w: 60, h: 1).layer = 6;
        for (int i = 0; i < 2; i++)
        {
            // Hero W starts at x 0 and Hero Arrows at x 2. Each pass of the loop also adds a relay
            // at x 5 or 8 and a portal at x 16 or 18.
            GameObject hero = Make(i == 0 ? "Hero W" : "Hero Arrows", 2 * i, 0.5f, "Player", w: 1, h: 1);
            hero.layer = 8;
            hero.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
            hero.AddComponent<Animator>();
            PlayerMoveCtrl move = hero.AddComponent<PlayerMoveCtrl>();
            Serialize(move, "player", i == 0);
            // Bits 6 and 8 are the layers given to the ground and belt (6) and to the heroes (8).
            Serialize(move, "groundLayerMask", (LayerMask)(1 << 6 | 1 << 8));
            hero.AddComponent<PlayerAnimatorCtrl>();
            hero.AddComponent<TriggerEvents>();
            // The hand is made before the dust, so GetChild(0) is the hand and GetChild(1) is the
            // dust.
            Make("Hand", 0.5f, 0, parent: hero.transform).AddComponent<RelayTarget>().player = i == 0;
            GameObject dust = Make("Dust", 0, -0.5f, parent: hero.transform);
            dust.AddComponent<Animator>();
            dust.AddComponent<PlayerFallDust>();
            GameObject relay = Make("Relay", 5 + 3 * i, 0.5f, "Relay", w: 1, h: 1);
            relay.AddComponent<Rigidbody2D>();
            Make("Reach", 0, 0, parent: relay.transform, w: 1.5f, h: 1.5f, trigger: true);
            Make("Portal", 16 + 2 * i, 0.5f, "Protal", w: 1, h: 1, trigger: true);
        }
        // The belt spans x -9.5 to -6.5, and its top is at y 1.
        GameObject belt = Make("Belt", -8, 0.5f, "Belt", w: 3, h: 1);
        belt.layer = 6;
        belt.AddComponent<BeltInfo>().velocity = 2;
        Make("Trap", -13, 0.5f, "Trap", w: 1, h: 1, trigger: true);
        GameObject door = Make("Door", 13, 1.5f, w: 1, h: 3);
        door.AddComponent<Animator>();
        Make("Door plate", 11, 0.1f, w: 1, h: 0.2f).AddComponent<DoorCtrl>().door = door;
        GameObject blocks = Make("Blocks", 22, 0);
        blocks.AddComponent<Animator>();
        // The Blocks parent sits at x 22, so these children land at world x 22, 24 and 25, and the
        // break plate is at world x 23.
        Breakable("Block", 0, 3, blocks.transform);
        Make("Break plate", 1, 0.1f, parent: blocks.transform, w: 1, h: 0.2f).AddComponent<BreakControl>().brokenBlocks = blocks;
        Breakable("Block", 2, 3, blocks.transform);
        Breakable("Block", 3, 3, blocks.transform);
        Make("Title", 0, 10).AddComponent<PressAnyKey2Start>().Bricks = new[] { Breakable("Brick", -1, 10), Breakable("Brick", 1, 10) };
        // A zero-length frame sends Start to every behaviour and records the starting contacts
        // without moving time on.
        Engine.Frame(0);
        return game;
    }

    /// <summary>
    /// Plays 0.02 s frames with the same keys held in every one; for example, 0.5 s gives 25
    /// frames.
    /// </summary>
    public static void Run(float seconds, params KeyCode[] keys)
    {
        for (int i = 0; i < seconds * 50; i++)
        {
            Engine.Frame(0.02f, keys);
        }
    }

    public static GameObject Hero(int i) => GameObject.FindGameObjectsWithTag("Player")[i];

    /// <summary>
    /// The default y of 0.5 puts a 1-high box with its bottom on the ground top at y 0.
    /// </summary>
    public static void Put(GameObject o, float x, float y = 0.5f) => o.transform.position = new Vector3(x, y);

    /// <summary>
    /// Writes a non-public instance field by reflection. If no such field exists, GetField gives
    /// null and the call throws.
    /// </summary>
    static void Serialize(object o, string field, object value) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);

    /// <summary>
    /// The object is parented before its position is set, so x and y are local to the parent when
    /// one is given. A box collider is added only when w is positive.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = null, Transform parent = null, float w = 0, float h = 0, bool trigger = false)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent);
        o.transform.localPosition = new Vector3(x, y);
        if (w > 0)
        {
            BoxCollider2D box = o.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
        }
        return o;
    }

    /// <summary>
    /// Each breakable gets two child pieces at its own position, named after it plus " piece". The
    /// pieces have a body and a renderer but no collider.
    /// </summary>
    static GameObject Breakable(string name, float x, float y, Transform parent = null)
    {
        GameObject o = Make(name, x, y, parent: parent, w: 1, h: 1);
        o.AddComponent<Destructable>();
        o.AddComponent<SpriteRenderer>();
        for (int i = 0; i < 2; i++)
        {
            GameObject piece = Make(name + " piece", 0, 0, parent: o.transform);
            piece.AddComponent<Rigidbody2D>();
            piece.AddComponent<PiecesFade>();
            piece.AddComponent<SpriteRenderer>();
        }
        return o;
    }
}
