// The five enemies as their levels hold them (the host's part): body on layer "Water" (what the
// blast and the cold skill look for), tag, Rigidbody2D, collider, Animator in "idle",
// SpriteRenderer, its point/eye/ground children, warn, txt and the Player, with inspector values.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class EnemyScenes
{
    public const int Level = 5;
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static readonly Dictionary<string, Type> Kinds = new Dictionary<string, Type>
    { ["bald"] = typeof(Bald), ["cucumber"] = typeof(cucumber), ["guy"] = typeof(GUY), ["capatin"] = typeof(capatin), ["whale"] = typeof(whale) };

    static readonly Dictionary<string, Vector3> points = new Dictionary<string, Vector3>
    {
        ["point"] = new Vector3(0, -0.25f), ["supereye"] = new Vector3(0, -0.25f), ["groundpoint"] = new Vector3(0, -0.5f),
        ["checkpoint"] = new Vector3(0, 0.5f), ["lefteye"] = new Vector3(-0.35f, -0.25f), ["righteye"] = new Vector3(0.35f, -0.25f),
        ["LeftGround"] = new Vector3(-0.4f, -0.5f), ["RightGround"] = new Vector3(0.4f, -0.5f),
        ["left"] = new Vector3(-0.4f, 0.5f), ["right"] = new Vector3(0.4f, 0.5f),
        ["leftarmcheck"] = new Vector3(-0.45f, 0), ["rightarmcheck"] = new Vector3(0.45f, 0),
        ["leftpickpoint"] = new Vector3(-0.5f, 0.5f), ["rightpickpoint"] = new Vector3(0.5f, 0.5f), ["shoot1"] = new Vector3(0.6f, 0.3f),
    };

    /// <summary>The inspector values; each kind has the ones its script declares.</summary>
    static Dictionary<string, object> Values(string kind, GameObject playerGo) => new Dictionary<string, object>
    {
        ["Player"] = playerGo, ["speed"] = 2f, ["CurrentSpeed"] = 2f, ["radius"] = kind == "capatin" ? 4f : kind == "bald" ? 0.5f : 1f,
        ["itemradius"] = 0.5f, ["distance"] = 5f, ["checkradius"] = 5f, ["groundradius"] = 0.1f, ["attackdistance"] = 1f,
        ["forcex"] = 45f, ["throwdir"] = new Vector2(5, 3), ["anglex"] = 300f, ["jumpdistance"] = 2f,
        ["jumpforce"] = 1000f, ["strongforce"] = 1200f, ["jumpradius"] = 3f, ["iscanjump"] = true,
        ["laymask"] = (LayerMask)LayerMask.GetMask("enemy"), ["tilelaymask"] = (LayerMask)LayerMask.GetMask("ground", "tile"),
        ["playermask"] = (LayerMask)LayerMask.GetMask("player"), ["wallmask"] = (LayerMask)LayerMask.GetMask("wall"),
        ["B"] = Scenes.Bomb(),
    };

    public static MonoBehaviour Enemy(string kind, Vector3 at, GameObject playerGo)
    {
        GameObject go = Host.Make(kind, at, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), Kinds[kind]);
        go.tag = kind;
        go.layer = LayerMask.NameToLayer("Water");
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f);
        go.GetComponent<Rigidbody2D>().gravityScale = 6;
        go.GetComponent<Animator>().Play("idle");
        var e = (MonoBehaviour)go.GetComponent(Kinds[kind]);
        foreach (var v in Values(kind, playerGo))
            if (e.GetType().GetField(v.Key, Any) != null) Host.Set(e, v.Key, v.Value);
        Host.Fill(e);
        foreach (var p in points)
            if (e.GetType().GetField(p.Key, Any)?.GetValue(e) is Transform t) t.localPosition = p.Value;
        return e;
    }

    /// <summary>Loads a level (ground, the player, the enemy, at the origin or where given) at a build index and runs its first frame.</summary>
    public static MonoBehaviour Load(string kind, int index = Level, float playerX = -8f, string name = "level", Action more = null, Vector3 at = default)
    {
        MonoBehaviour e = null;
        SceneManager.AddScene(index, name, () =>
        {
            Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(40, 1), "ground");
            e = Enemy(kind, at, Scenes.Player(new Vector3(playerX, 0, 0)).gameObject);
            more?.Invoke();
        });
        SceneManager.LoadScene(index);
        Engine.Frame();
        Engine.Frame();
        return e;
    }

    /// <summary>A bomb the player placed, resting at x on the ground (or at y); fuse (bomb.t) and
    /// lifetime (bombdestroy.cur) already burnt for the given seconds.</summary>
    public static GameObject Bomb(float x, float burnt = 0f, float y = -0.25f)
    {
        GameObject b = UnityEngine.Object.Instantiate(Scenes.Bomb(), new Vector3(x, y, 0), Quaternion.identity);
        b.GetComponent<bomb>().t = burnt;
        b.GetComponent<bombdestroy>().cur = burnt;
        return b;
    }

    /// <summary>The host calls an animation event on the enemy, as its clip would.</summary>
    public static void Event(MonoBehaviour e, string method) => e.GetType().GetMethod(method).Invoke(e, null);

    /// <summary>Runs until the enemy's Animator sets the parameter, then plays the state of that name
    /// and calls the clip's event, as the controller and the clip would.</summary>
    public static void Plays(MonoBehaviour e, string state, string method)
    {
        Animator a = e.GetComponent<Animator>();
        RunUntil(() => a.GetBool(state), a: a);
        a.Play(state);
        Event(e, method);
    }

    /// <summary>Runs frames until done, playing the enemy's controller (if given): "run" while its
    /// "speed" is up, "idle" again once it drops.</summary>
    public static void RunUntil(Func<bool> done, float max = 3f, Animator a = null)
    {
        for (int i = 0; i < max * 60 && !done(); i++)
        {
            bool run = a && a.GetFloat("speed") > 0.5f;
            if (run && a.GetCurrentAnimatorStateInfo(0).IsName("idle")) a.Play("run");
            else if (a && !run && a.GetCurrentAnimatorStateInfo(0).IsName("run")) a.Play("idle");
            Engine.Frame();
        }
        if (!done()) throw new Exception("not reached in " + max + " s");
    }

    /// <summary>The kind's hit counter and its "not stunned" flag, static on explisionforce.</summary>
    public static float Count(string kind) => Convert.ToSingle(typeof(explisionforce).GetField(Counter(kind)).GetValue(null));
    public static void SetCount(string kind, float v) => typeof(explisionforce).GetField(Counter(kind)).SetValue(null, v);
    static string Counter(string kind) => kind == "bald" ? "baldsum" : kind == "capatin" ? "capsum" : kind + "sum";
    public static bool Flag(string kind) => (bool)typeof(explisionforce).GetField(
        new Dictionary<string, string> { ["bald"] = "bal", ["cucumber"] = "cum", ["guy"] = "guy", ["capatin"] = "cap", ["whale"] = "wha" }[kind]).GetValue(null);
}
