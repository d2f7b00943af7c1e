// Story, tutorials and cameras (jobs G6, G7, G8, G10): each script in a small scene built as its
// scene holds it, flags set as the story before it leaves them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : GameTest
{
    static GameObject Doll(Vector3 at) => Host.Make("player", at, typeof(Animator), typeof(SpriteRenderer));
    static Transform Spot(float x) => Host.Make("spot", new Vector3(x, 0, 0)).transform;
    static GameObject Door() => Host.Make("door", new Vector3(9, 0, 0), typeof(Animator));
    static void Ground() => Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(40, 1), "ground");

    /// <summary>The tutorials' player: a body that their scripts walk, tagged and layered as the player.</summary>
    static GameObject Body(Vector3 at, params Type[] more)
    {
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
        GameObject pl = Doll(new Vector3(0, -3, 0));
        GameObject cam = Host.Make("camera", new Vector3(0, 0, -10), typeof(Camera), typeof(Animator),
            typeof(CameraShake), typeof(camerasize), typeof(camerasmall), typeof(CAMERAFOLLOW));
        camerasize size = Host.Fill(cam.GetComponent<camerasize>());
        size.Player = pl.transform;
        size.canvas1.SetActive(true);
        CAMERAFOLLOW follow = cam.GetComponent<CAMERAFOLLOW>();
        follow.player = pl;
        follow.Margin = new Vector2(1, 1);
        follow.smoothing = new Vector2(5, 5);
        follow.min = new Vector3(-20, 0);
        follow._max = new Vector3(20, 20);
        follow.enabled = false;
        Host.Make("caption", Vector3.zero, typeof(font));
        disappear d = Host.Make("ending", Vector3.zero, typeof(disappear)).GetComponent<disappear>();
        GameObject[] five = new[] { "capatin", "bald", "cucumber", "whale", "guy" }.Select(n => Host.Make(n, Vector3.zero)).ToArray();
        (d.capatin, d.bald, d.cucumber, d.whale, d.guy) = (five[0], five[1], five[2], five[3], five[4]);
        d.door = Host.Make("door", new Vector3(8, -3, 0), typeof(Animator));
        d.door.SetActive(false);
        d.Player = pl;
        d.end = Host.Make("end", new Vector3(10, -3, 0));
        Host.Fill(d);
        cam.GetComponent<camerasmall>().pointlight = d.pointlight;

        Engine.Run(3f);
        Assert.True(cam.transform.position != new Vector3(0, 0, -10) && size.canvas1.activeSelf);
        Assert.False(camerasize.isdestory || size.canvas2.activeSelf);
        Engine.Run(2.1f);
        Assert.True(camerasize.isdestory && size.canvas2.activeSelf);
        Assert.False(size.canvas1.activeSelf || five.Any(c => c.activeSelf));
        Engine.Run(2.3f);
        Assert.True(d.door.activeSelf && five.All(c => !c));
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
        GameObject target = Host.Make("target", new Vector3(1, 1, 0));
        target.tag = tag;
        MonoBehaviour f = (MonoBehaviour)Host.Make("camera", new Vector3(0, 0, -10), typeof(Camera), kind).GetComponent(kind);
        Host.Set(f, "Margin", new Vector2(2, 2));
        Host.Set(f, "smoothing", new Vector2(5, 5));
        if (kind != typeof(bosscamerafollow)) // the boss camera sets its own bounds, x -20..10, y -20..20
        {
            Host.Set(f, kind == typeof(CAMERAFOLLOW) ? "min" : "_min", new Vector3(-20, -20));
            Host.Set(f, "_max", new Vector3(10, 20));
        }
        if (kind == typeof(playercamerafollow) || kind == typeof(CAMERAFOLLOW)) Host.Set(f, "player", target);
        Transform cam = f.transform;

        Engine.Run(1f);
        Assert.Equal(new Vector3(0, 0, -10), cam.position);
        target.transform.position = new Vector3(30, -30, 0);
        Engine.Frame();
        Assert.True(cam.position.x > 0 && cam.position.x < 5 && cam.position.y < 0);
        Engine.Run(3f);
        Assert.Equal(new Vector3(10, -20, -10), cam.position);
    }

    [Fact]
    public void G10_CameraShakeMovesTheCameraWhileSetAndStopsWhenTimeRunsOutOrItIsCleared()
    {
        Vector3 at = new Vector3(1, 2, -10);
        GameObject cam = Host.Make("camera", at, typeof(Camera), typeof(CameraShake));
        CameraShake.isshakeCamera = true;
        CameraShake.shakeTime = 1f;
        var seen = Enumerable.Range(0, 50).Select(_ => { Engine.Frame(); return cam.transform.position; }).ToList();
        Assert.True(seen.Distinct().Count() > 40 && seen.All(p => Vector3.Distance(p, at) < 0.15f));
        Engine.Run(0.25f);
        Assert.False(CameraShake.isshakeCamera);
        Assert.True(cam.transform.position == at);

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
        GameObject point = Host.Child(enemy, "point", Vector3.zero).gameObject;
        point.layer = LayerMask.NameToLayer("point");
        point.AddComponent<BoxCollider2D>().isTrigger = true;
        GameObject door = Door();
        Host.Make("checkenemy", Vector3.zero, typeof(checkenemy)).GetComponent<checkenemy>().door = door;
        enemytip tip = Host.Make("tip", Vector3.zero, typeof(enemytip)).GetComponent<enemytip>();
        (tip.enemy, tip.player, tip.end, tip.speed) = (enemy, pl, Spot(3), 3f);
        EnemyScenes.Bomb(3, bomb.time - 0.5f);

        Engine.Run(4.5f);
        Assert.True(!enemy && checkenemy.isnone && door.GetComponent<Animator>().GetBool("open"));
        Assert.Equal(-6f, pl.transform.position.x);
        Engine.Run(5f);
        Assert.InRange(pl.transform.position.x, 2.5f, 3f);
        Assert.True(pl.GetComponent<Animator>().GetBool("idle") && !pl.GetComponent<Animator>().GetBool("run"));
    }

    [Fact]
    public void G7_Enemytip1JumpsOntoTheTileDropsThroughItAndWalksToTheOpenDoor()
    {
        Ground();
        GameObject tile = Host.Box("tile", "tile", new Vector3(4, 2, 0), new Vector2(3, 0.2f), "tile");
        GameObject pl = Body(Vector3.zero, typeof(enemytip1));
        enemytip1 tip = pl.GetComponent<enemytip1>();
        (tip.player, tip.putend, tip.end, tip.door, tip.g1, tip.force, tip.t) = (pl, Spot(4), Spot(10), Door(), new[] { tile }, 1000f, 0.15f);
        tip.checkpoint = Host.Child(pl, "checkpoint", new Vector3(0, -0.5f, 0)).gameObject;
        Host.Fill(tip);

        Engine.Run(6.5f);
        Assert.True(pl.transform.position.y > 2.5f && tip.image2.activeSelf);
        Engine.Run(3.5f);
        Assert.True(pl.transform.position.y < 0.1f && tip.image1.activeSelf && pl.GetComponent<Collider2D>().enabled);
        Assert.InRange(pl.transform.position.x, 3.5f, 4f);
        Engine.Run(4f);
        Assert.True(Vector2.Distance(pl.transform.position, tip.end.position) < 0.75f && tip.image3.activeSelf);
        Assert.True(tip.door.GetComponent<Animator>().GetBool("open"));
    }

    [Fact]
    public void G7_Enemytip2PlacesABombDiesRevivesInvulnerableAndWalksOutToTheEndCanvas()
    {
        Ground();
        GameObject pl = Body(Vector3.zero);
        enemytip2 tip = Host.Make("tip", Vector3.zero, typeof(enemytip2)).GetComponent<enemytip2>();
        (tip.player, tip.Enemy, tip.bomb, tip.put, tip.end, tip.door, tip.speed) = (pl, Doll(new Vector3(-8, 0, 0)), Scenes.Bomb(), Spot(2), Spot(8), Door(), 3f);
        Host.Fill(tip);
        Func<bool> dead = () => pl.GetComponent<Animator>().GetBool("dead");

        Engine.Run(6.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("on"));
        EnemyScenes.RunUntil(dead, 7f);
        Assert.InRange(pl.transform.position.x, 1.5f, 2f);
        Engine.Run(2.1f);
        Assert.True(!dead() && enemytip2.iswudi && tip.bar.activeSelf);
        Engine.Run(4f);
        Assert.True(!pl.activeSelf && tip.endcanvas.activeSelf && !tip.Enemy.activeSelf && tip.door.GetComponent<Animator>().GetBool("open"));
        Assert.True(Vector2.Distance(pl.transform.position, tip.end.position) < 0.75f);
    }

    [Fact]
    public void G7_Enemytip3ShowsPauseMenuAndSaveThenRunsToTheEnd()
    {
        GameObject pl = Doll(Vector3.zero);
        enemytip3 tip = Host.Make("tip", Vector3.zero, typeof(enemytip3)).GetComponent<enemytip3>();
        (tip.player, tip.end, tip.speed) = (pl, Spot(5), 3f);
        Host.Fill(tip);
        foreach (var (at, shown) in new[] { (1f, ""), (3f, "pause"), (8f, "pause pausemenu"), (10f, "pause pausemenu save"), (12.5f, "") })
        {
            Engine.Run(at - Time.time);
            Assert.Equal(shown, string.Join(" ", new[] { tip.pause, tip.pausemenu, tip.save }.Where(g => g.activeSelf).Select(g => g.name)));
        }
        Assert.Equal(0f, pl.transform.position.x);
        Engine.Run(5f);
        Assert.Equal(5f, pl.transform.position.x, 2);
        Assert.True(pl.GetComponent<Animator>().GetBool("idle") && !pl.GetComponent<Animator>().GetBool("run"));
    }
}
