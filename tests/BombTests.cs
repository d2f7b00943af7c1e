// Bombs and cannons (jobs C1-C8): the bomb prefab of play/Scenes.cs dropped into small scenes built
// here, the cannon level's objects, and the cannon tutorial.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds a small scene from Host and Scenes helpers, drives it with Engine.Frame and
/// Engine.Run, and asserts on the game's static counters and flags (explisionforce.sum,
/// bomb.isstair, cannon1.isre and others) as well as on the objects that remain. Those counters are
/// static and outlive a test, so most tests read a baseline first and assert on the change, and
/// tests clear the static flags they rely on before use. Methods that a clip's event would call are
/// invoked directly, as the inline comments mark.
/// </summary>
public class BombTests : GameTest
{
    /// <summary>
    /// Passing a tag lets the same floor act as stair or sea in the tests that need a different
    /// surface under the bomb.
    /// </summary>
    static GameObject Ground(string tag = "ground") => Host.Box(tag, "ground", new Vector3(0, -1, 0), new Vector2(60, 1), tag);

    /// <summary>
    /// Tests that change the prefab first (its force, an added component) pass it here, so the
    /// clone carries those changes.
    /// </summary>
    static GameObject Drop(Vector3 at, GameObject prefab = null)
        => Object.Instantiate(prefab ?? Scenes.Bomb(), at, Quaternion.identity);

    /// <summary>A body a blast can hit: tag, layer "enemy", body, collider, animator.</summary>
    static GameObject Body(string tag, Vector3 at)
    {
        GameObject go = Host.Make(tag, at, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator));
        go.tag = tag;
        go.layer = LayerMask.NameToLayer("enemy");
        return go;
    }

    [Fact]
    public void FuseEndsInABlastThatPushesCountsAndHurts()
    {
        Ground();
        player p = Scenes.Player(new Vector3(1, 0, 0));
        // The player at x = 1 and bald at x = -1 flank the bomb at x = 0, so the push direction
        // can be checked by sign; far, 10 units away, is a control that the blast must leave
        // untouched.
        GameObject bald = Body("bald", new Vector3(-1, 0, 0)), far = Body("bald", new Vector3(10, 0, 0));
        GameObject pumpkin = Body("南瓜头", new Vector3(0.5f, 0, 0));
        GameObject prefab = Scenes.Bomb();
        prefab.GetComponent<explisionforce>().force = 10;
        prefab.GetComponent<explisionforce>().补血 = Engine.Prefab(Host.Make("补血", Vector3.zero, typeof(addblood)));
        GameObject b = Drop(Vector3.zero, prefab);
        // START.isblue is static and another test may leave it true; clearing it keeps a single
        // bald hit counted as 1 rather than 2, as the next test shows.
        START.isblue = false;
        int sum = explisionforce.sum;
        float bald0 = explisionforce.baldsum;
        // Stopping 0.1 s short of bomb.time and then running 0.2 s more brackets the end of the
        // fuse: the first assert shows nothing blew early, and the second shows it blew exactly
        // once.
        Engine.Run(bomb.time - 0.1f);
        Assert.Equal(sum, explisionforce.sum);
        Engine.Run(0.2f);
        Assert.Equal(sum + 1, explisionforce.sum);
        Assert.Equal(bald0 + 1, explisionforce.baldsum);
        Assert.True(player.ani.GetBool("dead") && bald.GetComponent<Animator>().GetBool("dead"));
        Assert.True(p.GetComponent<Rigidbody2D>().velocity.x > 0 && bald.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(Vector2.zero, far.GetComponent<Rigidbody2D>().velocity);
        Assert.False(far.GetComponent<Animator>().GetBool("dead"));
        // The pumpkin body is expected gone, and an addblood object from the 补血 prefab set above
        // is expected near where it stood, at x = 0.5.
        Assert.False(pumpkin);
        Assert.Equal(0.5f, Object.FindObjectOfType<addblood>().transform.position.x, 0.1f);
        Assert.True(b);
        // Total time run from the drop is then bombdestroy.t + 0.1 s, just past bombdestroy.t, by
        // which the bomb object is expected gone.
        Engine.Run(bombdestroy.t - bomb.time);
        Assert.False(b);
        Engine.Run(3f); // friction on the ground brings the shoved bald to rest
        Assert.Equal(0, bald.GetComponent<Rigidbody2D>().velocity.x);
        // Bald must have moved at least 0.5 beyond its start at x = -1, and no farther left than x
        // = -30.
        Assert.InRange(bald.transform.position.x, -30, -1.5f);
    }

    [Fact]
    public void BlueCompanionDoublesEnemyHitsAndAnInvulnerablePlayerIsSpared()
    {
        Ground();
        Scenes.Player(new Vector3(1, 0, 0));
        Body("bald", new Vector3(-1, 0, 0));
        Drop(Vector3.zero);
        // With isblue set, the single bald hit is expected to add 2 to baldsum instead of 1.
        START.isblue = true;
        Engine.Frame();
        player.iswudi = true;
        int sum = explisionforce.sum;
        float bald0 = explisionforce.baldsum;
        // With iswudi set after the first frame, sum is expected unchanged and the player's dead
        // flag false, while baldsum still grows.
        Engine.Run(bomb.time + 0.1f);
        Assert.Equal(bald0 + 2, explisionforce.baldsum);
        Assert.Equal(sum, explisionforce.sum);
        Assert.False(player.ani.GetBool("dead"));
    }

    [Fact]
    public void BombsWhoseFusesEndCloseTogetherEachExplodeOnce()
    {
        Ground();
        GameObject near = Body("bald", new Vector3(-1, 0, 0)), beside = Body("bald", new Vector3(9, 0, 0));
        Drop(Vector3.zero);
        // t is preset to -0.1 on the second bomb so that its fuse ends close to the first one's.
        // Each bald sits 1 unit from one bomb and 9 from the other, so baldsum rising by exactly 2
        // shows each blast counted once.
        Drop(new Vector3(10, 0, 0)).GetComponent<bomb>().t = -0.1f;
        float bald0 = explisionforce.baldsum;
        Engine.Run(bomb.time + 0.2f);
        Assert.Equal(bald0 + 2, explisionforce.baldsum);
        Assert.True(near.GetComponent<Animator>().GetBool("dead") && beside.GetComponent<Animator>().GetBool("dead"));
    }

    [Fact]
    public void BombSensesStairsAndTilesAndRisesThroughUiPlatforms()
    {
        Ground("stair");
        Host.Box("tile", "tile", new Vector3(40, -1, 0), new Vector2(4, 1), "tile");
        GameObject b = Drop(new Vector3(0, 1, 0));
        // Dropped at y = 1, the bomb gets a second to land on the stair-tagged ground, which is
        // expected to set the static bomb.isstair and leave isrun false.
        Engine.Run(1);
        Assert.True(bomb.isstair);
        Assert.False(bomb.isrun);
        // Moving it to x = 40 puts it over the tile box instead; after another second isrun and
        // isstair have swapped.
        b.transform.position = new Vector3(40, 0, 0);
        Engine.Run(1);
        Assert.True(bomb.isrun);
        Assert.False(bomb.isstair);

        // A thin UI-layer platform at y = 1.5 lies in the path of the bomb, which is launched up
        // at 8; the bomb is expected to rise through it from below and come to rest on top at y ≈
        // 1.85.
        Host.Box("platform", "UI", new Vector3(40, 1.5f, 0), new Vector2(4, 0.2f));
        b.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 8);
        Engine.Run(2);
        Assert.Equal(1.85f, b.transform.position.y, 0.05f);
    }

    [Fact]
    public void BlastShakeEventShakesTheCamera()
    {
        GameObject cam = Host.Make("Main Camera", Vector3.zero, typeof(Camera), typeof(CameraShake));
        GameObject b = Drop(Vector3.zero);
        Engine.Frame();
        // After one frame the static flag is cleared, so only the Shake call below can set it
        // again.
        CameraShake.isshakeCamera = false;
        b.GetComponent<explisionforce>().Shake(); // the blast clip's event
        Engine.Frame();
        Assert.True(CameraShake.isshakeCamera);
        // The camera began at the origin, so any offset after a frame shows that the shake moved
        // it.
        Assert.NotEqual(Vector3.zero, cam.transform.position);
    }

    [Fact]
    public void BombInTheSeaSpawnsItsPrefabAndShowsTheWater()
    {
        Ground("sea");
        GameObject water = Host.Make("waterbox", new Vector3(10, 0, 0), typeof(SpriteRenderer));
        water.tag = "waterbox";
        // The water starts fully transparent (alpha 0); alpha above 0.5 is expected once the bomb
        // has gone off in the sea.
        water.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        GameObject prefab = Scenes.Bomb();
        // bombintosea is added to this prefab only, with a plain object named seabomb as what it
        // spawns; the spawned copy is looked up below as seabomb(Clone).
        bombintosea sea = prefab.AddComponent<bombintosea>();
        sea.a = Engine.Prefab(new GameObject("seabomb"));
        Drop(Vector3.zero, prefab);
        Engine.Run(bomb.time + 0.2f);
        Assert.True(bombintosea.isappear);
        Assert.True(GameObject.Find("seabomb(Clone)"));
        Assert.True(water.GetComponent<SpriteRenderer>().color.a > 0.5f);
    }

    [Fact]
    public void PutOutBombAndEffectsAreRemoved()
    {
        Ground();
        GameObject prefab = Scenes.Bomb();
        prefab.AddComponent<dmyself>();
        GameObject b = Drop(Vector3.zero, prefab);
        GameObject cu = Host.Make("cucumber", new Vector3(-1, 0, 0), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(cucumber));
        cu.tag = "cucumber";
        Host.Set(Host.Fill(cu.GetComponent<cucumber>()), "radius", 1.5f);
        // runeffect carries destory and float carries renderfloat: after 0.5 s the first is
        // expected gone and the second still present until the later check.
        GameObject dust = Host.Make("runeffect", Vector3.zero, typeof(destory)), text = Host.Make("float", Vector3.zero, typeof(renderfloat));
        Engine.Run(0.5f);
        Assert.False(dust);
        Assert.True(text);
        // The cucumber stands 1 unit from the bomb with radius set to 1.5; right after pick, the
        // bomb is expected retagged "off".
        cu.GetComponent<cucumber>().pick(); // the blow clip's event
        Assert.Equal("off", b.tag);
        // 3.4 s after pick the put-out bomb is still present, and 3.6 s after pick it is gone, so
        // its removal falls between those two times.
        Engine.Run(3.4f);
        Assert.True(b);
        Assert.False(text);
        Engine.Run(0.2f);
        Assert.False(b);
    }

    /// <summary>The cannon level: ground, START's canvas (its buttons), the camera, and cannon1 with
    /// its trigger, muzzles, bomb prefab, HUD texts and controls.</summary>
    static cannon1 CannonLevel(out START menu)
    {
        Ground();
        // These cannon1 flags are static, and clearing them keeps an earlier test from leaving the
        // cannon in use or near at the start.
        cannon1.isbegin = cannon1.isre = cannon1.isnear = false;
        menu = Host.Fill(Host.Make("Canvas", Vector3.zero, typeof(AudioSource), typeof(START)).GetComponent<START>());
        GameObject go = Host.Make("cannon", Vector3.zero, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(cannon1));
        go.tag = "cannon";
        go.layer = LayerMask.NameToLayer("enemy");
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        // The 2-by-1 trigger is what the player must reach; the next test moves the player from x
        // = -3 to x = -1 to set isnear.
        go.GetComponent<BoxCollider2D>().size = new Vector2(2, 1);
        cannon1 c = go.GetComponent<cannon1>();
        // The muzzles sit one unit to either side and 0.3 up; facing left, a fired bomb is
        // expected at x = -1, the left muzzle.
        c.left = Host.Child(go, "left", new Vector3(-1, 0.3f, 0));
        c.right = Host.Child(go, "right", new Vector3(1, 0.3f, 0));
        c.bomb = Scenes.Bomb();
        c.camera = Host.Make("Main Camera", new Vector3(0, 0, -10), typeof(Camera), typeof(Animator));
        return Host.Fill(c);
    }

    [Fact]
    public void CannonPromptsControlsTurnsFiresAndShowsItsHud()
    {
        cannon1 c = CannonLevel(out START menu);
        player p = Scenes.Player(new Vector3(-3, 0, 0));
        Engine.Frame();
        // Before anything happens, txt shows account over 20 and blood shows health over 100.
        Assert.Equal("20/20", c.txt.text);
        Assert.Equal("100/100", c.blood.text);
        p.transform.position = new Vector3(-1, 0, 0);
        Engine.Frame();
        Assert.True(cannon1.isnear && c.pointlight1.activeSelf && c.reduce1.activeSelf);
        // starttouse is called as if START's use button were pressed; on the next frame
        // cannon1.isre is set and the canvas with its buttons is on.
        menu.starttouse();
        Engine.Frame();
        Assert.True(cannon1.isre && c.canvas.activeSelf && c.leftbutton.activeSelf && c.attackbutton.activeSelf);
        menu.turnright();
        Engine.Frame();
        Assert.True(c.GetComponent<SpriteRenderer>().flipX && cannon1.isright);
        // turnleft and up are called before one frame: the sprite unflips, isleft replaces
        // isright, and the camera Animator's expand bool is expected set.
        menu.turnleft();
        menu.up();
        Engine.Frame();
        Assert.True(!c.GetComponent<SpriteRenderer>().flipX && cannon1.isleft && !cannon1.isright);
        Assert.True(c.camera.GetComponent<Animator>().GetBool("expand"));
        menu.cannonattack();
        Engine.Frame();
        Assert.True(c.GetComponent<Animator>().GetBool("attack"));
        c.instance(); // the attack clip's event
        Assert.Equal(-1, GameObject.FindGameObjectsWithTag("on").Single().transform.position.x);
        // account drops from 20 to 19 as soon as instance runs, while txt only shows 19/20 after
        // the next frame.
        Assert.Equal(19, cannon1.account);
        Engine.Frame();
        Assert.Equal("19/20", c.txt.text);
    }

    [Fact]
    public void FourBlastsDestroyTheCannonAndSpawnFiveBombs()
    {
        cannon1 c = CannonLevel(out _);
        for (int i = 0; i < 4; i++)
        {
            // Each bomb lands 1.5 units right of the cannon and runs 0.5 s past its fuse before
            // the next one drops; four blasts are expected to take explisionforce.cannon to 0 and
            // the HUD to 0/100.
            Drop(new Vector3(1.5f, 0, 0));
            Engine.Run(bomb.time + 0.5f);
        }
        Assert.Equal(0, explisionforce.cannon);
        Assert.Equal("0/100", c.blood.text);
        Assert.False(c);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("on").Length);
    }

    /// <summary>
    /// Makes an object carrying an InputField and the component T, then fills T's references with
    /// Host.Fill; the angle and power tests build all three inputs this way.
    /// </summary>
    static T Field<T>(string name) where T : MonoBehaviour
        => Host.Fill(Host.Make(name, Vector3.zero, typeof(InputField), typeof(T)).GetComponent<T>());

    /// <summary>
    /// Each row gives a typed angle and two factors: shot.x is expected to be 10 × x and shot.y
    /// about 8 × y. For "30" that is 10 × 1.7320508 (√3) ≈ 17.32 across and about 8 up, "0" gives
    /// 10 across and 0 up, and "90" gives 0 across and 8 up.
    /// </summary>
    [Theory]
    [InlineData("30", 1.7320508f, 1)]
    [InlineData("0", 1, 0)]
    [InlineData("90", 0, 1)]
    public void TypedAngleAndPowerAimTheShot(string typed, float x, float y)
    {
        cannon1 c = CannonLevel(out START menu);
        Scenes.Player(new Vector3(-1, 0, 0));
        InputField angle = Field<inputsite>("angle").GetComponent<InputField>(), h = Field<hinput>("hor").GetComponent<InputField>(), v = Field<verticalinput>("ver").GetComponent<InputField>();
        Engine.Frame();
        menu.turnright();
        // Angle, horizontal power 10 and vertical power 8 are all set before one frame runs, and
        // the attack follows a frame later.
        angle.text = typed;
        h.text = "10";
        v.text = "8";
        Engine.Frame();
        menu.cannonattack();
        Engine.Frame();
        c.instance(); // the attack clip's event
        Engine.Run(0.1f);
        Vector2 shot = GameObject.FindGameObjectsWithTag("o").Single().GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(10 * x, shot.x, 0.01f); // 0 shoots flat and 90 straight up, with no infinite part
        // After 0.1 s of flight the vertical speed may have dropped, so the range allows up to 1.5
        // below 8 × y but nothing above it.
        Assert.InRange(shot.y, 8 * y - 1.5f, 8 * y);
        Assert.False(START.cannonisattack);
    }

    [Fact]
    public void OutOfRangeAngleOrPowerWarnsAndClearsTheField()
    {
        inputsite angle = Field<inputsite>("angle");
        hinput h = Field<hinput>("hor");
        verticalinput v = Field<verticalinput>("ver");
        Engine.Frame();
        // 95, 16 and 20 are each out of range for their fields, so all three warning canvases are
        // expected to show and attack to hide.
        angle.GetComponent<InputField>().text = "95";
        h.GetComponent<InputField>().text = "16";
        v.GetComponent<InputField>().text = "20";
        Engine.Frame();
        Assert.True(angle.canvas.activeSelf && h.canvas.activeSelf && v.canvas.activeSelf);
        Assert.False(angle.attack.activeSelf);
        // Just over 3 s later the warnings are expected gone, attack back, the texts empty and the
        // three static values zero.
        Engine.Run(3.1f);
        Assert.False(angle.canvas.activeSelf || h.canvas.activeSelf || v.canvas.activeSelf);
        Assert.True(angle.attack.activeSelf);
        Assert.Equal("", angle.GetComponent<InputField>().text + h.GetComponent<InputField>().text + v.GetComponent<InputField>().text);
        Assert.Equal((0f, 0f, 0f), (inputsite.angle, hinput.horizontalpower, verticalinput.verticalpower));
    }

    [Fact]
    public void LoneMinusInTheAngleWarnsOnceAndKeepsNoAngle()
    {
        inputsite angle = Field<inputsite>("angle");
        InputField text = angle.GetComponent<InputField>();
        Engine.Frame();
        // A lone "-" is expected to raise canvas1, which is gone after 3.1 s, with the angle still
        // 0.
        text.text = "-";
        Engine.Frame();
        Assert.True(angle.canvas1.activeSelf);
        Engine.Run(3.1f);
        Assert.False(angle.canvas1.activeSelf);
        Assert.Equal(0, inputsite.angle);
        // Typing 45 afterwards and running 0.5 s shows the field is neither cleared nor warned
        // about again: the text stays, the angle becomes 45 and attack shows.
        text.text = "45";
        Engine.Run(0.5f);
        Assert.Equal("45", text.text);
        Assert.Equal(45, inputsite.angle);
        Assert.True(angle.attack.activeSelf);
    }

    [Fact]
    public void EnemyCannonShowsItsCanvasNearThePlayerAndFiresOnAttack()
    {
        Ground();
        START menu = Host.Fill(Host.Make("Canvas", Vector3.zero, typeof(AudioSource), typeof(START)).GetComponent<START>());
        player p = Scenes.Player(new Vector3(-5, 0, 0));
        cannon c = Host.Make("cannon", Vector3.zero, typeof(Animator), typeof(cannon)).GetComponent<cannon>();
        c.right = Host.Child(c.gameObject, "right", new Vector3(1, 0.3f, 0));
        c.bomb = Scenes.Bomb();
        // The force set on the prefab, 8, is the horizontal speed the fired clone is expected to
        // reach.
        c.bomb.GetComponent<bomb>().Force = 8;
        Host.Fill(c);
        Engine.Frame();
        Assert.False(c.canvas.activeSelf);
        Assert.True(c.button1.activeSelf);
        // Moving the player from x = -5 to 0.6 brings it close enough for the cannon's canvas to
        // show.
        p.transform.position = new Vector3(0.6f, 0, 0);
        Engine.Frame();
        Assert.True(c.canvas.activeSelf);
        // Both the menu's Attakc and the cannon's attack are called, and the Animator's attack
        // bool is expected set within the next 1.05 s.
        menu.Attakc();
        c.attack();
        Engine.Run(1.05f);
        Assert.True(c.GetComponent<Animator>().GetBool("attack"));
        c.attackbomb(); // the attack clip's event
        GameObject shot = GameObject.FindGameObjectsWithTag("on").Single();
        // The shot appears at the right muzzle, x = 1, and its velocity reaches 8 after one frame.
        Assert.Equal(1, shot.transform.position.x);
        Engine.Frame();
        Assert.Equal(8, shot.GetComponent<Rigidbody2D>().velocity.x, 0.01f);
    }

    [Fact]
    public void CannonTutorialEndsInScene6AtTheDoor()
    {
        // All three static flags are cleared so that the tutorial starts fresh and the later isre
        // check can only pass if the tutorial sets it.
        START.isteach = cannonteach.isteach = cannon1.isre = false;
        // AddScene replaces any scene with the same index, so the two scenes need distinct
        // indices; both are loaded by name.
        SceneManager.AddScene(20, "teach", () =>
        {
            Ground();
            cannonteach t = Host.Make("cannon", Vector3.zero, typeof(SpriteRenderer), typeof(cannonteach)).GetComponent<cannonteach>();
            t.player = Scenes.Player(new Vector3(-3, 0, 0)).gameObject;
            t.Bomb = Host.Make("Bomb", new Vector3(0, 0, 0), typeof(SpriteRenderer), typeof(Animator));
            t.camera = Host.Make("Main Camera", new Vector3(0, 0, -10), typeof(Camera), typeof(Animator));
            Host.Fill(t);
        });
        SceneManager.AddScene(21, "scene6", () =>
        {
            Ground();
            chuansongdoor d = Host.Make("csdoor", Vector3.zero, typeof(chuansongdoor)).GetComponent<chuansongdoor>();
            d.player = Scenes.Player(new Vector3(-5, 0, 0)).gameObject;
            d.door = Host.Make("door", new Vector3(8, 0, 0));
            d.door.SetActive(false);
        });
        // LoadScene only records the request, and the frame that follows builds the teach scene.
        SceneManager.LoadScene("teach");
        Engine.Frame();
        // After 58 s the tutorial is still in teach, and within the next 4 s it has switched to
        // scene6, so the switch falls between 58 and 62 s.
        Engine.Run(58);
        Assert.Equal("teach", SceneManager.GetActiveScene().name);
        Engine.Run(4);
        Assert.Equal("scene6", SceneManager.GetActiveScene().name);
        Assert.True(cannon1.isre);
        // One more frame lets scene6's objects run: the door, built inactive, is expected to be
        // found by name, and the player is expected moved to x = 8, the door's position.
        Engine.Frame();
        GameObject door = GameObject.Find("door");
        Assert.True(door);
        Assert.Equal(8, Object.FindObjectOfType<player>().transform.position.x);
    }
}
