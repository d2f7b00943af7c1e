using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The physics rules the player's moves rest on, seen through the game's own scripts.
public class PhysicsTests : GameTest
{
    // bomb.CheckGround casts 0.25 down on groundlayerMask (ground, tile): a "tile" it rests on
    // counts only when the tile is on a layer of that mask; elsewhere the ray misses.
    [Theory]
    [InlineData("tile", true)]
    [InlineData("Default", false)]
    public void RayFindsOnlyTheLayersOfItsMask(string layer, bool hit)
    {
        Host.Box("tile", layer, new Vector3(0, -0.5f, 0), new Vector2(4, 1), "tile");
        GameObject b = Object.Instantiate(Scenes.Bomb(), new Vector3(0, 1, 0), Quaternion.identity);
        Engine.Run(1f);
        Assert.Equal(0.25f, b.transform.position.y, 2);   // it rests on the box either way
        Assert.Equal(hit, bomb.isrun);
    }

    // player.OnCollisionEnter2D keeps isstair only while its last contact is a "stair": a wall
    // the player is pushed out of clears it, an ignored wall neither pushes nor sends a message.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void IgnoredPairIsNeitherPushedNorMessaged(bool ignore)
    {
        player p = PlayerMoveTests.Level(groundTag: "stair");
        Assert.True(player.isstair);
        GameObject wall = Host.Box("wall", "ground", new Vector3(0.45f, 0, 0), new Vector2(0.2f, 2));
        if (ignore) Physics2D.IgnoreCollision(p.GetComponent<Collider2D>(), wall.GetComponent<Collider2D>());
        Engine.Run(0.1f);
        Assert.Equal(ignore ? 0f : -0.05f, p.transform.position.x, 3);
        Assert.Equal(ignore, player.isstair);
    }

    // coloregg1 shows its dialog in build 7 while the player is inside its trigger.
    [Fact]
    public void TriggerGetsEnterAndExit()
    {
        SceneManager.AddScene(7, "scene", () => { });
        SceneManager.LoadScene(7);
        Engine.Frame();
        PlayerMoveTests.Level();
        coloregg1 egg = Host.Fill(Host.Box("egg", "Default", new Vector3(2, 0, 0), new Vector2(1, 1)).AddComponent<coloregg1>());
        egg.GetComponent<Collider2D>().isTrigger = true;
        Engine.Frame();
        Assert.False(egg.dialog.activeSelf);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        Assert.True(egg.dialog.activeSelf);
        Engine.Run(0.5f);
        Assert.False(egg.dialog.activeSelf);
    }
}
