// The scenes the start uses, built as the game's scene files hold them: the host's part, since
// the scenes themselves are not in this repository. Build order: "START" (the menu) at 2, so
// that its start button's next build index is the first level, "scene7", at 3.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public const int MenuIndex = 2, FirstLevelIndex = 3;

    public static void AddAll()
    {
        SceneManager.AddScene(MenuIndex, "START", Menu);
        SceneManager.AddScene(FirstLevelIndex, "scene7", FirstLevel);
    }

    /// <summary>The menu: one canvas object holding START, whose buttons call its handlers.</summary>
    public static void Menu()
    {
        GameObject canvas = Host.Make("Canvas", Vector3.zero, typeof(AudioSource), typeof(START));
        Host.Fill(canvas.GetComponent<START>());
    }

    /// <summary>The first level: ground, the player and its bomb, and a Bald further right.</summary>
    public static void FirstLevel()
    {
        Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(40, 1), "ground");
        player p = Player(Vector3.zero);
        Bald(new Vector3(5.6f, 0, 0), p.gameObject);
    }

    /// <summary>A Bald as levels hold it: tagged "bald" on the enemies' layer ("Water", which blasts
    /// and the cold skill reach), body, collider, sprite, animator, its probe children (point at
    /// its centre, eyes and ground rays at its sides, feet, head) and the player it attacks.</summary>
    public static Bald Bald(Vector3 at, GameObject player)
    {
        GameObject go = Host.Make("bald", at, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(Bald));
        go.tag = "bald";
        go.layer = LayerMask.NameToLayer("Water");
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f);
        Bald b = go.GetComponent<Bald>();
        b.point = Host.Child(go, "point", Vector3.zero);
        b.checkpoint = Host.Child(go, "checkpoint", new Vector3(0, 0.5f, 0));
        b.groundpoint = Host.Child(go, "groundpoint", new Vector3(0, -0.5f, 0));
        b.LeftGround = Host.Child(go, "LeftGround", new Vector3(-0.4f, -0.5f, 0));
        b.RightGround = Host.Child(go, "RightGround", new Vector3(0.4f, -0.5f, 0));
        b.lefteye = Host.Child(go, "lefteye", new Vector3(-0.45f, 0.2f, 0));
        b.righteye = Host.Child(go, "righteye", new Vector3(0.45f, 0.2f, 0));
        b.left = Host.Child(go, "left", new Vector3(-0.4f, 0.5f, 0));
        b.right = Host.Child(go, "right", new Vector3(0.4f, 0.5f, 0));
        b.laymask = LayerMask.GetMask("enemy");
        b.tilelaymask = LayerMask.GetMask("ground", "tile");
        b.playermask = LayerMask.GetMask("player");
        Host.Set(b, "CurrentSpeed", 2f);
        Host.Set(b, "radius", 1f);
        Host.Set(b, "distance", 3f);
        Host.Set(b, "checkradius", 4f);
        Host.Set(b, "groundradius", 0.1f);
        b.attackdistance = 1f;
        b.jumpdistance = 2f;
        b.throwdir = new Vector2(6, 6);
        b.Player = player;
        Host.Fill(b);
        return b;
    }

    /// <summary>The bomb prefab as levels hold it: bomb, bombdestroy, explisionforce, Animator,
    /// Rigidbody2D, collider and checkpoint child, layer "enemy", tag "on".</summary>
    public static GameObject Bomb()
    {
        GameObject b = Host.Make("Bomb", Vector3.zero, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator),
            typeof(bomb), typeof(bombdestroy), typeof(explisionforce));
        b.layer = LayerMask.NameToLayer("enemy");
        b.tag = "on";
        b.GetComponent<CircleCollider2D>().radius = 0.25f;
        bomb bo = b.GetComponent<bomb>();
        bo.checkpoint = Host.Child(b, "checkpoint", new Vector3(0, -0.25f, 0));
        bo.radius = 0.5f;
        bo.groundradius = 0.1f;
        bo.groundlayerMask = LayerMask.GetMask("ground", "tile");
        explisionforce ex = b.GetComponent<explisionforce>();
        ex.laymask = LayerMask.GetMask("player", "enemy", "Water");
        ex.force = 10;
        Host.Fill(ex);
        return Engine.Prefab(b);
    }

    /// <summary>The player as levels hold it: tagged "player", body, collider, sprite, animator,
    /// its checkpoint/left/right children and the Bomb prefab.</summary>
    public static player Player(Vector3 at)
    {
        GameObject go = Host.Make("player", at, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(player));
        go.tag = "player";
        go.layer = LayerMask.NameToLayer("player");
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f);
        go.GetComponent<Rigidbody2D>().gravityScale = 4;
        player p = go.GetComponent<player>();
        p.checkpoint = Host.Child(go, "checkpoint", new Vector3(0, -0.5f, 0));
        p.left = Host.Child(go, "left", new Vector3(-0.7f, 0, 0));
        p.right = Host.Child(go, "right", new Vector3(0.7f, 0, 0));
        p.layerMask = LayerMask.GetMask("ground", "tile");
        p.gslay = LayerMask.GetMask("tile");
        p.radius = 0.1f;
        Host.Set(p, "force", 600f);
        p.attacktime = 5.75f;
        p.t = 0.3f;
        p.Bomb = Bomb();
        Host.Fill(p);
        return p;
    }
}
