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
}
