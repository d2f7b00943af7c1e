// Jobs G1-G5 and G9: level clear, level exit, the ship intro, the boss reveal, the finale and the
// easter eggs, each script in a scene built as its level holds it (the host's part).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>Adds a level at a build index (ground, the player, the caller's objects) and loads it.</summary>
    static player Load(int index, Action<player> extras)
    {
        // extras runs inside the scene builder, so its objects exist before the single frame that
        // follows LoadScene; EnemyScenes.Load runs two.
        player p = null;
        SceneManager.AddScene(index, "level" + index, () =>
        {
            Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(400, 1), "ground");
            p = Scenes.Player(new Vector3(-4, 0, 0));
            extras(p);
        });
        SceneManager.LoadScene(index);
        Engine.Frame();
        return p;
    }

    /// <summary>A scene object with its script, the empty UI, audio and object fields filled.</summary>
    static T Make<T>(float x, float y = 0) where T : MonoBehaviour
        => Host.Fill(Host.Make(typeof(T).Name, new Vector3(x, y, 0), typeof(T)).GetComponent<T>());

    /// <summary>A one-unit trigger area (a door, an easter egg) holding its script at x.</summary>
    static T Trigger<T>(float x, params Type[] more) where T : MonoBehaviour
    {
        // Extra components are added first, then a one-unit BoxCollider2D made a trigger, then the
        // script.
        GameObject go = Host.Make(typeof(T).Name, new Vector3(x, 0, 0), more.Append(typeof(BoxCollider2D)).Append(typeof(T)).ToArray());
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return Host.Fill(go.GetComponent<T>());
    }

    static GameObject Actor(string name, float x, float y = 0)
        => Host.Make(name, new Vector3(x, y, 0), typeof(SpriteRenderer), typeof(Animator));

    /// <summary>The player walks (Horizontal axis) until it passes x, stops, or leaves the scene.</summary>
    static void Walk(player p, float x)
    {
        // dir is -1, 0 or 1; when x equals the current position it is 0, and the stop condition
        // holds at once.
        float dir = Math.Sign(x - p.transform.position.x);
        Input.SetAxis("Horizontal", dir);
        // Walking stops when the player is destroyed by a scene change, disabled (as G2 checks a
        // door does) or has passed x; from -4 to 5 that means x >= 5, within at most 10 s.
        EnemyScenes.RunUntil(() => !p || !p.enabled || (p.transform.position.x - x) * dir >= 0, 10);
        // The axis is zeroed so later frames don't keep walking.
        Input.SetAxis("Horizontal", 0);
    }

    /// <summary>A level's last enemy, as checkenemy and endpass count it: a collider on the "point" layer.</summary>
    static GameObject Enemy(float x) => Host.Box("enemy point", "point", new Vector3(x, 0, 0), Vector2.one);

    [Fact]
    public void G1_OnceNoPointIsLeftTheDoorOpensAndTheCoinsBurst()
    {
        GameObject enemy = null, door = null;
        checkenemy check = null;
        coloregg3 egg = null;
        Load(5, p =>
        {
            // The point at x = 60 is far from every other object; destroying it is what clears the
            // level.
            enemy = Enemy(60);
            door = Host.Make("door", new Vector3(8, 0, 0), typeof(Animator));
            check = Make<checkenemy>(0);
            check.door = door;
            egg = Make<coloregg3>(2, 2);
            GameObject coin = Host.Make("coin", Vector3.zero, typeof(Rigidbody2D), typeof(CircleCollider2D));
            coin.tag = "coin";
            egg.coin = Engine.Prefab(coin);
            egg.coinquantity = 3; egg.speed = 4; egg.time = 0.5f;
        });
        Animator d = door.GetComponent<Animator>();
        // For the first second, with the point still present, nothing opens and the egg's canvas
        // stays hidden.
        Engine.Run(1);
        Assert.False(checkenemy.isnone || d.GetBool("open") || egg.canvas.activeSelf);

        UnityEngine.Object.Destroy(enemy);
        Engine.Run(0.1f);
        // 0.1 s after the point is destroyed the door has both "open" and "o", isnone and no are
        // set, and the canvas is up.
        Assert.True(d.GetBool("open") && d.GetBool("o") && checkenemy.isnone && check.no && egg.canvas.activeSelf);
        // Single requires exactly one coin so far, above y 2 where the egg sits; 1.1 s later there
        // are three, matching coinquantity.
        Assert.True(GameObject.FindGameObjectsWithTag("coin").Single().transform.position.y > 2);
        Engine.Run(1.1f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("coin").Length);
        // The canvas is still up 5.7 s after the clear and gone within one more second.
        Engine.Run(4.5f);
        Assert.True(egg.canvas.activeSelf);
        Engine.Run(1);
        Assert.False(egg.canvas.activeSelf);
    }

    [Fact]
    public void G2_ThePlayerEnteringTheOpenDoorSavesAndCanvasfadeLoadsTheNextLevel()
    {
        // Build 6 is an empty scene that exists only as the next level to load.
        SceneManager.AddScene(6, "level6", () => { });
        canvasfade fade = null;
        player p = Load(5, pl =>
        {
            loadscenetrigger door = Trigger<loadscenetrigger>(3, typeof(Animator));
            door.Player = pl.gameObject;
            // This scene has no point, so checkenemy counts the level as cleared and sets up the
            // door.
            Make<checkenemy>(0).door = door.gameObject;
            fade = Make<canvasfade>(0);
        });
        // Both sums start at 2 so the later checks show the door resetting them to -1.
        explisionforce.baldsum = explisionforce.whalesum = 2;
        Walk(p, 5);
        Assert.False(p.enabled);
        // The saved "index" is the build index being left, 5.
        Assert.Equal(5f, PlayerPrefs.GetFloat("index"));
        Engine.Run(1.05f);
        Assert.True(p.GetComponent<Animator>().GetBool("doorin"));
        Assert.Equal(-1, explisionforce.baldsum);
        Assert.Equal(-1, explisionforce.whalesum);
        // At 2.55 s level5 is still active and canvasfade's black is above 0.3 alpha; by 3.15 s
        // level6 is active.
        Engine.Run(1.5f);
        Assert.Equal("level5", SceneManager.GetActiveScene().name);
        Assert.True(fade.black.color.a > 0.3f);
        Engine.Run(0.6f);
        Assert.Equal("level6", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InBuild16TheClearedLevelKeepsItsDoorShutAndTheShutDoorLetsNobodyOut()
    {
        SceneManager.AddScene(17, "level17", () => { });
        loadscenetrigger door = null;
        player p = Load(16, pl =>
        {
            door = Trigger<loadscenetrigger>(3, typeof(Animator));
            door.Player = pl.gameObject;
            Make<checkenemy>(0).door = door.gameObject;
            Make<canvasfade>(0);
        });
        Walk(p, 5);
        // In build 16 the level still counts as cleared, but the door gets neither "open" nor "o".
        Assert.True(checkenemy.isnone);
        Assert.False(door.GetComponent<Animator>().GetBool("open") || door.GetComponent<Animator>().GetBool("o"));
        // The player passes the door still enabled, nothing is saved, and 3.5 s later the scene is
        // unchanged.
        Assert.True(p.enabled);
        Assert.False(PlayerPrefs.HasKey("index"));
        Engine.Run(3.5f);
        Assert.Equal("level16", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void G2_Loadscenetrigger2OpensItsDoorAndLoadsPrivate2()
    {
        SceneManager.AddScene(20, "private2", () => { });
        loadscenetrigger2 door = null;
        player p = Load(5, pl => { door = Trigger<loadscenetrigger2>(3, typeof(Animator)); door.player = pl.gameObject; });
        // sum starts at 1 so the next checks show entering the door resets it to 0.
        explisionforce.sum = 1;
        Walk(p, 3);
        Assert.True(door.GetComponent<Animator>().GetBool("open"));
        Assert.Equal(0, explisionforce.sum);
        Engine.Run(1.05f);
        Assert.True(p.GetComponent<Animator>().GetBool("doorin"));
        // "doorin" is set after 1.05 s, and about a second later private2 is active with the
        // static isload set.
        Engine.Run(1);
        Assert.Equal("private2", SceneManager.GetActiveScene().name);
        Assert.True(loadscenetrigger2.isload);
    }

    /// <summary>The intro: the ship (tag "ship") carrying its crew A-D, snail, anchor and key sails in
    /// to the dock a; b is the harbour door; the camera follows the ship, its player camera waits.</summary>
    static switchscene Ship(player p)
    {
        switchscene s = Host.Make("switchscene", Vector3.zero, typeof(switchscene)).GetComponent<switchscene>();
        // The ship starts 20 units left of the dock a at the origin; the harbour door stands at x
        // = 3.
        s.ship = Actor("ship", -20);
        s.ship.tag = "ship";
        GameObject Aboard(string name, float x)
        {
            GameObject go = Actor(name, x);
            // worldPositionStays true keeps each crew member at the x it was given while it rides
            // the ship.
            go.transform.SetParent(s.ship.transform, true);
            return go;
        }
        s.A = Aboard("A", -20); s.B = Aboard("B", -20.5f); s.C = Aboard("C", -21); s.D = Aboard("D", -22);
        s.snail = Aboard("snail", -19); s.ancor = Aboard("ancor", -18); s.key = Aboard("key", -18.5f);
        s.a = Host.Make("a", Vector3.zero).transform;
        s.b = Actor("door", 3).transform;
        // The camera carries both follow scripts with the same margin, smoothing and bounds; the
        // player follow starts disabled.
        s.camera = Host.Make("camera", new Vector3(-20, 0, -10), typeof(shipcamerafollow), typeof(playercamerafollow));
        var ship = s.camera.GetComponent<shipcamerafollow>();
        var follow = s.camera.GetComponent<playercamerafollow>();
        ship.Margin = follow.Margin = Vector2.one;
        ship.smoothing = follow.smoothing = new Vector2(2, 2);
        ship._min = follow._min = new Vector3(-30, -10);
        ship._max = follow._max = new Vector3(30, 10);
        follow.player = p.gameObject;
        follow.enabled = false;
        s.speed = 5;
        s.Player = p.gameObject;
        return Host.Fill(s);
    }

    [Fact]
    public void G2_DooropenStopsTheIntroAndSetsTheDoorsO()
    {
        switchscene s = null;
        player p = Load(5, pl =>
        {
            s = Ship(pl);
            dooropen o = Trigger<dooropen>(2);
            o.door = s.b.gameObject;
            o.a = s.gameObject;
        });
        // Reaching the trigger at x = 2 must disable switchscene and set the door's "o".
        Walk(p, 2);
        Assert.False(s.enabled);
        Assert.True(s.b.GetComponent<Animator>().GetBool("o"));
    }

    [Fact]
    public void G3_TheShipIntroLandsTheCrewAndHandsTheCameraToThePlayer()
    {
        switchscene s = null;
        player p = Load(5, pl => s = Ship(pl));
        Transform cam = s.camera.transform;
        // canvas appears at 1 s, canvas1 replaces it at 5 s, and canvas2 is up at 9 s with the
        // ship still at -20.
        Engine.Run(1);
        Assert.True(s.canvas.activeSelf);
        Engine.Run(4);
        Assert.True(s.canvas1.activeSelf && !s.canvas.activeSelf);
        Engine.Run(4);
        Assert.True(s.canvas2.activeSelf);
        Assert.Equal(-20, s.ship.transform.position.x);
        // At 13 s the ship is between -19.9 and -10, the snail's "wind" and effect are on, and the
        // camera has moved right.
        Engine.Run(4);
        Assert.True(s.snail.GetComponent<Animator>().GetBool("wind") && s.effect.activeSelf);
        Assert.InRange(s.ship.transform.position.x, -19.9f, -10);
        Assert.True(cam.position.x > -19.9f);

        // When the door opens the ship is within half a unit of x = 0, and wind and effect are
        // off.
        EnemyScenes.RunUntil(() => s.b.GetComponent<Animator>().GetBool("open"), 5);
        Assert.Equal(0, s.ship.transform.position.x, 0.5f);
        Assert.False(s.effect.activeSelf || s.snail.GetComponent<Animator>().GetBool("wind"));
        // Within 12 s more the ship camera hands over to the player camera; by then A, B and C
        // have faded to zero alpha and D stands at x = 2.
        EnemyScenes.RunUntil(() => !s.camera.GetComponent<shipcamerafollow>().enabled, 12);
        Assert.True(s.camera.GetComponent<playercamerafollow>().enabled);
        Assert.True(new[] { s.A, s.B, s.C }.All(c => c.GetComponent<SpriteRenderer>().color.a <= 0));
        Assert.Equal(2, s.D.transform.position.x, 0.1f);
        float camX = cam.position.x;
        // 4.1 s later the ship, D and key are hidden, the camera has moved left, and the joystick
        // and button are shown.
        Engine.Run(4.1f);
        Assert.False(s.ship.activeSelf || s.D.activeSelf || s.key.activeSelf);
        Assert.True(cam.position.x < camX);
        Assert.True(s.joystick.activeSelf && s.button.activeSelf && !s.canvas5.activeSelf);
    }

    /// <summary>The boss scene: monsters a, b, c walk to marks A, B, C, then out of the door; d is
    /// the boss (tag "capatin", which bosscamerafollow follows); e fades in; the camera zooms.</summary>
    static win Win()
    {
        win w = Host.Make("win", Vector3.zero, typeof(win)).GetComponent<win>();
        w.a = Actor("a", -10); w.b = Actor("b", -11); w.c = Actor("c", -12);
        // Marks A, B and C are at x -2, -3 and -4, so a, b and c start 8 units left of their
        // marks.
        w.A = Host.Make("A", new Vector3(-2, 0, 0)).transform;
        w.B = Host.Make("B", new Vector3(-3, 0, 0)).transform;
        w.C = Host.Make("C", new Vector3(-4, 0, 0)).transform;
        w.door = Actor("door", 6).transform;
        w.d = Actor("boss", 2, -3);
        // The tag "capatin" is what bosscamerafollow follows.
        w.d.tag = "capatin";
        w.e = Actor("e", 2, -3);
        w.camera = Host.Make("camera", new Vector3(0, 0, -10), typeof(Animator), typeof(bosscamerafollow)).transform;
        var follow = w.camera.GetComponent<bosscamerafollow>();
        follow.Margin = Vector2.one;
        follow.smoothing = new Vector2(2, 2);
        return Host.Fill(w);
    }

    [Fact]
    public void G4_TheMonstersLeaveAndTheBossRevealRunsToTheControls()
    {
        win w = null;
        Load(5, p => { w = Win(); w.Player = p.gameObject; });
        // At 3.9 s a has reached mark A with its speed parameter at 0, and the boss camera is
        // still off.
        Engine.Run(3.9f);
        Assert.True(w.canvas.activeSelf);
        Assert.Equal(-2, w.a.transform.position.x, 0.01f);
        Assert.Equal(0, w.a.GetComponent<Animator>().GetFloat("speed"));
        Assert.False(w.camera.GetComponent<bosscamerafollow>().enabled);

        // Each stage gets its own limit: the door opens with a facing back, the static isclose
        // closes it, then bgm2 replaces bgm1 and the camera zooms ("small") and follows.
        EnemyScenes.RunUntil(() => w.isbecomeblack, 8);
        Assert.True(w.door.GetComponent<Animator>().GetBool("open") && w.a.GetComponent<SpriteRenderer>().flipX);
        EnemyScenes.RunUntil(() => win.isclose, 6);
        Assert.True(w.bgm1.isPlaying && w.bgm3.isPlaying && !w.door.GetComponent<Animator>().GetBool("open"));
        EnemyScenes.RunUntil(() => w.bgm2.isPlaying, 7);
        Assert.False(w.bgm1.isPlaying);
        Assert.True(w.camera.GetComponent<Animator>().GetBool("small") && w.camera.GetComponent<bosscamerafollow>().enabled);

        // Within 40 s canvas13 is up and the camera sits exactly on the boss at (2, -3), keeping z
        // = -10.
        EnemyScenes.RunUntil(() => w.canvas13.activeSelf, 40);
        Assert.Equal(new Vector3(2, -3, -10), w.camera.position);
        Assert.True(w.d.GetComponent<Animator>().GetBool("BRIGHT") && w.door.GetComponent<Animator>().GetBool("o"));
        Assert.True(w.joy.activeSelf && w.bgm3.isPlaying && !w.bgm2.isPlaying && !w.e.activeSelf);
        Assert.True(new[] { w.a, w.b, w.c }.All(m => m.GetComponent<SpriteRenderer>().color.a <= 0));
    }

    [Fact]
    public void G5_TheFinaleLowersTheBookAndItsPickupLoadsWin()
    {
        // Build 30, "win", is the empty scene the book pickup loads.
        SceneManager.AddScene(30, "win", () => { });
        endpass end = null;
        GameObject enemy = null;
        player p = Load(5, pl =>
        {
            enemy = Enemy(20);
            // These four objects are made so endpass can find them by name; two are checked to be
            // gone after the glisten.
            foreach (string n in new[] { "Point Light 2D (7)", "Point Light 2D (6)", "1 (2)", "1 (3)" }) Host.Make(n, Vector3.zero);
            end = Host.Make("endpass", Vector3.zero, typeof(endpass)).GetComponent<endpass>();
            end.book = Host.Make("book", new Vector3(0, 5, 0), typeof(SpriteRenderer));
            end.bookend = Host.Make("bookend", new Vector3(0, 1, 0)).transform;
            end.glight = Host.Make("glight", Vector3.zero, typeof(Animator));
            // The book starts at y 5 and is lowered towards bookend at y 1 at speed 2.
            end.speed = 2;
            Host.Fill(end);
        });
        // For 5 s, while the point at x = 20 exists, the canvas stays off.
        Engine.Run(5);
        Assert.False(end.canvas.activeSelf);
        UnityEngine.Object.Destroy(enemy);
        Engine.Run(4.5f);
        Assert.True(end.canvas.activeSelf);
        EnemyScenes.RunUntil(() => end.glight.GetComponent<Animator>().GetBool("glisten"), 13);
        Assert.Null(GameObject.Find("Point Light 2D (7)"));
        Assert.Null(GameObject.Find("1 (3)"));
        // Once CameraShake.isshakeCamera is set, lizi is on and the book is below y 1.5.
        EnemyScenes.RunUntil(() => CameraShake.isshakeCamera, 3);
        Assert.True(end.lizi.activeSelf && end.book.transform.position.y < 1.5f);
        Engine.Run(8.1f);
        Assert.False(end.canvas1.activeSelf);
        // UnityEngine.Object converts to false once destroyed, so this checks the book still
        // exists after canvas1 has gone.
        Assert.True(end.book);

        // The player walks from -4 to the book at x = 0; the next frame the book is gone and the
        // win audio, win and canvas2 are on.
        Walk(p, 0);
        Engine.Frame();
        Assert.False(end.book);
        Assert.True(end.winaudio.isPlaying && end.win.activeSelf && end.canvas2.activeSelf);
        // The win scene becomes active between 13.5 and 14 s after the pickup.
        Engine.Run(13.5f);
        Assert.Equal("level5", SceneManager.GetActiveScene().name);
        Engine.Run(0.5f);
        Assert.Equal("win", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void G9_Coloregg1ShowsItsDialogInBuilds7And9WhileThePlayerIsInside()
    {
        // Each build gets its own level: only 7 shows dialog, only 9 shows dialog1, and 8 shows
        // neither.
        foreach (int index in new[] { 7, 8, 9 })
        {
            coloregg1 egg = null;
            player p = Load(index, pl => egg = Trigger<coloregg1>(0));
            Walk(p, 0);
            Assert.Equal((index == 7, index == 9), (egg.dialog.activeSelf, egg.dialog1.activeSelf));
            // The trigger spans x -0.5 to 0.5, so walking to 3 leaves it and both dialogs must
            // hide.
            Walk(p, 3);
            Assert.False(egg.dialog.activeSelf || egg.dialog1.activeSelf);
        }
    }

    [Fact]
    public void G9_Coloregg2TurnsTheChickenOnBetween30And69Seconds()
    {
        coloregg2 egg = null;
        Load(5, p => egg = Make<coloregg2>(0));
        Engine.Run(29.8f);
        // The chicken is off at 29.8 s and must come on before Time.time reaches 69.2.
        Assert.False(egg.chicken.activeSelf);
        EnemyScenes.RunUntil(() => egg.chicken.activeSelf, 40);
        Assert.InRange(Time.time, 29.8f, 69.2f);
    }

    [Fact]
    public void G9_Coloregg4OpensScene7WhereCsdoorShowsItsCanvas5Seconds()
    {
        csdoor door = null;
        // scene7 is build index 3, and its csdoor exists only once that scene loads.
        SceneManager.AddScene(3, "scene7", () => door = Make<csdoor>(0));
        player p = Load(5, pl => Trigger<coloregg4>(2));
        // Walk ends when the scene change destroys the player; scene7 is active at once with
        // csdoor.iscs set.
        Walk(p, 2);
        Assert.Equal("scene7", SceneManager.GetActiveScene().name);
        Assert.True(csdoor.iscs);
        // One frame clears iscs and shows the canvas, which must stay up past 4.9 s and be gone by
        // 5.1 s.
        Engine.Frame();
        Assert.False(csdoor.iscs);
        Assert.True(door.canvas.activeSelf);
        Engine.Run(4.9f);
        Assert.True(door.canvas.activeSelf);
        Engine.Run(0.2f);
        Assert.False(door.canvas.activeSelf);
    }
}
