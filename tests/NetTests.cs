// Multiplayer jobs H1-H5: the online room (roomnet, mutiplyer), the character pick (START,
// checkidentical, Gamemanage), the networked bald and cucumber and the NPC, in a level whose
// platform lies under the spawn points, over the ground, with the network prefabs registered as
// Resources holds them.
using System;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class NetTests : GameTest
{
    /// <summary>
    /// Spawned matches instances by name prefix, so an instance whose name extends one of these
    /// prefab names still counts.
    /// </summary>
    const string BaldName = "playerbald 1 1 1", CucumberName = "playercucumber 1 1 1";

    /// <summary>A networked character prefab: tag, body, collider, sprite, animator, PhotonView, its
    /// script with the feet probe, bomb spawn points, name label child and inspector values.</summary>
    static void Character<T>(string name, string tag) where T : MonoBehaviour
    {
        // Each character gets a 0.8 by 1 collider and gravity scale 4; the expected standing
        // heights in the tests follow from that height of 1.
        GameObject go = Host.Make(name, Vector3.zero, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Animator), typeof(PhotonView), typeof(T));
        go.tag = tag;
        go.layer = LayerMask.NameToLayer("player");
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f);
        go.GetComponent<Rigidbody2D>().gravityScale = 4;
        T c = go.GetComponent<T>();
        // One list of field names and values serves all three scripts: a pair is applied only when
        // the script has a field of that name, so names a script lacks are skipped.
        var values = new (string, object)[] { ("checkpoint", Host.Child(go, "checkpoint", new Vector3(0, -0.5f, 0))),
            ("left", Host.Child(go, "left", new Vector3(-0.6f, 0, 0))), ("right", Host.Child(go, "right", new Vector3(0.6f, 0, 0))),
            ("playername", Host.Child(go, "name", new Vector3(0, 1, 0)).gameObject.AddComponent<Text>()),
            ("txt", Host.Child(go, "txt", new Vector3(0, 1, 0)).gameObject.AddComponent<Text>()),
            ("leftarm", Host.Child(go, "leftarm", new Vector3(-0.4f, 0.3f, 0))), ("rightarm", Host.Child(go, "rightarm", new Vector3(0.4f, 0.3f, 0))),
            ("layerMask", (LayerMask)LayerMask.GetMask("ground", "tile")), ("gslay", (LayerMask)LayerMask.GetMask("ground")),
            ("radius", 0.3f), ("force", 600f), ("movespeed", 4f), ("t", 0.3f), ("blood", 5f), ("bomb", Scenes.Bomb()),
            ("g1", new GameObject[0]), ("gameobject1", new GameObject[0]) };
        // GetField with NonPublic does not return private fields declared in a base class, so only
        // public or the script's own private fields are set.
        foreach (var (field, value) in values)
            if (typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                Host.Set(c, field, value);
        Host.Fill(c);
        // The configured object becomes a prefab registered under its name, which is the name the
        // spawn and InstantiateRemote calls use.
        PhotonNetwork.AddPrefab(name, Engine.Prefab(go));
    }

    /// <summary>The level: a tile platform under the spawn points (its top at y -7.5), the ground
    /// below it (top at -13.5) and the network prefabs.</summary>
    static void Level()
    {
        // A character of height 1 resting on the platform is centred at -7.0, and on the ground at
        // -13.0, the heights the landing checks expect.
        Host.Box("platform", "tile", new Vector3(0, -8, 0), new Vector2(40, 1), "ground");
        Host.Box("ground", "ground", new Vector3(0, -14, 0), new Vector2(40, 1), "ground");
        Character<playerbald>(BaldName, "bald");
        Character<playercucumber>(CucumberName, "cucumber");
        Character<npcmove>("NPC 2", "player");
    }

    /// <summary>Loads the online scene (the level with the room script) and runs frames until the
    /// server has connected and joined it; returns this client's spawned character, if any.</summary>
    static GameObject Join(Type net, int frames = 3)
    {
        // The room script is added by its type, so each test picks roomnet or mutiplyer for the
        // same level.
        SceneManager.AddScene(6, "net", () => { Level(); Host.Make(net.Name, Vector3.zero, net); });
        SceneManager.LoadScene("net");
        // frames/60f turns a frame count into seconds, so the default 3 runs 0.05 s; H1 passes 2
        // to look before the character exists.
        Engine.Run(frames / 60f);
        // Returns null when this client owns no character yet.
        return Mine();
    }

    /// <summary>
    /// The three tags are the ones Level gives its characters, so this gathers every character's
    /// PhotonView whoever owns it.
    /// </summary>
    static PhotonView[] Views() => new[] { "bald", "cucumber", "player" }.SelectMany(GameObject.FindGameObjectsWithTag).Select(g => g.GetComponent<PhotonView>()).ToArray();
    static GameObject Mine() => Views().FirstOrDefault(v => v.IsMine)?.gameObject;

    /// <summary>The ready scene: the level, checkidentical, and Gamemanage with its ready panel
    /// showing, once roomnet has joined the room (PUN spawns only inside one).</summary>
    static Gamemanage Ready()
    {
        Level();
        Host.Make("roomnet", Vector3.zero, typeof(roomnet));
        Host.Make("checkidentical", Vector3.zero, typeof(checkidentical));
        Gamemanage g = Manager();
        // The ready panel is shown first so that readyplay hiding it can be observed.
        g.ready.SetActive(true);
        Engine.Run(3 / 60f);
        // This assertion fails the setup early if roomnet has not joined a room within three
        // frames.
        Assert.NotNull(PhotonNetwork.CurrentRoom);
        return g;
    }

    static Gamemanage Manager() => Host.Fill(Host.Make("Gamemanage", Vector3.zero, typeof(Gamemanage)).GetComponent<Gamemanage>());

    static GameObject[] Spawned(string prefab) => Views().Select(v => v.gameObject).Where(g => g.name.StartsWith(prefab)).ToArray();

    /// <summary>In the room: this client's bald (mutiplyer) and its cucumber (Gamemanage's pick), both started.</summary>
    static (playerbald, playercucumber) BaldAndCucumber()
    {
        playerbald bald = Join(typeof(mutiplyer)).GetComponent<playerbald>();
        // iscucu is set after mutiplyer has already spawned the bald, so readyplay adds a cucumber
        // as a second character of this client.
        START.iscucu = true;
        Manager().readyplay();
        Engine.Frame();
        return (bald, Spawned(CucumberName).Single().GetComponent<playercucumber>());
    }

    /// <summary>A drop just asked for: the character falls through the platform with its collider
    /// off, then lands on the ground below.</summary>
    static void Drops(MonoBehaviour me)
    {
        // The 0.1 s with Vertical held asks for the drop; the axis is released before checking
        // that the collider is off mid-fall.
        Engine.Run(0.1f);
        Input.SetAxis("Vertical", 0);
        Assert.False(me.GetComponent<Collider2D>().enabled);
        Engine.Run(1.5f);
        Assert.True(me.GetComponent<Collider2D>().enabled);
        // -13.0 is where a collider of height 1 rests on the ground top at -13.5, so the character
        // fell past the platform.
        Assert.InRange(me.transform.position.y, -13.1f, -12.9f);
    }

    [Theory]
    [InlineData(typeof(roomnet), "NPC 2", 0.25f, -4.25f)]
    [InlineData(typeof(mutiplyer), BaldName, 5f, -6.95f)]
    public void H1_TheRoomScriptConnectsJoinsRoomAndSpawnsItsCharacter(Type net, string prefab, float x, float y)
    {
        // Two frames connect but do not yet spawn; one more frame must bring this client's
        // character.
        Assert.Null(Join(net, 2));
        Assert.True(PhotonNetwork.IsConnected);
        Engine.Frame();
        GameObject me = Mine();
        Assert.Equal("room", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(4, PhotonNetwork.CurrentRoom.MaxPlayers);
        Assert.StartsWith(prefab, me.name);
        Assert.Equal(x, me.transform.position.x);
        // The spawned character may have fallen at most 0.1 below its spawn y after one frame;
        // -6.95 down to -7.05 covers resting on the platform at -7.0.
        Assert.InRange(me.transform.position.y, y - 0.1f, y);
    }

    [Fact]
    public void RoomRule_AFullRoomRefusesTheFifthPlayer()
    {
        for (int i = 1; i <= 4; i++)
        {
            // Each NewClient joins as a further player, so the count rises from 1 to 4.
            PhotonNetwork.NewClient();
            Assert.NotNull(Join(typeof(roomnet)));
            Assert.Equal(i, PhotonNetwork.CurrentRoom.PlayerCount);
        }
        PhotonNetwork.NewClient();
        // Ten frames give the fifth client ample time, so a null character and no room mean it was
        // refused.
        Assert.Null(Join(typeof(mutiplyer), 10));
        Assert.Null(PhotonNetwork.CurrentRoom);
    }

    [Fact]
    public void RoomRule_NothingIsSpawnedOutsideARoom()
    {
        // No room script is added, so the client is never in a room and readyplay must spawn
        // nothing.
        Level();
        START.isbald = true;
        Manager().readyplay();
        Engine.Frame();
        Assert.Empty(Spawned(BaldName));
    }

    [Fact]
    public void H2_PickingTheBaldThenReadySpawnsIt()
    {
        Scenes.Menu();
        Object.FindObjectOfType<START>().test2();
        Gamemanage g = Ready();
        g.readyplay();
        Assert.False(g.ready.activeSelf);
        GameObject bald = Spawned(BaldName).Single();
        Assert.True(bald.GetComponent<PhotonView>().IsMine);
        // (5, -6.95) is the same spawn point mutiplyer uses in H1, and no cucumber may appear
        // beside the bald.
        Assert.Equal(new Vector3(5, -6.95f, 0), bald.transform.position);
        Assert.Empty(Spawned(CucumberName));
    }

    [Fact]
    public void H2_ACharacterAnotherPlayerHasIsRefused_TheOtherIsSpawned()
    {
        Scenes.Menu();
        START menu = Object.FindObjectOfType<START>();
        Gamemanage g = Ready();
        // A bald owned by "Bob" is spawned; the frame lets the scene register it before the pick.
        PhotonNetwork.InstantiateRemote(BaldName, new Vector3(-3, -6.95f, 0), Quaternion.identity, "Bob");
        Engine.Frame();
        // test2 must be refused because Bob already has the bald; test1 then picks the cucumber,
        // which spawns at (1, -6.95).
        menu.test2();
        Assert.False(START.isbald);
        menu.test1();
        g.readyplay();
        Assert.False(Spawned(BaldName).Single().GetComponent<PhotonView>().IsMine);
        GameObject cucumber = Spawned(CucumberName).Single();
        Assert.True(cucumber.GetComponent<PhotonView>().IsMine);
        Assert.Equal(new Vector3(1, -6.95f, 0), cucumber.transform.position);
    }

    [Fact]
    public void H3_TheNetworkedBaldShowsItsNameMovesJumpsPlacesKicksGrabsAndThrowsABombAndDrops_ARemoteCopyTakesNoInput()
    {
        PhotonNetwork.NickName = "Ann";
        playerbald me = Join(typeof(mutiplyer)).GetComponent<playerbald>();
        Host.Make("buttonuse", Vector3.zero, typeof(buttonuse));
        playerbald other = PhotonNetwork.InstantiateRemote(BaldName, new Vector3(-3, -6.95f, 0), Quaternion.identity, "Bob").GetComponent<playerbald>();
        Engine.Run(0.5f);
        Assert.Equal(("Ann", "Bob"), (me.playername.text, other.playername.text));
        Vector3 start = me.transform.position, otherStart = other.transform.position;

        // Half a second at movespeed 4 gives about 2 units, with 0.1 of slack.
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        Input.SetAxis("Horizontal", 0);
        Assert.InRange(me.transform.position.x - start.x, 1.9f, 2.1f);
        Input.SetAxis("Vertical", 1);
        Engine.Run(0.2f);
        Input.SetAxis("Vertical", 0);
        Assert.True(me.transform.position.y > start.y + 0.5f);
        // The remote copy must stay where it spawned while this client moves and jumps.
        Assert.Equal(otherStart, other.transform.position);
        // This wait lets the jump land before the bomb steps.
        Engine.Run(1.5f);

        // checkattack must place a bomb tagged "on" at the left point's x; pick must then retag it
        // "o" and send it off at (10, 10).
        Object.FindObjectOfType<buttonuse>().checkattack();
        Engine.Run(0.5f);
        GameObject bomb = GameObject.FindGameObjectsWithTag("on").Single();
        Assert.Equal(me.left.position.x, bomb.transform.position.x, 3);
        me.pick();
        Assert.Equal("o", bomb.tag);
        Assert.Equal(new Vector2(10, 10), bomb.GetComponent<Rigidbody2D>().velocity);

        // The bomb is placed beside the bald, and the frame lets physics see it before the grab
        // events run.
        GameObject held = Object.Instantiate(Scenes.Bomb(), me.transform.position + new Vector3(0.3f, -0.25f, 0), Quaternion.identity);
        Engine.Frame();
        // pickbombtoarm and throwball are called directly, as the clip events would call them.
        me.pickbombtoarm();                          // the grab clip's events
        Engine.Run(0.2f);
        Assert.Equal(me.rightarm.position, held.transform.position);
        me.throwball();
        Assert.Equal(new Vector2(10, 10), held.GetComponent<Rigidbody2D>().velocity);
        Input.SetAxis("Vertical", -1);
        Drops(me);
    }

    [Fact]
    public void H4_TheNetworkedCucumberMovesJumpsPutsOutAndRemovesABombAndDrops()
    {
        // iscucu is set before readyplay so that the cucumber is what spawns.
        START.iscucu = true;
        Ready().readyplay();
        playercucumber me = Object.FindObjectOfType<playercucumber>();
        Engine.Run(0.5f);
        Vector3 start = me.transform.position;
        Input.SetAxis("Horizontal", -1);
        Engine.Run(0.5f);
        Input.SetAxis("Horizontal", 0);
        Assert.InRange(start.x - me.transform.position.x, 1.9f, 2.1f);
        // checkjump is called directly, as the jump button would call it.
        me.checkjump();
        Engine.Run(0.2f);
        Assert.True(me.transform.position.y > start.y + 0.5f);
        Engine.Run(1.5f);

        // The bomb is placed beside the cucumber, and checkattack must then set the "playerpick"
        // bool on its animator.
        GameObject bomb = Object.Instantiate(Scenes.Bomb(), me.transform.position + new Vector3(0.3f, -0.25f, 0), Quaternion.identity);
        Host.Make("buttonuse", Vector3.zero, typeof(buttonuse)).GetComponent<buttonuse>().checkattack();
        Engine.Frame();
        Assert.True(me.ani.GetBool("playerpick"));
        me.ani.Play("playerpick");                   // the pick clip and its events
        // pickbomb must retag the bomb "off" and turn off its three scripts; destroybomb must then
        // remove it, which shows only after the frame because Unity destroys objects at the end of
        // it.
        me.pickbomb();
        Assert.Equal("off", bomb.tag);
        Assert.False(bomb.GetComponent<bomb>().enabled || bomb.GetComponent<explisionforce>().enabled || bomb.GetComponent<bombdestroy>().enabled);
        me.destroybomb();
        Engine.Frame();
        Assert.True(bomb == null);
        me.checkdown();
        Drops(me);
    }

    [Fact]
    public void H5_TheNpcMovesJumpsOnTheButtonAndShowsItsHealth()
    {
        // roomnet spawns the NPC, and the netbutton gives the jump button that checkjump is called
        // on.
        npcmove me = Join(typeof(roomnet)).GetComponent<npcmove>();
        netbutton button = Host.Make("netbutton", Vector3.zero, typeof(netbutton)).GetComponent<netbutton>();
        Engine.Run(1.5f);
        // The 1.5 s lets the NPC land; "5/5" is checked against the blood value 5 set in
        // Character.
        Assert.Equal("5/5", me.txt.text);
        Vector3 start = me.transform.position;
        Assert.InRange(start.y, -7.1f, -6.9f);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        Input.SetAxis("Horizontal", 0);
        Assert.InRange(me.transform.position.x - start.x, 1.9f, 2.1f);
        button.checkjump();
        Engine.Run(0.2f);
        Assert.True(me.transform.position.y > start.y + 0.5f);
    }

    [Fact]
    public void TwoPlayers_EachCharacterDrivesItsOwnAnimator_NotTheOtherPlayersCopy()
    {
        var (bald, cucumber) = BaldAndCucumber();
        Animator[] bobs = new[] { BaldName, CucumberName }.Select(n => PhotonNetwork.InstantiateRemote(n, new Vector3(-3, -6.95f, 0), Quaternion.identity, "Bob").GetComponent<Animator>()).ToArray();
        Engine.Frame();
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.2f);
        // Both of this client's characters must write a speed to their own animators while
        // Horizontal is held.
        Assert.Equal((4f, 1f), (bald.GetComponent<Animator>().GetFloat("speed"), cucumber.GetComponent<Animator>().GetFloat("speed")));
        // The copies owned by "Bob" must keep speed 0, so this client's input drives only its own
        // animators.
        Assert.All(bobs, a => Assert.Equal(0f, a.GetFloat("speed")));
    }

    [Fact]
    public void TwoPlayers_AnotherPlayersCopyStartingLeavesEachRevivedCharacterInvulnerable()
    {
        var (bald, cucumber) = BaldAndCucumber();
        // iswudi is read by reflection; GetField returns null for a missing or non-public field,
        // and GetValue on null throws.
        bool Invulnerable(MonoBehaviour c) => (bool)c.GetType().GetField("iswudi").GetValue(c);
        bald.ani.SetBool("dead", true);              // a blast's hit
        cucumber.ani.SetBool("dead", true);
        // Setting "dead" stands in for a blast hit; after 2.1 s both characters must be revived
        // and invulnerable.
        Engine.Run(2.1f);
        Assert.True(Invulnerable(bald) && Invulnerable(cucumber));
        foreach (string n in new[] { BaldName, CucumberName })
            PhotonNetwork.InstantiateRemote(n, new Vector3(-3, -6.95f, 0), Quaternion.identity, "Bob");
        Engine.Frame();
        // Remote copies starting up must leave this client's characters invulnerable.
        Assert.True(Invulnerable(bald) && Invulnerable(cucumber));
    }

    [Fact]
    public void FacingLeft_TheKickAndTheThrowSendTheBombLeft()
    {
        var (bald, cucumber) = BaldAndCucumber();
        Input.SetAxis("Horizontal", -1);
        // The bombs are spawned just below each character, and the frame lets Horizontal -1 turn
        // them left first.
        Rigidbody2D[] bombs = new MonoBehaviour[] { bald, cucumber }.Select(p => Object.Instantiate(Scenes.Bomb(), p.transform.position + new Vector3(0, -0.25f, 0), Quaternion.identity).GetComponent<Rigidbody2D>()).ToArray();
        Engine.Frame();
        bald.pick();                                 // the kick clip's event
        Assert.Equal(new Vector2(-10, 10), bombs[0].velocity);
        bald.throwball();                            // the throw clip's event
        // throwball must leave the kicked bomb moving left at the same (-10, 10).
        Assert.Equal(new Vector2(-10, 10), bombs[0].velocity);
        cucumber.pick();
        Assert.Equal(new Vector2(-10, 10), bombs[1].velocity);
    }
}
