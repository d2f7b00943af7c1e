// Story, tutorials and cameras (jobs G6, G7, G8, G10): each script in a small scene built as its
// scene holds it, flags set as the story before it leaves them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test builds only the objects its script reads and sets the statics the story before it
/// leaves. It then reads panels, flags, Animator parameters and positions at set times.
/// </summary>
public class StoryTests : GameTest
{
    /// <summary>
    /// The field is read by name through reflection, so Panels works for any script's public
    /// GameObject fields. An unknown name makes GetField return null, and the GetValue call then
    /// throws.
    /// </summary>
    static GameObject Panel(MonoBehaviour s, string name) => (GameObject)s.GetType().GetField(name).GetValue(s);

    /// <summary>Runs the scene to each time (from its start) and checks that just the named panels
    /// (of all those the steps name) show then.</summary>
    static void Panels(MonoBehaviour s, params (float at, string shown)[] steps)
    {
        // all collects every panel name used in any step, without duplicates. At each step, the
        // names expected to show are compared with those actually active, both in all's order. For
        // example, steps (3, "pause") and (8, "pause pausemenu") give all = pause, pausemenu, and
        // at 8 both must be active.
        string[] all = steps.SelectMany(x => x.shown.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Distinct().ToArray();
        foreach (var (at, shown) in steps)
        {
            // Time.time counts from the engine reset, so this runs to the step's time measured
            // from the start. Steps must come in rising order. A later call to Panels continues
            // from the current time.
            Engine.Run(at - Time.time);
            // Splitting "" yields one empty entry, which matches no name, so an empty step means
            // no panel shows. The time prefix marks which step failed.
            Assert.Equal(at + ": " + string.Join(" ", all.Where(shown.Split(' ').Contains)), at + ": " + string.Join(" ", all.Where(n => Panel(s, n).activeSelf)));
        }
    }

    static T Make<T>() where T : MonoBehaviour => Host.Make(typeof(T).Name, Vector3.zero, typeof(T)).GetComponent<T>();

    /// <summary>
    /// Doll has only an Animator and a renderer and no body, so the scripts that drive it move its
    /// transform directly.
    /// </summary>
    static GameObject Doll(Vector3 at) => Host.Make("player", at, typeof(Animator), typeof(SpriteRenderer));
    static Transform Spot(float x) => Host.Make("spot", new Vector3(x, 0, 0)).transform;
    static GameObject Door() => Host.Make("door", new Vector3(9, 0, 0), typeof(Animator));
    static void Ground() => Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(40, 1), "ground");

    /// <summary>The tutorials' player: a body that their scripts walk, tagged and layered as the player.</summary>
    static GameObject Body(Vector3 at, params Type[] more)
    {
        // Body has a real body under gravity 4 and a 0.8 × 1 collider, so it can stand on the
        // ground and on tiles.
        GameObject go = Host.Make("player", at, new[] { typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(SpriteRenderer) }.Concat(more).ToArray());
        go.tag = "player";
        go.layer = LayerMask.NameToLayer("player");
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f);
        go.GetComponent<Rigidbody2D>().gravityScale = 4;
        return go;
    }

    [Fact]
    public void G6_EndingShakesWaitsForTheCaptionThenTheFiveVanishAndThePlayerWalksOutFollowed()
    {
        // The ending's player stands at y = -3, next to the door at (8, -3) and the end point at
        // (10, -3).
        GameObject pl = Doll(new Vector3(0, -3, 0));
        GameObject cam = Host.Make("camera", new Vector3(0, 0, -10), typeof(Camera), typeof(Animator),
            typeof(CameraShake), typeof(camerasize), typeof(camerasmall), typeof(CAMERAFOLLOW));
        camerasize size = Host.Fill(cam.GetComponent<camerasize>());
        size.Player = pl.transform;
        size.canvas1.SetActive(true);
        CAMERAFOLLOW follow = cam.GetComponent<CAMERAFOLLOW>();
        (follow.player, follow.Margin, follow.smoothing, follow.min, follow._max) = (pl, Vector2.one, new Vector2(5, 5), new Vector3(-20, 0), new Vector3(20, 20));
        // The follow camera starts off. The test expects the ending to switch it on.
        follow.enabled = false;
        Host.Make("caption", Vector3.zero, typeof(font));
        disappear d = Host.Make("ending", Vector3.zero, typeof(disappear)).GetComponent<disappear>();
        GameObject[] five = new[] { "capatin", "bald", "cucumber", "whale", "guy" }.Select(n => Host.Make(n, Vector3.zero)).ToArray();
        (d.capatin, d.bald, d.cucumber, d.whale, d.guy) = (five[0], five[1], five[2], five[3], five[4]);
        (d.door, d.Player, d.end) = (Host.Make("door", new Vector3(8, -3, 0), typeof(Animator)), pl, Host.Make("end", new Vector3(10, -3, 0)));
        // The door starts hidden, and the ending is expected to show it.
        d.door.SetActive(false);
        Host.Fill(d);
        // Fill gives the ending its point light, and the same object is handed to camerasmall.
        cam.GetComponent<camerasmall>().pointlight = d.pointlight;

        // At 3 s the camera is shaken off its start and canvas1 still shows, but the five
        // characters have not been removed yet.
        Engine.Run(3f);
        Assert.True(cam.transform.position != new Vector3(0, 0, -10) && size.canvas1.activeSelf);
        Assert.False(camerasize.isdestory || size.canvas2.activeSelf);
        // By 5.1 s isdestory is set, canvas2 replaces canvas1 and the five are hidden. By 7.4 s
        // the door shows and the five are destroyed.
        Engine.Run(2.1f);
        Assert.True(camerasize.isdestory && size.canvas2.activeSelf);
        Assert.False(size.canvas1.activeSelf || five.Any(c => c.activeSelf));
        Engine.Run(2.3f);
        Assert.True(d.door.activeSelf && five.All(c => !c));
        // By 11.4 s isgo is set, the door is open and the light is on. The player is expected
        // within 0.75 of the door and standing still, and the follow camera is on with _min.y at
        // -5 and "small" set, following down and right.
        Engine.Run(4f);
        Assert.True(disappear.isgo && d.door.GetComponent<Animator>().GetBool("open") && d.pointlight.activeSelf);
        Assert.True(Vector2.Distance(pl.transform.position, d.door.transform.position) < 0.75f);
        Assert.Equal(0f, pl.GetComponent<Animator>().GetFloat("speed"));
        Assert.True(follow.enabled && CAMERAFOLLOW._min.y == -5 && cam.GetComponent<Animator>().GetBool("small"));
        Assert.True(cam.transform.position.x > 5 && cam.transform.position.y < -1.5f);
    }

    [Theory]
    [InlineData(typeof(playercamerafollow), "player")]
    [InlineData(typeof(bosscamerafollow), "capatin")]
    [InlineData(typeof(shipcamerafollow), "ship")]
    [InlineData(typeof(CAMERAFOLLOW), "player")]
    public void G10_FollowCameraMovesOnlyOutsideTheMarginAndStaysInBounds(Type kind, string tag)
    {
        // The target at (1, 1) is inside the 2-unit margin, so the camera is expected to stay at
        // its start.
        GameObject target = Host.Make("target", new Vector3(1, 1, 0));
        target.tag = tag;
        MonoBehaviour f = (MonoBehaviour)Host.Make("camera", new Vector3(0, 0, -10), typeof(Camera), kind).GetComponent(kind);
        Host.Set(f, "Margin", new Vector2(2, 2));
        Host.Set(f, "smoothing", new Vector2(5, 5));
        if (kind != typeof(bosscamerafollow)) // the boss camera sets its own bounds, x -20..10, y -20..20
        {
            // CAMERAFOLLOW's lower bound is written through "min", and G6 reads its static _min.
            // The other cameras take "_min" directly.
            Host.Set(f, kind == typeof(CAMERAFOLLOW) ? "min" : "_min", new Vector3(-20, -20));
            Host.Set(f, "_max", new Vector3(10, 20));
        }
        // Only these two are given the target through a "player" field. The boss and ship cameras
        // get it only through the tag set above.
        if (kind == typeof(playercamerafollow) || kind == typeof(CAMERAFOLLOW)) Host.Set(f, "player", target);
        Transform cam = f.transform;

        Engine.Run(1f);
        Assert.Equal(new Vector3(0, 0, -10), cam.position);
        target.transform.position = new Vector3(30, -30, 0);
        Engine.Frame();
        // In the first frame the camera moves only part of the way toward (30, -30).
        Assert.True(cam.position.x > 0 && cam.position.x < 5 && cam.position.y < 0);
        Engine.Run(3f);
        // After 3 s it is held at the bounds: x at the maximum of 10 and y at the minimum of -20.
        Assert.Equal(new Vector3(10, -20, -10), cam.position);
    }

    [Fact]
    public void G10_CameraShakeMovesTheCameraWhileSetAndStopsWhenTimeRunsOutOrItIsCleared()
    {
        Vector3 at = new Vector3(1, 2, -10);
        GameObject cam = Host.Make("camera", at, typeof(Camera), typeof(CameraShake));
        CameraShake.isshakeCamera = true;
        CameraShake.shakeTime = 1f;
        // Fifty frames are sampled. Nearly all positions differ, and every one stays within 0.15
        // of the start.
        var seen = Enumerable.Range(0, 50).Select(_ => { Engine.Frame(); return cam.transform.position; }).ToList();
        Assert.True(seen.Distinct().Count() > 40 && seen.All(p => Vector3.Distance(p, at) < 0.15f));
        // By then the one-second shakeTime has run out, the flag is cleared and the camera is
        // exactly back at its start.
        Engine.Run(0.25f);
        Assert.False(CameraShake.isshakeCamera);
        Assert.True(cam.transform.position == at);

        // shake() starts the shake again, and clearing the flag puts the camera back on the next
        // frame.
        cam.GetComponent<CameraShake>().shake();
        Engine.Frame();
        Assert.True(cam.transform.position != at);
        CameraShake.isshakeCamera = false;
        Engine.Frame();
        Assert.True(cam.transform.position == at);
    }

    [Fact]
    public void G7_EnemytipWalksThePlayerToTheEndOnceTheBlastedEnemyIsGone()
    {
        Ground();
        GameObject pl = Doll(new Vector3(-6, 0, 0));
        GameObject enemy = Host.Make("bald", new Vector3(4, 0, 0), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator));
        enemy.tag = "bald";
        enemy.layer = LayerMask.NameToLayer("Water");
        // The enemy carries a trigger child on the "point" layer, and checkenemy holds the door it
        // opens.
        GameObject point = Host.Child(enemy, "point", Vector3.zero).gameObject;
        point.layer = LayerMask.NameToLayer("point");
        point.AddComponent<BoxCollider2D>().isTrigger = true;
        GameObject door = Door();
        Host.Make("checkenemy", Vector3.zero, typeof(checkenemy)).GetComponent<checkenemy>().door = door;
        enemytip tip = Make<enemytip>();
        (tip.enemy, tip.player, tip.end, tip.speed) = (enemy, pl, Spot(3), 3f);
        EnemyScenes.Bomb(3, bomb.time - 0.5f);

        // Within 4.5 s the blast from EnemyScenes.Bomb removes the enemy, checkenemy.isnone is set
        // and the door opens. The player has not moved yet.
        Engine.Run(4.5f);
        Assert.True(!enemy && checkenemy.isnone && door.GetComponent<Animator>().GetBool("open"));
        Assert.Equal(-6f, pl.transform.position.x);
        // Five seconds later the player has walked to the end at x = 3 and is idle.
        Engine.Run(5f);
        Assert.InRange(pl.transform.position.x, 2.5f, 3f);
        Assert.True(pl.GetComponent<Animator>().GetBool("idle") && !pl.GetComponent<Animator>().GetBool("run"));
    }

    [Fact]
    public void G7_Enemytip1JumpsOntoTheTileDropsThroughItAndWalksToTheOpenDoor()
    {
        Ground();
        // The tile is centred at y = 2 and is 0.2 thick, so standing on it puts the body's centre
        // above 2.5.
        GameObject tile = Host.Box("tile", "tile", new Vector3(4, 2, 0), new Vector2(3, 0.2f), "tile");
        GameObject pl = Body(Vector3.zero, typeof(enemytip1));
        enemytip1 tip = pl.GetComponent<enemytip1>();
        (tip.player, tip.putend, tip.end, tip.door, tip.g1, tip.force, tip.t) = (pl, Spot(4), Spot(10), Door(), new[] { tile }, 1000f, 0.15f);
        tip.checkpoint = Host.Child(pl, "checkpoint", new Vector3(0, -0.5f, 0)).gameObject;
        Host.Fill(tip);

        // By 6.5 s the body is up on the tile with image2 showing. By 10 s it has dropped back to
        // the ground near putend (x = 4) with its collider on again and image1 showing.
        Engine.Run(6.5f);
        Assert.True(pl.transform.position.y > 2.5f && tip.image2.activeSelf);
        Engine.Run(3.5f);
        Assert.True(pl.transform.position.y < 0.1f && tip.image1.activeSelf && pl.GetComponent<Collider2D>().enabled);
        Assert.InRange(pl.transform.position.x, 3.5f, 4f);
        // By 14 s it is at the end point x = 10, with image3 showing and the door open.
        Engine.Run(4f);
        Assert.True(Vector2.Distance(pl.transform.position, tip.end.position) < 0.75f && tip.image3.activeSelf);
        Assert.True(tip.door.GetComponent<Animator>().GetBool("open"));
    }

    [Fact]
    public void G7_Enemytip2PlacesABombDiesRevivesInvulnerableAndWalksOutToTheEndCanvas()
    {
        Ground();
        GameObject pl = Body(Vector3.zero);
        enemytip2 tip = Make<enemytip2>();
        (tip.player, tip.Enemy, tip.bomb, tip.put, tip.end, tip.door, tip.speed) = (pl, Doll(new Vector3(-8, 0, 0)), Scenes.Bomb(), Spot(2), Spot(8), Door(), 3f);
        Host.Fill(tip);
        Func<bool> dead = () => pl.GetComponent<Animator>().GetBool("dead");

        // By 6.5 s exactly one live bomb has been placed. The player dies within 7 s more while
        // standing near the put point at x = 2.
        Engine.Run(6.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("on"));
        EnemyScenes.RunUntil(dead, 7f);
        Assert.InRange(pl.transform.position.x, 1.5f, 2f);
        // About 2 s later it is alive again, with enemytip2.iswudi set and the bar showing. Four
        // seconds after that, both bodies are hidden, endcanvas shows and the door is open.
        Engine.Run(2.1f);
        Assert.True(!dead() && enemytip2.iswudi && tip.bar.activeSelf);
        Engine.Run(4f);
        Assert.True(!pl.activeSelf && tip.endcanvas.activeSelf && !tip.Enemy.activeSelf && tip.door.GetComponent<Animator>().GetBool("open"));
        Assert.True(Vector2.Distance(pl.transform.position, tip.end.position) < 0.75f);
    }

    [Fact]
    public void G7_Enemytip2WalksOutOnceAndStopsAtTheDoorAlsoWhenTheBombKillsTheEnemy()
    {
        Ground();
        GameObject pl = Body(Vector3.zero);
        // Here a real "bald" enemy on the "Water" layer stands at x = 3, and the bomb kills it.
        GameObject enemy = Host.Make("bald", new Vector3(3, 0, 0), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(SpriteRenderer));
        enemy.tag = "bald";
        enemy.layer = LayerMask.NameToLayer("Water");
        enemytip2 tip = Make<enemytip2>();
        (tip.player, tip.Enemy, tip.bomb, tip.put, tip.end, tip.door, tip.speed) = (pl, enemy, Scenes.Bomb(), Spot(2), Spot(6), Door(), 3f);
        Host.Fill(tip);
        Animator ani = pl.GetComponent<Animator>();

        EnemyScenes.RunUntil(() => ani.GetBool("doorin"), 20f);
        Assert.True(!enemy && ani.GetBool("doorin"));
        float x = pl.transform.position.x;
        ani.SetBool("doorin", false); // the controller takes the trigger
        Engine.Run(1f);
        // After doorin is cleared, the player stays exactly where it stopped, and doorin is not
        // set again.
        Assert.Equal(x, pl.transform.position.x);
        Assert.False(ani.GetBool("doorin"));
        // About 2 s after reaching the door, the body is hidden and endcanvas shows.
        Engine.Run(1.1f);
        Assert.True(!pl.activeSelf && tip.endcanvas.activeSelf);
    }

    [Fact]
    public void G7_Enemytip3ShowsPauseMenuAndSaveThenRunsToTheEnd()
    {
        GameObject pl = Doll(Vector3.zero);
        enemytip3 tip = Make<enemytip3>();
        (tip.player, tip.end, tip.speed) = (pl, Spot(5), 3f);
        Host.Fill(tip);
        // The timeline is: nothing at 1 s, pause at 3, pausemenu added by 8, save added by 10, and
        // all off by 12.5. The player waits at x = 0 throughout and then reaches the end at 5
        // within 5 s.
        Panels(tip, (1f, ""), (3f, "pause"), (8f, "pause pausemenu"), (10f, "pause pausemenu save"), (12.5f, ""));
        Assert.Equal(0f, pl.transform.position.x);
        Engine.Run(5f);
        Assert.Equal(5f, pl.transform.position.x, 2);
        Assert.True(pl.GetComponent<Animator>().GetBool("idle") && !pl.GetComponent<Animator>().GetBool("run"));
    }

    [Theory]
    [InlineData(typeof(scene4display), typeof(START), "isblue", 3f)]
    [InlineData(typeof(scene6display), typeof(START), "isstar", 3.5f)]
    [InlineData(typeof(scene7display1), typeof(START), "isstar", 3.5f)]
    [InlineData(typeof(boxdestoy), typeof(START), "isblue", 3f)]
    [InlineData(typeof(csdoor), typeof(csdoor), "iscs", 5f)]
    public void G8_CaptionShowsOnceForItsTimeWhenItsFlagIsSet(Type script, Type owner, string flag, float time)
    {
        MonoBehaviour s = Host.Fill((MonoBehaviour)Host.Make("caption", Vector3.zero, script).GetComponent(script));
        Panels(s, (1f, ""));
        // Each flag is a static field, so it is set by name on its owner type. The test expects
        // nothing before the flag.
        owner.GetField(flag).SetValue(null, true);
        // With the flag set at 1 s, the canvas is expected from 1.1 to time + 0.9 and gone from
        // time + 1.1 on, and it does not come back. For csdoor (time 5) that means shown 1.1 to
        // 5.9 and hidden from 6.1.
        Panels(s, (1.1f, "canvas"), (time + 0.9f, "canvas"), (time + 1.1f, ""), (time + 4f, ""));
        Assert.True(script != typeof(boxdestoy) || boxdestoy.isdestroy);
    }

    [Fact]
    public void G8_SdisplayShowsItsThirteenPanelsWithThePlayerHeldThenFadesAndOpensTheDoor()
    {
        sdisplay s = Make<sdisplay>();
        (s.player, s.door, s.a, s.c) = (Scenes.Player(Vector3.zero).gameObject, Door(), Doll(Vector3.zero), Doll(Vector3.zero));
        Host.Fill(s);
        // canvas through canvas10 are expected one at a time, at 2, 6, … 42 s (i × 4 + 2).
        // Meanwhile a and b are opaque and the player's script is off.
        Panels(s, Enumerable.Range(0, 11).Select(i => (i * 4 + 2f, i == 0 ? "canvas" : "canvas" + i)).ToArray());
        Assert.True(s.a.GetComponent<SpriteRenderer>().color.a > 0.9f && s.b.color.a > 0.9f && !s.player.GetComponent<player>().enabled);
        // canvas11 at 46 s comes with the door open and c faded below half.
        Panels(s, (46f, "canvas11"));
        Assert.True(s.door.GetComponent<Animator>().GetBool("open") && s.c.GetComponent<SpriteRenderer>().color.a < 0.5f);
        // canvas12 at 49 s is the last panel. By 51 s nothing shows, the door is closed and the
        // player is enabled again.
        Panels(s, (49f, "canvas12"), (51f, ""));
        Assert.True(!s.door.GetComponent<Animator>().GetBool("open") && s.player.GetComponent<player>().enabled);
    }

    [Fact]
    public void G8_Scene7displayShowsTheCompanionsPickTalkThenHoldsItAndTheAllClearTalk()
    {
        Ground();
        Scenes.Player(new Vector3(-3, 0, 0));
        GameObject blue = Host.Make("blue", Vector3.zero, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(cwmove));
        blue.tag = "blue";
        Host.Fill(blue.GetComponent<cwmove>());
        scene7display s = Host.Fill(Make<scene7display>());
        Panels(s, (1f, ""));
        // Nothing shows until both flags are set at 1 s. Then canvas to canvas4 follow three
        // seconds apart, from 2 to 13, and none show at 16.
        cwmove.isscene7pick = START.isconfirm = true;
        Panels(s, (2f, "canvas"), (4f, "canvas1"), (7f, "canvas2"), (10f, "canvas3"), (13f, "canvas4"), (16f, ""));
        // After that talk, iscwtonew is set and the companion is held: cwmove is off and its speed
        // is 0.
        Assert.True(scene7display.iscwtonew && !blue.GetComponent<cwmove>().enabled && blue.GetComponent<Animator>().GetFloat("speed") == 0);
        // Setting isnone and isblue brings canvas5 at 17 and canvas6 at 20, and none show at 23.
        checkenemy.isnone = START.isblue = true;
        Panels(s, (17f, "canvas5"), (20f, "canvas6"), (23f, ""));
    }

    [Fact]
    public void G8_Scene7display2TalksWithoutACompanionUntilCancelThenShowsTheRestAndLeavesWithOne()
    {
        // Scenes.Menu provides the START object that the cancel call below finds.
        Scenes.Menu();
        scene7display2 s = Host.Fill(Make<scene7display2>());
        // canvas1 shows from 5 s and is still up at 8 s, until cancel is pressed.
        Panels(s, (3f, "canvas"), (5f, "canvas1"), (8f, "canvas1"));
        Object.FindObjectOfType<START>().cancel();
        Panels(s, (9f, "canvas2"), (13f, "canvas3 image"), (16f, ""));
        // Once a companion is set with isblue, the display hides its own object on the next frame.
        START.isblue = true;
        Engine.Frame();
        Assert.False(s.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void G8_Scene7tipAsksOnceTheCompanionIsHeldAndAnswersNeedOrNoNeed(bool need)
    {
        START menu = Host.Fill(Make<START>());
        scene7tip s = Host.Fill(Make<scene7tip>());
        s.time = 2f;
        Panels(s, (1f, ""));
        // Nothing shows before iscwtonew is set. With it set at 1 s, canvas shows by 2.5 s.
        scene7display.iscwtonew = true;
        Panels(s, (1.5f, ""), (2.5f, "canvas"));
        if (need)
        {
            // IsNeed brings canvas1 and canvas4. After the captain's hit, canvas3 shows, then
            // nothing by 7 s, and iscwtonew is cleared.
            menu.IsNeed();
            Panels(s, (3f, "canvas1 canvas4"));
            explisionforce.isblood = false; // the captain's first hit in this scene
            Panels(s, (4f, "canvas3"), (7f, ""));
            Assert.False(scene7display.iscwtonew);
        }
        else
        {
            // IsNoNeed brings canvas2 instead, and nothing shows by 7 s.
            menu.IsNoNeed();
            Panels(s, (3f, "canvas2"), (7f, ""));
        }
    }

    [Theory]
    [InlineData(false, true, false, true)]
    [InlineData(true, false, false, true)]
    [InlineData(true, true, false, false)]
    [InlineData(false, false, true, false)]
    public void G8_DirecttipShowsWithoutTheChosenCompanionOrAnyCompanionUnlessTheCaptainHitsCount(bool cw, bool blue, bool personblood, bool shown)
    {
        (START.cw, START.isblue, capatin.ispersonblood) = (cw, blue, personblood);
        directtip d = Host.Fill(Make<directtip>());
        // The tip is switched on first and must still show after 0.5 s only in the first two rows:
        // exactly one of cw and isblue set, with ispersonblood off. With both set, or with neither
        // set and ispersonblood on, it is hidden.
        d.tip.SetActive(true);
        Engine.Run(0.5f);
        Assert.Equal(shown, d.tip.activeSelf);
    }

    [Fact]
    public void G8_FontfadeAndCanvasfadeFadeInThenFadeOutClearTheAllClearAndCanvasfadeLoadsTheNextScene()
    {
        // The canvasfade is built by the scene 5 loader, so its scene is the one it later leaves.
        // The fontfade is added after the load.
        SceneManager.AddScene(5, "level", () => Host.Fill(Make<canvasfade>()));
        SceneManager.AddScene(6, "next", () => { });
        SceneManager.LoadScene(5);
        Engine.Frame();
        fontfade f = Host.Fill(Make<fontfade>());
        canvasfade c = Object.FindObjectOfType<canvasfade>();
        // Both fade in from black at their own rates: canvasfade is at about half after 0.5 s,
        // fontfade at about three quarters. By 2.1 s both are clear, and fontfade's green is 0.4.
        Engine.Run(0.5f);
        Assert.InRange(c.black.color.a, 0.4f, 0.6f);
        Assert.InRange(f.black.color.a, 0.7f, 0.8f);
        Engine.Run(1.6f);
        Assert.True(c.black.color.a <= 0 && f.black.color.a <= 0 && f.black.color.g == 0.4f);
        checkenemy.isnone = true;
        // fontfade.fadeout darkens again. isnone stays set until the fade is nearly done and is
        // cleared within 2.1 s.
        f.fadeout();
        Engine.Run(1.5f);
        Assert.True(checkenemy.isnone && f.black.color.a > 0.7f);
        Engine.Run(0.6f);
        Assert.False(checkenemy.isnone);
        checkenemy.isnone = true;
        // canvasfade.fadeout keeps scene 5 at 0.5 s, loads the next scene by 1.1 s and clears
        // isnone.
        c.fadeout();
        Engine.Run(0.5f);
        Assert.Equal("level", SceneManager.GetActiveScene().name);
        Engine.Run(0.6f);
        Assert.Equal("next", SceneManager.GetActiveScene().name);
        Assert.False(checkenemy.isnone);
    }

    [Fact]
    public void G8_HalloweenfadeinFadesTheTitleAfterAWaitThenShowsTheSlideAndTheDialogsInTurn()
    {
        Halloweenfadein h = Make<Halloweenfadein>();
        // The three dialogs start hidden, and the slide image starts shown.
        h.dialog = new[] { Doll(Vector3.zero), Doll(Vector3.zero), Doll(Vector3.zero) };
        foreach (GameObject d in h.dialog) d.SetActive(false);
        Host.Fill(h).slideimage.SetActive(true);
        // At 2.4 s the title and image are still fully opaque, and the slide image is already
        // hidden.
        Engine.Run(2.4f);
        Assert.True(h.txt.color.a == 1 && h.ige.color.a == 1 && !h.slideimage.activeSelf);
        Engine.Run(2f); // halfway through the four-second fade
        Assert.InRange(h.txt.color.a, 0.45f, 0.6f);
        Assert.False(h.slideimage.activeSelf);
        // By 6.6 s the title is gone and the slide shows with the first dialog. Each later dialog
        // is added three seconds apart.
        Engine.Run(2.2f);
        Assert.True(h.txt.color.a <= 0 && h.ige.color.a <= 0 && h.slideimage.activeSelf && h.slidetest.activeSelf);
        Assert.Equal(new[] { true, false, false }, h.dialog.Select(d => d.activeSelf));
        Engine.Run(3f);
        Assert.Equal(new[] { true, true, false }, h.dialog.Select(d => d.activeSelf));
        Engine.Run(3f);
        Assert.All(h.dialog, d => Assert.True(d.activeSelf));
    }
}
