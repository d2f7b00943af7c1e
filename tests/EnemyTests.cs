/*
 * Runs each enemy script through scenes that EnemyScenes builds. Each test loads ground, the
 * player and one enemy, places bombs (sometimes with fuse or lifetime already burnt), steps frames
 * with Engine.Run, Engine.Frame or RunUntil, then checks tags, positions, Animator parameters and
 * the static counters on explisionforce. Nothing here drives an Animator controller or fires clip
 * events, so the tests play states and call event methods themselves, in the order a clip would.
 * Static fields such as the explisionforce sums and START.isdestory persist between frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static EnemyScenes;

public class EnemyTests : GameTest
{
    [Fact]
    public void BaldKicksARestingBombAway()
    {
        // Load places the player at x = -8 and the bald at the origin, then runs two frames, so
        // the enemy's script has already started.
        MonoBehaviour bald = Load("bald");
        GameObject b = Bomb(3f);
        // Plays waits until the bald's own script sets the "pick" bool, then plays that state and
        // calls pick; RunUntil throws if the bool is not set within 3 s.
        Plays(bald, "pick", "pick");
        Engine.Run(0.5f);
        // The kicked bomb is tagged "o", and x above 4 means it moved more than a unit past where
        // it lay at 3.
        Assert.Equal("o", b.tag);
        Assert.True(b.transform.position.x > 4f);
    }

    [Fact]
    public void CucumberBlowsTheFuseOut()
    {
        MonoBehaviour cu = Load("cucumber");
        GameObject b = Bomb(3f);
        // The cucumber's bool and state are named "blow", but its clip's event method is named
        // pick.
        Plays(cu, "blow", "pick");
        Engine.Frame();
        Assert.True(b.GetComponent<Animator>().GetBool("off"));
        Assert.Equal("off", b.tag);
        Assert.False(b.GetComponent<bomb>().enabled || b.GetComponent<bombdestroy>().enabled || b.GetComponent<explisionforce>().enabled);
        // A second past bomb.time the bomb still exists and cucumbersum stays at -1, its starting
        // value; ABlastStunsItForTwoSeconds shows that one blast raises it to 0.
        Engine.Run(bomb.time + 1f);
        // Unity's overloaded != makes a destroyed bomb compare equal to null, so this checks that
        // the bomb was not destroyed.
        Assert.True(b != null);
        Assert.Equal(-1f, explisionforce.cucumbersum);
    }

    [Fact]
    public void GuyPicksTheBombUpAndThrowsIt()
    {
        MonoBehaviour guy = Load("guy");
        GameObject b = Bomb(3f);
        Plays(guy, "pick", "pick");
        Engine.Run(0.3f);
        Assert.True(Vector3.Distance(((GUY)guy).rightpickpoint.position, b.transform.position) < 0.01f);
        // No controller moves the guy into "throw", so the state is played and throwball is called
        // directly.
        guy.GetComponent<Animator>().Play("throw");
        Event(guy, "throwball");
        Engine.Run(0.5f);
        Assert.Equal(RigidbodyType2D.Dynamic, b.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(b.transform.position.x > 4f);
    }

    [Fact]
    public void CaptainFleesALiveBombAndJumpsOntoAPlatform()
    {
        // The platform spans x 2 to 6 with its top at y 1.6; it is on layer "UI" and tagged
        // "tile".
        MonoBehaviour cap = Load("capatin", more: () => Host.Box("platform", "UI", new Vector3(4, 1.5f, 0), new Vector2(4, 0.2f), "tile"));
        Bomb(-1f);
        RunUntil(() => cap.GetComponent<Animator>().GetBool("scare"));
        // The first upward velocity marks the jump; at that point the captain must be past x =
        // 1.9, at the platform's left edge.
        RunUntil(() => cap.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.True(cap.transform.position.x > 1.9f);
        Engine.Run(1.5f);
        Assert.True(cap.transform.position.y > 1.6f);
    }

    [Fact]
    public void CaptainFleeingIntoAWallDisarmsTheBombAndWalksOffTheWall()
    {
        GameObject wall = null;
        // The wall spans x 2.25 to 2.75 on layer "wall"; rightwall is set only after Load's two
        // frames have run.
        var cap = (capatin)Load("capatin", more: () => wall = Host.Box("wall", "wall", new Vector3(2.5f, 0.5f, 0), new Vector2(0.5f, 3)));
        cap.rightwall = wall;
        GameObject b = Bomb(-1f);
        // A bomb the captain disarms is tagged "offf", which differs from the cucumber's "off".
        RunUntil(() => b.tag == "offf");
        float x = cap.transform.position.x;
        Engine.Run(1f);
        Assert.True(cap.transform.position.x < x - 1f && cap.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void WhaleSwallowsTheBombAndSpitsANewOne()
    {
        var wh = (whale)Load("whale");
        GameObject b = Bomb(3f);
        // Swallowing also goes through an event method named pick; one frame later the bomb is
        // destroyed.
        Plays(wh, "swallow", "pick");
        Engine.Frame();
        Assert.True(b == null);
        wh.outbombanimation();
        Engine.Run(0.2f);
        // Single requires exactly one bomb tagged "on", the one outbombanimation spat.
        GameObject spat = GameObject.FindGameObjectsWithTag("on").Single();
        Assert.True(spat.transform.position.x > wh.shoot1.position.x && spat.GetComponent<Rigidbody2D>().velocity.x > 0);
    }

    [Fact]
    public void AfterTheWhaleSpitsABombThePlayersOwnBombLiesStill()
    {
        var wh = (whale)Load("whale");
        wh.outbombanimation();
        Engine.Frame();
        // checkattack makes the player, near x = -8, place its own bomb, so the filter x < -4
        // separates it from the spat one.
        Object.FindObjectOfType<player>().checkattack();
        Engine.Run(0.3f);
        GameObject mine = GameObject.FindGameObjectsWithTag("on").Single(g => g.transform.position.x < -4);
        Assert.Equal(Vector2.zero, mine.GetComponent<Rigidbody2D>().velocity);
    }

    [Theory]
    [InlineData("bald")]
    [InlineData("cucumber")]
    [InlineData("guy")]
    [InlineData("capatin")]
    [InlineData("whale")]
    public void AttacksThePlayerInRangeAndKillsIt(string kind)
    {
        // playerX 0.85 puts the player inside attackdistance, which Values sets to 1 for kinds
        // that declare it.
        MonoBehaviour e = Load(kind, playerX: 0.85f);
        GameObject p = GameObject.FindGameObjectWithTag("player");
        Animator ani = e.GetComponent<Animator>();
        RunUntil(() => ani.GetBool("attack"));
        // The bald's attack state is named "attack 0"; every other kind uses "attack".
        ani.Play(kind == "bald" ? "attack 0" : "attack");
        Engine.Run(1.2f);
        Assert.True(p.transform.position.x > 1.5f);
        // Before checkattack is called, as the clip's event, the player must have been pushed past
        // x = 1.5.
        Event(e, "checkattack");
        Assert.Equal(0, explisionforce.sum);
        Assert.True(p.GetComponent<Animator>().GetBool("dead"));
    }

    [Theory]
    [InlineData("bald")]
    [InlineData("cucumber")]
    [InlineData("guy")]
    [InlineData("capatin")]
    [InlineData("whale")]
    public void ABlastStunsItForTwoSeconds(string kind)
    {
        MonoBehaviour e = Load(kind);
        Animator ani = e.GetComponent<Animator>();
        // burnt = bomb.time leaves no fuse, so the bomb at x = 0.7 goes off at once; RunUntil
        // allows only 0.2 s, about 12 frames.
        Bomb(0.7f, bomb.time);
        RunUntil(() => ani.GetBool("dead"), 0.2f);
        // While stunned the kind's flag is false and its counter has gone from -1 to 0.
        Assert.False(Flag(kind));
        Assert.Equal(0f, Count(kind));
        // "dead" must still be set 1.8 s after the blast, and 0.3 s later it is cleared with the
        // flag back on.
        Engine.Run(1.8f);
        Assert.True(ani.GetBool("dead"));
        Engine.Run(0.3f);
        Assert.False(ani.GetBool("dead"));
        Assert.True(Flag(kind));
    }

    [Theory]
    [InlineData("bald", 5, 23)]
    [InlineData("cucumber", 3, 25)]
    [InlineData("guy", 5, 26)]
    [InlineData("capatin", 3, 24)]
    [InlineData("whale", 3, 27)]
    public void AtItsGoalItFadesAndIsDestroyedOutsideItsKeptLevel(string kind, int goal, int kept)
    {
        // Each kind runs twice: in Level (5) and in the build index where it is kept, e.g. 23 for
        // bald.
        foreach (int index in new[] { Level, kept })
        {
            MonoBehaviour e = Load(kind, index);
            // For bald, goal 5 puts the counter at 4 and txt must read "1 / 6".
            SetCount(kind, goal - 1);
            Engine.Frame();
            Assert.Equal("1 / " + (goal + 1), ((UnityEngine.UI.Text)e.GetType().GetField("txt").GetValue(e)).text);
            Bomb(0.7f, bomb.time);
            RunUntil(() => Count(kind) == goal, 0.2f);
            Engine.Run(0.1f);
            // Alpha is read 0.1 s after the counter reaches goal, while the enemy still exists.
            float alpha = e.GetComponent<SpriteRenderer>().color.a;
            Engine.Run(2f);
            // In its kept level the enemy survives with alpha 1; in Level it has already started
            // fading and is destroyed within 2 s.
            Assert.Equal(index == kept, e != null);
            Assert.Equal(index == kept, alpha == 1f);
        }
    }

    [Theory]
    [InlineData("bald")]
    [InlineData("cucumber")]
    [InlineData("guy")]
    [InlineData("capatin")]
    [InlineData("whale")]
    public void APlayerHeldInReachIsAttackedAgainOnlyAfterTheCooldown(string kind)
    {
        // The wall spans x 1.25 to 1.75 on layer "ground", so the player at 0.85 stays pinned in
        // reach.
        MonoBehaviour e = Load(kind, playerX: 0.85f, more: () => Host.Box("wall", "ground", new Vector3(1.5f, 0.5f, 0), new Vector2(0.5f, 3)));
        Animator ani = e.GetComponent<Animator>();
        RunUntil(() => ani.GetBool("attack"));
        float start = Time.time;
        ani.Play(kind == "bald" ? "attack 0" : "attack");
        Engine.Run(1f);
        // Returning to "idle" after a second leaves the timing of the next attack to the script
        // alone; it must come 4.4 to 4.7 s after the first.
        ani.Play("idle");
        RunUntil(() => ani.GetBool("attack"), 4f);
        Assert.InRange(Time.time - start, 4.4f, 4.7f);
    }

    [Fact]
    public void BaldOnAStairWithABombBelowOutOfItsJumpReachStaysQuiet()
    {
        // The stair's top is at y 2.1 and the bald starts at 2.6; the bomb at x = 4 lies on the
        // ground below, and the bald must stay above 2.5 without errors.
        MonoBehaviour bald = Load("bald", at: new Vector3(0, 2.6f, 0),
            more: () => Host.Box("stair", "stair", new Vector3(0, 2, 0), new Vector2(2, 0.2f), "stair"));
        Bomb(4f);
        Assert.Equal("", Errors(() => Engine.Run(1f)));
        Assert.True(bald.transform.position.y > 2.5f);
    }

    [Theory]
    [InlineData("bald")]
    [InlineData("cucumber")]
    [InlineData("guy")]
    public void ABombAboveThatIsGoneWhileItWaitsToJumpIsLetGo(string kind)
    {
        Load(kind, more: () => Host.Box("platform", "tile", new Vector3(0, 1.5f, 0), new Vector2(3, 0.2f), "tile"));
        // The bomb rests on the platform above the enemy, and its lifetime is burnt to 0.95 s
        // short of bombdestroy.t, so it disappears within the first second.
        GameObject b = Bomb(0.5f, bombdestroy.t - 0.95f, 1.85f);
        Assert.Equal("", Errors(() => Engine.Run(1.6f)));
        Assert.True(b == null);
    }

    [Fact]
    public void CucumberOnAStepIgnoresABombOnlyItsFeetReach()
    {
        // The step spans x -2.3 to 0.3 with its top at 0.5, so the cucumber stands on its right
        // end; the ledge spans x 2.5 to 4.5 with its top at 0.5.
        Load("cucumber", at: new Vector3(0, 1, 0), more: () =>
        {
            Host.Box("step", "ground", new Vector3(-1, 0, 0), new Vector2(2.6f, 1), "ground");
            Host.Box("ledge", "tile", new Vector3(3.5f, 0.4f, 0), new Vector2(2, 0.2f), "tile");
        });
        Bomb(0.9f);
        Bomb(3f, y: 0.75f);
        Assert.Equal("", Errors(() => Engine.Run(0.5f)));
    }

    [Fact]
    public void PatrolWalksBetweenAAndBAndTurns()
    {
        GameObject go = Host.Make("partol", Vector3.zero, typeof(SpriteRenderer), typeof(partol));
        partol pa = go.GetComponent<partol>();
        pa.a = Host.Make("a", new Vector3(-2, 0, 0)).transform;
        pa.b = Host.Make("b", new Vector3(2, 0, 0)).transform;
        pa.speed = 2;
        SpriteRenderer sp = go.GetComponent<SpriteRenderer>();
        // flipX turning on marks the turn near a (x below -1.4); turning off marks the turn near
        // b.
        RunUntil(() => sp.flipX);
        Assert.True(go.transform.position.x < -1.4f);
        RunUntil(() => !sp.flipX);
        Assert.True(go.transform.position.x > 1.4f);
    }

    [Fact]
    public void TutorialWalkerPlacesABombAndLeavesOnceTheEnemyIsGone()
    {
        Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(40, 1), "ground");
        GameObject walker = Host.Make("walker", Vector3.zero, typeof(SpriteRenderer), typeof(Animator));
        GameObject target = Host.Make("bald", new Vector3(3.6f, 0, 0), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator));
        target.tag = "bald";
        target.layer = LayerMask.NameToLayer("Water");
        // The target's "point" child is a trigger on layer "point", the kind of collider
        // checkenemy counts.
        Collider2D mark = Host.Child(target, "point", Vector3.zero).gameObject.AddComponent<BoxCollider2D>();
        mark.isTrigger = true;
        mark.gameObject.layer = LayerMask.NameToLayer("point");
        Host.Make("checkenemy", Vector3.zero, typeof(checkenemy)).GetComponent<checkenemy>().door = Host.Make("door", Vector3.zero, typeof(Animator));
        enemy en = Host.Make("enemy", Vector3.zero, typeof(enemy)).GetComponent<enemy>();
        en.player = walker;
        en.Enemy = target;
        en.bomb = Scenes.Bomb();
        en.put = Host.Make("put", new Vector3(3, 0, 0)).transform;
        en.putend = Host.Make("putend", new Vector3(-3, 0, 0)).transform;
        en.end = Host.Make("end", new Vector3(10, 0, 0)).transform;
        en.speed = 4;
        en.isput = en.isleave = true;
        Host.Fill(en);
        // Within 7 s image must be active and exactly one bomb tagged "on" must lie within 0.6 of
        // put at x = 3.
        RunUntil(() => en.image.activeSelf, 7f);
        GameObject b = GameObject.FindGameObjectsWithTag("on").Single();
        Assert.True(Mathf.Abs(b.transform.position.x - 3) < 0.6f);
        RunUntil(() => walker.transform.position.x < -2.5f);
        Assert.True(walker.GetComponent<SpriteRenderer>().flipX);
        // Once the target is destroyed, the walker must pass x = 9.5 on its way to end at 10.
        RunUntil(() => target == null, 9f);
        RunUntil(() => walker.transform.position.x > 9.5f, 4f);
    }

    [Fact]
    public void GuaHidesTheSceneEnemiesOnceTestWasPressed()
    {
        // START.test runs before build 8, named "scene1", loads with a gua and a second enemy, the
        // captain at x = 5.
        Scenes.AddAll();
        SceneManager.LoadScene("START");
        Engine.Frame();
        Object.FindObjectOfType<START>().test();
        MonoBehaviour cap = null, bald = null;
        string errors = Errors(() =>
        {
            bald = Load("bald", 8, name: "scene1", more: () =>
            {
                Host.Make("gua", Vector3.zero, typeof(gua));
                cap = Enemy("capatin", new Vector3(5, 0, 0), GameObject.FindGameObjectWithTag("player"));
            });
            Engine.Frame();
        });
        Assert.False(bald.gameObject.activeSelf || cap.gameObject.activeSelf);
        Assert.Equal("", errors);
        // isdestory is static, so it is reset here for the tests that follow.
        START.isdestory = false;
    }
}
