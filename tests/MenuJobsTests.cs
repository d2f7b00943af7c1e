// Jobs A3-A14: menu, pause, settings, save and load, restart, handbook, store, music, countdown,
// screen fit. Each scene is built here as its scene file holds it; scenes a button only loads are empty.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuJobsTests : GameTest
{
    /// <summary>
    /// Tests read this only after an Engine.Frame that follows the button call, so a load the
    /// button asked for has already taken effect.
    /// </summary>
    static string Active => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Registers a scene that builds nothing under the given build index, so a button that only
    /// loads it has a target; the assertions then check just which scene became active.
    /// </summary>
    static void Empty(int index, string name) => SceneManager.AddScene(index, name, () => { });

    /// <summary>Adds a scene, loads it and runs its first frame, so its scripts have started.</summary>
    static T Open<T>(int index, string name, Action build) where T : Object
    {
        // The build callback is what fills the scene when it is loaded, so registering and loading
        // under the same name is what populates it.
        SceneManager.AddScene(index, name, build);
        SceneManager.LoadScene(name);
        Engine.Frame();
        // FindObjectOfType returns null when the build added no T, so callers depend on their
        // build (for example Scenes.Menu for START) creating one.
        return Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// Makes a GameObject carrying T at the given position, passes its T through Host.Fill and
    /// returns what Fill hands back, so callers can set fields on the result directly.
    /// </summary>
    static T Add<T>(string name, Vector3 at = default) where T : Component
        => Host.Fill(Host.Make(name, at, typeof(T)).GetComponent<T>());

    /// <summary>
    /// The music tests find this object by its "video" tag and expect only one such object to
    /// remain after a second scene adds its own.
    /// </summary>
    static void Video() => Host.Make("video", Vector3.zero, typeof(AudioSource), typeof(video)).tag = "video";

    /// <summary>A level's save point: gamesave's buttons and save's notice share one canvas.</summary>
    static void SaveLevel()
    {
        // The notice starts inactive, so seeing it active can only come from a save call made
        // during the test.
        var notice = new GameObject("savecanvas");
        notice.SetActive(false);
        Add<gamesave>("gamesave").savecanvas = notice;
        Add<save>("save").savecanvas = notice;
    }

    /// <summary>
    /// The gamesave named "continue" is the object whose load() the load tests call from the menu
    /// scene.
    /// </summary>
    static void MenuWithLoad() { Scenes.Menu(); Add<gamesave>("continue"); }

    /// <summary>
    /// Each row names a public method on START, or on Halloweenfadein when prefixed
    /// "Halloweenfadein.", the scene it must open, and whether time is stopped before the click.
    /// For example "SKIP" must reach "next" and "RELOAD" must reload "level" itself.
    /// </summary>
    [Theory]
    [InlineData("Tip", "tip4", true)]
    [InlineData("illustratedhandbook", "book", true)]
    [InlineData("PAUSESELECT", "select", true)]
    [InlineData("left", "select", false)]
    [InlineData("right", "select1", false)]
    [InlineData("ABOUT", "about", true)]
    [InlineData("exit", "START", true)]
    [InlineData("PAUSESEMENU", "START", true)]
    [InlineData("keyboardreturn", "START", false)]
    [InlineData("MISTERY", "mistery", true)]
    [InlineData("Halloween", "Halloween", true)]
    [InlineData("STORE", "store", true)]
    [InlineData("continueselect", "store", false)]
    [InlineData("net", "net", true)]
    [InlineData("teach", "teach", false)]
    [InlineData("keyboard", "keyboard", false)]
    [InlineData("SKIP", "next", false)]
    [InlineData("RELOAD", "level", true)]
    [InlineData("loadnet", "borm", false)]
    [InlineData("loadnet1", "scene8", false)]
    [InlineData("loadnet2", "scene5", false)]
    [InlineData("cannonskip", "scene6", false)]
    [InlineData("Halloweenfadein.PAUSESEMENU", "START", true)]
    public void NavigationButtonLoadsItsScene(string button, string scene, bool paused)
    {
        // Every target is registered from index 10 up so any button finds its scene; "next" sits
        // at 5, right after the level at 4.
        string[] targets = { "tip4", "book", "select", "select1", "about", "START", "mistery", "Halloween", "store", "net",
            "teach", "keyboard", "borm", "scene8", "scene5", "scene6" };
        for (int i = 0; i < targets.Length; i++) Empty(10 + i, targets[i]);
        Empty(5, "next");
        // Split('.').Last() strips the prefix, so the reflected method name is the same for both
        // hosts.
        bool halloween = button.StartsWith("Halloweenfadein.");
        Component holder = halloween
            ? Open<Halloweenfadein>(4, "level", () => Add<Halloweenfadein>("Canvas").dialog = new GameObject[0])
            : Open<START>(4, "level", Scenes.Menu);
        // Stopping time first on the "true" rows makes the final timeScale assertion show that the
        // button itself sets it back to 1.
        Time.timeScale = paused ? 0 : 1;
        // GetMethod returns null for a name START does not have, and Invoke on it then throws a
        // NullReferenceException, so a misspelled row fails loudly.
        holder.GetType().GetMethod(button.Split('.').Last()).Invoke(holder, null);
        Engine.Frame();
        // SceneManager.loaded lists "index:name" entries in load order. The second entry takes its
        // index from the active scene, so this checks the target's name and that exactly one load
        // followed the level.
        Assert.Equal(new[] { "4:level", SceneManager.GetActiveScene().buildIndex + ":" + scene }, SceneManager.loaded);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTimeAndReturnResumesWithTheFade()
    {
        START menu = Open<START>(4, "level", () =>
        {
            Scenes.Menu();
            Host.Make("body", Vector3.zero, typeof(Rigidbody2D));
            Add<picturefadeout>("fade");
        });
        // ispause is static and may be left set by an earlier test, so it is cleared before
        // pausing.
        START.ispause = false;
        Transform body = GameObject.Find("body").transform;
        picturefadeout fade = Object.FindObjectOfType<picturefadeout>();
        // With time stopped, the body must not fall and the fade must stay at alpha 0 through half
        // a second of frames.
        menu.PAUSESE();
        float y = body.position.y;
        Engine.Run(0.5f);
        Assert.True(menu.canvas.activeSelf);
        Assert.Equal(y, body.position.y);
        Assert.Equal(0, fade.black.color.a);

        // After RETURN, two seconds are enough for the body to drop more than one unit and for the
        // fade to reach full alpha, which shows that time runs again.
        menu.RETURN();
        Engine.Run(2f);
        Assert.False(menu.canvas.activeSelf);
        Assert.True(body.position.y < y - 1);
        Assert.True(fade.black.color.a >= 1);
        Assert.False(START.ispause);
    }

    [Fact]
    public void SettingsToggleTheMusicShowEnglishAndClearTheSave()
    {
        START menu = Open<START>(2, "START", () => { Scenes.Menu(); Video(); Add<oggle>("language"); });
        AudioSource music = GameObject.Find("video").GetComponent<AudioSource>();
        oggle text = Object.FindObjectOfType<oggle>();
        // Two calls check that music() toggles: the first disables the AudioSource and the second
        // enables it again.
        menu.music();
        Assert.False(music.enabled);
        menu.music();
        Assert.True(music.enabled);

        menu.english();
        // The frame runs before the check, so oggle may apply the language during a frame rather
        // than inside english().
        Engine.Frame();
        Assert.True(text.e.activeSelf);
        Assert.False(text.c.activeSelf);

        PlayerPrefs.SetInt("i", 4); // an earlier run's save
        menu.Clear();
        Assert.False(PlayerPrefs.HasKey("i"));
    }

    [Fact]
    public void ControlSchemeShowsTheJoystickOrTheButtons()
    {
        SceneManager.AddScene(5, "level", () => Add<scheck>("controls"));
        // dymatic() must also show START's selectsuccess object at once; the choice then has to
        // outlive the menu, because the level is loaded afterwards.
        Open<START>(2, "keyboard", Scenes.Menu).dymatic();
        Assert.True(Object.FindObjectOfType<START>().selectsuccess.activeSelf);
        SceneManager.LoadScene("level");
        Engine.Frame();
        Engine.Frame();
        scheck shown = Object.FindObjectOfType<scheck>();
        Assert.True(shown.joy.activeSelf);
        Assert.False(shown.no.activeSelf);

        // The menu is reopened because loading the level replaced it, and nodymatic must override
        // the earlier choice when the level is loaded again.
        Open<START>(2, "keyboard", Scenes.Menu).nodymatic();
        SceneManager.LoadScene("level");
        Engine.Frame();
        Engine.Frame();
        shown = Object.FindObjectOfType<scheck>();
        Assert.True(shown.no.activeSelf);
        Assert.False(shown.joy.activeSelf);
    }

    [Fact]
    public void SaveWritesItsKeysAndEachSaveShowsTheNoticeForASecondAndAHalf_NothingElseDoes()
    {
        gamesave g = Open<gamesave>(5, "level", SaveLevel);
        // The statics are set before saving because the expected stored values below are read
        // after save() and save9() have both run.
        START.isblue = true;
        START.isload = START.isload1 = true;
        g.save();
        g.save9();
        Assert.Equal((4, 1, 2, 1, 1), (PlayerPrefs.GetInt("i"), PlayerPrefs.GetInt("skill"), PlayerPrefs.GetInt("skill1"),
            PlayerPrefs.GetInt("cw"), PlayerPrefs.GetInt("s")));
        // The notice must still be up at 1.4 s and gone by 1.6 s, which pins its duration to 1.5 s
        // within a fifth of a second.
        void ShowsTheNoticeForASecondAndAHalf()
        {
            Engine.Run(1.4f);
            Assert.True(g.savecanvas.activeSelf);
            Engine.Run(0.2f);
            Assert.False(g.savecanvas.activeSelf);
        }
        ShowsTheNoticeForASecondAndAHalf();
        // save1 is called only after the first notice has closed, so a visible notice here can
        // only come from this call.
        g.save1();
        ShowsTheNoticeForASecondAndAHalf();
        // A fresh level where nothing is saved keeps its notice hidden for a full second, so only
        // the save calls show it.
        g = Open<gamesave>(6, "level6", SaveLevel);
        Engine.Run(1f);
        Assert.False(g.savecanvas.activeSelf);
    }

    [Fact]
    public void LoadRestoresASavedRunAndTheLevelSelectOpensWhatItReached()
    {
        START.isblue = true;
        START.isload = true;
        Open<gamesave>(5, "level", SaveLevel).save();
        // Without this reset the restored values below could not be told apart from ones left over
        // from the save.
        player.isscene2 = player.isscene3 = player.isscene4 = 0; // a fresh run: statics start over, PlayerPrefs stay
        START.isload = false;

        // The select scene is built with the menu so that a START exists to receive key3().
        SceneManager.AddScene(3, "select", Scenes.Menu);
        Empty(10, "skilll");
        // load() must read the stored values back into player's statics, open "select" and set
        // START.isload again.
        Open<gamesave>(2, "START", MenuWithLoad).load();
        Engine.Frame();
        Assert.Equal("select", Active);
        Assert.Equal((2, 3, 4), (player.isscene2, player.isscene3, player.isscene4));
        Assert.True(START.isload);
        Object.FindObjectOfType<START>().key3();
        Engine.Frame();
        Assert.Equal("skilll", Active);
    }

    [Fact]
    public void LoadWithoutASaveRestoresNothingButStillGoesOn()
    {
        // Nothing is saved in this test; the load is still expected to open "select", leaving the
        // scene values at 0 and isload false.
        Empty(3, "select");
        Open<gamesave>(2, "START", MenuWithLoad).load();
        Engine.Frame();
        Assert.Equal("select", Active);
        Assert.Equal((0, 0, 0), (player.isscene2, player.isscene3, player.isscene4));
        Assert.False(START.isload);
    }

    /// <summary>A level's game-over parts: the lives (spriterend), Game and the restart button on one canvas.</summary>
    static void GameOverLevel()
    {
        // The restart canvas starts inactive, so finding it active after the first frame shows the
        // game-over logic turned it on.
        var restart = new GameObject("restartcanvas");
        restart.SetActive(false);
        spriterend lives = Add<spriterend>("lives");
        // spriterend gets a player with an Animator and exactly three life objects.
        lives.Player = Host.Make("player", Vector3.zero, typeof(Animator));
        lives.canvas = new[] { new GameObject("life"), new GameObject("life1"), new GameObject("life2") };
        Add<Game>("game").caanvas = restart;
        Add<restartbutton>("restart").canvas = restart;
    }

    [Fact]
    public void RestartAfterAGameOverReloadsTheLevelWithTimeRunning()
    {
        spriterend.isrestart = false;
        // sum is set to 2 and time is stopped, which reproduces the state right after the third
        // hit before the level starts.
        explisionforce.sum = 2; // the third hit: game over, time stopped
        Time.timeScale = 0;
        restartbutton r = Open<restartbutton>(5, "level", GameOverLevel);
        Assert.True(r.canvas.activeSelf);

        // Two frames: one for the reload to take effect and one more for the fresh level's scripts
        // to run before the checks.
        r.restart();
        Engine.Frame();
        Engine.Frame();
        // The same build index appears twice, so restart reloads the current scene rather than
        // loading another one.
        Assert.Equal(new[] { "5:level", "5:level" }, SceneManager.loaded);
        // All six static counters must be back at -1; they are static, so they survive the reload
        // unless restart resets them.
        Assert.Equal(new[] { -1f, -1, -1, -1, -1, -1 }, new[] { explisionforce.sum, explisionforce.whalesum, explisionforce.capsum,
            explisionforce.cucumbersum, explisionforce.baldsum, explisionforce.guysum });
        Assert.Equal(1, Time.timeScale);
        Assert.False(Object.FindObjectOfType<Game>().caanvas.activeSelf);
    }

    [Fact]
    public void HandbookShowsTheLockForASecondAndAHalfOrOpensThePage()
    {
        Empty(10, "bald");
        // A value of 0 keeps the bald page locked, so bald() must show image1 for 1.5 s instead of
        // loading.
        player.isscene5 = 0;
        bookselect book = Open<bookselect>(5, "book", () => Add<bookselect>("Canvas"));
        book.bald();
        Engine.Run(1.4f);
        Assert.True(book.image1.activeSelf);
        Engine.Run(0.2f);
        Assert.False(book.image1.activeSelf);

        // Once isscene5 is 5, the same call must load the "bald" scene instead.
        player.isscene5 = 5;
        book.bald();
        Engine.Frame();
        Assert.Equal("bald", Active);
    }

    /// <summary>The store: START's buttons, the option switch, the choice notice, the door and both companions.</summary>
    static void Store()
    {
        Scenes.Menu();
        Add<storeswitch>("switch");
        Add<storecamvas>("notice");
        // The door stands 3 units right of blue's start; at speed 2 that gap lines up with the 1.5
        // s run after which the door must be open.
        GameObject door = Host.Make("door", new Vector3(3, 0, 0), typeof(Animator));
        foreach (string tag in new[] { "blue", "star" })
        {
            // star starts at -2, the x that the store test later expects it to keep, since it must
            // not walk.
            GameObject cw = Host.Make(tag, new Vector3(tag == "blue" ? 0 : -2, 0, 0), typeof(Animator), typeof(storemove));
            cw.tag = tag;
            storemove m = cw.GetComponent<storemove>();
            m.speed = 2;
            m.a = door.transform;
            m.door = door;
        }
    }

    [Fact]
    public void ChoosingBlueShowsItsPanelWalksItOutAndRefusesStar()
    {
        // These statics hold the store choice across scenes and are cleared so that an earlier
        // test's pick does not leak in.
        START.switchnum = 0;
        START.iscw1 = START.iscw2 = START.cw = START.cw1 = START.cw2 = START.isstar = storecamvas.isbegin = false;
        Empty(3, "scene7");
        START menu = Open<START>(6, "store", Store);
        // The first selectcw, with option 0, must show storecamvas's canvas and storeswitch's a
        // object.
        menu.selectcw();
        Engine.Frame();
        Assert.True(Object.FindObjectOfType<storecamvas>().canvas.activeSelf);
        Assert.True(Object.FindObjectOfType<storeswitch>().a.activeSelf);

        // With the option raised to 1 the second selectcw must be refused, so none of the star
        // flags may be set.
        menu.upnum();
        menu.selectcw();
        Assert.False(START.iscw2 || START.isstar || START.cw1);
        Engine.Run(1.5f);
        Assert.True(GameObject.Find("door").GetComponent<Animator>().GetBool("open"));
        Assert.Equal(-2, GameObject.Find("star").transform.position.x);
        Assert.Equal("store", Active);
        // "scene7" may open only after the walk, 1.5 s to 2.5 s after the choice, not at once.
        Engine.Run(1f);
        Assert.Equal("scene7", Active);
    }

    [Fact]
    public void OneMusicObjectSwitchesItsClipAndStopsOnceTheBossCloses()
    {
        win.isclose = false;
        Open<START>(2, "START", () => { Scenes.Menu(); Video(); });
        GameObject music = GameObject.FindGameObjectWithTag("video");
        AudioSource source = music.GetComponent<AudioSource>();
        // The music scene adds its own "video" object; the assertion below expects the menu's to
        // be the only one left.
        checkvideo bgm = Open<checkvideo>(7, "music", () =>
        {
            Video();
            checkvideo c = Host.Make("bgm", Vector3.zero, typeof(checkvideo)).GetComponent<checkvideo>();
            (c.bgm1, c.bgm2, c.bgm3) = (new AudioClip(), new AudioClip(), new AudioClip());
        });
        Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("video"));
        // BGM2 must switch the surviving menu source to bgm2 and play it, not a source in the new
        // scene.
        bgm.BGM2();
        Assert.Same(bgm.bgm2, source.clip);
        Assert.True(source.isPlaying);

        var clip = new AudioClip();
        // Loading the boss scene must have checkvideo2 put its clip on the same surviving source.
        Open<checkvideo1>(8, "boss", () =>
        {
            Host.Make("stop", Vector3.zero, typeof(checkvideo1));
            Host.Make("play", Vector3.zero, typeof(checkvideo2)).GetComponent<checkvideo2>().bgm1 = clip;
        });
        Assert.Same(clip, source.clip);
        Assert.True(source.isPlaying);
        win.isclose = true; // the boss reveal is over
        Engine.Frame();
        // isclose is cleared after the frame so that it does not leak into later tests.
        win.isclose = false;
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void CountdownShowsNineteenToZeroAndLoadsTheNextSceneAtTwentySeconds()
    {
        Empty(6, "next");
        daojishi d = Open<daojishi>(5, "countdown", () => Add<daojishi>("Canvas"));
        var shown = new List<string> { d.txt.text };
        // frames starts at 1 to count the frame Open already ran; the loop caps at 1300 so a
        // countdown that never leaves cannot hang.
        int frames = 1;
        for (; Active == "countdown" && frames < 1300; frames++)
        {
            Engine.Frame();
            // Only changes in the text are recorded, so the list holds each number once.
            if (shown.Last() != d.txt.text) shown.Add(d.txt.text);
        }
        Assert.Equal(Enumerable.Range(0, 20).Reverse().Select(i => i.ToString()), shown);
        // Leaving at frame 1200 means 20 seconds at 60 frames per second; with "19" down to "0",
        // each number shows for a second.
        Assert.Equal(1200, frames);
    }

    [Theory]
    [InlineData(1920, 1080, 0)]
    [InlineData(3200, 1440, 1)]
    public void ScreenFitMatchesWidthOnNarrowScreensAndHeightOnWideOnes(int width, int height, float match)
    {
        (Screen.width, Screen.height) = (width, height);
        try
        {
            // The rows differ in aspect, 16:9 against a wider 20:9, and must give opposite
            // matchWidthOrHeight values; where between them the switch happens is not pinned.
            Open<screencomfort>(5, "about", () => Host.Make("Canvas", Vector3.zero, typeof(CanvasScaler), typeof(screencomfort)));
            Assert.Equal(match, Object.FindObjectOfType<CanvasScaler>().matchWidthOrHeight);
        }
        finally { (Screen.width, Screen.height) = (1920, 1080); }
    }

    [Fact]
    public void CreditsScrollAndWrapAround()
    {
        ScrollRect rect = Open<testscroll>(5, "about", () => Host.Make("credits", Vector3.zero, typeof(ScrollRect), typeof(testscroll)))
            .GetComponent<ScrollRect>();
        Engine.Run(1f);
        Assert.InRange(rect.horizontalNormalizedPosition, 0.04f, 0.06f);
        Engine.Run(20f);
        // After 21 seconds a steady scroll at the first second's rate would be far past 0.06, so
        // staying in this range shows the position wrapped back.
        Assert.InRange(rect.horizontalNormalizedPosition, 0.01f, 0.06f);
    }

    [Fact]
    public void CompanionOptionStaysWithinZeroAndOne()
    {
        START.switchnum = 0;
        START menu = Open<START>(6, "store", Scenes.Menu);
        // downnum at 0 must stay at 0 and a second upnum at 1 must stay at 1, so switchnum never
        // leaves 0..1.
        menu.downnum();
        Assert.Equal(0, START.switchnum);
        menu.upnum();
        menu.upnum();
        Assert.Equal(1, START.switchnum);
    }
}
