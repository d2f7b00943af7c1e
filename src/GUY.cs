/*
 * Controls a character that senses physics bodies on the "enemy" layer, walks or hops toward them
 * once they rest, picks one up and throws it, and attacks the object on the "player" layer when it
 * is level and close. Update runs a chain of overlap and raycast probes that set shared bool
 * fields, then picks a movement branch from them. FixedUpdate handles stair hops and the attack
 * push. Coroutines (hops, pick timing, stun, attack cooldown) clear flags such as ischeck, isdelay
 * and isattack and set them back after a delay, so those flags block new actions until then.
 * Static fields on explisionforce, bomb, player, being and CameraShake are read or written here.
 * When explisionforce.guysum reaches 5 the character fades and is destroyed, except in the scene
 * with build index 26.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GUY : MonoBehaviour
{
    /// <summary>
    /// Updated every frame with 5 minus explisionforce.guysum over 6.
    /// </summary>
    public Text txt;
    public bool iswalk = true;
    public bool ishurt = true;
    /// <summary>
    /// triger clears this for 1.25 s; the jump, run and WalkToBomb branches in Update all require
    /// it.
    /// </summary>
    public bool isdelay = true;
    public bool isanimation = true;
    /// <summary>
    /// Parameters used here are the bools run, pick, throw, idle, dead and attack and the floats
    /// speed, up and down.
    /// </summary>
    private Animator ani;
    public GameObject warn;
    private Collider2D col;
    private SpriteRenderer sp;
    private Rigidbody2D rig;
    public Transform TargetLeft;
    public Transform TargetRight;
    public Transform leftarmcheck;
    public Transform rightarmcheck;
    public Transform point;
    public Transform leftpickpoint;
    public Transform rightpickpoint;
    private Transform CurrentTransform;
    /// <summary>
    /// Working speed. It is zeroed when stopping next to a bomb or before a hop, and reset from
    /// CurrentSpeed when movement resumes.
    /// </summary>
    [SerializeField] private float speed;
    [SerializeField] private float CurrentSpeed;
    /// <summary>
    /// Radius of the circle around the body used by CheckBombDistacne and throwball; an active bomb
    /// inside it while the body is at rest sets isnear.
    /// </summary>
    [SerializeField] private float radius;
    [SerializeField] private float itemradius;
    [SerializeField] private float playerradius;
    [SerializeField] private float force;
    [SerializeField] private float throwpower;
    public LayerMask laymask;
    public LayerMask layerMask;
    public bool ispick;
    public bool isthrow;
    public static bool isborm = true;
    public Vector2 pickdir;
    /// <summary>
    /// Applied directly as a velocity: x is mirrored by facing, y is added upward.
    /// </summary>
    public Vector2 throwdir;
    public bool isnear;
    private Vector2 dir;
    private Vector2 normaldir;
    private Vector2 pushdir;
    public Vector2 DIR;
    public GameObject Player;
    public GameObject Warning;
    public GameObject floatr;
    public bool isattack = false;
    public bool iscanattack = false;
    /// <summary>
    /// Radius of the laymask circle that WalkToBomb walks toward.
    /// </summary>
    [SerializeField] private float distance;
    public bool iseat = false;
    /// <summary>
    /// Each angle hop clears this for 1 s, and every hop trigger requires it, so no new hop starts
    /// in that time.
    /// </summary>
    public bool ischeck = true;
    /// <summary>
    /// Cleared during an angle hop so that run and WalkToBomb do not translate the body mid-air.
    /// </summary>
    public bool iscontinue = true;
    /// <summary>
    /// Set by Gravatity when the ground probe on the facing side finds no tile while running or
    /// picking.
    /// </summary>
    public static bool ischeckenemy = false;
    /// <summary>
    /// Set by checkattack when the player is hit; reset in Start.
    /// </summary>
    public static bool isblood = false;

    [Header("point")] public Transform bombcheck;
    [Header("point")] public Transform checkground;
    public Transform checkpoint;
    public Transform groundpoint;
    public Transform right;
    public Transform left;
    private Vector3 lastpos;

    /// <summary>
    /// Radius of the main sensing circle around point, shared by most of the probes.
    /// </summary>
    [Header("other")] [SerializeField] private float checkradius;
    [Header("other")] [SerializeField] private float groundradius;
    [Header("other")] [SerializeField] private float groundradius1;
    public LayerMask tilelaymask;
    public LayerMask playermask;
    public LayerMask tilelaymask1;
    public bool isground = false;
    /// <summary>
    /// isturn, isturnleft, isforbiden, isdown and isoffset are recomputed by checkangle each time
    /// it runs on a target.
    /// </summary>
    public bool isturn = false;
    public bool isturnleft = false;
    public bool isvertical = false;
    /// <summary>
    /// True only during the first 0.5 s of ti; checksum pushes the player only while it holds.
    /// </summary>
    public bool isout = false;
    public bool isn = false;
    public bool ishead = false;
    /// <summary>
    /// Set when a bomb is more than 1 unit below. It blocks run and lets checklow hop. It is
    /// cleared only by empty sensing or at the end of a hop.
    /// </summary>
    public bool islow = false;
    public bool isdown = false;
    public bool isdowntomove = true;
    public bool ischeckwall = true;
    /// <summary>
    /// True while touching a collider tagged stair or clound; only leaving a stair clears it.
    /// </summary>
    public bool IsStair;
    public bool isjump = false;
    /// <summary>
    /// Set 0.5 s after a resting laymask object is seen above; the jump branch in Update needs it.
    /// </summary>
    public bool isbegin = false;
    public bool isoffset;
    public bool isready = false;
    /// <summary>
    /// True when the sensing circle is empty or holds a bomb within 0.75 vertically; false when one
    /// is higher than that.
    /// </summary>
    public bool ishight = false;
    public bool isforbiden = false;
    public bool isstair = false;
    /// <summary>
    /// Recomputed from false every frame; blocks run and checkhightwall while a stair touches an
    /// eye probe and a bomb is near.
    /// </summary>
    public bool isstairnear=false;
    public bool iscanmove;
    /// <summary>
    /// Reflects only the last item CheckBombHight looked at, so with several bombs the result
    /// depends on their order.
    /// </summary>
    public bool ishuipin = false;

    public float forcex;
    public float forcey;
    public float jumpdistance;
    public float attackforce;
    public float attackdistance;
    /// <summary>
    /// Force of an angle hop. angley is overwritten on each collision stay: 850 on stair, 650 on
    /// clound, 1100 on anything else.
    /// </summary>
    public float anglex;
    public float angley;
    private float offsetx = 0;
    private float offsety = 0;
    private float ratioxy = 0;
    private float ratioyx = 0;
    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    public float checktime;
    /// <summary>
    /// Sprite opacity, starting at 1. fadein lowers it and destory applies it.
    /// </summary>
    public float alpha;
    public bool ismove = false;
    private bool isfade = false;
    /// <summary>
    /// Guard so that checkdead starts only one dead coroutine per stun.
    /// </summary>
    private bool isdead = false;



    /// <summary>
    /// Collected once in Start, so tiles created later are not handled by IgnorePlatForm.
    /// </summary>
    [Header("Array")] GameObject[] platform;
    public Transform leftgound;
    public Transform rightround;
    public Transform LeftGround;
    public Transform RightGround;
    /// <summary>
    /// Small probes at each side, used to detect stair colliders next to the body.
    /// </summary>
    public Transform lefteye;
    public Transform righteye;
    // Start is called before the first frame update
    void Start()
    {
        isblood = false;
        platform = GameObject.FindGameObjectsWithTag("tile");
        // Starting at -1 makes the counter read 5 - (-1) = 6, shown as "6 / 6".
        explisionforce.guysum = -1;
        alpha = 1;
        // This shared flag gates all behaviour in Update and FixedUpdate; dead() sets it again
        // after a stun.
        explisionforce.guy = true;
        ischeckwall = true;
        isdowntomove = true;
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        ani = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();
        CurrentTransform = TargetRight;
        speed = CurrentSpeed;
        isdelay = true;
        isturn = true;
        iscontinue = true;
        ischeck = true;
        isdelay = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: guysum 2 shows "3 / 6". At guysum 5 the else branch fades the character out.
        if (explisionforce.guysum != 5)
        {
            txt.text = (5 - explisionforce.guysum) + " / 6";
            checkdead();
            // While the dead animator bool is set, every probe and movement branch below is
            // skipped.
            if (explisionforce.guy && !ani.GetBool("dead"))
            {
                // ti keeps isattack true for 4.5 s, so Attack cannot start again during that time.
                if (!isattack)
                {
                    Attack();
                    check();
                }

            


                // These checks run every frame in a fixed order: later ones read the flags
                // (isjump, ishight, islow, isnear) that earlier ones have just set, so
                // reordering them changes which branch below fires in the same frame.
                checkplayer();
                CheckAroundIsExist();
                CheckHeadIsPlatForm();
                CheckBombDistacne();
                CheckBombHight();
                Gravatity();
                CheckBomb();
                IgnorePlatForm();
              

                AnimationInAnytime();

               
                // The stair circle is 1.25 around the body and the bomb circle 4; both must hit,
                // with bomb.isstair set and the bomb not tagged off, to clear ischeckwall.
                Collider2D stair = Physics2D.OverlapCircle(transform.position,1.25f,
                LayerMask.GetMask( "stair"));
                Collider2D collision = Physics2D.OverlapCircle(transform.position, 4, LayerMask.GetMask("enemy"));
                if (collision != null&&stair!=null && bomb.isstair && collision.gameObject.tag!="off")
                {
                    ischeckwall = false;
                   
                }
                else
                {
                    ischeckwall = true;
                }

                // Eye probes have radius 0.1, so only a stair actually touching a side counts.
                Collider2D leftstair = Physics2D.OverlapCircle(lefteye.position, 0.1f, LayerMask.GetMask("stair"));
                Collider2D rightstair = Physics2D.OverlapCircle(righteye.position, 0.1f, LayerMask.GetMask("stair"));
                isstairnear = false;
                if(collision != null)
                {
                    if(leftstair!=null||rightstair != null)
                    {
                        if (collision.gameObject.tag != "off" && bomb.isstair==true)
                        {
                            isstairnear = true;
                        }
                    }
                }
                // StartCoroutine by name starts a new jump each frame these conditions hold, each
                // waiting 0.5 s on its own.
                if (isbegin && isjump && !isnear && isdelay && !ishight)
                {
                    ani.SetBool("run", false);
                    StartCoroutine("jump");
                }

                // Needs a resting bomb in range (isjump) that is not close, not level and not more
                // than 1 below, so in practice one sitting higher than 0.75 above.
                if (iscontinue && !isnear && !ishight && isjump && isdelay && isdowntomove && !islow&&!isstairnear)
                {
                    speed = CurrentSpeed;
                    run();
                }

                // Walks straight toward a bomb roughly level with the body; ishuipin confirms the
                // 0.75 band for the last item checked.
                if (isdelay && ishight && iscontinue  && !isnear && isdowntomove && isjump&&ishuipin)
                {
                    WalkToBomb();
                }
            }
        }
        else if (explisionforce.guysum == 5)
        {
            // In the scene with build index 26 the character stays when the count reaches 5;
            // anywhere else it fades and is destroyed.
            if (SceneManager.GetActiveScene().buildIndex != 26)
             {
                destory();
            }
        }
    }

    /// <summary>
    /// iscanmove is written only by these two public methods; nothing in this class reads it.
    /// </summary>
    public void checkismovebegin()
    {
        iscanmove = false;
    }

    public void checkismoveend()
    {
        iscanmove = true;
    }

    private void FixedUpdate()
    {
        if (explisionforce.guysum != 5 && explisionforce.guy && !ani.GetBool("dead"))
        {
            Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
            checklow();
            dis();
            // Wall hops are skipped when a stair is touching an eye, where dis handles the hop
            // instead.
            if (!isstairnear)
            {
                checkhightwall();
            }

            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                // normalizedTime includes completed loops, so once past 0.15 the check keeps
                // passing for as long as idle stays active.
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    checkheadbomb();
                }
            }

            // The attack push runs only while no resting active bomb sits in the sensing circle.
            if (!isjump)
            {
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {
                    checksum();
                }
            }
        }
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "stair")
        {
            // Reflects the latest collision entered, so touching any other collider afterwards
            // clears it.
            isstair = true;
        }
        else
        {
            isstair = false;
        }
    }

    void checklow()
    {
        Collider2D stair = Physics2D.OverlapCircle(groundpoint.position, 0.5f, LayerMask.GetMask("stair"));
        // Acts only when standing on a stair at the feet, with vertical speed within ±0.001 (not
        // rising or falling) and bomb.isstair unset.
        if (!bomb.isstair && islow && stair != null && rig.velocity.y > -0.001f && rig.velocity.y < 0.001f)
        {
            Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, 4, LayerMask.GetMask("enemy"));
            // islow comes from the larger check circle, so this one may be empty.
            if (ischeck && coll.Length != 0 && coll[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f &&
                coll[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f &&
                coll[0].gameObject.transform.position.x < transform.position.x &&
                coll[0].gameObject.tag != "off")
            {
                // StartCoroutine runs the hop up to its first wait, clearing ischeck at once, so
                // the right-hop test below cannot also pass in this call. A bomb at exactly the
                // same x starts neither hop.
                StartCoroutine(leftAngleJump());
            }

            if (ischeck && coll.Length != 0 && coll[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f &&
                coll[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f &&
                coll[0].gameObject.transform.position.x > transform.position.x &&
                coll[0].gameObject.tag != "off")
            {
                StartCoroutine(rightAngleJump());
            }
        }
        else
        {
            return;
        }
    }

    void checkheadbomb()
    {
        // OverlapCircle returns a single collider, and only that one drives the drop decision.
        RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, Vector2.up, 2, LayerMask.GetMask("enemy"));
        Collider2D coll = Physics2D.OverlapCircle(transform.position, 4, LayerMask.GetMask("enemy"));
        if (coll != null)
        {
            checkangle(coll.gameObject);
            // Example: a resting bomb 2 below and 1 to the side gives 63.4° from horizontal, so
            // isdown holds and the vertical gap exceeds 1, which starts a drop. Both facing
            // branches then do the same thing.
            if (!IsStair && isdown && coll.gameObject.GetComponent<Rigidbody2D>().velocity.y > -0.001f &&
                coll.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0.001f &&
                transform.position.y - coll.gameObject.transform.position.y > 1)
            {
                if (ischeck && sp.flipX == true)
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine(ignore(coll.gameObject));
                }

                if (ischeck && sp.flipX == false)
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine(ignore(coll.gameObject));
                }
            }
        }
        else
        {
            // With no bomb within 4 units, ishead is cleared and the speed parameter is zeroed.
            ishead = false;
            ani.SetFloat("speed", 0);
        }
    }

    IEnumerator ignore(GameObject g)
    {
        // isdowntomove stays false for 1.1 s, blocking run and WalkToBomb while falling.
        isdowntomove = false;
        // With the collider off for 0.1 s and a downward force of 240, the body drops through the
        // platform it stands on.
        col.enabled = false;
        rig.AddForce(-Vector2.up * 240f);
        ani.SetFloat("down", rig.velocity.y);
        yield return new WaitForSeconds(0.1f);
        col.enabled = true;
        yield return new WaitForSeconds(1f);
        isdowntomove = true;
    }

    IEnumerator fadein()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        // Subtracting deltaTime/2 each frame takes alpha from 1 to 0 in about 2 s. The color is
        // set only once here, so destory applies the fading alpha every frame.
        while (alpha > 0)
        {
            alpha = alpha - Time.deltaTime / 2;
            yield return new WaitForSeconds(0f);
        }
    }

    /// <summary>
    /// Called every frame after the last bomb; the first call starts fadein, and the object is
    /// removed once alpha drops below 0.01.
    /// </summary>
    void destory()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        // A check below 0.01 instead of exactly 0 matters because the last decrement usually takes
        // alpha slightly below zero.
        if (alpha - 0 < 0.01f)
        {
            Destroy(gameObject);
        }

        if (!isfade)
        {
            isfade = true;
            StartCoroutine(fadein());
        }
    }

    /// <summary>
    /// The "dead" animator flag is cleared 2 s later by dead(), so this is a temporary stun rather
    /// than a final death; it starts one dead() per stun.
    /// </summary>
    void checkdead()
    {
        if (ani.GetBool("dead"))
        {
            ani.SetBool("pick", false);
            ani.SetBool("throw", false);
            warn.SetActive(false);
            if (!isdead)
            {
                isdead = true;
                StartCoroutine(dead());
            }
        }
    }

    IEnumerator dead()
    {
        // After 2 s the stun ends and explisionforce.guy is set true, which re-enables behaviour
        // even if something else had cleared that flag.
        yield return new WaitForSeconds(2f);
        ani.SetBool("dead", false);
        isdead = false;
        explisionforce.guy = true;
    }

    void CheckBomb()
    {
        // Indexes coll[0] only when isnear is true, which CheckBombDistacne sets only when
        // something is inside the radius circle.
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, 4, LayerMask.GetMask("enemy"));
        if (isnear && rig.velocity.y >= -0.001f && rig.velocity.y <= 0.001f &&
            coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f &&
            coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            // CheckBomb runs after CheckBombDistacne, so this can show warn again in the same
            // frame that an off-tagged item had hidden it.
            warn.SetActive(true);
            ani.SetFloat("speed", 0);
            speed = 0;
            // triger clears isdelay before its first wait, which blocks the jump, run and walk
            // branches later in this same Update. A new triger starts every frame these conditions
            // hold.
            StartCoroutine(triger());
            if (!ani.GetCurrentAnimatorStateInfo(0).IsName("pick"))
            {
                ani.SetBool("throw", false);
                ani.SetFloat("speed", 0f);
            }

            if (ani.GetCurrentAnimatorStateInfo(0).IsName("throw"))
            {
                ani.SetBool("pick", false);
            }
        }
        else
        {
            isthrow = false;
            // Away from a resting bomb, speed returns to its base value every frame.
            speed = CurrentSpeed;
        }
    }

    IEnumerator triger()
    {
        // Timeline: isdelay cleared at 0 s, the pick bool set at 0.25 s, iswalk set and isnear
        // cleared at 0.75 s, isdelay restored at 1.25 s.
        isdelay = false;
        yield return new WaitForSeconds(0.25f);
        ani.SetBool("pick", true);
        yield return new WaitForSeconds(0.5f);
        iswalk = true;
        isnear = false;
        yield return new WaitForSeconds(0.5f);
        isdelay = true;
    }

    public void pick()
    {
        // Holds the first body in the 4-unit circle. Making it Kinematic keeps gravity off it
        // until throwball sets it back to Dynamic.
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, 4, LayerMask.GetMask("enemy"));
        if (coll.Length != 0)
        {
            // flipX true means facing left, matching run and WalkToBomb, so the left pick point is
            // used.
            if (sp.flipX == true)
            {
                coll[0].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                coll[0].gameObject.transform.position = leftpickpoint.position;
            }

            if (sp.flipX == false)
            {
                coll[0].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                coll[0].gameObject.transform.position = rightpickpoint.position;
            }
        }
    }

    /// <summary>
    /// Called by an animation event on the throw clip. Every bomb within radius gets the throw
    /// velocity, but only coll[0] is switched back to Dynamic.
    /// </summary>
    public void throwball()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        if (coll.Length != 0)
        {
            foreach (var item in coll)
            {
                if (sp.flipX == true)
                {
                    coll[0].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                    // Example: throwdir (5, 3) facing left with an unrotated transform gives the
                    // velocity (-5, 3).
                    item.GetComponent<Rigidbody2D>().velocity = -transform.right * throwdir.x + transform.up * throwdir.y;
                    isthrow = false;
                }

                if (sp.flipX == false)
                {
                    coll[0].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                    item.GetComponent<Rigidbody2D>().velocity = transform.right * throwdir.x + transform.up * throwdir.y;
                    isthrow = false;
                }
            }
        }
    }


    void CheckBombDistacne()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        foreach (var item in coll)
        {
            // isnear is set only while the body itself is at rest vertically. It is not cleared
            // here while any item remains in the circle.
            if (item.gameObject.tag != "off" && rig.velocity.y >= -0.001f && rig.velocity.y < 0.001f)
            {
                isnear = true;

                ani.SetFloat("speed", 0f);
            }
            if (item.gameObject.tag == "off")
            {
                warn.SetActive(false);
            }
        }


        // An empty circle resets the pick and throw bools, sets idle, clears isnear and hides the
        // warning.
        if (coll.Length == 0)
        {
            ani.SetBool("pick", false);
            ani.SetBool("throw", false);
            ani.SetBool("idle", true);
            isnear = false;
            warn.SetActive(false);
        }
    }

    void WalkToBomb()
    {
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D hit1 = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        // Uses laymask and the distance radius instead of the main sensing circle, and only the
        // first collider found.
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, distance, laymask);

        if (coll.Length != 0)
        {
            if (coll[0].gameObject.tag == "off")
            {
                ani.SetFloat("speed", 0f);
                iseat = false;
            }

            if (coll[0].gameObject.tag != "off" &&
                coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.000001f &&
                coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.000001f)
            {
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                    {
                        ani.SetFloat("speed", 1);
                        // The 0.1 dead zone means a bomb only 0.05 to the right still leaves the
                        // character facing left.
                        if (coll[0].transform.position.x - transform.position.x > 0.1f)
                        {
                            sp.flipX = false;
                        }
                        else
                        {
                            sp.flipX = true;
                        }
                    }
                }
            }

            if (ani.GetFloat("speed") == 1)
            {
                ani.SetFloat("speed", 1);
                // Moves only along x toward the bomb, keeping its own y, at speed units per
                // second.
                transform.position = Vector3.MoveTowards(transform.position,
                    new Vector3(coll[0].transform.position.x, transform.position.y, 0), speed * Time.deltaTime);
                if (coll[0].transform.position.x - transform.position.x > 0.1f)
                {
                    sp.flipX = false;
                }
                else
                {
                    sp.flipX = true;
                }
            }
        }
    }


    Vector2 direction(Transform from, GameObject target)
    {
        // Also stores the raw offset in dir and the result in normaldir; a target at the same
        // position normalizes to zero.
        dir = target.transform.position - from.position;
        return normaldir = dir.normalized;
    }

    void CheckBombVelocity()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        // The exact comparison with 0 is stricter than the ±0.001 rest tests used elsewhere.
        // isvertical is never cleared here.
        if (coll.Length != 0 &&
            coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y == 0)
        {
            isvertical = true;
        }
    }

    void AnimationInAnytime()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, checkradius, LayerMask.GetMask("enemy"));
        // Forces the speed parameter to 0 when no bomb is sensed or any sensed one is tagged off.
        // run and WalkToBomb, later in Update, can set it back to 1.
        if (coll.Length == 0)
        {
            ani.SetFloat("speed", 0f);
        }
        else
        {
            foreach (var item in coll)
            {
                if (item.gameObject.tag == "off")
                {
                    ani.SetFloat("speed", 0f);
                }
            }
        }
    }

    void IgnorePlatForm()
    {
        foreach (var item in platform)
        {
            // While rising, collisions with every tile are ignored so the body passes up through
            // them. They are restored as soon as vertical velocity is zero or negative.
            if (rig.velocity.y > 0)
                Physics2D.IgnoreCollision(col, item.GetComponent<Collider2D>(), true);
            else if (rig.velocity.y <= 0)
                Physics2D.IgnoreCollision(col, item.GetComponent<Collider2D>(), false);
        }
    }

    public void runeff()
    {
        // runeff, jumpeff and falleff each spawn their effect prefab at the feet; none is called
        // from inside this class.
        Instantiate(runeffect, groundpoint.position, Quaternion.identity);
    }

    public void jumpeff()
    {
        Instantiate(jumpeffect, groundpoint.position, Quaternion.identity);
    }

    public void falleff()
    {
        Instantiate(falleffect, groundpoint.position, Quaternion.identity);
    }

    void Gravatity()
    {
        // Both animator floats get the raw vertical velocity, so up and down read the same signed
        // value.
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D hit1 = Physics2D.Raycast(LeftGround.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D hit2 = Physics2D.Raycast(RightGround.position, -transform.up, groundradius, tilelaymask);

        if (hit.collider == null)
        {
            // gravityScale ends up 6 whether or not the center probe finds a tile, and
            // ischeckenemy is reset here before the edge probes.
            rig.gravityScale = 6;
            ischeckenemy = false;
        }
        else
        {
            ani.SetFloat("up", rig.velocity.y);
            Debug.DrawLine(groundpoint.position, hit.point, Color.blue);
            rig.gravityScale = 6;
            ischeckenemy = false;
        }

        // LeftGround is checked only when facing left and RightGround only when facing right, so
        // only a missing tile ahead of a running or picking character counts.
        if (hit1.collider == null)
        {
            if (ani.GetBool("run") || ani.GetBool("pick"))
            {
                if (sp.flipX)
                {
                    ischeckenemy = true;
                }
            }
        }

        if (hit2.collider == null)
        {
            if (ani.GetBool("run") || ani.GetBool("pick"))
            {
                if (!sp.flipX)
                {
                    ischeckenemy = true;
                }
            }
        }
    }

    void CheckBombHight()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        // With an empty circle, ishight becomes true and islow false, and ishuipin keeps its
        // previous value.
        if (coll.Length == 0)
        {
            ishight = true;
            islow = false;
        }
        else
        {
            foreach (var item in coll)
            {
                // Examples: an item 0.5 above sets ishight and ishuipin; one 2 above clears both;
                // one 1.5 below sets islow; one 0.8 below changes only ishuipin, to false.
                if (Mathf.Abs(item.transform.position.y - transform.position.y) < 0.75f&&item.gameObject.tag!="off")
                {
                    ishight = true;
                    islow = false;
                }
                else if (item.transform.position.y > transform.position.y&&item.gameObject.tag!="off")
                {
                    ishight = false;
                    islow = false;
                }

                if (item.transform.position.y < transform.position.y &&
                    transform.position.y - item.transform.position.y > 1&& item.gameObject.tag != "off")
                {
                    islow = true;
                }

                if(Mathf.Abs(item.transform.position.y - transform.position.y) < 0.75f && item.gameObject.tag != "off")
                {
                    ishuipin = true;
                }
                else
                {
                    ishuipin = false;
                }
            }
        }
    }

    /// <summary>
    /// Indexes coll[0] without a length check; run is only reached while isjump is true, which
    /// requires an active bomb in this circle.
    /// </summary>
    void run()
    {
        RaycastHit2D hitleft = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D hitright = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        checkangle(coll[0].gameObject);
        // Starts running when a resting bomb is at least 1.5 to the right and the angle to it is
        // not nearly vertical (isforbiden). Facing flips only after 15% of the idle clip.
        if (!isforbiden && coll[0].transform.position.x - transform.position.x >= 1.5f &&
            coll[0].gameObject.tag != "off" && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f &&
            coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    speed = CurrentSpeed;
                    sp.flipX = false;
                    ani.SetFloat("speed", 1f);
                }
            }
        }

        // Example: bomb at x 4 and self at x 1 gives a gap of 3, so the body translates right each
        // frame until the gap falls below 1.5, and then no branch moves it.
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") &&
            coll[0].transform.position.x - transform.position.x >= 1.5f && coll[0].gameObject.tag != "off")
        {
            speed = CurrentSpeed;
            ani.SetFloat("speed", 1f);
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }

        if (!isforbiden && transform.position.x - coll[0].transform.position.x >= 1.5f &&
            coll[0].gameObject.tag != "off" && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f &&
            coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    speed = CurrentSpeed;
                    sp.flipX = true;
                    ani.SetFloat("speed", 1f);
                }
            }
        }

        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") &&
            transform.position.x - coll[0].transform.position.x >= 1.5f && coll[0].gameObject.tag != "off")
        {
            speed = CurrentSpeed;
            ani.SetFloat("speed", 1f);
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }
    }

    void CheckHeadIsPlatForm()
    {
        // The ray from left is used when facing right and the ray from right when facing left,
        // each reaching up to jumpdistance.
        RaycastHit2D hit = Physics2D.Raycast(left.position, left.up, jumpdistance, tilelaymask);
        RaycastHit2D hit1 = Physics2D.Raycast(right.position, right.up, jumpdistance, tilelaymask);
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        foreach (var item in coll)
        {
            // The item's x only matters when it equals the own x, where no branch fires. Otherwise
            // isready is true exactly when the chosen upward ray finds no tile.
            if (!sp.flipX && hit.collider == null && item.gameObject.transform.position.x > transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && hit.collider == null && item.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && hit.collider != null && item.gameObject.transform.position.x < transform.position.x)
            {
                isready = false;
            }
            else if (!sp.flipX && hit.collider != null && item.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }

            if (sp.flipX && hit1.collider == null && item.gameObject.transform.position.x > transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && hit1.collider == null && item.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && hit1.collider != null && item.gameObject.transform.position.x < transform.position.x)
            {
                isready = false;
            }
            else if (sp.flipX && hit1.collider != null && item.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }
        }
    }


    /// <summary>
    /// isjump requires an active bomb at rest, while iscanattack is set for any active bomb; both
    /// clear only when the circle is empty.
    /// </summary>
    void CheckAroundIsExist()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (coll.Length != 0)
        {
            foreach (var item in coll)
            {
                // The tests are per item, so one resting active bomb sets isjump even if others
                // are moving.
                if (item.gameObject.tag != "off" && item.gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f &&
                    item.gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                {
                    isjump = true;
                    
                }

                if (item.gameObject.tag != "off")
                {
                    iscanattack = true;

                }
            }
        }

        if (coll.Length == 0)
        {
            isjump = false;
            iscanattack = false;
            ani.SetFloat("speed", 0f);
            ani.SetBool("run", false);
        }
    }

    void checkplayer()
    {
        // Only the first laymask collider is considered. The ground ray matters only for the
        // "below" case.
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (coll.Length != 0)
        {
            // Exact zero vertical speed is required. A new wait1 or wait2 starts every frame the
            // condition holds, so isbegin changes 0.5 s after the situation is seen.
            if (coll[0].transform.position.y > transform.position.y &&
                coll[0].GetComponent<Rigidbody2D>().velocity.y == 0f)
            {
                StartCoroutine(wait1());
            }
            else if (coll[0].transform.position.y < transform.position.y &&
                     coll[0].GetComponent<Rigidbody2D>().velocity.y == 0f &&
                     hit.collider == null)
            {
                StartCoroutine(wait2());
            }
        }
    }

    IEnumerator wait1()
    {
        yield return new WaitForSeconds(0.5f);
        isbegin = true;
    }

    IEnumerator wait2()
    {
        yield return new WaitForSeconds(0.5f);
        isbegin = false;
    }

    void JumpOrNot()
    {
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D hit1 = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        // isoffset means the bomb is at most 45° from vertical, so it is more above than beside. A
        // resting bomb 0 to 1.5 to the right starts a right hop.
        if (isoffset == true && ischeck && coll.Length != 0 && coll[0].gameObject.transform.position.x - transform.position.x <= 1.5f &&
            coll[0].gameObject.transform.position.x - transform.position.x >= 0f &&
            coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f &&
            coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine(rightAngleJump());
                }
            }
        }

        // Reached with ischeck already false if the right hop just started, because that coroutine
        // clears it before its wait.
        if (isoffset == true && ischeck && coll.Length != 0 && transform.position.x - coll[0].gameObject.transform.position.x <= 1.5f &&
            transform.position.x - coll[0].gameObject.transform.position.x >= 0f &&
            coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f &&
            coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine(leftAngleJump());
                }
            }
        }

        // Standing on a tile keeps the speed parameter at 0 after the decision.
        if (hit.collider != null)
        {
            ani.SetFloat("speed", 0);
        }
    }

    IEnumerator jump()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);

        if (coll.Length != 0)
        {
            // The collider list is captured before the wait and is not refreshed, so the same
            // first bomb is used after 0.5 s.
            if (coll[0].gameObject.transform.position.x - transform.position.x <= 1.5f &&
                coll[0].gameObject.transform.position.x - transform.position.x >= 0f)
            {
                ani.SetFloat("speed", 0);
                speed = 0;
                yield return new WaitForSeconds(0.5f);
                // Unity's overloaded == treats a destroyed object as null, so the coroutine ends
                // if that collider was destroyed during the wait.
                if (coll[0] == null)
                {
                    yield break;
                }
                checkangle(coll[0].gameObject);
                JumpOrNot();
            }

            if (transform.position.x - coll[0].gameObject.transform.position.x <= 1.5f &&
                transform.position.x - coll[0].gameObject.transform.position.x >= 0f)
            {
                ani.SetFloat("speed", 0);
                speed = 0;
                yield return new WaitForSeconds(0.5f);
                if (coll[0] == null)
                {
                    yield break;
                }
                checkangle(coll[0].gameObject);
                JumpOrNot();
            }
        }
    }


    IEnumerator rightAngleJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        // A single AddForce call gives one push, and its vertical size depends on the last contact
        // type set in OnCollisionStay2D.
        rig.AddForce(new Vector2(anglex, angley));
        ischeck = false;
        sp.flipX = false;
        // For 1 s ischeck and iscontinue stay false, blocking further hops and ground movement;
        // islow is then cleared so checklow does not hop again at once.
        yield return new WaitForSeconds(1);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }

    IEnumerator leftAngleJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        rig.AddForce(new Vector2(-anglex, angley));
        ischeck = false;
        // Mirror of rightAngleJump with a negative x force and left facing.
        sp.flipX = true;
        yield return new WaitForSeconds(1);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }


    /// <summary>
    /// Works in degrees from the x and y gaps to A. Atan(offsetx/offsety) is the angle from vertical and
    /// Atan(offsety/offsetx) the angle from horizontal. Example: dx 1, dy 2 gives about 26.6° from vertical
    /// (isoffset) and 63.4° from horizontal (isturn and isdown). A zero gap gives division by zero
    /// in float, i.e. infinity, so Atan returns 90°.
    /// </summary>
    void checkangle(GameObject A)
    {
        offsetx = Mathf.Abs(A.transform.position.x - transform.position.x);
        offsety = Mathf.Abs(A.transform.position.y - transform.position.y);
        ratioxy = offsetx / offsety;
        ratioyx = offsety / offsetx;
        if (Mathf.Atan(ratioxy) / 3.1415926f * 180 >= 0 && Mathf.Atan(ratioxy) / 3.1415926f * 180 <= 45)
        {
            isoffset = true;
        }
        else
        {
            isoffset = false;
        }

        // The ranges overlap, so several flags can be true at once. Example: dx 3, dy 1 gives
        // 18.4° from horizontal, so only isturnleft is set, and isoffset is false because that is
        // 71.6° from vertical.
        if (Mathf.Atan(ratioyx) / 3.1415926f * 180 >= 50 && Mathf.Atan(ratioyx) / 3.1415926f * 180 <= 85)
        {
            isturn = true;
        }
        else
        {
            isturn = false;
        }

        // When both gaps are 0, both ratios are NaN and every comparison fails, so all five flags
        // become false.
        if (Mathf.Atan(ratioyx) / 3.1415926f * 180 < 50 && Mathf.Atan(ratioyx) / 3.1415926f * 180 >= 0)
        {
            isturnleft = true;
        }
        else
        {
            isturnleft = false;
        }

        if (Mathf.Atan(ratioyx) / 3.1415926f * 180 > 85.0001f && Mathf.Atan(ratioyx) / 3.1415926f * 180 <= 90.0001f)
        {
            isforbiden = true;
        }
        else
        {
            isforbiden = false;
        }

        if (Mathf.Atan(ratioyx) / 3.1415926f * 180 > 40.0001f && Mathf.Atan(ratioyx) / 3.1415926f * 180 <= 90f)
        {
            isdown = true;
        }
        else
        {
            isdown = false;
        }
    }

    void ignore()
    {
        // This parameterless overload permanently ignores collisions between this collider and the
        // Player's; it is not called from inside this class.
        Physics2D.IgnoreCollision(col, Player.GetComponent<Collider2D>(), true);
    }

    void checkposition()
    {
        Collider2D[] colls = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (colls.Length != 0)
        {
            // A target to the right sets flipX true here. This method is not called from inside
            // this class.
            if (colls[0].transform.position.x > transform.position.x)
            {
                sp.flipX = true;
            }
            else
            {
                sp.flipX = false;
            }
        }
    }

    void checkhightwall()
    {
        {
            RaycastHit2D hitleft = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
            RaycastHit2D hitright = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
            Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
            if (coll.Length != 0)
            {
                Debug.DrawLine(lefteye.position, hitleft.point, Color.red);
                Debug.DrawLine(righteye.position, hitright.point, Color.red);
                if (coll[0].transform.position.x < transform.position.x)
                {
                    // A stair within 1.25 of either eye, horizontally, counts. The hop goes toward
                    // the bomb's side, left when its x is smaller.
                    if (hitleft.collider != null || hitright.collider != null)
                    {
                        // !ishight limits this to a bomb not roughly level, so a level bomb is
                        // reached by walking instead.
                        if (bomb.isstair && ischeck && isjump &&
                            !ishight && coll[0].gameObject.tag != "off")
                        {
                            ani.SetFloat("speed", 0);
                            speed = 0;
                            if (ani.GetFloat("speed") == 0)
                            {
                                StartCoroutine(leftAngleJump());
                            }
                        }
                    }
                }
                else if (hitleft.collider != null || hitright.collider != null)
                {
                    if (bomb.isstair && ischeck && isjump &&
                        !ishight && coll[0].gameObject.tag != "off")
                    {
                        ani.SetFloat("speed", 0);
                        speed = 0;
                        if (ani.GetFloat("speed") == 0)
                        {
                            StartCoroutine(rightAngleJump());
                        }
                    }
                }
            }
            else
            {
                return;
            }
        }
    }

    void dis()
    {
        Collider2D leftstair = Physics2D.OverlapCircle(lefteye.position, 0.1f, LayerMask.GetMask("stair"));
        Collider2D rightstair = Physics2D.OverlapCircle(righteye.position, 0.1f, LayerMask.GetMask("stair"));
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (coll.Length != 0)
        {
            // A stair touching the left eye starts a right hop. That hop clears ischeck at once,
            // so the right-eye test below cannot also fire in the same call.
            if (leftstair != null && ischeck && bomb.isstair && isjump &&
                coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f &&
                coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f
                && coll[0].gameObject.tag != "off")
            {
                // The facing set here is overwritten by the hop coroutine, which sets its own
                // direction.
                sp.flipX = false;
                ani.SetFloat("speed", 0);

                StartCoroutine(rightAngleJump());
            }

            if (rightstair != null && ischeck && bomb.isstair && isjump &&
                coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f &&
                coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f
                && coll[0].gameObject.tag != "off")
            {
                sp.flipX = false;
                ani.SetFloat("speed", 0);

                StartCoroutine(leftAngleJump());
            }
        }
    }


    void Attack()
    {
        Collider2D[] hit = Physics2D.OverlapCircleAll(transform.position, attackdistance, LayerMask.GetMask("player"));

        // Requires the player not dead and neither player.ishudun nor player.iswudi set; only the
        // first hit in the circle is checked for the player tag.
        if (hit.Length != 0 && Player.GetComponent<Animator>().GetBool("dead") == false&&player.ishudun==false
        &&player.iswudi==false)
        {
            // The vertical gap must be under 0.5, so the player has to be on the same level.
            if (hit[0].gameObject.tag == "player" &&
              Mathf.Abs(transform.position.y - Player.gameObject.transform.position.y) < 0.5f)
            {
                Player.GetComponent<Animator>().SetFloat("speed", 0);
                ani.SetFloat("speed", 0);
                StartCoroutine(ti());
                // The player is frozen at once; ti and check then keep it frozen during the
                // attack.
                player.iscanmove = false;
                if (Player.transform.position.x > transform.position.x)
                {
                    sp.flipX = false;
                }
                else
                {
                    sp.flipX = true;
                }
            }
        }
    }

    IEnumerator ti()
    {
       
        // Timeline: the attack bool and isout last 0.5 s, isattack lasts 4.5 s in all, and speed
        // is then restored.
        ani.SetBool("attack", true);
        isout = true;
        isattack = true;
        yield return new WaitForSeconds(0.5f);
        isout = false;

        ani.SetBool("attack", false);
        yield return new WaitForSeconds(4f);
        isattack = false;
        speed = CurrentSpeed;
    }

    public void checkattack()
    {
        // Increments being.times and explisionforce.sum, marks the player dead and requests a
        // camera shake; it is not called from inside this class.
        isblood = true;
        being.times += 1;
        explisionforce.sum += 1;
        player.iscanmove = false;
        Player.GetComponent<Animator>().SetBool("dead", true);
        CameraShake.isshakeCamera = true;
    }

    void check()
    {
        // Reached only while isattack was false at the top of Update. It takes effect in the frame
        // Attack starts ti, because ti sets isattack before its first yield.
        if (isattack&& player.iswudi==false)
        {
            player.iscanmove = false;
        }
    }

    void checksum()
    {
        // Runs every physics step while in the attack state and isout holds. Facing right pushes
        // the player by (forcex, 0), facing left by (-forcex, 0).
        if (isout && !sp.flipX&&player.iswudi==false)
        {
            player.iscanmove = false;

            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * forcex);
        }
        else if (isout && sp.flipX&&player.iswudi==false)
        {
            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * forcex);
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        // With several contacts in one step, whichever callback runs last decides angley.
        if (collision.gameObject.tag == "stair")
        {
            angley = 850;
            IsStair = true;
        }
        else if (collision.gameObject.tag == "clound")
        {
            // Touching clound also sets IsStair, but only leaving a stair clears it.
            IsStair = true;
            angley = 650;
        }
        else
        {
            angley = 1100;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        // Leaving a clound contact does not clear IsStair.
        if (collision.gameObject.tag == "stair")
        {
            IsStair = false;
        }
    }
}
