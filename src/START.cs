/*
 * Holds the handlers for the menu, pause and level-select buttons, plus many static flags that
 * other scripts read to learn which button was pressed. Most handlers turn off camera shake, set
 * Time.timeScale back to 1 and load a scene by name or build index. The level keys also set the
 * explisionforce counters to -1 and load only when a player progress value matches. Skill,
 * direction and tutorial buttons only set static flags, often clearing a paired flag. Update polls
 * tagged objects and starts the timed hint coroutines that IsCw1 and IsCw2 arm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class START : MonoBehaviour
{
    public GameObject c;
    public GameObject c1;
    public GameObject c2;
    /// <summary>
    /// Set true by PAUSESE when the pause canvas opens.
    /// </summary>
    public static bool ispause;
    /// <summary>
    /// Whether the AudioSource on the object named video is on; music() flips it, and every new
    /// instance starts it at true.
    /// </summary>
    private bool ison = true;
    /// <summary>
    /// Option index for selectcw: upnum and downnum keep it at 0 or 1, and because it is static it
    /// survives scene loads.
    /// </summary>
    public static int switchnum;
    public Toggle toggle;
    /// <summary>
    /// Assigned in start() from this object's own AudioSource.
    /// </summary>
    public AudioSource bgm;
    public AudioClip bgm1;
    public AudioClip bgm2;
    public AudioClip bgm3;
    /// <summary>
    /// Hint objects: delay shows C1 with C3, and delay1 shows C2 with C3, each for three seconds.
    /// </summary>
    public GameObject C1;
    public GameObject C2;
    public GameObject C3;
    /// <summary>
    /// Looked up by tag every frame in Update, so each is null while no active object has that tag;
    /// IsCw1 needs star and IsCw2 needs blue.
    /// </summary>
    public GameObject blue;
    public GameObject star;
    /// <summary>
    /// ISCW1 and ISCW2 arm the two hint coroutines; isdelay and isdelay1 are set as each coroutine
    /// starts, so Update launches each one only once until start() clears them.
    /// </summary>
    private bool isdelay;
    private bool isdelay1;
    private bool ISCW1;
    private bool ISCW2;
    /// <summary>
    /// Both cleared in start(); cancel sets isnogoon.
    /// </summary>
    public static bool isgoon;
    public static bool isnogoon;
    /// <summary>
    /// Hint panels that tip() shows and that disappearbutton() and Disappear() hide.
    /// </summary>
    public GameObject U;
    public GameObject U1;
    public GameObject U2;
    public GameObject book;
    public GameObject understand;
    public GameObject greenred;
    public GameObject musicpanel;
    public GameObject canvas;
    public GameObject button;
    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
    public GameObject button4;
    public GameObject button5;
    public GameObject button6;
    public GameObject button7;
    public GameObject button8;
    public GameObject button9;
    /// <summary>
    /// Hidden before leaving the pause menu by PAUSESELECT, ABOUT, exit, MISTERY, Halloween,
    /// PAUSESEMENU and RETURN.
    /// </summary>
    public GameObject save;
    public GameObject set;
    /// <summary>
    /// Static flags that the handlers below raise, so other components can read a press without a
    /// reference to this object; being static, they keep their value across scene loads.
    /// </summary>
    public static bool isneed;
    public static bool isnoneed;
    public static bool isconfirm;
    public static bool isattack;
    public static bool isquit;
    /// <summary>
    /// Set as an opposite pair by chinese() and english().
    /// </summary>
    public static bool ischinese;
    public static bool isenglish;
    public static bool isdestory;
    /// <summary>
    /// Character choice from test1 and test2; Gamemanage.readyplay spawns a networked player for
    /// each one that is true.
    /// </summary>
    public static bool iscucu;
    public static bool isbald;
    public static bool iscold;
    /// <summary>
    /// isload/isload1, isload2/isload3, isload4/isload5 and isload6/isload7 work as pairs: each
    /// load handler sets its own flag and clears its partner.
    /// </summary>
    public static bool isload;
    public static bool isload1;
    public static bool isspeed;
    public static bool isload2;
    public static bool isload3;
    public static bool istime;
    public static bool isrange;
    public static bool isload4;
    public static bool isload5;
    public static bool isreboom;
    public static bool isblood;
    public static bool isload6;
    public static bool isload7;
    public static bool isputtime;
    public static bool isprotect;
    public static bool isleft;
    public static bool isright;
    public static bool iscanattack;
    public static bool cannonisattack;
    public static bool istouse;
    public static bool iseye;
    public static bool isok;
    public static bool cannonteach;
    public static bool isteach;
    public static bool isdown;
    public static bool isup;
    /// <summary>
    /// Written by selectcw: cw marks option 0 and cw1 marks option 1, and iscw1 or iscw2 then
    /// blocks confirming the other option.
    /// </summary>
    public static bool cw;
    public static bool cw1;
    public static bool cw2;
    public static bool iscw1;
    public static bool iscw2;
    /// <summary>
    /// isblue is true after start() and is set again by option 0; isstar is set by option 1.
    /// </summary>
    public static bool isblue;
    public static bool isstar;
    public static bool isload11;
    public static bool isload12;
    public static bool isload13;
    public static bool isload14;
    public static bool isload15;
    public static bool isload16;
    public static bool isload17;
    /// <summary>
    /// Confirmation panel that dymatic and nodymatic show.
    /// </summary>
    public GameObject selectsuccess;
    /// <summary>
    /// Exclusive pair set by dymatic and nodymatic; start() clears both.
    /// </summary>
    public static bool isdynamic;
    public static bool isnodynamic;
    private void Awake()
    {
        // Only the scene at build index 43 hides the confirmation on load; in other scenes this
        // field is not touched here.
        if (SceneManager.GetActiveScene().buildIndex == 43)
        {
            selectsuccess.SetActive(false);
        }
        ison = true;
        // Chinese is the default language unless English was chosen; the two flags stay exclusive.
        ischinese = !isenglish;
    }
    /// <summary>
    /// Resets the selection and hint state so a new run starts with option 0's isblue on, then
    /// loads the next scene in build order.
    /// </summary>
    public void start()
    {
        isdynamic = false;
        isnodynamic = false;
        isnogoon = false;
        isgoon = false;
        isblue = true;
        isstar = false;
        ISCW1 = false;
        ISCW2 = false;
        isdelay = false;
        isdelay1 = false;
        bgm = GetComponent<AudioSource>();
        CameraShake.isshakeCamera = false;
        // buildIndex + 1 moves one step through the build list, for example from index 0 to index
        // 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +1);
    }
    private void Update()
    {
        // Refreshed every frame so that IsCw1 and IsCw2 see whether the tagged objects still
        // exist.
        blue = GameObject.FindGameObjectWithTag("blue");
        star = GameObject.FindGameObjectWithTag("star");
        // StartCoroutine runs delay up to its first yield at once, so isdelay is already true
        // before the next Update and the coroutine is not started twice.
        if (ISCW1 == true && isdelay == false)
        {
            StartCoroutine(delay());
        }
        if (ISCW2 == true && isdelay1 == false)
        {
            StartCoroutine(delay1());
        }
    }
    /// <summary>
    /// Time.timeScale is global and kept across scene loads, so it is set back to 1 here in case
    /// the pause menu had set it to 0.
    /// </summary>
    public void Tip()
    {
        CameraShake.isshakeCamera = false;
        Time.timeScale = 1;
        SceneManager.LoadScene("tip4");
    }
    public void illustratedhandbook()
    {
        CameraShake.isshakeCamera = false;
        Time.timeScale = 1;
        SceneManager.LoadScene("book");
    }
    public void key1()
    {
        CameraShake.isshakeCamera = false;
        // sum counts up from -1: a ball hit raises it to 0 and an addblood pickup lowers it back,
        // while a pickup at -1 is ignored, so each level starts at -1.
        explisionforce.sum = -1;
        explisionforce.whalesum = -1;
        explisionforce.capsum = -1;
        explisionforce.cucumbersum = -1;
        explisionforce.baldsum = -1;
        explisionforce.guysum = -1;
        SceneManager.LoadScene("scene7");
        // LoadScene completes on a later frame, so this second write also lands before the new
        // scene runs.
        explisionforce.sum = -1;
        Time.timeScale = 1;
    }
    public void key2()
    {
        // Progress gate: the press does nothing unless player.isscene2 is exactly 2.
        if (player.isscene2 == 2)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("scene4");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key3()
    {
        Debug.Log("isscene3" + player.isscene3);
        // Gate: isscene3 must be exactly 3; the log above prints its value either way.
        if (player.isscene3 == 3)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("skilll");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key4() {
        // key4 through key10 follow the same pattern: isscene N must equal N.
        if (player.isscene4 == 4) {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("scene2");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key5() {
        if (player.isscene5 == 5)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("skilll1");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key6() {
        if (player.isscene6 == 6) {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("scene1");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key7() {
        if (player.isscene7 == 7)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("skilll2");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key8() {
        if (player.isscene8 == 8)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("scene8");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key9() {
        if (player.isscene9 == 9)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("skilll3");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key10() {
        if (player.isscene10 == 10)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            // The same scene is also loaded by loadnet, with no gate.
            SceneManager.LoadScene("borm");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key11()
    {
        // From key11 on, the required value is one more than the key number: isscene11 must be 12,
        // and key18 needs isscene18 to be 19.
        if (player.isscene11 == 12)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("s");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key12() {
        if (player.isscene12 == 13)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("s1");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key13() {
        if (player.isscene13 == 14)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("s2");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key14()
    {
        if (player.isscene14 == 15)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("s3");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key15()
    {
        if (player.isscene15 == 16)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("s4");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key16()
    {
        if (player.isscene16 == 17)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("s5");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key17()
    {
        if (player.isscene17 == 18)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("s6");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    public void key18()
    {
        if (player.isscene18 == 19)
        {
            CameraShake.isshakeCamera = false;
            explisionforce.sum = -1;
            explisionforce.whalesum = -1;
            explisionforce.capsum = -1;
            explisionforce.cucumbersum = -1;
            explisionforce.baldsum = -1;
            explisionforce.guysum = -1;
            SceneManager.LoadScene("boss");
            explisionforce.sum = -1;
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// Leaves the pause menu for the select scene; timeScale is restored because PAUSESE froze it.
    /// </summary>
    public void PAUSESELECT()
    {
        save.SetActive(false);
        CameraShake.isshakeCamera = false;
        SceneManager.LoadScene("select");
        Time.timeScale = 1;
    }
    public void ABOUT()
    {
        save.SetActive(false);
        CameraShake.isshakeCamera = false;
        SceneManager.LoadScene("about");
        Time.timeScale = 1;

    }
    public void exit()
    {
        save.SetActive(false);
        CameraShake.isshakeCamera = false;
        SceneManager.LoadScene("START");
        Time.timeScale = 1;

    }
    public void MISTERY()
    {
        save.SetActive(false);
        CameraShake.isshakeCamera = false;
        SceneManager.LoadScene("mistery");
        Time.timeScale = 1;

    }
    public void Halloween() {
        save.SetActive(false);
        CameraShake.isshakeCamera = false;
        SceneManager.LoadScene("Halloween");
        Time.timeScale = 1;
    }
    /// <summary>
    /// Restarts the current scene from its build index, resetting time and shake first.
    /// </summary>
    public void RELOAD()
    {
        CameraShake.isshakeCamera = false;
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void STORE()
    {
        CameraShake.isshakeCamera = false;
        Time.timeScale = 1;
        SceneManager.LoadScene("store");
    }
    public void PAUSESEMENU()
    {
        save.SetActive(false);
        CameraShake.isshakeCamera = false;
        SceneManager.LoadScene("START");
        Time.timeScale = 1;

    }
    /// <summary>
    /// Closes the pause canvas without loading a scene, undoing the timeScale of 0 set by PAUSESE.
    /// </summary>
    public void RETURN()
    {
        save.SetActive(false);
        CameraShake.isshakeCamera = false;
        Time.timeScale = 1;
        canvas.SetActive(false);
    }
    /// <summary>
    /// A timeScale of 0 stops scaled time, including the WaitForSeconds in delay and delay1, until
    /// RETURN or a scene-loading handler sets it back to 1.
    /// </summary>
    public void PAUSESE()
    {
        canvas.SetActive(true);
        ispause = true;
        CameraShake.isshakeCamera = false;
        Time.timeScale = 0;
    }
    public void Clear()
    {
        // Deletes every key in PlayerPrefs, so all data saved through PlayerPrefs is lost.
        PlayerPrefs.DeleteAll();
    }
    /// <summary>
    /// Unlike start(), this moves to the next build index without resetting timeScale, shake or any
    /// flag.
    /// </summary>
    public void SKIP()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    /// <summary>
    /// Attack mode stops player movement and shows button instead of button1; Quit swaps the
    /// buttons and flags back.
    /// </summary>
    public void Attakc()
    {
        player.iscanmove = false;
        isattack = true;
        isquit = false;
        button.SetActive(true);
        button1.SetActive(false);
    }
    public void Quit()
    {
        isquit = true;
        isattack = false;
        button.SetActive(false);
        button1.SetActive(true);
    }
    public void chinese()
    {
        ischinese = true;
        isenglish = false;
    }
    public void english()
    {
        isenglish = true;
        ischinese = false;
    }
    public void music()
    {
        if (ison)
        {
            // Needs an active object named video with an AudioSource; otherwise GameObject.Find
            // returns null and this line throws.
            GameObject.Find("video").GetComponent<AudioSource>().enabled = false;
            ison = false;
        }
        else
        {
            GameObject.Find("video").GetComponent<AudioSource>().enabled = true;
            ison = true;
        }
    }
    public void test()
    {
        isdestory = true;
    }
    public void net()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("net");
    }
    /// <summary>
    /// Sets the cucumber choice only while checkidentical.iscucumber is false; otherwise the press
    /// has no effect.
    /// </summary>
    public void test1()
    {
        if (checkidentical.iscucumber == false)
        {
            iscucu = true;
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// Same rule for the bald choice, gated by checkidentical.isbald.
    /// </summary>
    public void test2()
    {
        if (checkidentical.isbald == false)
        {
            isbald = true;
            Time.timeScale = 1;
        }
    }
    public void setting()
    {
        set.SetActive(true);
    }

    /// <summary>
    /// Closes both the settings panel and the music panel opened by musicpaneldisplay.
    /// </summary>
    public void setting1()
    {
        set.SetActive(false);
        musicpanel.SetActive(false);
    }
    /// <summary>
    /// Choosing a skill to load clears its partner's flag, so only one of the cold and speed load
    /// flags is set at a time.
    /// </summary>
    public void coldskillload()
    {
        isload = true;
        isload1 = false;
    }
    /// <summary>
    /// The use handlers, such as this one, only raise a flag; this class never clears it.
    /// </summary>
    public void coldskill()
    {
        iscold = true;
    }
    public void speedskillload()
    {
        isload1 = true;
        isload = false;
    }
    public void speedskill()
    {
        isspeed = true;
    }
    /// <summary>
    /// Same pairing for time and range.
    /// </summary>
    public void timeskillload()
    {
        isload2 = true;
        isload3 = false;
    }
    public void timeskill()
    {
        istime = true;
    }
    public void rangeskillload()
    {
        isload3 = true;
        isload2 = false;
    }
    public void rangeskill()
    {
        isrange = true;
    }
    /// <summary>
    /// Same pairing for boom and blood.
    /// </summary>
    public void boomskillload()
    {
        isload4 = true;
        isload5 = false;
    }
    public void boomskill()
    {
        isreboom = true;
    }
    public void bloodskillload()
    {
        isload5 = true;
        isload4 = false;
    }
    public void bloodskill()
    {
        isblood = true;
    }
    /// <summary>
    /// Same pairing for put and protect.
    /// </summary>
    public void putskillload()
    {
        isload6 = true;
        isload7 = false;
    }
    public void putskill()
    {
        isputtime = true;
    }
    public void protectskillload()
    {
        isload7 = true;
        isload6 = false;
    }
    public void protectskill()
    {
        isprotect = true;
    }
    public void turnleft()
    {
        isleft = true;
    }
    public void turnright()
    {
        isright = true;
    }
    public void cannonattack()
    {
        iscanattack = true;
        cannonisattack = true;
    }
    public void starttouse()
    {
        istouse = true;
    }
    public void eye()
    {
        iseye = true;
    }
    public void OK()
    {
        isok = true;
    }
    public void teach()
    {
        SceneManager.LoadScene("teach");
    }
    /// <summary>
    /// Loads scene6 and sets the tutorial and cannon state; these values are static and LoadScene
    /// finishes on a later frame, so the writes after the call still apply to the new scene.
    /// </summary>
    public void cannonskip()
    {
        SceneManager.LoadScene("scene6");
        isteach = true;
        cannon1.isnear = false;
        cannon1.isre = true;
        cannon1.account = 20;
        explisionforce.cannon = 100;
    }
    /// <summary>
    /// up and down form an exclusive pair.
    /// </summary>
    public void up()
    {
        isup = true;
        isdown = false;
    }
    public void down()
    {
        isdown = true;
        isup = false;
    }
    /// <summary>
    /// Confirms the option at switchnum. Option 0 is refused once iscw2 is set, and option 1 once
    /// iscw1 is set, so the first confirmed option holds; with switchnum 1 and iscw1 true, nothing
    /// happens. Only option 0 sets isconfirm.
    /// </summary>
    public void selectcw()
    {
        if (switchnum == 0 && !iscw2)
        {
            Debug.Log("1111");
            isblue = true;
            isconfirm = true;
            cw = true;
            cw1 = false;
            cw2 = false;
            storecamvas.isbegin = true;
            iscw1 = true;
            iscw2 = false;
        }
        if (switchnum == 1 && !iscw1)
        {
            Debug.Log("222");
            isstar = true;
            cw1 = true;
            cw = false;
            cw2 = false;
            storecamvas.isbegin = true;
            iscw1 = false;
            iscw2 = true;
        }
    }
    /// <summary>
    /// Raises switchnum only from 0 to 1, so a press at 1 is ignored and the value never goes above
    /// 1.
    /// </summary>
    public void upnum()
    {
        if (switchnum >= 0 && switchnum < 1)
        {
            switchnum++;
        }
    }
    /// <summary>
    /// Lowers switchnum only from 1 or 2, so a press at 0 is ignored and the value never drops
    /// below 0.
    /// </summary>
    public void downnum()
    {
        if (switchnum > 0 && switchnum <= 2)
        {
            switchnum--;
        }
    }
    public void IsNeed()
    {
        isneed = true;
    }
    public void IsNoNeed()
    {
        isnoneed = true;
    }
    public void musicpaneldisplay()
    {
        musicpanel.SetActive(true);
    }
    /// <summary>
    /// Hides every hint panel, clears isneed and shows the book object.
    /// </summary>
    public void disappearbutton()
    {
        understand.SetActive(false);
        greenred.SetActive(false);
        U1.SetActive(false);
        U2.SetActive(false);
        isneed = false;
        book.SetActive(true);
    }
    /// <summary>
    /// Picks the hint panel from the confirmed option: understand for cw, U2 for cw1, U1 when
    /// neither is set; greenred shows in all three cases.
    /// </summary>
    public void tip()
    {
        if (cw)
        {
            understand.SetActive(true);
            greenred.SetActive(true);
        }
        else if(cw1){
            U2.SetActive(true);
            greenred.SetActive(true);
        }
        else if (!cw && !cw1)
        {
            U1.SetActive(true);
            greenred.SetActive(true);
        }
    }
    /// <summary>
    /// Direct scene loads with no progress gate and no timeScale reset.
    /// </summary>
    public void loadnet()
    {
        SceneManager.LoadScene("borm");
    }
    public void loadnet1()
    {
        SceneManager.LoadScene("scene8");
    }
    public void loadnet2()
    {
        SceneManager.LoadScene("scene5");
    }
    /// <summary>
    /// Sets the static headattack.isdisplay flag and hides U.
    /// </summary>
    public void Disappear()
    {
        headattack.isdisplay = true;
        U.SetActive(false);
    }
    /// <summary>
    /// Arms the option 0 hint only when option 0 was confirmed and a star-tagged object was found
    /// on the last Update; Update then starts delay.
    /// </summary>
    public void IsCw1()
    {
        if (iscw1 && !iscw2 && star != null)
        {
            ISCW1 = true;
        }
    }
    /// <summary>
    /// Mirror of IsCw1 for option 1: it needs a blue-tagged object and leads Update to start
    /// delay1.
    /// </summary>
    public void IsCw2()
    {
        if (!iscw1 && iscw2 && blue != null)
        {
            ISCW2 = true;
        }
    }
    /// <summary>
    /// Shows C1 and C3 for three seconds of scaled time; isdelay and ISCW1 stay true afterwards, so
    /// the hint does not repeat until start() clears them.
    /// </summary>
    IEnumerator delay()
    {
        isdelay = true;
        C1.SetActive(true);
        C3.SetActive(true);
        yield return new WaitForSeconds(3f);
        C1.SetActive(false);
        C3.SetActive(false);
    }
    /// <summary>
    /// Same as delay, but for C2 and C3, guarded by isdelay1.
    /// </summary>
    IEnumerator delay1()
    {
        isdelay1 = true;
        C2.SetActive(true);
        C3.SetActive(true);
        yield return new WaitForSeconds(3f);
        C2.SetActive(false);
        C3.SetActive(false);
    }
    public void cancel()
    {
        isnogoon = true;
    }
    /// <summary>
    /// Scene navigation buttons; none of them touch timeScale.
    /// </summary>
    public void continueselect()
    {
        SceneManager.LoadScene("store");
    }
    public void right()
    {
        SceneManager.LoadScene("select1");
    }
    public void left()
    {
        SceneManager.LoadScene("select");
    }
    public void keyboard()
    {
        SceneManager.LoadScene("keyboard");
    }
    /// <summary>
    /// nodymatic and dymatic keep isdynamic and isnodynamic opposite, and both show the
    /// confirmation that Awake hides.
    /// </summary>
    public void nodymatic()
    {
        isnodynamic = true;
        isdynamic = false;
        selectsuccess.SetActive(true);
    }
    public void dymatic()
    {
        isdynamic = true;
        isnodynamic = false;
        selectsuccess.SetActive(true);
    }
    public void keyboardreturn()
    {
        SceneManager.LoadScene("START");
    }
}
