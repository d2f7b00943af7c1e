// Bombs and cannons (jobs C1-C8): the bomb prefab of play/Scenes.cs dropped into small scenes built
// here, the cannon level's objects, and the cannon tutorial.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BombTests : GameTest
{
    public BombTests()
    {
        // Statics a fresh game starts with, which other scenes' objects may have left set.
        cannon.IsShout = xuli.isright = xuli.isleft = whale.isoutbom = START.cannonisattack = player.iswudi = false;
        bomb.isborm = false;
    }

    static GameObject Ground(string tag = "ground", string layer = "ground", float y = -1)
        => Host.Box(tag, layer, new Vector3(0, y, 0), new Vector2(60, 1), tag);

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
        GameObject bald = Body("bald", new Vector3(-1, 0, 0)), far = Body("bald", new Vector3(10, 0, 0));
        GameObject pumpkin = Body("南瓜头", new Vector3(0.5f, 0, 0));
        GameObject prefab = Scenes.Bomb();
        prefab.GetComponent<explisionforce>().force = 10;
        prefab.GetComponent<explisionforce>().补血 = Engine.Prefab(Host.Make("补血", Vector3.zero, typeof(addblood)));
        GameObject b = Drop(Vector3.zero, prefab);
        START.isblue = false;
        int sum = explisionforce.sum;
        float bald0 = explisionforce.baldsum;
        Engine.Run(bomb.time - 0.1f);
        Assert.Equal(sum, explisionforce.sum);
        Engine.Run(0.2f);
        Assert.Equal(sum + 1, explisionforce.sum);
        Assert.Equal(bald0 + 1, explisionforce.baldsum);
        Assert.True(player.ani.GetBool("dead") && bald.GetComponent<Animator>().GetBool("dead"));
        Assert.True(p.GetComponent<Rigidbody2D>().velocity.x > 0 && bald.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.Equal(Vector2.zero, far.GetComponent<Rigidbody2D>().velocity);
        Assert.False(far.GetComponent<Animator>().GetBool("dead"));
        Assert.False(pumpkin);
        Assert.Equal(0.5f, Object.FindObjectOfType<addblood>().transform.position.x, 0.1f);
        Assert.True(b);
        Engine.Run(bombdestroy.t - bomb.time);
        Assert.False(b);
    }

    [Fact]
    public void BlueCompanionDoublesEnemyHitsAndAnInvulnerablePlayerIsSpared()
    {
        Ground();
        Scenes.Player(new Vector3(1, 0, 0));
        Body("bald", new Vector3(-1, 0, 0));
        Drop(Vector3.zero);
        START.isblue = true;
        Engine.Frame();
        player.iswudi = true;
        int sum = explisionforce.sum;
        float bald0 = explisionforce.baldsum;
        Engine.Run(bomb.time + 0.1f);
        Assert.Equal(bald0 + 2, explisionforce.baldsum);
        Assert.Equal(sum, explisionforce.sum);
        Assert.False(player.ani.GetBool("dead"));
    }

    [Fact]
    public void BombSensesStairsAndTilesAndRisesThroughUiPlatforms()
    {
        Ground("stair");
        Host.Box("tile", "tile", new Vector3(40, -1, 0), new Vector2(4, 1), "tile");
        GameObject b = Drop(new Vector3(0, 1, 0));
        Engine.Run(1);
        Assert.True(bomb.isstair);
        Assert.False(bomb.isrun);
        b.transform.position = new Vector3(40, 0, 0);
        Engine.Run(1);
        Assert.True(bomb.isrun);
        Assert.False(bomb.isstair);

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
        b.GetComponent<explisionforce>().Shake();
        Engine.Frame();
        Assert.True(CameraShake.isshakeCamera);
        Assert.NotEqual(Vector3.zero, cam.transform.position);
    }

    [Fact]
    public void BombInTheSeaSpawnsItsPrefabAndShowsTheWater()
    {
        Ground("sea");
        GameObject water = Host.Make("waterbox", new Vector3(10, 0, 0), typeof(SpriteRenderer));
        water.tag = "waterbox";
        water.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        GameObject prefab = Scenes.Bomb();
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
        GameObject dust = Host.Make("runeffect", Vector3.zero, typeof(destory)), text = Host.Make("float", Vector3.zero, typeof(renderfloat));
        Engine.Run(0.5f);
        Assert.False(dust);
        Assert.True(text);
        cu.GetComponent<cucumber>().pick(); // the blow clip's event
        Assert.Equal("off", b.tag);
        Engine.Run(3.4f);
        Assert.True(b);
        Assert.False(text);
        Engine.Run(0.2f);
        Assert.False(b);
    }
}
