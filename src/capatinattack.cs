/*
 * Drives a boss that looks for objects on the "enemy" physics layer, walks, runs or jumps toward
 * them, lifts and throws them, and pushes back the player when it gets close. Each frame, Update
 * first reads the shared hit count explisionforce.capatin: at 6 it only fades the boss out and
 * destroys it, and otherwise it runs a chain of overlap and raycast probes that set bool flags.
 * The movement steps at the end of Update read those flags, some of them left over from the
 * previous frame. FixedUpdate handles the stair jumps, the drop through a platform and the push on
 * the player while the attack animation plays. Timed coroutines close and reopen gates such as
 * ischeck, iscontinue, isdelay and isdowntomove, so a new jump cannot start while one is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
public class capatinattack : MonoBehaviour
{
    public Image I;
    public bool isanimation = true;
    /// <summary>
    /// Cleared by triger for the 1.25 seconds of a lift; while it is false, Update starts no jump,
    /// run or walk.
    /// </summary>
    public bool isdelay = true;
    /// <summary>
    /// Cleared for 1 second by each jump coroutine. Every jump trigger and the drop in
    /// checkheadbomb require it, so jumps cannot stack.
    /// </summary>
    public bool ischeck = true;
    /// <summary>
    /// Cleared for the same second as ischeck; run and walk in Update need it, so the boss does not
    /// walk during a jump.
    /// </summary>
    public bool iscontinue = true;
    private Animator ani;
    private Collider2D col;
    private SpriteRenderer sp;
    private Rigidbody2D rig;
    public GameObject warn;
    public GameObject Warning;
    public GameObject Player;
    public GameObject floatr;

    [SerializeField]
    private float speed;
    [SerializeField]
    private float CurrentSpeed;
    [SerializeField]
    private float radius;
    [SerializeField]
    private float itemradius;
    [SerializeField]
    private float distance;
    [SerializeField]
    private float playerradius;
    [SerializeField]
    private float force;
    public LayerMask laymask;
    /// <summary>
    /// True only in the window from 0.75 to 1.25 seconds after triger starts; walk also clears it
    /// when it finds no target.
    /// </summary>
    public bool iseat;
    public bool ishurt;
    /// <summary>
    /// Static, so it is shared by every instance. Start clears it and checkattack sets it.
    /// </summary>
    public static bool isbloodhurt;
    private Vector2 dir;
    private Vector2 normaldir;
    private Vector2 pushdir;
    [Header("point")]
    public Transform leftarmcheck;
    [Header("point")]
    public Transform rightarmcheck;
    [Header("point")]
    public Transform point;
    [Header("point")]
    public Transform bombcheck;
    [Header("point")]
    public Transform checkground;
    public Transform checkpoint;
    public Transform groundpoint;
    public Transform right;
    public Transform left;
    private Vector3 lastpos;
    [Header("other")]
    [SerializeField]
    private float checkradius;
    [Header("other")]
    [SerializeField]
    private float groundradius;
    [Header("other")]
    [SerializeField]
    private float groundradius1;
    public LayerMask tilelaymask;
    public LayerMask playermask;

    public LayerMask tilelaymask1;
    public static bool isthrow;
    /// <summary>
    /// Static flag that stays true for 4.5 seconds after each ti starts; while it is true, check()
    /// does not give the player movement back.
    /// </summary>
    public static bool isattack;
    /// <summary>
    /// Set by Gravatity when the edge ray on the side the boss faces misses the ground while the
    /// "run" bool is on.
    /// </summary>
    public static bool ischeckenemy;
    public static bool isblood;
    /// <summary>
    /// Throw velocity: x is the horizontal speed, mirrored by facing, and y is the upward speed.
    /// </summary>
    public Vector2 throwdir;
    public bool isnear = false;
    public bool isground = false;
    public bool isturn = false;
    public bool isturnleft = false;
    public bool isvertical = false;
    /// <summary>
    /// True only during the first 0.5 seconds of ti; checksum pushes the player only while it is
    /// set.
    /// </summary>
    public bool isout;
    public bool ishead;
    public bool islow;
    public bool isdown;
    /// <summary>
    /// Cleared for 1.1 seconds by the drop coroutine ignore(GameObject), which blocks run and walk
    /// in Update.
    /// </summary>
    public bool isdowntomove;
    public bool iscanattack;
    /// <summary>
    /// Despite the name, it is true when a resting, non-"off" collider lies near point. It is reset
    /// only when CheckAroundIsExist finds nothing there.
    /// </summary>
    public bool isjump;
    /// <summary>
    /// Written 0.5 seconds after checkplayer sees a resting bomb above the boss (true), or below it
    /// while no ground lies under the boss (false).
    /// </summary>
    public bool isbegin;
    public bool isoffset;
    public bool isready;
    /// <summary>
    /// True when a bomb near point is within 0.75 vertically of the boss; see CheckBombHight for
    /// which cases leave it unchanged.
    /// </summary>
    public bool ishight;
    public bool isforbiden;
    /// <summary>
    /// Set from the last collision that entered; OnCollisionExit2D does not clear it.
    /// </summary>
    public bool isstair;
    public bool ishigh;
    /// <summary>
    /// Set each frame in Update. It blocks run() and, in FixedUpdate, checkhightwall.
    /// </summary>
    public bool isstairnear;
    /// <summary>
    /// Toggled by the public checkismovebegin and checkismoveend.
    /// </summary>
    public bool iscanmove;
    /// <summary>
    /// True when the last bomb checked in CheckBombHight lies within 0.75 vertically. walk in
    /// Update needs it together with ishight.
    /// </summary>
    public bool ishuipin;
    /// <summary>
    /// True while touching a "stair" or "clound" tagged collider, and cleared when that contact
    /// ends; separate from isstair.
    /// </summary>
    public bool IsStair;
    public bool ischeckwall;
    /// <summary>
    /// Force added to the player on each FixedUpdate that checksum pushes.
    /// </summary>
    public float forcex;
    public float forcey;
    /// <summary>
    /// Length of the upward rays in CheckHeadIsPlatForm.
    /// </summary>
    public float jumpdistance;
    public float attackforce;
    public float attackdistance;
    /// <summary>
    /// Horizontal force of the angled jumps; its sign is flipped for leftAngleJump.
    /// </summary>
    public float anglex;
    /// <summary>
    /// Upward force of the angled jumps; OnCollisionStay2D overwrites it based on the surface the
    /// boss touches.
    /// </summary>
    public float angley;
    private float offsetx;
    private float offsety;
    private float ratioxy;
    private float ratioyx;
    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    public GameObject coloregg;
    public float checktime;
    /// <summary>
    /// Sprite opacity during the death fade; fadein lowers it from 1 and destory applies it.
    /// </summary>
    public float alpha;
    /// <summary>
    /// Makes destory start fadein only once.
    /// </summary>
    bool isfadein;
    /// <summary>
    /// Keeps checkdead from starting a second dead coroutine while one is waiting.
    /// </summary>
    bool isdead;
    public bool ismove;

    [Header("Array")]
    GameObject[] platform;

    public Transform leftgound;
    public Transform rightround;

    public Transform lefteye;
    public Transform righteye;

    /// <summary>
    /// Edge points for the ledge rays in Gravatity.
    /// </summary>
    public Transform LeftGround;
    public Transform RightGround;

    public Transform leftwall;
    public Transform rightwall;
    // Start is called before the first frame update
    void Start()
    {
        // Shared statics persist between scenes and instances, so each boss resets them when it
        // starts.
        isbloodhurt = false;
        isblood = false;
        platform = GameObject.FindGameObjectsWithTag("tile");
        // Resets the shared hit count; 6 hits end the fight in Update.
        explisionforce.capatin = 0;
        alpha = 1;
        // Update and FixedUpdate run the AI only while this is true.
        explisionforce.iscapatin = true;
        ischeckwall = false;
        isdowntomove = true;
        isborm = true;
        isanimation = true;
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        ani = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();
        isturn = true;
        iscontinue = true;
        iscontinueboom = true;
        ischeck = true;
        isdelay = true;
        // The working speed starts at the base speed.
        speed = CurrentSpeed;
    }
    public void runeff()
    {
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

    void Update()
    {
        // A count of exactly 6 switches to the fade-out; any other value runs the AI.
        if (explisionforce.capatin != 6)
        {
            I.fillAmount = (6 - explisionforce.capatin) / 6;
            // Runs before the AI gate so a set "dead" bool still halts the animation and hides
            // warn, even though the block below is skipped.
            checkdead();
            if (explisionforce.iscapatin && !ani.GetBool("dead"))
            {
                // isjump is false at start and whenever CheckAroundIsExist finds nothing near
                // point, so the boss attacks the player only when it has no bomb to chase.
                if (!isjump)
                {

                    Attack();
                    check();
                }
                // These probes set the flags that the movement branches below read in the same
                // frame. For example, CheckBombHight sets ishight and islow before run and walk
                // are chosen.
                checkdis();
                ignore();
                checkplayer();
                CheckAroundIsExist();
                CheckHeadIsPlatForm();
                CheckBombHight();
                Gravatity();
                IgnorePlatForm();
                AnimationInAnytime();
                PickBomb();

                // A stair within 1.25 of the body and a bomb within 4 of it.
                Collider2D stair = Physics2D.OverlapCircle(transform.position, 1.25f, LayerMask.GetMask("stair"));
                Collider2D enemy = Physics2D.OverlapCircle(transform.position, 4, LayerMask.GetMask("enemy"));

                if (enemy != null && stair != null && bomb.isstair && enemy.gameObject.tag != "off")
                {
                    ischeckwall = false;
                }
                else
                {
                    ischeckwall = true;
                }
                // Small 0.25 probes at the eyes detect a stair touching either side.
                Collider2D leftstair = Physics2D.OverlapCircle(lefteye.position, 0.25f, LayerMask.GetMask("stair"));
                Collider2D rightstair = Physics2D.OverlapCircle(righteye.position, 0.25f, LayerMask.GetMask("stair"));
                // isstairnear ends true only when a non-"off" bomb is within 4, a stair touches an
                // eye, and bomb.isstair is set; every other case clears it.
                if (enemy != null)
                {
                    if (leftstair != null || rightstair != null)
                    {
                        if (enemy.gameObject.tag != "off" && bomb.isstair)
                        {
                            isstairnear = true;
                            
                        }
                        else
                        {
                            isstairnear = false;
                        }
                    }
                    else
                    {
                        isstairnear = false;
                        
                    }
                }
                else
                {
                    isstairnear = false;
                }
                // ishight false means the bomb is not within 0.75 vertically, so this path handles
                // a bomb above or below the boss.
                if (isbegin && isjump && !isnear && isdelay && !ishight)
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine("jump");
                }
                // Runs toward a bomb that is near point but not within radius (isnear false), not
                // level (ishight false), not below (islow false) and without a stair in the way.
                if (iscontinue && !isnear && !ishight && isjump && isdelay && isdowntomove && !islow && !isstairnear)
                {
                    Debug.Log("runing");
                    speed = CurrentSpeed;
                    run();
                }
                // Walks when the bomb is roughly level, since both ishight and ishuipin need a
                // vertical gap under 0.75.
                if (isdelay && ishight && iscontinue && !isnear && isjump && isdowntomove && ishuipin)
                {
                    Debug.Log("walking");
                    speed = CurrentSpeed;
                    walk();
                }
                

            }
        }
        else if (explisionforce.capatin == 6)
        {
            // Called on every frame at 6 hits so the alpha from fadein is applied continuously.
            destory();
        }
    }
    private void FixedUpdate()
    {

        // Uses the same gate as Update, plus the "dead" bool.
        if (explisionforce.capatin != 6 && !ani.GetBool("dead") && explisionforce.iscapatin)
        {
            // checklow, dis and checkhightwall each start a stair jump when ischeck is set.
            // StartCoroutine runs the jump up to its first wait at once, so ischeck is already
            // false when the next trigger here is checked, and only one jump starts per step.
            checklow();
            dis();
            if (!isstairnear)
            {
                checkhightwall();
            }

            // The drop waits until the idle animation is at least 15% through, so it cannot fire
            // the moment the boss lands.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {

                    checkheadbomb();

                }
            }
            // The push on the player happens only while the attack state plays and no bomb holds
            // isjump.
            if (!isjump)
            {
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {

                    checksum();
                    
                }
            }
        }

    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "stair")
        {
            isstair = true;
        }
        else
        {
            isstair = false;
        }
    }
    public void checkismovebegin()
    {
        iscanmove = false;
    }
    public void checkismoveend()
    {
        iscanmove = true;
    }
    /// <summary>
    /// Lowers alpha by deltaTime/2 each frame, so a fade from 1 to 0 takes about 2 seconds. At 60
    /// fps each step is about 0.0083.
    /// </summary>
    IEnumerator fadein()
    {
        // Applies the starting alpha once; destory applies the falling value on later frames.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        while (alpha > 0)
        {
            alpha -= Time.deltaTime / 2f;
            yield return new WaitForSeconds(0);
        }
    }
    /// <summary>
    /// Called every frame once health is gone. It applies the current alpha, destroys the object
    /// below 0.01, and starts fadein on its first call only, so one coroutine runs the fade.
    /// </summary>
    void destory()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        if (alpha < 0.01f)
        {
            Destroy(gameObject);
        }
        if (!isfadein)
        {
            isfadein = true;
            StartCoroutine(fadein());
        }
    }
    /// <summary>
    /// Called every frame while the "dead" flag is set; the first of those frames starts dead(),
    /// which clears the flag 2 seconds later.
    /// </summary>
    void checkdead()
    {
        if (ani.GetBool("dead"))
        {
            ani.SetFloat("speed", 0);
            warn.SetActive(false);
            if (!isdead)
            {
                isdead = true;
                StartCoroutine(dead());
            }
        }
    }
    /// <summary>
    /// Two seconds after the "dead" bool is seen, it clears the bool and turns the AI gate back on.
    /// </summary>
    IEnumerator dead()
    {
        yield return new WaitForSeconds(2);
        ani.SetBool("dead", false);
        isdead = false;
        explisionforce.iscapatin = true;
    }
    /// <summary>
    /// The stair-probe result stored in stair is not used; only islow and IsStair gate the diagonal
    /// jump.
    /// </summary>
    void checklow()
    {
        Collider2D stair = Physics2D.OverlapCircle(groundpoint.position,0.5f, LayerMask.GetMask("stair"));
        

        if (islow&&IsStair)
        {
            // Looks for a bomb within 4 of point.
            Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, 4, LayerMask.GetMask("enemy"));
            if (coll.Length != 0)
            {
                // A resting bomb (vertical speed within 0.001) to the left starts leftAngleJump,
                // and one to the right starts rightAngleJump. A bomb at exactly the same x starts
                // neither.
                if (ischeck && (coll[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f && coll[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f) && coll[0].gameObject.transform.position.x < transform.position.x && coll[0].gameObject.tag != "off")
                {
                    StartCoroutine(leftAngleJump());
                }

                if (ischeck && (coll[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f && coll[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f) && coll[0].gameObject.transform.position.x > transform.position.x && coll[0].gameObject.tag != "off")
                {
                    StartCoroutine(rightAngleJump());
                }
            }
            

        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Drops the boss through its platform to reach a resting bomb far below. The Raycast result in
    /// headray is unused.
    /// </summary>
    void checkheadbomb()
    {
        RaycastHit2D headray = Physics2D.Raycast(checkpoint.position, Vector2.up, 2, LayerMask.GetMask("enemy"));
        Collider2D enemy = Physics2D.OverlapCircle(transform.position, 4, LayerMask.GetMask("enemy"));
        if (enemy != null)
        {
            // checkangle sets isdown from this bomb's angle.
            checkangle(enemy.gameObject);
            // Requires that the boss is not on a stair, the bomb is more than 40 degrees below
            // horizontal, at rest and over 1 unit lower, and bomb.isstair is false. Example: a
            // bomb 1.5 below and 1 to the side gives atan(1.5/1) = 56.3 degrees, so isdown is set.
            if (!isstair && isdown && enemy.gameObject.GetComponent<Rigidbody2D>().velocity.y > -0.001f && enemy.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0.001f && transform.position.y - enemy.gameObject.transform.position.y > 1 & !bomb.isstair)
            {

                // The two branches differ only in flipX, so exactly one runs on each call.
                if (ischeck && sp.flipX)
                {
                    ani.SetFloat("speed",0);
                    StartCoroutine(ignore(enemy.gameObject));
                }
                if (ischeck && !sp.flipX)
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine(ignore(enemy.gameObject));
                }


            }
        }
        else
        {
            // With no bomb within 4, ishead is cleared and the idle speed is forced.
            ishead = false;
            ani.SetFloat("speed", 0);
        }

    }
    /// <summary>
    /// Turns the boss collider off for 0.1 seconds while pushing down with 240, so the boss falls
    /// through the platform under it.
    /// </summary>
    IEnumerator ignore(GameObject g)
    {
        // Blocks run and walk in Update for the whole 1.1 seconds of the drop.
        isdowntomove = false;
        col.enabled = false;
        rig.AddForce(-Vector2.up*240);
        
        // Feeds the current vertical speed to the fall animation.
        ani.SetFloat("down", rig.velocity.y);
        yield return new WaitForSeconds(0.1f);
        col.enabled = true;
        ani.SetFloat("speed", 0);

        yield return new WaitForSeconds(1);
        isdowntomove = true;
    }
    void PickBomb()
    {
        // 5-unit rays from each eye along the facing side; !flipX means facing left, so the left
        // ray is paired with it.
        RaycastHit2D leftray = Physics2D.Raycast(lefteye.position,-Vector2.right, 5, LayerMask.GetMask("enemy"));
        RaycastHit2D rightray = Physics2D.Raycast(righteye.position, Vector2.right, 5, LayerMask.GetMask("enemy"));
        Collider2D[] enemy = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        // isnear and an eye hit do not imply a bomb inside radius of the body: a bomb near the feet
        // or seen by the 5-unit ray can lie outside it and leave the array empty, so its length is
        // checked before enemy[0] is read.
        if (isnear && rig.velocity.x <= 0.1f && leftray.collider!=null&&!sp.flipX && leftray.collider.gameObject.tag != "off"&& enemy.Length != 0 && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            // Halts the boss, shows warn and starts the lift sequence in triger.
            speed = 0;
            ani.SetFloat("speed", 0);
            warn.SetActive(true);
            StartCoroutine(triger());
        }
        else if (isnear && rig.velocity.x <= 0.1f && rightray.collider != null && sp.flipX && rightray.collider.gameObject.tag != "off" && enemy.Length != 0 && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            speed = 0;
            ani.SetFloat("speed", 0);
            warn.SetActive(true);
            StartCoroutine(triger());
        }
        else
        {
            // When no lift condition holds, the working speed returns to base.
            speed = CurrentSpeed;
        }
    }
    /// <summary>
    /// Turns the attack animation on and holds isdelay off for 1.25 seconds. iseat is true between
    /// 0.75 and 1.25 seconds.
    /// </summary>
    IEnumerator triger()
    {
        ani.SetBool("attack", true);
        isdelay = false;
        yield return new WaitForSeconds(0.75f);
        iseat = true;
        yield return new WaitForSeconds(0.5f);
        iseat = false;
        ani.SetFloat("speed", 0);
        isdelay = true;
    }
    /// <summary>
    /// Public and not called in this class. It throws the first bomb within radius of the body and
    /// ends the attack animation either way.
    /// </summary>
    public void pick()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        if (coll.Length == 0)
        {
            ani.SetBool("attack",false);
            return;
        }
        
        else if (!coll[0].GetComponent<Animator>().GetBool("off") && coll[0].gameObject.tag != "off")
        {
            // flipX true means facing right, as run() sets it when moving right. With throwdir (5,
            // 8) and no rotation, the velocity is (5, 8) facing right and (-5, 8) facing left.
            if (sp.flipX)
            {
                coll[0].GetComponent<Rigidbody2D>().gravityScale = 1;
                coll[0].GetComponent<Rigidbody2D>().velocity = transform.right * throwdir.x + transform.up * throwdir.y;
                // Retags the thrown bomb "o", so it no longer matches "off" checks.
                coll[0].gameObject.tag = "o";
                ani.SetBool("attack", false);

            }
            if (!sp.flipX)
            {
                coll[0].GetComponent<Rigidbody2D>().gravityScale = 1;
                coll[0].GetComponent<Rigidbody2D>().velocity = -transform.right * throwdir.x + transform.up * throwdir.y;
                // Only the left throw turns the bomb's collider off for 0.5 seconds through
                // waitdisplay.
                StartCoroutine(waitdisplay(coll[0].gameObject));
                coll[0].gameObject.tag = "o";
                ani.SetBool("attack",false);
            }
        }
        
    }
    IEnumerator waitdisplay(GameObject g)
    {
        g.gameObject.GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        g.gameObject.GetComponent<Collider2D>().enabled = true;
    }
    /// <summary>
    /// Probes around the feet. isnear turns true only while the boss's vertical speed is exactly 0,
    /// and the boss then faces coll[0] rather than the collider c being looped over.
    /// </summary>
    void checkdis()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(groundpoint.position, radius, LayerMask.GetMask("enemy"));
        foreach (Collider2D c in coll)
        {
            if (c.gameObject.tag != "off"&&rig.velocity.y==0)
            {
                isnear = true;

                ani.SetFloat("speed", 0);
                if (coll[0].transform.position.x - transform.position.x > 0.1f)
                {
                    sp.flipX = true;
                }
                else
                {
                    sp.flipX = false;
                }


            }
            else if (c.gameObject.tag == "off")
            {
                warn.SetActive(false);
            }
        }
        // isnear is cleared only when nothing is found; if only "off" bombs are found, or the boss
        // is moving vertically, it keeps its last value.
        if (coll.Length == 0)
        {
            isnear = false;
            warn.SetActive(false);
        }
    }
    
    void walk()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, distance, LayerMask.GetMask("enemy"));
        if (coll.Length == 0)
        {
            ani.SetFloat("speed", 0);
            iseat = false;
            return;
        }
        Debug.Log("walking1");
        if (coll[0].gameObject.tag == "off")
        {
            ani.SetFloat("speed", 0);
            iseat = false;
            return;
        }
        else if (!coll[0].GetComponent<Animator>().GetBool("off") && coll[0].gameObject.tag != "off" && (coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.000001f && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.000001f))
        {
            // Starts walking only from idle after 15% of that animation, then faces the target.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    Debug.Log("hellow world");
                    isanimation = true;
                    ani.SetFloat("speed", 1);
                    ani.SetBool("attack", false);

                    if (coll[0].transform.position.x - transform.position.x > 0.1f)
                    {
                        sp.flipX = true;
                    }
                    else
                    {
                        sp.flipX = false;
                    }
                }
            }

        }
        // While the speed parameter is 1, it steps toward the bomb's x with y unchanged and z set
        // to 0. MoveTowards never overshoots; at speed 3 and deltaTime 0.02 each step is 0.06.
        if (ani.GetFloat("speed") == 1)
        {
            ani.SetFloat("speed", 1);
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(coll[0].transform.position.x, transform.position.y, 0), speed * Time.deltaTime);
            if (coll[0].transform.position.x - transform.position.x > 0.1f)
            {
                sp.flipX = true;
            }
            else
            {
                sp.flipX = false;
            }
        }
    }

    /// <summary>
    /// Returns the unit vector from "from" to target and also stores it in dir and normaldir. A gap
    /// of (3, 4) gives (0.6, 0.8), and the Vector3 to Vector2 conversion drops z.
    /// </summary>
    Vector2 direction(Transform from, GameObject target)
    {
        dir = target.transform.position - from.position;
        return normaldir = dir.normalized;
    }
    IEnumerator think()
    {
        yield return new WaitForSeconds(0.5f);
        ani.SetBool("attack", true);
    }
    /// <summary>
    /// After 0.25 seconds, gives the player an impulse of force along the direction from the boss
    /// to the player.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.25f);
        pushdir = direction(transform, Player);
        Player.GetComponent<Rigidbody2D>().AddForce(pushdir * force, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Turns off collision between the boss and every collider within itemradius on every frame;
    /// the pairs stay ignored afterwards.
    /// </summary>
    void ignore()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, itemradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D c in coll)
        {
            Physics2D.IgnoreCollision(c, col, true);
        }
    }
    void CheckBombVelocity()
    {
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (enemy.Length != 0)
        {
            if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y == 0)
            {
                isvertical = true;
            }
        }
    }
    /// <summary>
    /// Forces the idle speed parameter when nothing is near point or any "off" bomb is there. It
    /// runs before run and walk in Update, which can set it back.
    /// </summary>
    void AnimationInAnytime()
    {
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (enemy.Length == 0)
        {
            ani.SetFloat("speed", 0);
            return;
        }
        foreach (Collider2D c in enemy)
        {
            if (c.gameObject.tag == "off")
            {
                ani.SetFloat("speed", 0);
            }
        }
    }
    /// <summary>
    /// While rising, the boss passes through every tile platform; falling or resting turns the
    /// collisions back on, so a jump can go up through a platform and land on it.
    /// </summary>
    void IgnorePlatForm()
    {
        foreach (GameObject p in platform)
        {
            if (rig.velocity.y > 0)
            {
                Physics2D.IgnoreCollision(col, p.GetComponent<Collider2D>(), true);
            }
            else if (rig.velocity.y <= 0)
            {
                Physics2D.IgnoreCollision(col, p.GetComponent<Collider2D>(), false);
            }
        }
    }
    /// <summary>
    /// gravityScale is 6 on both branches. ischeckenemy is first cleared and then set when the
    /// leading edge ray (left when !flipX) finds no ground during a run.
    /// </summary>
    void Gravatity()
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
        RaycastHit2D rayground = Physics2D.Raycast(groundpoint.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D raygroundLeft = Physics2D.Raycast(LeftGround.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D raygroundRight = Physics2D.Raycast(RightGround.position, -transform.up, groundradius, tilelaymask);
        if (rayground.collider == null)
        {
            rig.gravityScale = 6;
            ischeckenemy = false;
        }
        else
        {
            ani.SetFloat("up", rig.velocity.y);
            Debug.DrawLine(groundpoint.position, rayground.point, Color.blue);
            rig.gravityScale = 6;
            ischeckenemy = false;
        }
        if (raygroundLeft.collider == null && ani.GetBool("run")&&!sp.flipX)
        {
            ischeckenemy = true;
        }
        if (raygroundRight.collider == null && ani.GetBool("run")&&sp.flipX)
        {
            ischeckenemy = true;
        }
    }
    /// <summary>
    /// Later colliders overwrite flags set by earlier ones, and not every flag is reset on every
    /// path. Bomb 0.5 above: ishight and ishuipin true. Bomb 0.05 below: ishight true, islow and
    /// ishigh false. Bomb 2 above: ishigh true, the others false. Bomb 2 below: islow true,
    /// ishuipin false, ishight unchanged.
    /// </summary>
    void CheckBombHight()
    {
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (enemy.Length == 0)
        {
            ishight = false;
            islow = false;
            ishigh = false;
            return;
        }
        else
        {
            foreach (Collider2D c in enemy)
            {
                if (Mathf.Abs(c.transform.position.y - transform.position.y) < 0.75f&&c.gameObject.tag!="off")
                {
                    ishight = true;
                }
                else if (c.transform.position.y > transform.position.y&&c.gameObject.tag!="off")
                {
                    ishight = false;
                    ishigh = true;
                    islow = false;
                    
                }
                if (transform.position.y - c.gameObject.transform.position.y > 0.1f&&c.gameObject.tag!="off")
                {
                    islow = true;
                }
                if (Mathf.Abs(c.transform.position.y - transform.position.y) < 0.1f && c.gameObject.tag != "off")
                {
                    islow = false;
                    ishigh = false;

                }
                if (Mathf.Abs(c.transform.position.y - transform.position.y) < 0.75f && c.gameObject.tag != "off")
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
    /// Starts from idle toward a resting bomb at least 1.5 away, then moves while in the "run"
    /// state. It stops once the gap falls below 1.5; at speed 4 and deltaTime 0.02 each frame moves
    /// 0.08.
    /// </summary>
    void run()
    {
        RaycastHit2D rayground = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        // Refreshes isforbiden, so a bomb more than 85 degrees from horizontal, nearly straight
        // above or below, does not start a run.
        checkangle(enemy[0].gameObject);
        if (!isforbiden && enemy[0].transform.position.x - transform.position.x >= 1.5f && enemy[0].gameObject.tag != "off" && (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f))
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    Debug.Log("right");
                    speed = CurrentSpeed;
                    
                    sp.flipX = true;
                    ani.SetFloat("speed", 1);
                }
            }
        }
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && enemy[0].transform.position.x - transform.position.x >= 1.5f && enemy[0].gameObject.tag != "off")
        {
            speed = CurrentSpeed;
            
            ani.SetFloat("speed", 1);
            // Translate moves in local space, so right here is the object's own right axis.
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }

        if (!isforbiden && transform.position.x - enemy[0].transform.position.x >= 1.5f && enemy[0].gameObject.tag != "off" && (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f))
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    speed = CurrentSpeed;
                    
                    sp.flipX = false;
                    ani.SetFloat("speed", 1);
                    
                }
            }


        }
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && transform.position.x - enemy[0].transform.position.x >= 1.5f&&enemy[0].gameObject.tag!="off")
        {
            speed = CurrentSpeed;
            ani.SetFloat("speed", 1);
            
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }
    }
    /// <summary>
    /// isready is true when the upward ray on the facing side finds no tile and false when it does.
    /// The bomb's side does not change the result; a bomb at exactly the boss's x leaves isready
    /// unchanged, and with no bombs nothing is written.
    /// </summary>
    void CheckHeadIsPlatForm()
    {
        RaycastHit2D righthit = Physics2D.Raycast(right.position, right.up, jumpdistance, tilelaymask);
        RaycastHit2D lefthit = Physics2D.Raycast(left.position, left.up, jumpdistance, tilelaymask);

        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D c in enemy)
        {
            if (sp.flipX && righthit.collider == null && c.gameObject.transform.position.x > transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && righthit.collider == null && c.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && (righthit.collider != null && c.gameObject.transform.position.x < transform.position.x))
            {
                isready = false;
            }
            else if (sp.flipX && righthit.collider != null && c.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }




            if (!sp.flipX && lefthit.collider == null && c.gameObject.transform.position.x > transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && lefthit.collider == null && c.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && (lefthit.collider != null && c.gameObject.transform.position.x < transform.position.x))
            {
                isready = false;
            }
            else if (!sp.flipX && lefthit.collider != null && c.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }
        }

    }
    /// <summary>
    /// isjump needs a resting, non-"off" bomb, while iscanattack needs only a non-"off" one. Both
    /// are cleared only when no collider at all is near point.
    /// </summary>
    void CheckAroundIsExist()
    {
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D c in enemy)
        {
            if (c.gameObject.tag != "off"&&(c.gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f&& c.gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f))
            {
                isjump = true;
            }
            if (c.gameObject.tag != "off")
            {
                iscanattack = true;
            }
        }
        if (enemy.Length == 0)
        {
            isjump = false;
            iscanattack = false;
        }
    }
    /// <summary>
    /// Only a bomb whose vertical speed is exactly 0 counts. A new wait1 or wait2 starts each frame
    /// the test holds, and whichever finishes last decides isbegin.
    /// </summary>
    void checkplayer()
    {
        RaycastHit2D rayground = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (enemy.Length != 0)
        {
            if (enemy[0].transform.position.y > transform.position.y && enemy[0].GetComponent<Rigidbody2D>().velocity.y == 0)
            {
                StartCoroutine(wait1());
            }
            else if (enemy[0].transform.position.y < transform.position.y && enemy[0].GetComponent<Rigidbody2D>().velocity.y == 0 && rayground.collider == null)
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
        // Both rays are the same downward ground probe; only the first, rayground, is read in
        // this method.
        RaycastHit2D rayground = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D rayground1 = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (enemy.Length != 0)
        {
            // The bomb lies 0 to 1.5 to the right, within 45 degrees of vertical, and at rest.
            // Example: dx 1 and dy 2 give atan(1/2) = 26.6 degrees, so isoffset is set. At dx 0
            // both tests pass, but the right jump clears ischeck first, so the left one does not
            // start.
            if (isoffset && ischeck && enemy[0].gameObject.transform.position.x - transform.position.x <= 1.5f && enemy[0].gameObject.transform.position.x - transform.position.x >= 0 && (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f))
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
            if (isoffset && ischeck && transform.position.x - enemy[0].gameObject.transform.position.x <= 1.5f && transform.position.x - enemy[0].gameObject.transform.position.x >= 0 && (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f))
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
        }


        // Standing on ground sets the animator "idle" bool.
        if (rayground.collider != null)
        {
            ani.SetBool("idle", true);
        }




    }
    /// <summary>
    /// When a bomb is within 1.5 to either side, the boss stops, waits 0.5 seconds, recomputes the
    /// angle to the bomb's position at that moment and lets JumpOrNot choose. At dx 0 both branches
    /// run, one after the other.
    /// </summary>
    IEnumerator jump()
    {

        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (coll.Length != 0)
        {
            if ((coll[0].gameObject.transform.position.x - transform.position.x <= 1.5f) && coll[0].gameObject.transform.position.x - transform.position.x >= 0)
            {

                ani.SetFloat("speed", 0);
                speed = 0;
                yield return new WaitForSeconds(0.5f);
                checkangle(coll[0].gameObject);
                JumpOrNot();


            }
            if ((transform.position.x - coll[0].gameObject.transform.position.x <= 1.5f) && transform.position.x - coll[0].gameObject.transform.position.x >= 0)
            {
                ani.SetFloat("speed", 0);
                speed = 0;
                yield return new WaitForSeconds(0.5f);
                checkangle(coll[0].gameObject);
                JumpOrNot();
            }
        }
    }

    /// <summary>
    /// Adds an upward force once and closes ischeck and iscontinue for 1 second, then clears islow
    /// so checklow does not fire again at once.
    /// </summary>
    IEnumerator VerticalJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        rig.AddForce(Vector2.up * forcey);
        ischeck = false;
        yield return new WaitForSeconds(1);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }
    IEnumerator rightAngleJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        // Faces right before pushing by (anglex, angley).
        sp.flipX = true;
        rig.AddForce(new Vector2(anglex, angley));
        ischeck = false;
        yield return new WaitForSeconds(1);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }
    IEnumerator leftAngleJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        sp.flipX = false;
        rig.AddForce(new Vector2(-anglex, angley));
        ischeck = false;
        yield return new WaitForSeconds(1);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }
    /// <summary>
    /// offsetx and offsety are absolute offsets, so every angle lands in 0 to 90 degrees. ratioxy =
    /// offsetx/offsety is measured from vertical and ratioyx = offsety/offsetx from horizontal.
    /// Example: offset (1, 1) gives 45 degrees for both, so isoffset, isturnleft and isdown are set.
    /// </summary>
    void checkangle(GameObject A)
    {
        offsetx = Mathf.Abs(A.transform.position.x - transform.position.x);
        offsety = Mathf.Abs(A.transform.position.y - transform.position.y);
        // With offsety or offsetx at zero the float division gives infinity, and Atan gives 90 degrees.
        // A bomb level with the boss therefore fails isoffset, and a bomb straight above sets isforbiden.
        ratioxy = offsetx / offsety;
        ratioyx = offsety / offsetx;
        if (Mathf.Atan(ratioxy) / Mathf.PI * 180 >= 0 && Mathf.Atan(ratioxy) / Mathf.PI * 180 <= 45)
        {
            isoffset = true;
        }
        else
        {
            isoffset = false;
        }
        // isturn covers 50 to 85 degrees from horizontal, and isturnleft covers below 50. Example:
        // dx 2, dy 1 gives 26.6 degrees, so isturnleft is set and isdown is not, while the 63.4
        // degrees from vertical clears isoffset.
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 >= 50 && Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 85)
        {
            isturn = true;
        }
        else
        {
            isturn = false;
        }
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 < 50 && Mathf.Atan(ratioyx) / Mathf.PI * 180 >= 0)
        {
            isturnleft = true;
        }
        else
        {
            isturnleft = false;
        }
        // The upper bound is 90.0001, so an exactly vertical bomb, whose infinite ratio gives 90,
        // is included. dx 0.05 and dy 1 give atan(20) = 87.1 degrees, so isforbiden and isdown are
        // set. If both offsets are 0, the ratio is NaN and every comparison is false, so all five
        // flags end false.
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 > 85.0001f && Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 90.0001f)
        {
            isforbiden = true;
        }
        else
        {
            isforbiden = false;
        }
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 > 40.0001f && Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 90)
        {
            isdown = true;
        }
        else
        {
            isdown = false;

        }
    }
    /// <summary>
    /// Chooses the jump height from the surface in contact: 850 on "stair", 650 on "clound", 1250
    /// on anything else. Other surfaces do not clear IsStair.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "stair")
        {
            angley = 850f;
            IsStair = true;
        }
        else if (collision.gameObject.tag == "clound")
        {
            angley = 650f;
            IsStair = true;
        }
        else
        {
            angley = 1250;
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "stair" || collision.gameObject.tag == "clound")
        {
            IsStair = false;
        }
    }
    void checkhightwall()
    {
        // 1.25-unit rays from the eyes look for a stair-layer wall on either side.
        RaycastHit2D leftray = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D rightray = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));

        if (enemy.Length != 0)
        {
            Debug.DrawLine(lefteye.position, leftray.point, Color.red);
            Debug.DrawLine(righteye.position, rightray.point, Color.red);
            // Jumps toward the bomb's side, left when the bomb is left of the boss. This needs
            // bomb.isstair, ischeck and isjump, and a bomb that is not roughly level (ishight
            // false).
            if (enemy[0].transform.position.x < transform.position.x)
            {
                if ((leftray.collider != null || rightray.collider != null) && (bomb.isstair && ischeck && isjump && !ishight) && enemy[0].gameObject.tag != "off")
                {
                    ani.SetFloat("speed", 0);
                    speed = 0;
                    if (ani.GetFloat("speed") == 0)
                    {
                        StartCoroutine(leftAngleJump());
                    }
                }


            }
            else
            {
                if ((leftray.collider != null || rightray.collider != null) && (bomb.isstair && ischeck && isjump && !ishight) && enemy[0].gameObject.tag != "off")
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
    /// <summary>
    /// Stair at the left eye triggers rightAngleJump and stair at the right eye triggers
    /// leftAngleJump. isjump is set by the last Update, so enemy is checked for a bomb before
    /// enemy[0] is read.
    /// </summary>
    void dis()
    {
        Collider2D leftstair = Physics2D.OverlapCircle(lefteye.position, 0.25f, LayerMask.GetMask("stair"));
        Collider2D rightstair = Physics2D.OverlapCircle(righteye.position, 0.25f, LayerMask.GetMask("stair"));
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (leftstair != null && ischeck && bomb.isstair && isjump && enemy.Length != 0 && (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f) && enemy[0].gameObject.tag != "off")
        {
            // Both branches set flipX false, but rightAngleJump sets it to true as soon as it
            // starts.
            sp.flipX = false;
            ani.SetFloat("speed", 0);
            StartCoroutine(rightAngleJump());

        }
        if (rightstair != null && ischeck && bomb.isstair && isjump && enemy.Length != 0 && (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f) && enemy[0].gameObject.tag != "off")
        {
            sp.flipX = false;
            ani.SetFloat("speed", 0);
            StartCoroutine(leftAngleJump());
        }


    }

    /// <summary>
    /// Triggers when a player-layer collider is within attackdistance, the player is alive and
    /// neither ishudun nor iswudi is set, and the player is within 0.5 vertically. Both characters
    /// stop, the player's movement is locked, and the boss turns to face the player.
    /// </summary>
    void Attack()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position, attackdistance, LayerMask.GetMask("player"));
        if (coll.Length != 0)
        {
            if (!Player.GetComponent<Animator>().GetBool("dead")&&!player.ishudun&&!player.iswudi)
            {
                if (coll[0].gameObject.tag == "player"&&Mathf.Abs(transform.position.y-Player.gameObject.transform.position.y)<0.5f)
                {
                    Player.GetComponent<Animator>().SetFloat("speed", 0);
                    ani.SetFloat("speed", 0);
                    StartCoroutine(ti());
                    player.iscanmove = false;
                    if (Player.transform.position.x > transform.position.x)
                    {
                        sp.flipX = true;
                    }
                    else
                    {
                        sp.flipX = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// The attack animation and isout last 0.5 seconds, while isattack lasts 4.5 seconds, after
    /// which the working speed is restored.
    /// </summary>
    IEnumerator ti()
    {
        ani.SetBool("attack", true);
        isout = true;
        isattack = true;
        yield return new WaitForSeconds(0.5f);
        ani.SetBool("attack", false);
        isout = false;
        yield return new WaitForSeconds(4);
        isattack = false;
        speed = CurrentSpeed;
    }
    /// <summary>
    /// Public and not called in this class. It takes effect only when isjump is false: it counts a
    /// hit in explisionforce.sum, sets the player's "dead" bool, locks the player and flags a
    /// camera shake.
    /// </summary>
    public void checkattack()
    {
        if (!isjump)
        {
            isbloodhurt = true;
            explisionforce.sum++;
            player.iscanmove = false;
            Player.GetComponent<Animator>().SetBool("dead", true);
            CameraShake.isshakeCamera = true;
        }


    }
    /// <summary>
    /// Runs each frame that isjump is false and gives the player movement back once ti's 4.5
    /// seconds are over or iswudi is set.
    /// </summary>
    void check()
    {

        if (!isattack||player.iswudi)
        {
            player.iscanmove = true;
        }

    }
    /// <summary>
    /// During the first 0.5 seconds of ti, each FixedUpdate in the attack state pushes the player
    /// by forcex along the facing side (+x when flipX is set).
    /// </summary>
    void checksum()
    {
        if (isout && sp.flipX&&!player.iswudi)
        {

            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * forcex);

        }
        else if (isout && !sp.flipX && !player.iswudi)
        {
            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * forcex);
        }
    }
    /// <summary>
    /// Statics outlive any one boss. Start resets isborm and iscontinueboom, but iswalk keeps
    /// whatever value it last had.
    /// </summary>
    public static bool isborm = true;
    public static bool iswalk = true;
    public static bool iscontinueboom = true;
}
