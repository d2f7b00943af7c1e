// The player's jobs B6-B13: charge and throw, death and lives, skills, skill choice, progress,
// pickups, hazards and the scene-15 bomb pickup, each in a level built as it holds them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds its level through the static helpers below. xUnit makes a fresh instance for
/// every test, and the base GameTest constructor runs first, resetting the engine and statics. This
/// constructor runs after that reset, so its throwforce of 6 is not overwritten.
/// </summary>
public class PlayerJobsTests : GameTest
{
    // A throw resets the charge to 6 (bomb.Start), so the charge starts there as after the first throw.
    public PlayerJobsTests() { xuli.throwforce = 6; }

    /// <summary>A level: wide ground, the player standing on it; the scene's own extras are added by the caller.</summary>
    static player Level()
    {
        // The ground is centred at y = -1 and is 1 unit tall, so its top is at y = -0.5. That
        // matches PlayerMoveTests.Level, where the player placed at the origin rests with its
        // centre at y = 0. The 400-unit width leaves room for long throws.
        Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(400, 1), "ground");
        return Scenes.Player(Vector3.zero);
    }

    /// <summary>Adds a level at a build index (with extras) and loads it.</summary>
    static player Load(int index, Action extras = null)
    {
        // Level and the extras run inside the scene's build callback, so they are created when
        // LoadScene builds the scene. A reload builds them again, which the restart test relies
        // on.
        SceneManager.AddScene(index, "level" + index, () => { Level(); extras?.Invoke(); });
        SceneManager.LoadScene(index);
        // One frame lets the load take effect. The half second after it lets the scene's scripts
        // start and the physics settle before the test looks at anything.
        Engine.Frame();
        Engine.Run(0.5f);
        // Level's return value is lost inside the callback, so the player is looked up again in
        // the loaded scene.
        return UnityEngine.Object.FindObjectOfType<player>();
    }

    /// <summary>
    /// Live bombs carry the tag "on"; PutOut retags its bombs "off", so they are not counted here.
    /// </summary>
    static GameObject[] Bombs() => GameObject.FindGameObjectsWithTag("on");

    /// <summary>A bomb put out (as the cucumber leaves it): tag "off", Animator "off", its scripts off.</summary>
    static GameObject PutOut(Vector3 at)
    {
        GameObject b = UnityEngine.Object.Instantiate(Scenes.Bomb(), at, Quaternion.identity);
        b.tag = "off";
        b.GetComponent<Animator>().SetBool("off", true);
        // With its three scripts off, the bomb sits inert. B8's reboom skill and B13's scene-15
        // pickup are expected to find it in this state.
        b.GetComponent<bomb>().enabled = b.GetComponent<explisionforce>().enabled = b.GetComponent<bombdestroy>().enabled = false;
        return b;
    }

    /// <summary>The charge button (xuli) of a level with the player: its bar, the bomb and spawn points.</summary>
    static xuli Thrower(float attacktime)
    {
        player p = Level();
        // The xuli object is wired to this level's player and its bomb prefab. The two spawn
        // points are children of the player, 0.8 units to each side and 0.3 up, so they move and
        // turn with it.
        xuli x = Host.Make("xuli", Vector3.zero, typeof(xuli)).GetComponent<xuli>();
        x.Player = p.gameObject;
        x.bomb = p.Bomb;
        x.rightbornpoint = Host.Child(p.gameObject, "rightbornpoint", new Vector3(0.8f, 0.3f, 0)).gameObject;
        x.leftbornpoint = Host.Child(p.gameObject, "leftbornpoint", new Vector3(-0.8f, 0.3f, 0)).gameObject;
        // B6 expects these numbers: one second of holding raises the charge from 6 to 6 + 4 = 10,
        // and three seconds would reach 18 but stop at maxforce 14. Thrower(0) lets throws follow
        // at once; Thrower(2) is used to check the wait between throws.
        x.maxforce = 14; x.asd = 4; x.attacktime = attacktime;
        // Host.Fill returns the same xuli. Its bar gets an Animator because B6 reads the bar's
        // "full" bool.
        Host.Fill(x).bar.AddComponent<Animator>();
        // Half a second lets the player land and the scripts start before the first press.
        Engine.Run(0.5f);
        return x;
    }

    [Fact]
    public void B6_HoldingXuliChargesAndReleasingThrowsOneBombWithThatForce()
    {
        // An attacktime of 0 keeps the second press from being blocked by the wait after the first
        // throw.
        xuli x = Thrower(0);

        (float v, float x) Release()
        {
            // Release checks one throw. It expects the bar hidden and exactly one live bomb at the
            // right spawn point, since the player faces right after Level. It reads the velocity
            // one frame later, checks that no second bomb appeared within 0.5 s, and destroys the
            // bomb so the next Single() sees only the next throw.
            x.OnPointerUp(null);
            Engine.Frame();
            Assert.False(x.bar.activeSelf);
            GameObject b = Bombs().Single();
            Assert.Equal(x.rightbornpoint.transform.position, b.transform.position);
            // The velocity is read one frame after the spawn, when the throw has been applied to
            // the body.
            Engine.Frame();
            float v = b.GetComponent<Rigidbody2D>().velocity.x;
            Engine.Run(0.5f);
            Assert.Single(Bombs());
            UnityEngine.Object.Destroy(b);
            Engine.Frame();
            return (v, b.transform.position.x);
        }

        x.OnPointerDown(null);
        Engine.Run(1f);
        // The comparison is rounded to 0 decimals, so a charge of 9.6 to 10.4 passes.
        Assert.Equal(6 + 4, xuli.throwforce, 0);
        Assert.True(x.bar.activeSelf);
        var shortThrow = Release();
        // The throw speed equals the charge: 10 units per second to the right.
        Assert.Equal(10, shortThrow.v, 0);

        x.OnPointerDown(null);
        // Three seconds of holding would give 6 + 12 = 18 without the cap. The test expects 14 and
        // the bar's "full" flag set.
        Engine.Run(3f);
        Assert.True(x.bar.GetComponent<Animator>().GetBool("full"));
        var longThrow = Release();
        Assert.Equal(14, longThrow.v);
        // Over the same 0.5 s, a bomb at 14 units/s flies about 2 units farther than one at 10, so
        // "more than 1 unit farther" leaves margin.
        Assert.True(longThrow.x > shortThrow.x + 1);
    }

    [Fact]
    public void XuliThrowsInFrontToTheSideThePlayerFaces()
    {
        xuli x = Thrower(0);
        // Walking left for 0.1 s turns the player. Releasing the axis keeps it still while it
        // charges and throws.
        Input.SetAxis("Horizontal", -1);
        Engine.Run(0.1f);
        Input.SetAxis("Horizontal", 0);
        x.OnPointerDown(null);
        Engine.Run(1f);
        x.OnPointerUp(null);
        Engine.Frame();
        // The first frame spawns the bomb; the second applies its velocity.
        Engine.Frame();
        GameObject b = Bombs().Single();
        Assert.True(b.transform.position.x < x.Player.transform.position.x);
        // Facing left, the same charge of 10 is thrown at -10.
        Assert.Equal(-10, b.GetComponent<Rigidbody2D>().velocity.x, 0);
    }

    /// <summary>A shot (bullet or ball) in flight toward the player from x, fired by its turret (tag "head" or "pink").</summary>
    static GameObject Shot(Type kind, string turret, float x)
    {
        // The turret stands one unit beyond the shot, on the side away from the player. It is
        // tagged with the turret's name, so the shot has a source of the expected kind.
        GameObject head = Host.Make(turret, new Vector3(x + 1, 0, 0), typeof(SpriteRenderer));
        head.tag = turret;
        GameObject s = Host.Make(kind.Name, new Vector3(x, 0, 0), typeof(Rigidbody2D), typeof(CircleCollider2D), kind);
        // With no gravity the shot flies level. As a trigger it passes into the player instead of
        // bouncing off. Its radius is 0.2.
        s.GetComponent<Rigidbody2D>().gravityScale = 0;
        s.GetComponent<CircleCollider2D>().isTrigger = true;
        s.GetComponent<CircleCollider2D>().radius = 0.2f;
        // The script type is only known as a Type here, so force and t are written by field name.
        // Bullet and ball both have these two fields.
        Host.Set(s.GetComponent(kind), "force", 300f);
        Host.Set(s.GetComponent(kind), "t", 3f);
        return s;
    }

    [Fact]
    public void XuliNeitherChargesNorThrowsUntilAttacktimeAfterTheLastThrow()
    {
        xuli x = Thrower(2);
        x.OnPointerDown(null);
        Engine.Frame();
        // Before any throw there is no wait, so the first press charges at once.
        Assert.True(x.bar.activeSelf); // no throw yet, so nothing to wait for
        Engine.Run(2.5f);
        x.OnPointerUp(null);
        Engine.Run(0.2f);
        UnityEngine.Object.Destroy(Bombs().Single());
        // This press comes about 0.2 s after the throw, well inside attacktime 2. The bar stays
        // hidden, the charge stays at 6, and the release throws nothing.
        x.OnPointerDown(null);
        Engine.Run(1f);
        Assert.False(x.bar.activeSelf);
        Assert.Equal(6, xuli.throwforce);
        x.OnPointerUp(null);
        Engine.Run(0.2f);
        Assert.Empty(Bombs());
    }

    [Fact]
    public void B7_EachHitKillsHidesALifeAndRevivesInvulnerableUntilTheThirdStopsTheGame()
    {
        // Three life icons, a HUD holding them, and a Game object are set up. The test expects one
        // icon hidden per hit and the Game canvas shown only after the third.
        player p = Level();
        GameObject[] lives = { new GameObject("life0"), new GameObject("life1"), new GameObject("life2") };
        spriterend hud = Host.Make("lives", Vector3.zero, typeof(spriterend)).GetComponent<spriterend>();
        hud.Player = p.gameObject;
        hud.canvas = lives;
        Game game = Host.Fill(Host.Make("Game", Vector3.zero, typeof(Game)).GetComponent<Game>());
        Engine.Run(0.5f);
        for (int hit = 0; hit < 3; hit++)
        {
            // The first hit comes from the player's own bomb, which goes off after bomb.time. The
            // next two come from a bullet fired from 3 units ahead.
            if (hit == 0) p.checkattack();
            else Shot(typeof(bullet), "head", p.transform.position.x + 3);
            Engine.Run(hit == 0 ? bomb.time + 0.1f : 1f);
            Assert.True(player.ani.GetBool("dead"));
            // explisionforce.sum counts hits from -1, which B11 shows is full health. After each
            // hit it reads -1 + (hit + 1), giving 0, 1 and 2.
            Assert.Equal(hit, explisionforce.sum);
            Assert.False(lives[hit].activeSelf);
            Assert.Equal(hit == 2, game.caanvas.activeSelf);
            // Two seconds later the death animation is over and the player is back.
            Engine.Run(2f);
            Assert.False(player.ani.GetBool("dead"));
            // After the third hit the game stops, so the invulnerability checks are skipped.
            if (hit == 2) break;
            Assert.True(player.iswudi && p.bar.activeSelf);
            // About six seconds later the invulnerability and its bar are gone, so the next shot
            // can hurt.
            Engine.Run(6f);
            Assert.False(player.iswudi || p.bar.activeSelf);
        }
        // The third hit also stops time and leaves the first two icons hidden.
        Assert.Equal(0, Time.timeScale);
        Assert.False(lives[0].activeSelf || lives[1].activeSelf);
    }
    [Fact]
    public void AHitJustAfterTheInvulnerabilityEndsRevivesInvulnerableForTheFullTime()
    {
        player p = Level();
        Engine.Run(0.5f);
        Shot(typeof(bullet), "head", p.transform.position.x + 1.5f);
        Engine.Run(2.5f);
        Assert.True(player.iswudi && p.bar.activeSelf);
        while (player.iswudi) Engine.Frame();
        Shot(typeof(bullet), "head", p.transform.position.x + 1.5f);
        Engine.Run(0.5f);
        Assert.True(player.ani.GetBool("dead"));
        Engine.Run(2.5f);
        Assert.False(player.ani.GetBool("dead"));
        Assert.True(player.iswudi && p.bar.activeSelf);
    }
    [Fact]
    public void RestartAfterTheThirdHitReloadsTheLevelWithTimeRunning()
    {
        player p = Load(9, () => Host.Fill(Host.Make("restart", Vector3.zero, typeof(restartbutton)).GetComponent<restartbutton>()));
        // With sum at 1, one more hit is the third, as in B7.
        explisionforce.sum = 1;
        p.checkattack();
        // The wait covers bomb.time for the blast plus 2.1 s of dying, after which time is
        // stopped.
        Engine.Run(bomb.time + 2.1f);
        Assert.Equal(0, Time.timeScale);
        UnityEngine.Object.FindObjectOfType<restartbutton>().restart();
        Engine.Run(0.5f);
        // The test expects SceneManager.loaded to hold "index:name" for each load: the first load
        // plus the restart. It also expects time running again.
        Assert.Equal(new[] { "9:level9", "9:level9" }, SceneManager.loaded);
        Assert.Equal(1, Time.timeScale);
    }
    /// <summary>A skill level: the player with its skills' cooldowns, the START canvas of the skill buttons.</summary>
    static player SkillLevel(int index, Action extras = null) => Load(index, () =>
    {
        // Level has already run inside Load's callback, so the player exists here.
        player p = UnityEngine.Object.FindObjectOfType<player>();
        p.coldattack = 6; p.reboomattack = 6; p.bloodattack = 25; p.protectattack = 10;
        Host.Fill(Host.Make("Canvas", Vector3.zero, typeof(AudioSource), typeof(START)).GetComponent<START>());
        extras?.Invoke();
    });

    /// <summary>
    /// Enemies get their tag and their layer by name. B8 puts both on "Water" so that only the tag
    /// tells them apart.
    /// </summary>
    static GameObject Enemy(string tag, string layer, Vector3 at)
    {
        GameObject e = Host.Make(tag, at, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator));
        e.tag = tag;
        e.layer = LayerMask.NameToLayer(layer);
        return e;
    }

    [Fact]
    public void B8_EachEquippedSkillWorksInItsScenesAndShowsItsCooldown()
    {
        player p = SkillLevel(6, () => { Enemy("bald", "Water", new Vector3(3, 0, 0)); Enemy("head", "Water", new Vector3(4, 0, 0)); });
        START menu = UnityEngine.Object.FindObjectOfType<START>();
        Animator bald = GameObject.FindGameObjectWithTag("bald").GetComponent<Animator>();
        // Pressing speedskill before speedskillload leaves movespeed at 4 and Speed hidden. After
        // the load, the same press gives 8.
        menu.speedskill();
        Engine.Frame();
        Assert.Equal(4, player.movespeed);
        Assert.False(p.Speed.activeSelf);
        menu.coldskillload();
        menu.coldskill();
        Engine.Run(1f);
        Assert.True(p.cold.activeSelf);
        // The cold skill freezes the "bald" enemy's Animator but not the "head" one's. By 3.5 s it
        // has worn off and the bald Animator runs at 1 again.
        Assert.Equal(0, bald.speed);
        Assert.Equal(1, GameObject.FindGameObjectWithTag("head").GetComponent<Animator>().speed);
        Assert.InRange(p.coldcd.fillAmount, 0.8f, 0.9f);
        Engine.Run(2.5f);
        Assert.Equal(1, bald.speed);
        menu.speedskillload();
        menu.speedskill();
        Engine.Frame();
        Assert.Equal(8, player.movespeed);

        // In scene 9, timeskill sets bomb.time to 3.75. The radius stays 2.5 after rangeskill
        // alone and becomes 3.5 once rangeskillload is called.
        SkillLevel(9);
        menu = UnityEngine.Object.FindObjectOfType<START>();
        menu.timeskillload();
        menu.timeskill();
        menu.rangeskill();
        Engine.Frame();
        Assert.Equal(3.75f, bomb.time);
        Assert.Equal(2.5f, explisionforce.radius);
        menu.rangeskillload();
        Engine.Frame();
        Assert.Equal(3.5f, explisionforce.radius);

        p = SkillLevel(12);
        menu = UnityEngine.Object.FindObjectOfType<START>();
        // The put-out bomb at x = 3 is expected back as a live bomb: tag "on", its scripts on, and
        // IsBorm set.
        GameObject b = PutOut(new Vector3(3, 0, 0));
        menu.boomskillload();
        menu.boomskill();
        Engine.Run(1f);
        Assert.Equal("on", b.tag);
        Assert.True(b.GetComponent<bomb>().enabled && b.GetComponent<bomb>().IsBorm && b.GetComponent<explisionforce>().enabled);
        Assert.InRange(p.reboomcd.fillAmount, 0.8f, 0.9f);
        // With sum at 1, one blood skill heals one hit, bringing it to 0.
        explisionforce.sum = 1;
        menu.bloodskillload();
        menu.bloodskill();
        Engine.Run(1f);
        Assert.Equal(0, explisionforce.sum);
        Assert.InRange(p.bloodcd.fillAmount, 0.95f, 0.97f);

        // In scene 15, putskill brings attacktime to 4.75, one second below the 5.75 that
        // PlayerMoveTests uses. Protect shows the shield for about two seconds: on at 1 s, off at
        // 2.1 s.
        p = SkillLevel(15);
        menu = UnityEngine.Object.FindObjectOfType<START>();
        menu.putskillload();
        menu.putskill();
        Engine.Frame();
        Assert.Equal(4.75f, p.attacktime);
        menu.protectskillload();
        menu.protectskill();
        Engine.Run(1f);
        Assert.True(player.ishudun && p.defend.activeSelf);
        Assert.InRange(p.protectcd.fillAmount, 0.85f, 0.95f);
        Engine.Run(1.1f);
        Assert.False(player.ishudun || p.defend.activeSelf);
    }
    [Fact]
    public void ASkillPressedDuringItsCooldownIsDropped()
    {
        player p = SkillLevel(12);
        START menu = UnityEngine.Object.FindObjectOfType<START>();
        menu.bloodskillload();
        explisionforce.sum = 1;
        // Two presses a second apart heal only once, from 1 to 0. The second press falls in the
        // 25-second cooldown and is dropped.
        for (int press = 0; press < 2; press++)
        {
            menu.bloodskill();
            Engine.Run(1f);
        }
        Assert.Equal(0, explisionforce.sum);
        Assert.False(START.isblood);
        // Once the full cooldown has passed, a press heals again, from 0 to -1.
        Engine.Run(p.bloodattack);
        menu.bloodskill();
        Engine.Frame();
        Assert.Equal(-1, explisionforce.sum);
    }

    [Fact]
    public void B9_TheChosenSkillsPictureEntersTheExitShrinksAndTheNextLevelLoads()
    {
        // mark is captured outside the scene callback so the test can check it after the load.
        // Only the cold picture is given a mark.
        GameObject mark = null;
        SceneManager.AddScene(6, "scene6", () => { });
        SceneManager.AddScene(5, "skilll", () =>
        {
            Host.Fill(Host.Make("Canvas", Vector3.zero, typeof(AudioSource), typeof(START)).GetComponent<START>());
            Host.Make("skill", Vector3.zero, typeof(skill));
            Transform exit = Host.Make("exit", new Vector3(8, 0, 0)).transform;
            skillpicture cold = Host.Make("cold", new Vector3(-3, 2, 0), typeof(skillpicture)).GetComponent<skillpicture>();
            skillpicture1 speed = Host.Make("speed", new Vector3(3, 2, 0), typeof(skillpicture1)).GetComponent<skillpicture1>();
            cold.exit = speed.exit = exit;
            cold.mark = mark = new GameObject("mark");
            Host.Fill(cold);
            Host.Fill(speed);
            Host.Fill(Host.Make("fade", Vector3.zero, typeof(skillbutton), typeof(skillreduce), typeof(skillreduce1)).GetComponent<skillbutton>());
            Host.Fill(GameObject.Find("fade").GetComponent<skillreduce>());
            Host.Fill(GameObject.Find("fade").GetComponent<skillreduce1>());
        });
        SceneManager.LoadScene(5);
        Engine.Frame();
        // Choosing cold fills all three fades to full black within 2.5 s. The cold picture is
        // expected to have moved to the exit at x = 8 and shrunk below 0.8, with its mark hidden,
        // while the speed picture stays where it was.
        UnityEngine.Object.FindObjectOfType<START>().coldskillload();
        Engine.Run(2.5f);
        GameObject fade = GameObject.Find("fade");
        Assert.True(fade.GetComponent<skillbutton>().black.color.a >= 1 && fade.GetComponent<skillreduce>().black.color.a >= 1
            && fade.GetComponent<skillreduce1>().black.color.a >= 1);
        Transform cold = GameObject.Find("cold").transform;
        Assert.Equal(new Vector3(8, 0, 0), cold.position);
        Assert.True(cold.localScale.x < 0.8f);
        Assert.False(mark.activeSelf);
        Assert.Equal(new Vector3(3, 2, 0), GameObject.Find("speed").transform.position);
        // Two seconds later scene 6 is active and skillpicture.enter is back to false.
        Engine.Run(2f);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        Assert.False(skillpicture.enter);
    }
    [Fact]
    public void B10_CheckselectRecordsTheSceneReached()
    {
        // isscene6 is set to 0 here, so the later 6 can only come from loading scene 10.
        player.isscene6 = 0;
        // Loading scene 3 is expected to set isscene1 to 1 and save "isscene" as 1 in PlayerPrefs.
        Load(3);
        Assert.Equal(1, player.isscene1);
        Assert.Equal(1, PlayerPrefs.GetInt("isscene"));
        Load(10);
        Assert.Equal(6, player.isscene6);
    }

    /// <summary>A pickup or hazard with a trigger collider at a place (the player's by default).</summary>
    static T Thing<T>(Vector3 at, params Type[] more) where T : Component
    {
        // The object is named after T and gets a box collider, a renderer, T and any extra
        // components. The collider is made a trigger so the player walks into it, and Fill returns
        // the T.
        GameObject go = Host.Make(typeof(T).Name, at, new[] { typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(T) }.Concat(more).ToArray());
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return Host.Fill(go.GetComponent<T>());
    }

    [Fact]
    public void B11_PickupsHealSpeedUpPauseForTheChoiceAndTheChickenHealsOrEndsTheGame()
    {
        player p = Load(7);
        Vector3 at = p.transform.position;
        addblood full = Thing<addblood>(at);
        Engine.Run(0.2f);
        // At full health (sum -1) the heal is not consumed: the object still exists and sum stays
        // -1.
        Assert.True(full && explisionforce.sum == -1);
        explisionforce.sum = 1;
        addblood heal = Thing<addblood>(at);
        subcd fast = Thing<subcd>(at);
        Engine.Run(0.2f);
        // A destroyed Unity object compares as false. Both pickups are expected to be used up,
        // healing sum from 1 to 0 and raising movespeed to 8.
        Assert.False(heal || fast);
        Assert.Equal(0, explisionforce.sum);
        Assert.Equal(8, player.movespeed);

        // The first chicken heals sum from 0 to -1 and shows canvas1. By 2.5 s both canvas1 and
        // the chicken itself are hidden.
        chicken hen = Thing<chicken>(at);
        Engine.Run(0.5f);
        Assert.Equal(-1, explisionforce.sum);
        Assert.True(hen.canvas1.activeSelf);
        Engine.Run(2f);
        Assert.False(hen.canvas1.activeSelf || hen.gameObject.activeSelf);

        // With alpha at 1 the choice pauses time and shows canvas. confirm moves to canvas1,
        // question moves to canvas2, and confirm1 fades out, removes the pickup and lets time run
        // again.
        passiveskill choice = Thing<passiveskill>(at);
        choice.alpha = 1;
        Engine.Run(0.2f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(choice.canvas.activeSelf);
        choice.confirm();
        Engine.Frame();
        Assert.True(!choice.canvas.activeSelf && choice.canvas1.activeSelf);
        choice.question();
        Engine.Frame();
        Assert.True(!choice.canvas1.activeSelf && choice.canvas2.activeSelf);
        choice.confirm1();
        Engine.Run(2.1f); // the fade takes 2 seconds
        Assert.False(choice.canvas2.activeSelf || choice);
        Assert.Equal(1, Time.timeScale);

        // A second chicken, met with sum at -1, shows canvas instead of canvas1. Two seconds later
        // sum is 2 and time stops, as after B7's third hit.
        hen = Thing<chicken>(at);
        Engine.Run(0.5f);
        Assert.True(hen.canvas.activeSelf);
        Engine.Run(2f);
        Assert.Equal(2, explisionforce.sum);
        Assert.Equal(0, Time.timeScale);
    }
    [Fact]
    public void B12_SpikeBallAndBulletHurtUnlessInvulnerable()
    {
        player p = Level();
        // The spike rises from point_off at y = -3 to point_on at y = 0 at speed 6, so it comes up
        // under the player.
        spike sp = Thing<spike>(new Vector3(0, -3, 0));
        sp.point_off = Host.Make("off", new Vector3(0, -3, 0)).transform;
        sp.point_on = Host.Make("on", Vector3.zero).transform;
        sp.speed = 6;
        Engine.Frame();
        // While iswudi is set, the ball, the bullet and the spike do nothing: sum stays -1 and the
        // player is not dead.
        player.iswudi = true;
        Shot(typeof(ball), "pink", 3);
        Shot(typeof(bullet), "head", 3);
        Engine.Run(1f);
        Assert.Equal(-1, explisionforce.sum);
        Assert.False(player.ani.GetBool("dead"));

        // Once iswudi is cleared, the spike hits within 0.6 s. Each shot after it adds one more
        // hit: 0, then 1, then 2.
        player.iswudi = false;
        Engine.Run(0.6f);
        Assert.Equal(0, explisionforce.sum);
        Assert.True(player.ani.GetBool("dead") && spike.isblood);
        Shot(typeof(ball), "pink", 3);
        Engine.Run(1f);
        Assert.Equal(1, explisionforce.sum);
        Shot(typeof(bullet), "head", 3);
        Engine.Run(1f);
        Assert.Equal(2, explisionforce.sum);
    }

    [Fact]
    public void B12_WaterBoxSinksThePlayerIntoTheSeaBobsAndTheWallTriggerSetsIssmall()
    {
        // The ground is at y = -9, leaving room to sink. The water box's top is at -0.5, right
        // under the player's feet.
        Host.Box("ground", "ground", new Vector3(0, -9, 0), new Vector2(40, 1), "ground");
        Host.Box("water", "waterbox", new Vector3(0, -1, 0), new Vector2(2, 1)).AddComponent<SpriteRenderer>();
        player p = Scenes.Player(Vector3.zero);
        standinwaterbox sink = p.gameObject.AddComponent<standinwaterbox>();
        sink.ground = p.checkpoint;
        sink.t = 1;
        // The sea trigger is 40 wide at y = -5, so the sinking player is sure to pass through it.
        Thing<seatrigger>(new Vector3(0, -5, 0)).GetComponent<BoxCollider2D>().size = new Vector2(40, 1);
        Thing<walltrigger>(Vector3.zero);
        Host.Make("bob", new Vector3(5, 0, 0), typeof(waterbox)).GetComponent<waterbox>().perRadian = 0.1f;
        // After 0.8 s the test expects walltrigger.issmall set and the player not yet sunk. The
        // bob is expected inside ±0.8 and not resting at its top.
        Engine.Run(0.8f);
        Assert.True(walltrigger.issmall);
        Assert.Equal(0, p.transform.position.y, 1);
        Assert.Equal(-1, explisionforce.sum);
        Assert.InRange(GameObject.Find("bob").transform.position.y, -0.8f, 0.8f);
        Assert.NotEqual(0.8f, GameObject.Find("bob").transform.position.y, 2);
        // Two seconds later the player is below the sea trigger and sum is 2, the value that ends
        // the game in B7.
        Engine.Run(2f);
        Assert.True(p.transform.position.y < -5);
        Assert.Equal(2, explisionforce.sum);
    }
    [Fact]
    public void B12_TheWaterBoxUnderfootFadesAtOneRateBeforeThePlayerSinks()
    {
        Host.Box("ground", "ground", new Vector3(0, -9, 0), new Vector2(40, 1), "ground");
        SpriteRenderer first = Host.Box("water", "waterbox", new Vector3(0, -1, 0), new Vector2(2, 1)).AddComponent<SpriteRenderer>();
        SpriteRenderer next = Host.Box("water", "waterbox", new Vector3(2, -1, 0), new Vector2(2, 1)).AddComponent<SpriteRenderer>();
        player p = Scenes.Player(Vector3.zero);
        standinwaterbox sink = p.gameObject.AddComponent<standinwaterbox>();
        sink.ground = p.checkpoint;
        sink.t = 1;
        // The player stands half a second on the first box and is then moved onto the second.
        Engine.Run(0.5f);
        p.transform.position = new Vector3(2, 0, 0);
        Engine.Run(1f);
        // The test expects the box left behind to be back at full alpha, the new box about half
        // faded after one second, and the player still standing with its collider on.
        Assert.Equal(1, first.color.a);
        Assert.InRange(next.color.a, 0.3f, 0.7f);
        Assert.True(p.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0, p.transform.position.y, 1);
        // One second more empties the new box below 0.1 alpha, and the player falls below y = -2.
        Engine.Run(1f);
        Assert.True(next.color.a < 0.1f && p.transform.position.y < -2);
    }
    [Fact]
    public void B13_Scene15PicksUpPutOutBombsForTheCannonHintsShowAndTheScene3BoxAppears()
    {
        // Setting isblue and isstar lets the hints show. The count starts at 10.
        START.isblue = START.isstar = true;
        cannon1.account = 10;
        player p = Load(15);
        // A put-out bomb at the player's feet is picked up within 0.3 s: the count goes to 11, the
        // bomb is destroyed, and the three hints show, then wcanvas hides after 1.5 s.
        GameObject b = PutOut(p.transform.position);
        Engine.Run(0.3f);
        Assert.Equal(11, cannon1.account);
        Assert.False(b);
        Assert.True(p.wcanvas.activeSelf && p.cw.activeSelf && p.cw1.activeSelf);
        Engine.Run(1.5f);
        Assert.False(p.wcanvas.activeSelf);
        // With the count at 20, a bomb put out in the same way is left in place.
        cannon1.account = 20;
        b = PutOut(p.transform.position);
        Engine.Run(0.3f);
        Assert.True(b);

        // In scene 3, the box and cw1 start hidden, and the box shows within 2 s.
        p = Load(3);
        Assert.False(p.box.activeSelf || p.cw1.activeSelf);
        Engine.Run(2f);
        Assert.True(p.box.activeSelf);
    }
}
