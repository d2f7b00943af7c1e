// The player's jobs B6-B13: charge and throw, death and lives, skills, skill choice, progress,
// pickups, hazards and the scene-15 bomb pickup, each in a level built as it holds them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerJobsTests : GameTest, IDisposable
{
    public PlayerJobsTests() { Statics(); }
    void IDisposable.Dispose() { Statics(); Engine.Reset(); }

    // The game's statics outlive scenes (as in Unity); these tests set some, so they start and end clean.
    static void Statics()
    {
        xuli.isxuli = xuli.isleft = xuli.isright = false;
        xuli.throwforce = 6;
        player.iswudi = player.isinwudi = player.ishudun = false;
        spriterend.isrestart = false;
        START.isblue = START.isstar = START.isdynamic = START.isnodynamic = false;
        START.isload = START.isload1 = START.isload2 = START.isload3 = START.isload4 = START.isload5 = START.isload6 = START.isload7 = false;
        player.isscene1 = player.isscene2 = 0;
        explisionforce.S = 1;
    }

    /// <summary>A level: wide ground, the player standing on it; the scene's own extras are added by the caller.</summary>
    static player Level()
    {
        Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(400, 1), "ground");
        return Scenes.Player(Vector3.zero);
    }

    /// <summary>Adds a level at a build index (with extras) and loads it.</summary>
    static player Load(int index, Action extras = null)
    {
        SceneManager.AddScene(index, "level" + index, () => { Level(); extras?.Invoke(); });
        SceneManager.LoadScene(index);
        Engine.Frame();
        Engine.Run(0.5f);
        return UnityEngine.Object.FindObjectOfType<player>();
    }

    static GameObject[] Bombs() => GameObject.FindGameObjectsWithTag("on");

    [Fact]
    public void B6_HoldingXuliChargesAndReleasingThrowsOneBombWithThatForce()
    {
        player p = Level();
        xuli x = Host.Make("xuli", Vector3.zero, typeof(xuli)).GetComponent<xuli>();
        x.Player = p.gameObject;
        x.bomb = p.Bomb;
        x.rightbornpoint = Host.Child(p.gameObject, "rightbornpoint", new Vector3(0.8f, 0.3f, 0)).gameObject;
        x.leftbornpoint = Host.Child(p.gameObject, "leftbornpoint", new Vector3(-0.8f, 0.3f, 0)).gameObject;
        x.maxforce = 14; x.asd = 4; x.attacktime = 0;
        Host.Fill(x).bar.AddComponent<Animator>();
        Engine.Run(0.5f);

        (float v, float x) Release()
        {
            x.OnPointerUp(null);
            Engine.Frame();
            Assert.False(x.bar.activeSelf);
            GameObject b = Bombs().Single();
            Assert.Equal(x.rightbornpoint.transform.position, b.transform.position);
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
        Assert.Equal(6 + 4, xuli.throwforce, 0);
        Assert.True(x.bar.activeSelf);
        var shortThrow = Release();
        Assert.Equal(10, shortThrow.v, 0);

        x.OnPointerDown(null);
        Engine.Run(3f);
        Assert.True(x.bar.GetComponent<Animator>().GetBool("full"));
        var longThrow = Release();
        Assert.Equal(14, longThrow.v);
        Assert.True(longThrow.x > shortThrow.x + 1);
    }
}
