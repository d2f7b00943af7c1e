/*
 * These tests check walking and turning, jumping, dropping through a platform, landing on a
 * one-way tile and placing bombs. Each builds a small level of ground, an optional tile and the
 * player, then drives the player through the Horizontal axis or its check methods. After
 * Engine.Run they read position, rotation, Animator parameters, the collider and the cooldown
 * image. Level is internal because PhysicsTests builds its levels with it too.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerMoveTests : GameTest
{
    // Ground with its top at y = -0.5, a "tile" platform on the tile layer if asked, and the
    // player standing at x = 0 (its collider spans 1 unit, so it rests with its centre at y = 0).
    internal static player Level(float tileTop = float.NaN, float playerY = 0, string groundTag = "ground")
    {
        // The ground box is centred at y = -1 and is 1 unit tall, so its top is at -0.5.
        Host.Box("ground", "ground", new Vector3(0, -1, 0), new Vector2(40, 1), groundTag);
        // NaN means "no tile" and is tested with IsNaN, since NaN never equals itself. The tile is
        // 0.1 thick and centred 0.05 below tileTop, so its top is exactly tileTop.
        if (!float.IsNaN(tileTop)) Host.Box("tile", "tile", new Vector3(0, tileTop - 0.05f, 0), new Vector2(4, 0.1f), "tile");
        player p = Scenes.Player(new Vector3(0, playerY, 0));
        // Half a second lets the player settle before the test starts.
        Engine.Run(0.5f);
        return p;
    }

    [Fact]
    public void MoveWalksAndTurnsByTheHorizontalAxis()
    {
        player p = Level();
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        float x = p.transform.position.x;
        // At 4 units/s, half a second covers 2 units, and yaw 0 means it faces right.
        Assert.InRange(x, 1.8f, 2.2f);                // 4 units/s
        Assert.Equal(4f, player.ani.GetFloat("speed"));
        Assert.Equal(0f, p.transform.eulerAngles.y, 3);

        Input.SetAxis("Horizontal", -1);
        Engine.Run(1f);
        // One second at 4 units/s to the left brings it back 4 units, with yaw 180.
        Assert.InRange(p.transform.position.x, x - 4.2f, x - 3.8f);
        Assert.Equal(180f, p.transform.eulerAngles.y, 3);
        Input.SetAxis("Horizontal", 0);
        Engine.Run(0.1f);
        Assert.Equal(0f, player.ani.GetFloat("speed"));
    }

    [Fact]
    public void JumpRisesAndLandsOnlyFromTheGround()
    {
        player p = Level();
        p.checkjump();
        Engine.Run(0.2f);
        Assert.True(p.transform.position.y > 1f);
        p.checkjump();                               // in the air: no request
        Assert.False(p.iscanjump);
        Engine.Run(1.5f);
        // After 1.7 s in all, the jump has landed back at y = 0 and the jump flag is cleared.
        Assert.Equal(0f, p.transform.position.y, 2);
        Assert.False(player.ani.GetBool("jump"));
    }

    [Fact]
    public void DropFallsThroughThePlatformWithTheColliderOff()
    {
        // The tile's top is at 5, so a player placed at 5.5 already stands on it.
        player p = Level(tileTop: 5f, playerY: 5.5f);
        Assert.Equal(5.5f, p.transform.position.y, 2);
        Collider2D col = p.GetComponent<Collider2D>();
        p.checkdown();
        Engine.Run(0.1f);
        // While dropping, the collider is off so the player falls through the tile. It is back on
        // after landing on the ground at y = 0.
        Assert.False(col.enabled);
        Assert.True(p.transform.position.y < 5.5f);
        Engine.Run(2f);
        Assert.True(col.enabled);
        Assert.Equal(0f, p.transform.position.y, 2);
    }

    [Fact]
    public void OneWayTilePassesTheRisingPlayerAndHoldsItAfter()
    {
        player p = Level(tileTop: 0.85f);
        p.checkjump();
        Engine.Run(2f);
        // With the tile's top at 0.85, the landed centre is half the player's height above it:
        // 0.85 + 0.5 = 1.35.
        Assert.Equal(1.35f, p.transform.position.y, 2);   // landed on the tile's top
    }

    [Fact]
    public void PlaceBombBySpriteSideWithCooldown()
    {
        player p = Level();
        p.checkattack();
        Engine.Frame();
        GameObject[] bombs = GameObject.FindGameObjectsWithTag("on");
        Assert.Single(bombs);
        // With flipX off, the bomb is placed at the player's left point; with flipX on, at its
        // right point.
        Assert.Equal(p.left.position.x, bombs[0].transform.position.x, 3);

        p.checkattack();                             // inside the cooldown: dropped
        Engine.Run(1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("on"));
        Assert.True(p.cd.gameObject.activeSelf);
        Assert.InRange(p.cd.fillAmount, 0.7f, 0.9f); // (5.75 - 1) / 5.75

        Object.Destroy(bombs[0]);
        // The first bomb is destroyed and attacktime is waited out so the next placement is not
        // dropped.
        Engine.Run(p.attacktime);
        p.GetComponent<SpriteRenderer>().flipX = true;
        p.checkattack();
        Engine.Frame();
        Assert.Equal(p.right.position.x, GameObject.FindGameObjectsWithTag("on").Single().transform.position.x, 3);
    }
}
