// The boss scenes' objects, built as their scenes hold them (the host's part), and the host's part of their
// Animators: each controller enters the state its parameters call for, and a clip's events fire 0.25 s in.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BossScenes
{
    static readonly List<(Animator a, Func<Animator, string> state, Dictionary<string, Action> events)> controllers
        = new List<(Animator, Func<Animator, string>, Dictionary<string, Action>)>();
    static readonly HashSet<Animator> fired = new HashSet<Animator>();

    public static readonly Dictionary<string, Type> Kinds = new Dictionary<string, Type>
    {
        ["BLUE"] = typeof(blueattack), ["YELLOW"] = typeof(yellowattack), ["CAPATIN"] = typeof(capatinattack), ["STAR"] = typeof(starattackbomb),
    };

    /// <summary>An arena: ground from -10 to 10 with walls, and the player.</summary>
    public static player Arena(Vector3 playerAt)
    {
        controllers.Clear();
        fired.Clear();
        Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(20, 1), "ground");
        Host.Box("wall", "ground", new Vector3(-10, 2, 0), new Vector2(1, 6));
        Host.Box("wall", "ground", new Vector3(10, 2, 0), new Vector2(1, 6));
        return Scenes.Player(playerAt);
    }

    static void Controls(Animator a, Func<Animator, string> state, Dictionary<string, Action> events = null)
        => controllers.Add((a, state, events ?? new Dictionary<string, Action>()));

    /// <summary>Runs frames (of dt seconds, 1/60 unless given), playing the Animators' part after each, until the
    /// condition holds; false if it never did.</summary>
    public static bool Run(float seconds, Func<bool> until = null, float dt = 1f / 60f)
    {
        for (int i = 0; i < (int)Math.Round(seconds / dt); i++)
        {
            if (until != null && until()) return true;
            Engine.Frame(dt);
            foreach (var (a, state, events) in controllers)
            {
                if (!a) continue;
                string s = state(a);
                if (s != null && !a.GetCurrentAnimatorStateInfo(0).IsName(s)) { a.Play(s); fired.Remove(a); }
                AnimatorStateInfo now = a.GetCurrentAnimatorStateInfo(0);
                foreach (var e in events)
                    if (now.IsName(e.Key) && now.normalizedTime >= 0.25f && fired.Add(a)) e.Value();
            }
        }
        return until == null || until();
    }

    static GameObject Body(string tag, Vector3 at, Type script, RigidbodyType2D type)
    {
        GameObject go = Host.Make(tag, at, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), script);
        go.tag = tag;
        go.layer = LayerMask.NameToLayer("Water");
        go.GetComponent<Rigidbody2D>().bodyType = type;
        return go;
    }

    /// <summary>A bomb-throwing boss (blue, yellow, captain, star): body, sensing points, its inspector values,
    /// wired to the player; its attack clip calls pick and checkattack.</summary>
    public static MonoBehaviour Boss(string tag, Vector3 at, player p)
    {
        GameObject go = Body(tag, at, Kinds[tag], RigidbodyType2D.Dynamic);
        var b = (MonoBehaviour)go.GetComponent(Kinds[tag]);
        foreach (var (n, x, y) in new[] { ("groundpoint", 0f, -0.5f), ("lefteye", -0.55f, 0f), ("righteye", 0.55f, 0f), ("LeftGround", -0.5f, -0.5f),
            ("RightGround", 0.5f, -0.5f), ("checkpoint", 0f, 0.5f), ("left", -0.5f, 0.5f), ("right", 0.5f, 0.5f) })
            Host.Set(b, n, Host.Child(go, n, new Vector3(x, y, 0)));
        foreach (var (n, v) in new[] { ("CurrentSpeed", 3f), ("radius", 1.2f), ("itemradius", 1f), ("distance", 3f), ("checkradius", 2f), ("force", 5f),
            ("groundradius", 0.1f), ("forcex", 40f), ("forcey", 500f), ("jumpdistance", 2f), ("attackdistance", 1.2f), ("anglex", 200f) })
            Host.Set(b, n, v);
        Host.Set(b, "throwdir", new Vector2(6, 4));
        Host.Set(b, "tilelaymask", (LayerMask)LayerMask.GetMask("ground", "tile"));
        Host.Set(b, "Player", p.gameObject);
        Host.Fill(b);
        dynamic events = b;
        Controls(go.GetComponent<Animator>(), a => a.GetBool("dead") ? "dead" : a.GetBool("attack") ? "attack" : a.GetFloat("speed") >= 1 ? "run" : "idle",
            new Dictionary<string, Action> { ["attack"] = () => { events.pick(); events.checkattack(); } });
        return b;
    }

    /// <summary>A projectile prefab (ball, bullet): trigger body without gravity.</summary>
    static GameObject Shot(string name, Type script)
    {
        GameObject s = Host.Make(name, Vector3.zero, typeof(Rigidbody2D), typeof(CircleCollider2D), script);
        s.GetComponent<Rigidbody2D>().gravityScale = 0;
        s.GetComponent<CircleCollider2D>().isTrigger = true;
        s.GetComponent<CircleCollider2D>().radius = 0.2f;
        Host.Set(s.GetComponent(script), "force", 300f);
        Host.Set(s.GetComponent(script), "t", 2f);
        return Engine.Prefab(s);
    }

    /// <summary>Pink: muzzles a and b at its sides, the ball prefab; its eat clip calls position then eatbomb.</summary>
    public static pinkattack Pink(Vector3 at, player p)
    {
        GameObject go = Body("pink", at, typeof(pinkattack), RigidbodyType2D.Static);
        pinkattack k = go.GetComponent<pinkattack>();
        k.a = Host.Child(go, "a", new Vector3(-0.6f, 0, 0));
        k.b = Host.Child(go, "b", new Vector3(0.6f, 0, 0));
        k.player = p.gameObject;
        k.bullet = Shot("ball", typeof(ball));
        Host.Fill(k);
        Controls(go.GetComponent<Animator>(), a => a.GetBool("dead") ? "dead" : a.GetBool("eat") ? "eat" : a.GetBool("attack") ? "attack" : "idle",
            new Dictionary<string, Action> { ["eat"] = () => { k.position(); k.eatbomb(); } });
        return k;
    }

    /// <summary>The head turret: its attack point, the bullet prefab, T, starting transparent.</summary>
    public static headattack Head(Vector3 at, float T)
    {
        GameObject go = Body("head", at, typeof(headattack), RigidbodyType2D.Static);
        headattack h = go.GetComponent<headattack>();
        h.attackpoint = Host.Child(go, "attackpoint", new Vector3(-0.6f, 0, 0)).gameObject;
        h.bullet = Shot("bullet", typeof(bullet));
        h.T = T;
        h.alpha = 1;
        h.alpha1 = 0;
        Host.Fill(h);
        Controls(go.GetComponent<Animator>(), a => a.GetBool("hit") ? "hit" : a.GetBool("attack") ? "attack" : "idle");
        return h;
    }

    /// <summary>The boss fight's director: three intro and three closing panels, the door's Animator, the captain
    /// boss, a/b/c with their sprites.</summary>
    public static bosssolo Director(GameObject boss)
    {
        bosssolo d = Host.Make("director", Vector3.zero, typeof(bosssolo)).GetComponent<bosssolo>();
        d.canvas = new[] { Hidden("intro"), Hidden("intro"), Hidden("intro") };
        d.Canavs = new[] { Hidden("closing"), Hidden("closing"), Hidden("closing") };
        d.a = Hidden("a", typeof(SpriteRenderer));
        d.b = Hidden("b", typeof(SpriteRenderer));
        d.c = Hidden("c", typeof(SpriteRenderer));
        d.door = Host.Make("door", new Vector3(-9, 0, 0), typeof(Animator));
        Controls(d.door.GetComponent<Animator>(), a => a.GetBool("open") ? "open" : null);
        d.boss = boss;
        return Host.Fill(d);
    }

    static GameObject Hidden(string name, params Type[] components)
    {
        GameObject g = Host.Make(name, Vector3.zero, components);
        g.SetActive(false);
        return g;
    }

    /// <summary>A bomb lit at a point, from the levels' bomb prefab (on the arena's ground unless a height is given).</summary>
    public static GameObject Bomb(float x, float y = -0.25f) => UnityEngine.Object.Instantiate(Scenes.Bomb(), new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>Lights a bomb at a point and runs until it has blown and gone, as a player waits out each bomb.</summary>
    public static void Blast(float x) { GameObject b = Bomb(x); Run(7, () => b == null); }
}
