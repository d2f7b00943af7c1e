/*
 * Drives the player character in a Unity 2D platformer. FixedUpdate applies jumping, dropping
 * through platforms and horizontal movement while both movement flags are set. Update handles bomb
 * placement with its cooldown, death and revive, per-scene skills with their cooldown images,
 * one-way tile collisions and level-progress flags. Requests arrive as flags: checkjump,
 * checkattack and checkdown set instance flags, and START's static booleans carry skill presses,
 * which each skill method clears when it reads them. Much state is static so other scripts can
 * read it, and Awake and Start reset it on each scene load; scene build indices choose which
 * skills and timings apply.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class player : MonoBehaviour, IPointerDownHandler
{
    // 技能按钮照片
    public Image cd;
    public Image coldcd;
    public Image reboomcd;
    public Image bloodcd;
    public Image protectcd;
    // 技能按钮读条
    private float currenttime;
    private float coldcurrenttime;
    private float reboomcurrenttime;
    private float bloodcurrenttime;
    private float protectcurrenttime;
    public string movestring = "Horizontal";

    private int count = 1;
    // 移动相关
    private FixedJoystick joystick;

    private SpriteRenderer sp;
    /// <summary>
    /// Static, so other scripts reach the animator through the class; whichever player last ran
    /// Start owns it.
    /// </summary>
    public static Animator ani;
    private Collider2D col;
    private Rigidbody2D rig;
    [SerializeField]
    private float force;
    public Transform checkpoint;
    
    public Transform left;
    public Transform right;
    public LayerMask layerMask;
    public LayerMask gslay;
    /// <summary>
    /// Ground-check radius used only by Jump; checkjump and Down use a fixed 0.25.
    /// </summary>
    public float radius;
    public float currentspeed;
    public static float movespeed = 4f;
    public float curspeed;
    public static bool isborn = true;

    public Transform leftbornpoint;
    public Transform rightbornpoint;
    public Transform bornpoint;
    public Transform leftpoint;
    public Transform rightpoint;
    public static float throwforce = 6f;
    public GameObject Bomb;
    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    public Vector2 speed;
    public bool isclick = false;
    public bool islll = false;
    public static bool iswudi = false;
    public static bool ishudun = false;

    /// <summary>
    /// Tiles the player passes up through; see ignorecube and ignorecube1.
    /// </summary>
    private GameObject[] gameobject1;
    private GameObject[] g1;
    public bool ispick = true;

    public static bool isshout = false;
    public static bool isleft;
    public static bool isright;

    public float maxforce;
    public float asd;
    /// <summary>
    /// Time.time at which the next bomb may be placed. born sets it to now plus attacktime, and
    /// Update's cd image reads it.
    /// </summary>
    public float nextattack = 0;
    public float attacktime;

    public float coldattack;
    public float reboomattack;
    public float bloodattack;
    public float protectattack;

    public float t;

    public GameObject bar;
    public GameObject cannon;
    public GameObject floatr;
    private CameraShake controller;

    // 能否移动
    public static bool iscanmove = false;
    /// <summary>
    /// Movement in FixedUpdate and bomb placement in Update need both iscanmove and iscanMove to be
    /// true. check sets both once the dead flag is cleared.
    /// </summary>
    public static bool iscanMove;

    public static bool isinwudi = false;
    public static bool isstair = false;

    public bool iscanjump;
    public bool iscanattack;
    public bool iscandown;
    public bool iscanjumpdealy;
    public bool iscandowndelay;

    // 音效
    public AudioSource jump;
    public AudioSource walk;
    public AudioSource dead;
    public AudioSource attack;
    public AudioSource D;
    public AudioSource click;
    // 防连点
    public static bool iskey;
    /// <summary>
    /// Progress markers that checkselect writes as each listed scene is entered. Each holds 0 until
    /// then, and this script never lowers them.
    /// </summary>
    public static int isscene2 = 0;
    public static int isscene3 = 0;
    public static int isscene4 = 0;
    public static int isscene5 = 0;
    public static int isscene6 = 0;
    public static int isscene1 = 0;
    public static int isscene7 = 0;
    public static int isscene8 = 0;
    public static int isscene9 = 0;
    public static int isscene10 = 0;
    public static int isscene7pick = 0;
    public static int isscene11 = 0;
    public static int isscene12 = 0;
    public static int isscene13 = 0;
    public static int isscene14 = 0;
    public static int isscene15 = 0;
    public static int isscene16 = 0;
    public static int isscene17 = 0;
    public static int isscene18 = 0;
    // 技能
    public GameObject cold;
    public GameObject Speed;
    public GameObject time;
    public GameObject range;
    public GameObject reboom;
    public GameObject blood;
    public GameObject put;
    public GameObject protect;
    public GameObject healtheffect;
    public GameObject defend;
    public GameObject wcanvas;
    public GameObject cw;
    public GameObject cw1;
    public GameObject cw2;

    public GameObject box;

    /// <summary>
    /// Time.time at which each skill may fire again. The skill methods compare against these
    /// values, and the cd image methods draw them.
    /// </summary>
    private float coldnext;
    private float reboomnext;
    private float bloodnext;
    private float protectnext;
    // Set when a death starts its revive or its pause, so each starts once; cleared once "dead" ends.
    private bool isrelaying;
    private bool ispausing;
    public GameObject txt;

    public GameObject dynamtic;
    public GameObject nodynamtic;
    /// <summary>
    /// Static values keep their contents across scene loads, so they are reset here. Without this,
    /// a speed boost or invulnerability from the previous level would carry over.
    /// </summary>
    void Awake()
    {
        iskey = true;
        currentspeed = 4f;
        movespeed = 4f;
        isinwudi = false;
        CameraShake.isshakeCamera = false;
        boxdestoy.isdestroy = false;
    }
    void appear()
    {
        box.SetActive(true);
    }
    void Start()
    {
        // sum starts at -1 in each scene. bloodskill does nothing while it stays -1, and check
        // pauses the game instead of reviving only when sum equals 2.
        explisionforce.sum = -1;
        IsClick = false;
        // FindGameObjectsWithTag returns only active objects, so both tile lists are fixed at this
        // point.
        gameobject1 = GameObject.FindGameObjectsWithTag("tile");
        g1 = GameObject.FindGameObjectsWithTag("tile");
        // Both delay gates start open, so the first jump or drop needs no wait.
        this.iscandowndelay = true;
        this.iscanjumpdealy = true;
        iscanmove = false;
        iscanMove = false;
        iswudi = false;
        isborn = true;
        this.count = 1;

        col = GetComponent<Collider2D>();
        rig = GetComponent<Rigidbody2D>();
        sp = GetComponent<SpriteRenderer>();
        ani = GetComponent<Animator>();
        // The player never collides with its own bomb prefab collider. A clone does not keep this,
        // so born() does the same for each bomb it places.
        Physics2D.IgnoreCollision(Bomb.GetComponent<Collider2D>(), col, true);
        joystick = FindObjectOfType<FixedJoystick>();
    }

    // Update is called once per frame
    void Update()
    {
        // Scenes 32, 33 and 42 skip this toggle. Elsewhere the START flags choose which object is
        // shown; if both flags are set, the nodynamic branch runs last and wins.
        if(SceneManager.GetActiveScene().buildIndex != 33 && SceneManager.GetActiveScene().buildIndex != 32
            && SceneManager.GetActiveScene().buildIndex != 42)
        {
            if(START.isdynamic == true)
            {
                dynamtic.SetActive(true);
                nodynamtic.SetActive(false);
            }
            if(START.isnodynamic == true)
            {
                dynamtic.SetActive(false);
                nodynamtic.SetActive(true);
            }
        }
        if(START.isblue == true)
        {
            txt.SetActive(false);
        }
        if(START.isstar == true)
        {
            txt.SetActive(false);
        }
        cw1trigger();
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            // In scene 3 the box becomes active two seconds after this first runs.
            Invoke("appear", 2f);
        }
        cwtrigger();
    
        
        // check is skipped while the doorout animation plays, so death handling and re-enabling
        // movement wait until it finishes.
        if (!ani.GetCurrentAnimatorStateInfo(0).IsName("doorout"))
        {
            check();
        }
        if (iscanmove && iscanMove)
        {
            born();
        }

        // Example: with attacktime 5, two seconds after a bomb is placed currenttime is about 2
        // and the fill is (5 - 2) / 5 = 0.6. Once Time.time passes nextattack, the image resets to
        // full and hides.
        if (Time.time < this.nextattack)
        {
            // 技能1
            cd.gameObject.SetActive(true);
            currenttime += Time.deltaTime;
            cd.fillAmount = (attacktime - currenttime) / attacktime;
        }
        else
        {
            currenttime = 0;
            cd.fillAmount = 1f;
            cd.gameObject.SetActive(false);
        }
        // Scenes 9 and 10 leave bomb.time, bombdestroy.t and explisionforce.radius untouched each
        // frame, so the time and range skills' values last. Other scenes except 15 and 16 reset
        // them to the defaults every frame, and 15 and 16 set their own shorter fuse below.
        if (SceneManager.GetActiveScene().buildIndex == 9 || SceneManager.GetActiveScene().buildIndex == 10)
        {
            rangeskill();
            timeskill();
        }
        else if(SceneManager.GetActiveScene().buildIndex != 15 && SceneManager.GetActiveScene().buildIndex != 16)
        {
            bomb.time = 5.75f;
            bombdestroy.t = 6f;
            explisionforce.radius = 2.5f;
        }

        if(SceneManager.GetActiveScene().buildIndex == 6 || SceneManager.GetActiveScene().buildIndex == 7)
        {
            // 技能2
            coldcdimage();

            coldskill();
            speedskill();
        }
        else
        {
            // Outside scenes 6 and 7 the speed is forced back to 4 every frame, so the speed
            // skill's value of 8 holds only in those scenes.
            movespeed = 4f;
            currentspeed = 4f;
        }
        if (SceneManager.GetActiveScene().buildIndex == 12 || SceneManager.GetActiveScene().buildIndex == 13
            || SceneManager.GetActiveScene().buildIndex == 15 || SceneManager.GetActiveScene().buildIndex == 16)
        {
            reboomcdimage();
            bloodimage();
            reboomskill();
            bloodskill();
        }

        if (SceneManager.GetActiveScene().buildIndex == 15 || SceneManager.GetActiveScene().buildIndex == 16)
        {
            puttimeskill();
            protectskill();
            protectcdimage();
            // The default block above skips scenes 15 and 16, so here the fuse is 4.5 and the
            // destroy time 4.75.
            bomb.time = 4.5f;
            bombdestroy.t = 4.75f;
        }

        // Called every frame so that tile collisions follow the current vertical velocity.
        ignorecube();
        ignorecube1();
        checkwudi();
        checkselect();
        bombpick();
    }

    private void FixedUpdate()
    {
        // The same two flags also gate born in Update.
        if (iscanmove && iscanMove)
        {
            Jump();
            Down();
            move();
        }
    }

    void bombpick()
    {
        // In scene 15, touching an inactive bomb picks it up. The first enemy-layer collider
        // within 0.25 units that is tagged "off" is destroyed and counted while cannon1.account is
        // below 20. ispick stays false after a pickup until nothing overlaps, so one contact
        // yields one pickup. Example: with account at 19, one more pickup makes 20 and later ones
        // are refused.
        if (SceneManager.GetActiveScene().buildIndex == 15)
        {
            Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(transform.position, 0.25f, LayerMask.GetMask("enemy"));
            if (collider2Ds.Length != 0)
            {
                if (collider2Ds[0].gameObject.tag == "off" && ispick == true && cannon1.account < 20)
                {
                    StartCoroutine(disappear(collider2Ds[0].gameObject));
                }
            }
            else
            {
                ispick = true;
                return;
            }
        }
    }
    IEnumerator disappear(GameObject g)
    {
        // The count and the destroy happen at once; only wcanvas waits, staying visible for 1.5
        // seconds.
        ispick = false;
        cannon1.account++;
        wcanvas.SetActive(true);
        Destroy(g);
        yield return new WaitForSeconds(1.5f);
        wcanvas.SetActive(false);
    }

    // 技能按钮读条显示
    void coldcdimage()
    {
        // The fill uses a fixed 6-second span, not coldattack. Example: 1.5 seconds in, the fill
        // is (6 - 1.5) / 6 = 0.75.
        if (Time.time < this.coldnext)
        {
            coldcd.gameObject.SetActive(true);
            coldcurrenttime += Time.deltaTime;
            coldcd.fillAmount = (6 - coldcurrenttime) / 6;
        }
        else
        {
            coldcurrenttime = 0;
            coldcd.fillAmount = 1f;
            coldcd.gameObject.SetActive(false);
        }
    }
    void reboomcdimage()
    {
        // This fill also uses a fixed 6-second span, independent of reboomattack.
        if (Time.time < this.reboomnext)
        {
            reboomcd.gameObject.SetActive(true);
            reboomcurrenttime += Time.deltaTime;
            reboomcd.fillAmount = (6 - reboomcurrenttime) / 6;
        }
        else
        {
            reboomcurrenttime = 0;
            reboomcd.fillAmount = 1f;
            reboomcd.gameObject.SetActive(false);
        }
    }
    void bloodimage()
    {
        // Uses a 25-second span, so after 5 seconds the fill is 0.8.
        if (Time.time < this.bloodnext)
        {
            bloodcd.gameObject.SetActive(true);
            bloodcurrenttime += Time.deltaTime;
            bloodcd.fillAmount = (25 - bloodcurrenttime) / 25;
        }
        else
        {
            bloodcurrenttime = 0;
            bloodcd.fillAmount = 1f;
            bloodcd.gameObject.SetActive(false);
        }
    }
    void protectcdimage()
    {
        // Uses a 10-second span, so 2.5 seconds in the fill is 0.75.
        if (Time.time < this.protectnext)
        {
            protectcd.gameObject.SetActive(true);
            protectcurrenttime += Time.deltaTime;
            protectcd.fillAmount = (10 - protectcurrenttime) / 10;
        }
        else
        {
            protectcurrenttime = 0;
            protectcd.fillAmount = 1f;
            protectcd.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only while vertical speed is within 0.1 of zero. It turns off collisions with the tile
    /// list when nothing on the UI layer lies within 0.25 units below checkpoint and the idle bool
    /// is set, and turns them back on otherwise.
    /// </summary>
    void Gravatity()
    {
        RaycastHit2D hit = Physics2D.Raycast(this.checkpoint.position, -this.transform.up, 0.25f, LayerMask.GetMask("UI"));
        if (this.rig.velocity.y > -0.1f && this.rig.velocity.y < 0.1f)
        {
            if (hit.collider == null && ani.GetBool("idle") == true)
            {
                foreach (GameObject g in gameobject1)
                {
                    Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), true);
                }

            }
            else
            {
                foreach (GameObject g in gameobject1)
                {
                    Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), false);
                }

            }
        }
    }
    // 射击
    void cannonborn()
    {
        // Spawns the cannon prefab on the side the sprite faces and raises the static isshout
        // flag. It does not clear iscanattack.
        if (this.iscanattack && sp.flipX == false)
        {
            Instantiate(this.cannon, this.rightpoint.position, Quaternion.identity);
            player.isshout = true;
        }
        if (this.iscanattack && sp.flipX == true)
        {
            Instantiate(this.cannon, this.leftpoint.position, Quaternion.identity);
            player.isshout = true;
        }
    }

    /// <summary>
    /// Sets iscanjump only when checkpoint overlaps layerMask within 0.25 units, the 0.3-second
    /// jump gate is open and the player is not dead; otherwise the request is dropped. Jump
    /// consumes the flag.
    /// </summary>
    public void checkjump()
    {
        Collider2D ground = Physics2D.OverlapCircle(this.checkpoint.position, 0.25f, this.layerMask);
        if (iscanjumpdealy == true && ground != null && ani.GetBool("dead") == false)
        {
            iscanjump = true;
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Attack requests are accepted whenever the player is alive. born clears the flag whether or
    /// not the cooldown lets a bomb be placed.
    /// </summary>
    public void checkattack()
    {
        if (ani.GetBool("dead") == false)
        {
            iscanattack = true;
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Works like checkjump but tests the gslay layers and the 0.5-second drop gate. Down consumes
    /// iscandown.
    /// </summary>
    public void checkdown()
    {
        Collider2D ground = Physics2D.OverlapCircle(this.checkpoint.position, 0.25f, this.gslay);
        if (iscandowndelay == true && ground != null && ani.GetBool("dead") == false)
        {
            iscandown = true;
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Makes tiles one-way: while moving up the player passes through them, and once vertical
    /// velocity is zero or negative, collisions are restored so the player can land.
    /// </summary>
    private void ignorecube1()
    {
        foreach (GameObject g in gameobject1)
        {
            if (this.rig.velocity.y > 0)
            {
                Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), true);
            }
            else if (this.rig.velocity.y <= 0)
            {
                Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), false);
            }
        }
    }
    /// <summary>
    /// Applies the same rule over g1, which Start fills with the same tagged objects as
    /// gameobject1.
    /// </summary>
    private void ignorecube()
    {
        foreach (GameObject g in g1)
        {
            if (this.rig.velocity.y > 0)
            {
                Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), true);
            }
            else
            {
                Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), false);
            }
        }
    }
    /// <summary>
    /// Drops through a platform, but only when standing on gslay ground with vertical speed within
    /// 0.1 of zero and no jump pending. It raises gravity to 8, pushes down, disables the collider
    /// for t seconds via ignore, and closes the drop gate for 0.5 seconds via switcj so that one
    /// press gives one drop.
    /// </summary>
    private void Down()
    {
        Collider2D ground = Physics2D.OverlapCircle(this.checkpoint.position, 0.25f, this.gslay);
        if (ground != null && rig.velocity.y >= -0.1f && rig.velocity.y <= 0.1f)
        {
            if (this.iscandown == true && this.iscanjump == false && ani.GetBool("dead") == false)
            {
                rig.gravityScale = 8;
                this.rig.AddForce(-Vector2.up * this.force * 0.225f);
                StartCoroutine(ignore());
                // Forces added in FixedUpdate take effect in the following physics step, so this
                // test sees the velocity from before the push.
                if (rig.velocity.y < 0)
                {
                    ani.SetBool("jump", false);
                    ani.SetBool("fall", true);
                    gameObject.GetComponent<Rigidbody2D>().gravityScale = 8f;
                }
                StartCoroutine(switcj());
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// iscandown is cleared both before and after the wait, so a drop request made during the fall
    /// is discarded.
    /// </summary>
    IEnumerator ignore()
    {
        col.enabled = false;
        this.iscandown = false;
        yield return new WaitForSeconds(t);
        col.enabled = true;
        this.iscandown = false;
    }
    /// <summary>
    /// Reads the Horizontal axis directly and sends its scaled magnitude to the speed parameter;
    /// for example, an axis of -0.5 with movespeed 4 gives 2. Translate works in local space, and
    /// the left branch yaws the player 180 degrees, so local right then points to world left. That
    /// is why this branch moves along Vector3.left * -1.
    /// </summary>
    private void move()
    {
        float anxis = Input.GetAxis("Horizontal");
        curspeed = Mathf.Abs(anxis * movespeed);
        ani.SetFloat("speed", curspeed);
        if (anxis < 0)
        {
            this.transform.Translate(Vector3.left * -1 * movespeed * Time.deltaTime);
            this.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else if (anxis > 0)
        {
            this.transform.Translate(Vector3.right * 1 * movespeed * Time.deltaTime);
            this.transform.eulerAngles = new Vector3(0, 0, 0);
        }
    }
    public void walkclip()
    {
        walk.Play();
    }
    public void jumpclip()
    {
        jump.Play();
    }
    public void deadclip()
    {
        dead.Play();
    }
    public void Dclip()
    {
        D.Play();
    }
    private void down()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            isclick = true;
        }
    }
    IEnumerator waitdown()
    {
        yield return new WaitForSeconds(1f);
        isclick = false;
    }
    IEnumerator bo()
    {
        isborn = false;
        yield return new WaitForSeconds(1f);
        isborn = true;
    }
    private void up()
    {
        if (Input.GetKeyUp(KeyCode.S))
        {
            isclick = false;
        }
    }

    /// <summary>
    /// Static, so any script can see that this object received a pointer press; only Start clears
    /// it.
    /// </summary>
    public static bool IsClick;
    public void OnPointerDown(PointerEventData eventData)
    {
        print("按下！！！！");
        IsClick = true;
    }

    public void Checkisdown()
    {

    }
    /// <summary>
    /// Both animator floats receive the vertical velocity. When the radius check finds layerMask
    /// ground, gravity returns to 4 and the idle state is restored. If a jump is also pending, the
    /// force is applied once, both jump flags are cleared, and the jump gate closes for 0.3
    /// seconds. In the air, falling switches to the fall animation and gravity 8.
    /// </summary>
    public void Jump()
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
        Collider2D ground = Physics2D.OverlapCircle(this.checkpoint.position, this.radius, this.layerMask);
        if (ground != null)
        {
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 4f;
            ani.SetBool("fall", false);
            ani.SetBool("jump", false);
            ani.SetBool("idle", true);
            if (this.iscanjump == true && ani.GetBool("dead") == false && iscanjumpdealy == true)
            {
                jump.Play();
                this.rig.AddForce(Vector2.up * force);
                ani.SetBool("jump", true);
                ani.SetBool("idle", false);
                this.iscanjump = false;
                
                buttoncheck.iscanjump = false;
                StartCoroutine(waitswitch());
            }
        }
        else if (rig.velocity.y < 0)
        {
            ani.SetBool("jump", false);
            ani.SetBool("fall", true);
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 8f;
        }
    }

    IEnumerator waitswitch()
    {
        this.iscanjumpdealy = false;
        yield return new WaitForSeconds(.3f);
        this.iscanjumpdealy = true;
    }

    IEnumerator switcj()
    {
        this.iscandowndelay = false;
        yield return new WaitForSeconds(.5f);
        this.iscandowndelay = true;
    }

    IEnumerator wait(GameObject g)
    {
        // Disables g's player script for two seconds, then clears g's dead flag and re-enables the
        // script.
        g.gameObject.GetComponent<player>().enabled = false;
        yield return new WaitForSeconds(2f);
        g.gameObject.GetComponent<Animator>().SetBool("dead", false);
        g.gameObject.GetComponent<player>().enabled = true;
    }

    void check()
    {
        // A death without invulnerability starts one two-second waitrelay revive, or one pause
        // when explisionforce.sum is 2. The isrelaying and ispausing guards keep the coroutine
        // from restarting every frame while dead stays true. When dead becomes false, the guards
        // reset and both movement flags are raised.
        if (ani.GetBool("dead") == true && iswudi == false)
        {
            iscanMove = false;
            if (explisionforce.sum != 2 && !isrelaying)
            {
                isrelaying = true;
                StartCoroutine(waitrelay());
            }
            else if (explisionforce.sum == 2 && !ispausing)
            {
                ispausing = true;
                StartCoroutine(pause());
            }
        }
        if (ani.GetBool("dead") == true)
        {
            iscanMove = false;
        }
        if (ani.GetBool("dead") == false)
        {
            iscanMove = true;
            iscanmove = true;
            isrelaying = false;
            ispausing = false;
        }
    }
    IEnumerator waitrelay()
    {
        // After two seconds the player is revived at its saved speed and made invulnerable.
        // checkwudi picks up isinwudi on a later Update and runs WuDi for 2.5 seconds. Example:
        // dying at 10 s, control returns at 12 s and iswudi clears at about 14.5 s.
        iscanMove = false;
        movespeed = 0f;
        yield return new WaitForSeconds(2f);

        ani.SetBool("dead", false);

        movespeed = currentspeed;

        iscanMove = true;
        iscanmove = true;
        iswudi = true;
        isinwudi = true;
        islll = true;
    }

    IEnumerator pause()
    {
        iscanMove = false;
        movespeed = 0f;
        yield return new WaitForSeconds(2f);

        ani.SetBool("dead", false);
        // WaitForSeconds uses scaled time, so with timeScale at 0 the other timed coroutines here
        // stall until the scale is restored.
        Time.timeScale = 0f;
        iscanMove = true;

        iscanmove = true;
    }

    void checkwudi()
    {
        // isinwudi is a one-shot trigger: it is cleared before WuDi starts, so only one WuDi runs
        // per revive.
        if (isinwudi == true)
        {
            isinwudi = false;
            StartCoroutine(WuDi());
        }
    }
    IEnumerator WuDi()
    {
        if (transform.eulerAngles == new Vector3(0, 0, 0))
        {
            bar.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            bar.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        // Shows bar for 2.5 seconds, then clears invulnerability. While iswudi is true, check does
        // not start a revive or a pause.
        bar.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        bar.SetActive(false);
        iswudi = false;
        isinwudi = false;
        islll = false;
    }

    void born()
    {
        // A pending request is consumed even during cooldown, so a press before nextattack is
        // lost. A bomb is placed only once Time.time is more than 0.01 past nextattack; for
        // example, with attacktime 5 and a bomb at 10 s, the next one needs a press after 15.01 s.
        // flipX picks the spawn point: left when false, right when true. Each clone is set to
        // ignore the player's collider.
        if (iscanattack && sp.flipX == false && ani.GetBool("dead") == false)
        {
            isleft = false;
            isright = false;
            this.iscanattack = false;
            if (Time.time - this.nextattack > 0.01f)
            {
                attack.Play();
                Physics2D.IgnoreCollision(Instantiate(Bomb, left.position, Quaternion.identity).GetComponent<Collider2D>(), col, true);
                this.nextattack = Time.time + attacktime;
            }
        }
        if (iscanattack && sp.flipX == true && ani.GetBool("dead") == false)
        {
            isleft = false;
            isright = false;
            this.iscanattack = false;
            if (Time.time - this.nextattack > 0.01f)
            {
                attack.Play();
                Physics2D.IgnoreCollision(Instantiate(Bomb, right.position, Quaternion.identity).GetComponent<Collider2D>(), col, true);
                this.nextattack = Time.time + attacktime;
            }
        }
    }

    // 特效
    public void runeff()
    {
        Instantiate(runeffect, this.checkpoint.position, Quaternion.identity);
    }
    public void jumpeff()
    {
        Instantiate(jumpeffect, this.checkpoint.position, Quaternion.identity);
    }
    public void falleff()
    {
        Instantiate(falleffect, this.checkpoint.position, Quaternion.identity);
    }
    private void ignorecollider()
    {
        Physics2D.IgnoreCollision(col, Bomb.GetComponent<Collider2D>(), true);
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1f);
        Instantiate(falleffect, this.checkpoint.position, Quaternion.identity);
    }

    // 技能
    void coldskill()
    {
        // The cold button appears once START.isload is set. A press is cleared even during
        // cooldown, so it is not queued. When the skill is ready, the freeze starts and coldnext
        // is set coldattack seconds ahead.
        if (START.isload)
        {
            cold.SetActive(true);
            if (START.iscold)
            {
                START.iscold = false;
                if (Time.time > coldnext)
                {
                    click.Play();
                    StartCoroutine(coldskilldelay());
                    this.coldnext = Time.time + coldattack;
                }                 
            }
        }
    }
    void speedskill()
    {
        // Has no cooldown. Each press sets both speeds to 8; Update keeps that only in scenes 6
        // and 7, and currentspeed is what waitrelay restores after a death.
        if (START.isload1)
        {
            Speed.SetActive(true);
            if (START.isspeed)
            {
                START.isspeed = false;
                click.Play();
                movespeed = 8f;
                currentspeed = 8f;
            }
        }
    }
    void timeskill()
    {
        // Shortens the fuse to 3.75 and the destroy time to 4. Update leaves these alone in scenes
        // 9 and 10, where this runs.
        if(START.isload2)
        {
            time.SetActive(true);
            if(START.istime == true)
            {
                START.istime = false;
                click.Play();
                bomb.time = 3.75f;
                bombdestroy.t = 4f;
            }
        }
    }
    void rangeskill()
    {
        // Widens explisionforce.radius from the default 2.5 to 3.5.
        if(START.isload3)
        {
            range.SetActive(true);
            if(START.isrange == true)
            {
                START.isrange = false;
                click.Play();
                explisionforce.radius = 3.5f;
            }
        }
    }
    void puttimeskill()
    {
        // Lowers the bomb cooldown to 4.75 seconds. Update never resets attacktime, so the change
        // lasts as long as this object.
        if (START.isload6)
        {
            put.SetActive(true);
            if (START.isputtime == true)
            {
                START.isputtime = false;
                click.Play();
                attacktime = 4.75f;
            }
        }
    }
    void protectskill()
    {
        // Follows the same press-and-cooldown pattern as coldskill, using protectnext and
        // protectattack.
        if (START.isload7)
        {
            protect.SetActive(true);
            if (START.isprotect == true)
            {
                START.isprotect = false;
                if (Time.time > protectnext)
                {
                    click.Play();
                    StartCoroutine(wudiddelay());
                    this.protectnext = Time.time + protectattack;
                }
            
            }
        }
    }
    IEnumerator wudiddelay()
    {
        START.isprotect = false;
        // Raises the static ishudun flag and shows defend for two seconds.
        ishudun = true;
        defend.SetActive(true);
        yield return new WaitForSeconds(2f);
        ishudun = false;
        defend.SetActive(false);
    }
    void bloodskill()
    {
        // While sum is -1, this returns before reading START.isblood, so a press stays pending and
        // fires once sum changes. Otherwise each ready press lowers sum by one. Example: from 2 to
        // 1, a later death revives through waitrelay instead of pausing.
        if (START.isload5)
        {
            blood.SetActive(true);
            if(explisionforce.sum == -1)
            {
                return;
            }
            if (START.isblood == true)
            {
                START.isblood = false;

                if (Time.time > bloodnext)
                {
                    click.Play();
                    explisionforce.sum--;
                    this.bloodnext = Time.time + bloodattack;
                }
            }
        }
    }
    IEnumerator setflase()
    {
        healtheffect.SetActive(true);
        yield return new WaitForSeconds(3f);
        healtheffect.SetActive(false);
    }
    void reboomskill()
    {
        // The cooldown is set before the search, so a press that finds nothing still costs
        // reboomattack. Every enemy-layer collider within 100 units whose Animator has off set is
        // retagged "on" and gets its bomb scripts re-enabled. Each such collider needs an
        // Animator, bombdestroy, explisionforce and bomb.
        if (START.isload4)
        {
            reboom.SetActive(true);
            if (START.isreboom == true)
            {
                START.isreboom = false;
                if (Time.time > reboomnext)
                {
                    click.Play();
                    this.reboomnext = Time.time + reboomattack;
                    Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(transform.position, 100f, LayerMask.GetMask("enemy"));
                    if(collider2Ds.Length == 0)
                    {
                        return;
                    }
                    foreach(Collider2D g in collider2Ds)
                    {
                        if(g.gameObject.GetComponent<Animator>().GetBool("off") == true)
                        {
                            g.gameObject.tag = "on";
                            g.gameObject.GetComponent<bombdestroy>().enabled = true;
                            g.gameObject.GetComponent<explisionforce>().enabled = true;
                            g.gameObject.GetComponent<bomb>().enabled = true;
                            g.gameObject.GetComponent<bomb>().IsBorm = true;
                            g.gameObject.GetComponent<Animator>().SetBool("off", false);
                        }                
                    }
                }
            
            }
        }
    }
    IEnumerator coldskilldelay()
    {
        // Targets Water-layer colliders within 100 units that are not tagged head, blue or star,
        // tinting them and stopping their Animator. The yield sits inside the loop, so targets are
        // handled one after another, each frozen for three seconds before the next. iskey is false
        // while a freeze is running.
        iskey = false;
        START.iscold = false;
        Collider2D[] collider2D = Physics2D.OverlapCircleAll(transform.position, 100f, LayerMask.GetMask("Water"));
        foreach (Collider2D g in collider2D)
        {
            if(g.gameObject.tag != "head" && g.gameObject.tag != "blue" && g.gameObject.tag != "star")
            {
                g.GetComponent<SpriteRenderer>().color = new Color(0, 255, 255);
                g.GetComponent<Animator>().speed = 0f;
                yield return new WaitForSeconds(3f);
                iskey = true;
                g.GetComponent<Animator>().speed = 1f;

                g.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255);
            }
           
        }
    }

    private void checkselect()
    {
        // Records progress for the active scene every frame; scene 3 also writes isscene to
        // PlayerPrefs. In scenes 16 and 42 the later checks override once checkenemy.isnone is
        // true. Scene 16 moves isscene10 from 10 to 11 and sets isscene11 to 12, and scene 42
        // moves isscene18 from 19 to 20.
        if(SceneManager.GetActiveScene().buildIndex == 3)
        {
            isscene1 = 1;
            PlayerPrefs.SetInt("isscene", 1);
        }
        if(SceneManager.GetActiveScene().buildIndex == 4)
        {
            isscene2 = 2;
        }
        if(SceneManager.GetActiveScene().buildIndex == 6)
        {
            isscene3 = 3;
        }
        if(SceneManager.GetActiveScene().buildIndex == 7)
        {
            isscene4 = 4;
        }
        if(SceneManager.GetActiveScene().buildIndex == 9)
        {
            isscene5 = 5;
        }
        if(SceneManager.GetActiveScene().buildIndex == 10)
        {
            isscene6 = 6;
        }

        if (SceneManager.GetActiveScene().buildIndex == 12)
        {
            isscene7 = 7;
        }
        if (SceneManager.GetActiveScene().buildIndex == 13)
        {
            isscene8 = 8;
        }
        if (SceneManager.GetActiveScene().buildIndex == 15)
        {
            isscene9 = 9;
        }
        if (SceneManager.GetActiveScene().buildIndex == 16)
        {
            isscene10 = 10;
        }
        if(SceneManager.GetActiveScene().buildIndex == 16 && checkenemy.isnone)
        {
            isscene10 = 11;
            isscene11 = 12;
        }
        if (SceneManager.GetActiveScene().buildIndex == 34)
        {
            isscene11 = 12;
        }
        if(SceneManager.GetActiveScene().buildIndex == 35)
        {
            isscene12 = 13;
        }
        if (SceneManager.GetActiveScene().buildIndex == 36)
        {
            isscene13 = 14;
        }
        if (SceneManager.GetActiveScene().buildIndex == 37)
        {
            isscene14 = 15;
        }
        if(SceneManager.GetActiveScene().buildIndex == 38)
        {
            isscene15 = 16;
        }
        if(SceneManager.GetActiveScene().buildIndex == 39)
        {
            isscene16 = 17;
        }
        if (SceneManager.GetActiveScene().buildIndex == 40)
        {
            isscene17 = 18;
        }
        if (SceneManager.GetActiveScene().buildIndex == 42)
        {
            isscene18 = 19;
        }
        if (SceneManager.GetActiveScene().buildIndex == 42 && checkenemy.isnone)
        {
            Debug.Log("no");
            isscene18 = 20;
        }
    }

    private void cwtrigger()
    {
        // cw is only ever turned on here. Once scene 3 has been visited, START.isconfirm stores
        // each frame whether the box was destroyed while isblue holds. cw then appears when both
        // hold, or with isblue alone in any scene but 4 and 6.
        if(isscene1 == 1)
        {
            START.isconfirm = boxdestoy.isdestroy && START.isblue;
            if (boxdestoy.isdestroy == true && START.isblue == true)
            {
                cw.SetActive(true);
            }
            else if(START.isblue == true)
            {
                if(SceneManager.GetActiveScene().buildIndex != 4 && SceneManager.GetActiveScene().buildIndex != 6)
                {
                    cw.SetActive(true);
                } 
            }
        }
        else
        {
            if(START.isblue == true)
            {
                cw.SetActive(true);
            }  
        }
    }
    private void cw1trigger()
    {
        // With isstar set, cw1 shows in any scene but 3 and 4. In those two scenes it also needs
        // scene 4 to have been visited and spike.isblood to be true.
        if(SceneManager.GetActiveScene().buildIndex != 4 && START.isstar == true && SceneManager.GetActiveScene().buildIndex != 3)
        {
            cw1.SetActive(true);
        }
        else if(isscene2 == 2 && START.isstar == true && spike.isblood == true)
        {
            cw1.SetActive(true);
        }
    } 

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // isstair follows only the most recent collision start; leaving a stair does not clear it
        // until another collision begins.
        if(collision.gameObject.tag == "stair" || collision.gameObject.tag == "clound")
        {
            isstair = true;
        }
        else
        {
            isstair = false;
        }
    }
}
