// The companions' jobs F1-F4: the blue or star companion follows the player (cwmove), chases and hits
// an enemy (starattack, starattack3), takes revenge on the player's killer (starattack1, starattack2,
// being), and plays its cutscenes (scene3display, scene4display1), each in a level built as it holds them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static EnemyScenes;

/// <summary>
/// Builds each level through SceneManager with the player and the companion, then steps frames and
/// checks position, animator values, canvases and static flags.
/// </summary>
public class CompanionTests : GameTest
{
    /// <summary>A level at a build index: ground, the player at x, and the scene's extras.</summary>
    static player Level(int index, float playerX, Action extras, float playerY = 0)
    {
        // Registers a builder for the index and then loads it. Two frames run before the player is
        // looked up by type, so each test starts from a scene that has already been stepped.
        SceneManager.AddScene(index, "level" + index, () =>
        {
            // The ground is 60 wide, spanning x -30 to 30, with its top at y -0.5.
            Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(60, 1), "ground");
            Scenes.Player(new Vector3(playerX, playerY, 0));
            // extras runs after the player exists, so builders can find it by its "player" tag, as
            // the Enemy calls do.
            extras();
        });
        SceneManager.LoadScene(index);
        Engine.Frame();
        Engine.Frame();
        return UnityEngine.Object.FindObjectOfType<player>();
    }

    /// <summary>A one-way tile: layer "UI" (what the companions' rays look for), tag "tile".</summary>
    static GameObject Tile(float x, float y, float width) => Host.Box("tile", "UI", new Vector3(x, y, 0), new Vector2(width, 0.2f), "tile");

    /// <summary>The companion as scenes hold it: tagged "blue" or "star", body, collider, animator, sprite,
    /// trail, cwmove (with its feet probe) and the scene's own scripts after it.</summary>
    static cwmove Companion(string tag, Vector3 at, params Type[] more)
    {
        // cwmove is added before the scripts in more, so those come after it on the object.
        GameObject go = Host.Make(tag, at, new[] { typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(SpriteRenderer),
            typeof(TrailRenderer), typeof(cwmove) }.Concat(more).ToArray());
        go.tag = tag;
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
        go.GetComponent<Rigidbody2D>().gravityScale = 4;
        cwmove cw = go.GetComponent<cwmove>();
        // The feet probe sits 0.3 below the centre, on the bottom edge of the 0.6 box.
        cw.point = Host.Child(go, "point", new Vector3(0, -0.3f, 0));
        // The radius of 1.5 is the distance at which the F1 test expects the companion to stop,
        // 1.4 to 1.6 from the player.
        cw.curspeed = 3; cw.radius = 1.5f; cw.force = 950; cw.time = 1;
        cw.layer = LayerMask.GetMask("ground", "UI");
        Host.Fill(cw);
        return cw;
    }

    static Transform Mark(string name, float x, float y) => Host.Make(name, new Vector3(x, y, 0)).transform;

    [Fact]
    public void F1_FollowsThePlayerBeyondItsRadiusStopsWithinItAndFacesIt()
    {
        cwmove cw = null;
        // Starting 6 left of the player, the companion runs with speed 1, facing right (flipX),
        // and stops about -1.5 from the player's x of 0, where it stays. After the player walks
        // left past -3, the companion stops 1.5 to the player's right, facing left.
        player p = Level(5, 0, () => cw = Companion("blue", new Vector3(-6, 0, 0)));
        Animator ani = cw.GetComponent<Animator>();
        Engine.Run(0.5f);
        Assert.Equal(1, ani.GetFloat("speed"));
        Assert.True(cw.GetComponent<SpriteRenderer>().flipX);
        RunUntil(() => ani.GetFloat("speed") == 0, 3);
        Assert.InRange(cw.transform.position.x, -1.6f, -1.4f);
        Engine.Run(0.5f);
        Assert.InRange(cw.transform.position.x, -1.6f, -1.4f);

        Input.SetAxis("Horizontal", -1);
        Engine.Run(1f);
        Input.SetAxis("Horizontal", 0);
        RunUntil(() => ani.GetFloat("speed") == 0, 3);
        Assert.False(cw.GetComponent<SpriteRenderer>().flipX);
        Assert.True(p.transform.position.x < -3f);
        Assert.InRange(cw.transform.position.x - p.transform.position.x, 1.4f, 1.6f);
    }

    [Fact]
    public void F1_HopsUpToTheTileThePlayerStandsOnAndDropsToALowerOne()
    {
        cwmove cw = null;
        // The tile's top is at 1.6, and the companion settles at 1.9, 0.3 above it, which puts its
        // feet on the tile.
        Level(5, 0, () => { Tile(0, 1.5f, 6); cw = Companion("blue", new Vector3(-1, 0, 0)); }, playerY: 2.5f);
        RunUntil(() => cw.transform.position.y > 1.7f && cw.GetComponent<Rigidbody2D>().velocity.y == 0, 2);
        Assert.InRange(cw.transform.position.y, 1.89f, 1.91f);

        // In level 6 the player stands on the ground, and the companion placed on the tile drops
        // to -0.2, 0.3 above the ground's top at -0.5.
        Level(6, 2, () => { Tile(0, 1.5f, 6); cw = Companion("blue", new Vector3(0, 1.9f, 0)); });
        Engine.Run(0.5f);
        Assert.InRange(cw.transform.position.y, -0.21f, -0.19f);
    }

    [Fact]
    public void F1_JumpsOntoTheStairThePlayerClimbed()
    {
        cwmove cw = null;
        // The stair spans x 2 to 6 with its top at 0.5. Once cwmove.isstair is set the companion
        // must be past x 2 and above 0.7, which means standing on the stair.
        Level(5, 3, () => { Host.Box("stair", "stair", new Vector3(4, 0, 0), new Vector2(4, 1), "stair"); cw = Companion("blue", new Vector3(0.5f, 0, 0)); }, playerY: 1);
        RunUntil(() => cwmove.isstair, 1.5f);
        Assert.True(cw.transform.position.x > 2 && cw.transform.position.y > 0.7f);
    }

    [Fact]
    public void F1_InBuild3TheBlueCompanionShovesTheBombOnceAndMarksIt()
    {
        // START.isblue together with build index 3 selects the shove. The bomb at 2 stays put for
        // half a second, then it is thrown once cwmove.isscene7pick is set.
        START.isblue = true;
        Level(3, 0, () => Companion("blue", new Vector3(-1, 0, 0)));
        GameObject b = Bomb(2);
        Engine.Run(0.5f);
        Assert.InRange(b.transform.position.x, 1.99f, 2.01f);
        RunUntil(() => cwmove.isscene7pick, 2);
        Assert.True(b.transform.position.x > 7 && b.transform.position.y > 2); // one push of 30 along (1, 1), thrown right and up
    }

    [Fact]
    public void F1_InBuild15LingeringFiveSecondsNearAMarkShowsItsHint()
    {
        cwmove cw = null;
        // Mark a lies far off at -10 and mark b at the companion's spot, so only the stay near b
        // counts. canvas is still hidden at 4.5 s and shown by 5.1 s, while canvas1 stays hidden.
        Level(15, 4, () => { cw = Companion("blue", new Vector3(5, 0, 0)); cw.a = Mark("a", -10, 0); cw.b = Mark("b", 5, 0); });
        Engine.Run(4.5f);
        Assert.False(cw.canvas.activeSelf);
        Engine.Run(0.6f);
        Assert.True(cw.canvas.activeSelf);
        Assert.False(cw.canvas1.activeSelf);
    }

    [Fact]
    public void F1_InBuild15TheStayNearMarkAIsTimedOnItsOwn()
    {
        cwmove cw = null;
        // The marks are swapped, so the stay near a shows canvas1 after the same five seconds.
        Level(15, 4, () => { cw = Companion("blue", new Vector3(5, 0, 0)); cw.a = Mark("a", 5, 0); cw.b = Mark("b", -10, 0); });
        Engine.Run(4.5f);
        Assert.False(cw.canvas1.activeSelf);
        Engine.Run(0.6f);
        Assert.True(cw.canvas1.activeSelf);
    }

    /// <summary>The chase scripts' probes: feet (point), its corners (point1, point2), and the two spots where
    /// the scene counts the ally as stuck (point3, point4), far off here.</summary>
    static void Probes(MonoBehaviour s)
    {
        GameObject go = s.gameObject;
        // point1 and point2 at ±0.3 are the bottom corners of the 0.6 box. point3 and point4 sit
        // at the ground's ends, x -30 and 30.
        Host.Set(s, "point", Host.Child(go, "point", new Vector3(0, -0.3f, 0)));
        Host.Set(s, "point1", Host.Child(go, "point1", new Vector3(-0.3f, -0.3f, 0)));
        Host.Set(s, "point2", Host.Child(go, "point2", new Vector3(0.3f, -0.3f, 0)));
        Host.Set(s, "point3", Mark("point3", -30, 0));
        Host.Set(s, "point4", Mark("point4", 30, 0));
        Host.Set(s, "curspeed", 4f);
        Host.Set(s, "force", 950f);
        Host.Fill(s);
    }

    /// <summary>Frames until done, playing the companion's controller: "attack" while its bool is set, "run"
    /// while its speed is up, else "idle"; the attack clip calls hit halfway, once.</summary>
    static void Play(Animator ani, Func<bool> done, float max, Action hit = null)
    {
        RunUntil(() =>
        {
            // The state is chosen from the bools the same way BossScenes does. Play is called only
            // on a change so normalizedTime keeps growing. hit fires the first frame the attack
            // state passes its midpoint, then is set to null so a long attack cannot call it
            // twice.
            string state = ani.GetBool("attack") ? "attack" : ani.GetFloat("speed") >= 1 ? "run" : "idle";
            if (!ani.GetCurrentAnimatorStateInfo(0).IsName(state)) ani.Play(state);
            else if (state == "attack" && ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f) { hit?.Invoke(); hit = null; }
            return done();
        }, max);
    }

    [Fact]
    public void F2_AfterItsWaitTheAllyChasesTheEnemyStarattack3FoundHitsItAndHandsBack()
    {
        cwmove cw = null;
        MonoBehaviour bald = null;
        Level(5, -8, () =>
        {
            // starattack3 goes on before starattack. After 0.9 s cwmove is still on and the bald
            // is queued once. When the attack bool is set cwmove is off, and after the attack the
            // bald is dead with baldsum 0, the ally is within 0.5 of it, cwmove is back on and the
            // trail is off.
            cw = Companion("star", new Vector3(-6, 0, 0), typeof(starattack3), typeof(starattack));
            starattack3 finder = cw.GetComponent<starattack3>();
            finder.a = 1; finder.b = 2;
            starattack s = cw.GetComponent<starattack>();
            s.A = 1; s.B = 1.5f;
            Probes(s);
            bald = Enemy("bald", new Vector3(3, 0, 0), GameObject.FindGameObjectWithTag("player"));
        });
        starattack ally = cw.GetComponent<starattack>();
        Animator ani = cw.GetComponent<Animator>();
        Engine.Run(0.9f);
        Assert.True(cw.enabled);
        Assert.Same(bald.gameObject, Assert.Single(starattack3.enemy)); // queued once, not once a frame
        Play(ani, () => ani.GetBool("attack"), 1);
        Assert.False(cw.enabled);
        Assert.Equal("", Errors(() => Play(ani, () => !ally.enabled, 4))); // the hit reads no emptied list
        Assert.True(bald.GetComponent<Animator>().GetBool("dead"));
        Assert.Equal(0, explisionforce.baldsum);
        Assert.True(Vector3.Distance(cw.transform.position, bald.transform.position) < 0.5f);
        Assert.True(cw.enabled);
        Assert.False(cw.GetComponent<TrailRenderer>().enabled);
    }

    [Fact]
    public void F3_TheAllyChasesThePlayersKillerHitsItOnceAndStops()
    {
        cwmove cw = null;
        // Load puts the player at 0.85, within the bald's reach. Playing "attack 0" and firing
        // checkattack sets Bald.isblood and counts 1 in being.times. The ally's hit is its own
        // attack, which Play calls at mid-attack.
        MonoBehaviour bald = Load("bald", playerX: 0.85f, more: () =>
        {
            cw = Companion("star", new Vector3(-6, 0, 0), typeof(starattack1), typeof(being), typeof(starattack2));
            Host.Fill(cw.GetComponent<being>());
            Probes(cw.GetComponent<starattack2>());
        });
        starattack2 ally = cw.GetComponent<starattack2>();
        Animator ani = cw.GetComponent<Animator>(), baldAni = bald.GetComponent<Animator>();
        RunUntil(() => baldAni.GetBool("attack"));
        baldAni.Play("attack 0");
        Engine.Run(1.2f);
        Assert.True(cw.enabled);
        Event(bald, "checkattack");
        Assert.True(Bald.isblood);
        Assert.Equal(1, being.times);
        Assert.Equal("", Errors(() => Play(ani, () => !ally.enabled, 5, ally.attack))); // no step reads the list before the killer is queued
        // After the hit the ally and its being are off and cwmove is on; the bald is dead,
        // being.times is back to 0 and the killer queue is empty.
        Assert.False(ally.enabled || cw.GetComponent<being>().enabled);
        Assert.True(cw.enabled);
        Assert.True(baldAni.GetBool("dead"));
        Assert.Equal(0, being.times);
        Assert.Equal(0, explisionforce.baldsum);
        Assert.Empty(starattack1.enemy);
    }

    [Fact]
    public void F3_WhileNoKillerIsQueuedTheAllyWaitsWithoutErrors()
    {
        cwmove cw = null;
        MonoBehaviour bald = Load("bald", playerX: 0.85f, more: () =>
        {
            Host.Box("ground", "ground", new Vector3(-106, -1, 0), new Vector2(20, 1), "ground");
            // The ally, its own ground and a cucumber are placed about 100 left of the bald. After
            // the kill, starattack2 stays enabled and the queue stays empty.
            cw = Companion("star", new Vector3(-106, 0, 0), typeof(starattack1), typeof(being), typeof(starattack2));
            Host.Fill(cw.GetComponent<being>());
            Probes(cw.GetComponent<starattack2>());
            Enemy("cucumber", new Vector3(-101, 0, 0), GameObject.FindGameObjectWithTag("player"));
        });
        Animator baldAni = bald.GetComponent<Animator>();
        RunUntil(() => baldAni.GetBool("attack"));
        baldAni.Play("attack 0");
        Engine.Run(1.2f);
        Event(bald, "checkattack");
        Assert.Equal(1, being.times);
        Assert.Equal("", Errors(() => Engine.Run(1f))); // the killer is beyond the ally's reach, the cucumber near it never hit
        Assert.Empty(starattack1.enemy);
        Assert.True(cw.GetComponent<starattack2>().enabled);
    }

    /// <summary>Level 5 for the whale cutscene: the blue companion at x with scene3display (cwmove off until
    /// it hands back), the whale at its place, and the level's extras.</summary>
    static scene3display Rescue(float x, Vector3 whaleAt, Action extras = null)
    {
        START.isblue = true;
        scene3display s = null;
        Level(5, -8, () =>
        {
            extras?.Invoke();
            cwmove cw = Companion("blue", new Vector3(x, 0, 0), typeof(scene3display));
            // cwmove starts disabled, so scene3display moves the companion until it turns cwmove
            // back on. The scene script shares the companion's feet probe.
            cw.enabled = false;
            s = cw.GetComponent<scene3display>();
            s.time = 1; s.speed = 3; s.force = 950; s.point = cw.point;
            s.layer = s.layerMask = LayerMask.GetMask("ground", "UI");
            Host.Fill(s);
            Enemy("whale", whaleAt, GameObject.FindGameObjectWithTag("player"));
        });
        return s;
    }

    [Fact]
    public void F4_TheBlueCompanionShowsItsCaptionsChasesTheWhaleAndFinishesIt()
    {
        scene3display show = Rescue(-2, new Vector3(4, 0, 0));
        cwmove cw = show.GetComponent<cwmove>();
        GameObject whale = GameObject.FindGameObjectWithTag("whale");
        player p = UnityEngine.Object.FindObjectOfType<player>();
        // whalesum drives the cutscene. At 1, 1.5 s pass with nothing shown and the player still
        // in control. At 2, a single frame shows canvas1 and disables the player. Play then runs
        // until whalesum reaches 3, with the whale dead, the companion between 2.7 and 4 and
        // canvas4 shown.
        explisionforce.whalesum = 1;
        Engine.Run(1.5f);
        Assert.False(show.canvas1.activeSelf);
        Assert.True(p.enabled);
        explisionforce.whalesum = 2;
        Engine.Frame();
        Assert.True(show.canvas1.activeSelf);
        Assert.False(p.enabled);
        Animator ani = cw.GetComponent<Animator>();
        Play(ani, () => explisionforce.whalesum == 3, 15);
        Assert.True(show.ismove);
        Assert.True(whale.GetComponent<Animator>().GetBool("dead"));
        Assert.InRange(cw.transform.position.x, 2.7f, 4f);
        Assert.True(show.canvas4.activeSelf);
        // After 11.1 s the player and cwmove are both back on, and scene3display is off.
        Engine.Run(11.1f);
        Assert.True(p.enabled && cw.enabled);
        Assert.False(show.enabled);
    }

    [Fact]
    public void F4_TheBlueCompanionThatPassesTheWhaleInAHopTurnsBack()
    {
        // The whale at (0.5, 2.2) hangs over the tile's left end, so a companion hopping in from
        // -4 can pass it. Play also stops if isleft and isright are both set, but only a whalesum
        // of 3 passes.
        scene3display show = Rescue(-4, new Vector3(0.5f, 2.2f, 0), () => Tile(2, 1.5f, 6));
        explisionforce.whalesum = 2;
        Play(show.GetComponent<Animator>(), () => explisionforce.whalesum == 3 || show.isleft && show.isright, 15);
        Assert.Equal(3, explisionforce.whalesum);
    }

    /// <summary>A spike as scenes hold it: tag and layer "spike", a trigger, its two stops (here both at its place).</summary>
    static GameObject Spike(float x, float y)
    {
        GameObject go = Host.Make("spike", new Vector3(x, y, 0), typeof(BoxCollider2D), typeof(spike));
        go.tag = "spike";
        go.layer = LayerMask.NameToLayer("spike");
        // The trigger is 0.8 by 0.3, so at y -0.35 its bottom rests on the ground's top at -0.5.
        // Both stops are a single mark at the spike's place.
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.3f);
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        spike s = go.GetComponent<spike>();
        s.point_off = s.point_on = Mark("stop", x, y);
        return go;
    }

    [Fact]
    public void F4_AfterASpikeHitTheStarCompanionWalksItsRouteClearsSpikesAndHandsBack()
    {
        START.isstar = true;
        cwmove cw = null;
        GameObject onRoute = null;
        Level(4, -8, () =>
        {
            // This spike lies under the player at -8, and spike.isblood must be set within a
            // second. Marks a to h lead from the ground (y -0.2) up to the lower tile (1.9) and
            // the upper tile (4.9), each 0.3 above a surface, ending at h at 9.5.
            Spike(-8, -0.35f);
            Tile(0, 1.5f, 6);
            Tile(5, 4.5f, 10);
            onRoute = Spike(0, 1.75f);
            cw = Companion("star", new Vector3(-4, 0, 0), typeof(scene4display1));
            cw.enabled = false;
            scene4display1 s = cw.GetComponent<scene4display1>();
            s.speed = s.curspeed = 3; s.force = 950;
            s.checkpoint = cw.point;
            s.layer = LayerMask.GetMask("ground", "UI");
            (s.a, s.c, s.b, s.d, s.e) = (Mark("a", -2, -0.2f), Mark("c", -2, 1.9f), Mark("b", 2, 1.9f), Mark("d", 2, 4.9f), Mark("e", 5, 4.9f));
            (s.f, s.g, s.h) = (Mark("f", 7.5f, 4.9f), Mark("g", 7.9f, 4.9f), Mark("h", 9.5f, 4.9f));
            Host.Fill(s);
        });
        scene4display1 route = cw.GetComponent<scene4display1>();
        RunUntil(() => spike.isblood, 1);
        Engine.Run(0.5f);
        Assert.True(route.canvas.activeSelf);
        RunUntil(() => !route.enabled, 15);
        // By the time the route script is off, the spike on the lower tile is destroyed, marks a
        // and d are hidden, the companion stands near h with its trail off, and one of the two end
        // canvases is shown.
        Assert.True(onRoute == null);
        Assert.False(route.a.gameObject.activeSelf || route.d.gameObject.activeSelf);
        Assert.InRange(cw.transform.position.x, 9f, 10f);
        Assert.InRange(cw.transform.position.y, 4.8f, 5f);
        Assert.False(cw.GetComponent<TrailRenderer>().enabled);
        Assert.True(route.canvas1.activeSelf || route.canvas2.activeSelf);
        // Another 10.5 s gives cwmove back its control, and spike.isblood is cleared.
        Engine.Run(10.5f);
        Assert.True(cw.enabled);
        Assert.False(spike.isblood);
    }
}
