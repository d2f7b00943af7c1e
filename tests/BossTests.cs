/*
 * Drives the scenes BossScenes builds through frames and checks what the bosses do. It checks that
 * a bomb-throwing boss sends away a bomb beside it and kills a player who walks into it. It also
 * checks that a blast stuns the boss for a while and that the boss is destroyed after its count of
 * hits. Pink and the head turret shoot the player and fall to blasts, and the fight director shows
 * its panels in order. Other boss setups must run without logged errors. Each test builds its
 * arena first, because Arena also clears the controllers and fired events that earlier tests left
 * in BossScenes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BossScenes;

public class BossTests : GameTest
{
    static object Counter(MonoBehaviour boss) => boss is capatinattack c ? c.I.fillAmount : (object)((Text)boss.GetType().GetField("txt").GetValue(boss)).text;
    /// <summary>
    /// A boss is stunned while explisionforce's static bool named "is" plus the lower-cased kind is
    /// false, so "CAPATIN" reads iscapatin. If no such field exists, GetField returns null and the
    /// call throws.
    /// </summary>
    static bool Stunned(string kind) => !(bool)typeof(explisionforce).GetField("is" + kind.ToLower()).GetValue(null);

    /// <summary>
    /// Each row gives a key of BossScenes.Kinds, the counter expected after the first hit and the
    /// number of hits the boss takes before it goes: six for the captain, four for the rest.
    /// </summary>
    [Theory]
    [InlineData("BLUE", "3 / 4", 4)]
    [InlineData("YELLOW", "3 / 4", 4)]
    [InlineData("CAPATIN", 5f / 6f, 6)]
    [InlineData("STAR", "3 / 4", 4)]
    public void BossThrowsBombsAttacksIsStunnedAndFallsAtItsGoal(string kind, object afterOneHit, int hits)
    {
        explisionforce.isblue = explisionforce.isyellow = explisionforce.iscapatin = explisionforce.isstar = false; // a fight left mid-stun: each boss's Start clears its own
        player p = Arena(new Vector3(-3, 0, 0));
        MonoBehaviour boss = Boss(kind, Vector3.zero, p);
        // A bomb at 0.9 is within the boss's reach. Run stops once the bomb's tag turns to "o",
        // and its positive x velocity shows it moving right, away from the player at -3.
        GameObject b = Bomb(0.9f);
        Assert.True(Run(3, () => b.tag == "o"));
        Assert.True(b.GetComponent<Rigidbody2D>().velocity.x > 0);
        Run(1);

        // Walking right takes the player into the boss. Run stops when the player's dead bool is
        // set, and the negative x velocity shows the player was pushed back left, with
        // explisionforce.sum still 0.
        Input.SetAxis("Horizontal", 1);
        Assert.True(Run(3, () => p.GetComponent<Animator>().GetBool("dead")));
        Input.SetAxis("Horizontal", 0);
        Assert.True(p.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(0, explisionforce.sum);

        Animator ani = boss.GetComponent<Animator>();
        // A bomb at the boss's own x must set the boss's dead bool within 7 s. The extra 0.1 s
        // passes before the counter is read.
        Bomb(boss.transform.position.x);
        Assert.True(Run(7, () => ani.GetBool("dead")));
        Run(0.1f);
        Assert.Equal(afterOneHit, Counter(boss));
        Assert.True(Stunned(kind));
        Assert.True(Run(3, () => !ani.GetBool("dead")));
        Assert.False(Stunned(kind));
        GameObject again = Bomb(boss.transform.position.x); // lit long ago: a second stun right after the first
        // With both timers set to bomb.time minus 0.2, this bomb blows about 0.2 s after it is
        // lit, so the second stun starts right after the first ended.
        again.GetComponent<bomb>().t = again.GetComponent<bombdestroy>().cur = bomb.time - 0.2f;
        Assert.True(Run(1, () => ani.GetBool("dead")));
        Run(1.5f);
        Assert.True(ani.GetBool("dead")); // lasts its own 2 s

        // The loop starts at 2 because two hits have landed. With 4 hits it lights two more bombs,
        // with 6 it lights four, 0.3 s apart. Unity's == null then reports the boss destroyed
        // within 10 s.
        for (int i = 2; i < hits; i++) { Bomb(boss.transform.position.x); Run(0.3f); }
        Assert.True(Run(10, () => boss == null));
    }

    [Fact]
    public void PinkShootsThePlayerInItsRayEatsBombsAndFallsToBlasts()
    {
        // The player at 4 is right of pink at 0. After 1.9 s pink faces the player (flipX) but has
        // fired no ball; the first ball(Clone) appears within 0.2 s and kills the player within a
        // second.
        player p = Arena(new Vector3(4, 0, 0));
        pinkattack pink = Pink(Vector3.zero, p);
        Run(1.9f);
        Assert.True(pink.GetComponent<SpriteRenderer>().flipX);
        Assert.Null(GameObject.Find("ball(Clone)"));
        Assert.True(Run(0.2f, () => GameObject.Find("ball(Clone)")));
        Assert.True(Run(1, () => p.GetComponent<Animator>().GetBool("dead")));
        Assert.Equal(0, explisionforce.sum);

        // A bomb at 0.8, just beside pink, must vanish within a second. The counter still reads 2
        // / 3 after the first blast below, so this bomb costs pink no hit.
        GameObject near = Bomb(0.8f);
        Assert.True(Run(1, () => near == null));

        Input.SetAxis("Horizontal", 1); // the player runs to the wall, out of the ray, and waits out one bomb at a time
        Blast(-2.3f);
        // Each Blast at -2.3 takes one of pink's three hits. After the first, dead is set; after
        // the third, pink is destroyed within 2 s.
        Assert.Equal("2 / 3", pink.txt.text);
        Assert.True(pink.GetComponent<Animator>().GetBool("dead"));
        Blast(-2.3f);
        Blast(-2.3f);
        Assert.True(Run(2, () => pink == null));
    }

    [Fact]
    public void HeadFadesInFiresEveryTSecondsAndGoesAfterFourBlasts()
    {
        player p = Arena(new Vector3(-4, 0, 0));
        headattack head = Head(Vector3.zero, 3);
        SpriteRenderer sp = head.GetComponent<SpriteRenderer>();
        Run(0.1f);
        // With T = 3 the sprite is still mostly clear at 0.1 s. The first bullet must appear by
        // 3.2 s, at a Time.time that rounds to 3 at one decimal, and by then the alpha has reached
        // 1.
        Assert.True(sp.color.a < 0.5f);
        Assert.True(Run(3.2f, () => GameObject.Find("bullet(Clone)")));
        float first = Time.time;
        Assert.Equal(3, first, 1);
        Assert.True(sp.color.a >= 1);
        Assert.True(Run(1, () => p.GetComponent<Animator>().GetBool("dead")));
        // The first bullet must be gone and a second one must appear about T = 3 s after the
        // first. No bomb has been lit yet, so the counter still reads 2 / 2.
        Assert.True(Run(3, () => !GameObject.Find("bullet(Clone)")));
        Assert.True(Run(2, () => GameObject.Find("bullet(Clone)")));
        Assert.Equal(3, Time.time - first, 1);
        Assert.Equal("2 / 2", head.txt.text);

        Input.SetAxis("Horizontal", 1); // the player runs through the head, out of its line of fire, and waits out one bomb at a time
        Blast(-2.3f);
        // One blast takes half a hit, turning 2 / 2 into 1.5 / 2. The expected text is built by
        // concatenation, so it uses the current culture's decimal format, just as a float
        // formatted by the game would. Four blasts in all empty the counter, and the head is
        // destroyed within 2 s.
        Assert.Equal(1.5f + " / 2", head.txt.text);
        for (int i = 1; i < 4; i++) Blast(-2.3f);
        Assert.True(Run(2, () => head == null));
    }

    [Fact]
    public void BossFightShowsItsPanelsControlsAndLaughsAndClosesAfterTheSixthHit()
    {
        // These START flags select the layout whose nodynamtic, button and sliderblood objects
        // must be active and joy inactive below.
        START.isdynamic = false;
        START.isnodynamic = true;
        player p = Arena(new Vector3(-3, 0, 0));
        MonoBehaviour boss = Boss("CAPATIN", Vector3.zero, p);
        bosssolo d = Director(boss.gameObject);
        Run(1);
        // The loop's increment calls Run(4) after each check, so intro panel i is the only active
        // one at about 1 s, 5 s and 9 s. After the third wait all three are hidden and the door's
        // Animator is in open.
        for (int i = 0; i < 3; i++, Run(4))
        {
            Assert.Equal(i, Array.FindIndex(d.canvas, g => g.activeSelf));
            Assert.Single(d.canvas, g => g.activeSelf);
        }
        Assert.DoesNotContain(d.canvas, g => g.activeSelf);
        Assert.True(d.door.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("open"));
        Assert.True(d.nodynamtic.activeSelf && d.button.activeSelf && d.sliderblood.activeSelf && !d.joy.activeSelf);
        Assert.InRange(boss.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.7f); // about 1 s into its 2 s fade-in

        Input.SetAxis("Horizontal", 1);
        // Walking into the boss shows laugh1. A bomb at the boss then shows laugh2 while laugh is
        // still hidden, and laugh appears within 30 s after that.
        Assert.True(Run(3, () => d.laugh1.activeSelf));
        Input.SetAxis("Horizontal", 0);
        Bomb(boss.transform.position.x);
        Assert.True(Run(7, () => d.laugh2.activeSelf));
        Assert.False(d.laugh.activeSelf);
        Assert.True(Run(30, () => d.laugh.activeSelf));

        // Five more bombs, 0.3 s apart, bring the count to six hits. Closing panel 0 must then
        // appear with sliderblood and a hidden; panel 1 follows within 4.1 s together with a, b
        // and c.
        for (int i = 1; i < 6; i++) { Bomb(boss.transform.position.x); Run(0.3f); }
        Assert.True(Run(7, () => d.Canavs[0].activeSelf));
        Assert.False(d.sliderblood.activeSelf || d.a.activeSelf);
        Assert.True(Run(4.1f, () => d.Canavs[1].activeSelf));
        Assert.True(d.a.activeSelf && d.b.activeSelf && d.c.activeSelf);
        SpriteRenderer a = d.a.GetComponent<SpriteRenderer>();
        Run(1 / 60f);
        Assert.True(a.color.a < 1); // the ending images fade in from clear, not from the boss's faded-in alpha
        Assert.True(Run(2, () => a.color.a >= 1));
    }

    [Fact]
    public void BossLeavesThePlayerAloneWhileABombRestsInItsReach()
    {
        player p = Arena(new Vector3(-3, 0, 0));
        Boss("BLUE", Vector3.zero, p);
        Bomb(0); // under the boss, where its eyes' rays do not see it: it stays
        Input.SetAxis("Horizontal", 1);
        // With the bomb resting under the boss, 2 s of walking right take the player past x 2,
        // through the boss's place at 0, and the player must still be alive.
        Run(2);
        Assert.True(p.transform.position.x > 2);
        Assert.False(p.GetComponent<Animator>().GetBool("dead"));
    }

    [Fact]
    public void PinkHoldsFireWhileThePlayerIsOutOfItsRay()
    {
        // The player at -9 is left of pink. In 3 s pink neither turns toward it nor fires a ball.
        player p = Arena(new Vector3(-9, 0, 0));
        pinkattack pink = Pink(Vector3.zero, p);
        Run(3);
        Assert.False(pink.GetComponent<SpriteRenderer>().flipX);
        Assert.Null(GameObject.Find("ball(Clone)"));
    }

    [Theory]
    [InlineData("BLUE")]
    [InlineData("YELLOW")]
    [InlineData("CAPATIN")]
    [InlineData("STAR")]
    public void BossOnAStepWithABombByItsFeetAndAnotherInItsEyeGoesOnWithoutError(string kind)
    {
        player p = Arena(new Vector3(-9, 0, 0));
        // The step spans x -3.5 to 0.5 with its top at 0.5, so the boss at y 1 stands on its right
        // end. The ledge at x 3 is at eye height, and Errors must return an empty string for half
        // a second of frames.
        Host.Box("step", "ground", new Vector3(-1.5f, 0, 0), new Vector2(4, 1));
        Host.Box("ledge", "ground", new Vector3(3, 0.5f, 0), new Vector2(1, 0.5f));
        Boss(kind, new Vector3(0, 1, 0), p);
        Bomb(1.2f); // on the ground below the step: in reach of the boss's feet, not of its body
        Bomb(3, 1); // on the ledge, level with its eyes
        Assert.Equal("", Errors(() => Run(0.5f)));
    }

    [Theory]
    [InlineData("BLUE")]
    [InlineData("YELLOW")]
    [InlineData("STAR")]
    public void BossWaitingToJumpAtABombAboveGoesOnWithoutErrorWhenTheBombBlows(string kind)
    {
        player p = Arena(new Vector3(-9, 0, 0));
        Host.Box("ledge", "ground", new Vector3(0.7f, 1.125f, 0), new Vector2(1.4f, 0.25f)); // over the boss's head
        Boss(kind, Vector3.zero, p);
        // The bomb lies on the ledge over the boss's head. Run waits up to 7 s for it to be
        // destroyed and then one more second, and nothing may be logged in that time.
        GameObject b = Bomb(0.3f, 1.5f);
        Assert.Equal("", Errors(() => { Assert.True(Run(7, () => b == null)); Run(1); }));
    }

    [Theory]
    [InlineData("BLUE")]
    [InlineData("YELLOW")]
    [InlineData("CAPATIN")]
    [InlineData("STAR")]
    public void BossBesideAStairGoesOnWithoutErrorWhenTheBombItThrewLeavesItsReachBetweenSlowFrames(string kind)
    {
        player p = Arena(new Vector3(-9, 0, 0));
        Host.Box("stair", "stair", new Vector3(-1, 0, 0), new Vector2(0.5f, 0.2f)); // at the boss's left eye
        Host.Box("step", "ground", new Vector3(-6, -0.25f, 0), new Vector2(1, 0.5f), "stair");
        Boss(kind, Vector3.zero, p);
        // The boss first takes the bomb beside it (tag "o"); a second bomb is then lit at -6 on
        // the step. A second of 0.1 s frames must log nothing.
        GameObject b = Bomb(0.9f);
        Assert.True(Run(3, () => b.tag == "o"));
        Bomb(-6, 0.25f); // a bomb lit on the stair
        Assert.Equal("", Errors(() => Run(1, null, 0.1f))); // slow frames: several physics steps between two Updates
    }
}
