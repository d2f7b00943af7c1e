/*
 * Runs a 2D enemy that looks for objects on the "enemy" layer and on laymask, turns and walks or
 * runs toward them, jumps at them on stairs and platforms, and plays a swallow sequence when one
 * rests close by. It also strikes the object on the "player" layer at close range. Update runs a
 * chain of overlap-circle and raycast probes while explisionforce.whalesum is not 3 and
 * player.iskey is set. The probes write boolean flags that later calls in the same frame, and
 * FixedUpdate, read to choose run, walk, jump or swallow. Animator parameters such as "speed",
 * "run", "idle" and "dead" are both written and read here, so the animation state gates movement.
 * Jump coroutines hold ischeck and iscontinue off for 1 s. Unless the active scene's build index
 * is 27, the object fades out and destroys itself once whalesum reaches 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class whale : MonoBehaviour
{
    public bool ishurt = true;
    /// <summary>
    /// Cleared by triger for the length of the swallow sequence; the jump, run and walk branches in
    /// Update all require it.
    /// </summary>
    public bool isdelay = true;

    public bool isanimation = true;
    public bool ischeck = true;
    /// <summary>
    /// Cleared for 1 s by each jump coroutine; Update starts run and walk only while it is set.
    /// </summary>
    public bool iscontinue = true;

    /// <summary>
    /// pick() adds each object it takes here right before destroying it, so the entries refer to
    /// objects removed from the scene.
    /// </summary>
    public List<GameObject> Bomb = new List<GameObject>();

    /// <summary>
    /// Shows the counter written in Update as "(3 - whalesum) / 4".
    /// </summary>
    public Text txt;
    private Animator ani;
    private Collider2D col;
    /// <summary>
    /// Static, so every instance of this class shares the renderer assigned by the most recent
    /// Start. Throughout the code flipX is set true when the target lies to the right, meaning +x.
    /// </summary>
    public static SpriteRenderer sp;
    private Rigidbody2D rig;
    /// <summary>
    /// Shown while a swallow starts; hidden when no enemy is within radius, when an "off"-tagged
    /// one is, and while "dead" is set.
    /// </summary>
    public GameObject warn;
    /// <summary>
    /// Target of Attack, checksum and the push in wait.
    /// </summary>
    public GameObject Player;
    public GameObject Warning;
    
    public GameObject B;

    /// <summary>
    /// Working speed: set to 0 when the whale stops to swallow or jump, and restored from
    /// CurrentSpeed afterwards.
    /// </summary>
    [SerializeField] float speed;
    [SerializeField] float CurrentSpeed;
    /// <summary>
    /// Radius around the whale used by checkani, PickBomb and checkdis to decide that a target is
    /// close enough to swallow.
    /// </summary>
    [SerializeField] float radius;
    [SerializeField] float itemradius;
    /// <summary>
    /// Search radius for walk's target lookup on laymask.
    /// </summary>
    [SerializeField] float distance;
    [SerializeField] float playerradius;
    /// <summary>
    /// Magnitude of the push wait applies to the player along the whale-to-player direction.
    /// </summary>
    [SerializeField] float force;

    /// <summary>
    /// Layer mask for the targets most probes search, separate from the named "enemy" layer.
    /// </summary>
    public LayerMask laymask;

    /// <summary>
    /// Static: set true 0.5 s into triger, and cleared by pick, by walk when it finds nothing or an
    /// "off"-tagged target, and at the end of triger.
    /// </summary>
    public static bool iseat = false;
    /// <summary>
    /// Set by checkdis when a non-"off" enemy at rest is within radius, and cleared only when none
    /// is. It enables PickBomb and blocks the jump, run and walk branches in Update.
    /// </summary>
    public bool isnear = false;
    /// <summary>
    /// Held true by ti for 4.5 s, which keeps Attack from starting another strike until then.
    /// </summary>
    public bool isattack = false;
    public bool isattack1 = false;

    /// <summary>
    /// Scratch vectors for direction(); pushdir keeps the last push direction.
    /// </summary>
    private Vector2 dir;
    private Vector2 normaldir;
    private Vector2 pushdir;

    public float DIRx;
    public float DIRy;

    [Header("point")]
    public Transform leftarmcheck;
    public Transform rightarmcheck;
    public Transform point;
    public Transform bombcheck;
    public Transform body;
    public Transform L;
    public Transform R;
    public Transform checkground;
    public Transform supereye;
    /// <summary>
    /// Origin of the upward head ray in checkheadbomb.
    /// </summary>
    public Transform checkpoint;
    /// <summary>
    /// Feet point: origin of the downward ground rays and spawn point of the run, jump and fall
    /// effects.
    /// </summary>
    public Transform groundpoint;
    public Transform right;
    public Transform left;
    private Vector3 lastpos;

    //other
    [Header("other")]
    [SerializeField] float checkradius;
    /// <summary>
    /// Length of the downward ground rays.
    /// </summary>
    [SerializeField] float groundradius;
    [SerializeField] float groundradius1;
    public LayerMask tilelaymask;
    public LayerMask playermask;
    public LayerMask tilelaymask1;
    public LayerMask alllayer;
    public static bool isthrow = false;
    /// <summary>
    /// Static: reset by every Gravatity call, then set when "run" or "pick" is on and the edge ray
    /// on the side being faced finds no tile below.
    /// </summary>
    public static bool ischeckenemy;
    public static bool isoutbom;
    /// <summary>
    /// Static: true while colliding with a "stair" or "clound" object, and cleared when leaving
    /// either; checklow needs it.
    /// </summary>
    public static bool IsStair = false;
    public static bool isborm = true;
    public static bool iswalk = true;

    /// <summary>
    /// Static: set by checkattack and reset in Start.
    /// </summary>
    public static bool isblood = false;
    

    public Vector2 throwdir;

    public bool isground;
    /// <summary>
    /// Set by checkangle when the target lies 50° to 85° above or below the horizontal.
    /// </summary>
    public bool isturn = false;
    public bool isturnleft = false;
    /// <summary>
    /// Set by CheckBombVelocity; nothing in this class clears it.
    /// </summary>
    public bool isvertical = false;
    /// <summary>
    /// True only during the first 0.5 s of ti; checksum pushes the player only then.
    /// </summary>
    public bool isout = false;
    public bool ishead = false;
    /// <summary>
    /// Set by CheckBombHight when a target is more than 0.1 units below; each angle jump clears it
    /// on landing.
    /// </summary>
    public bool islow = false;
    /// <summary>
    /// Set by checkangle when the target is more than 35° from the horizontal.
    /// </summary>
    public bool isdown = false;
    /// <summary>
    /// Held false for 1.1 s by ignore, which blocks run and walk while the whale drops.
    /// </summary>
    public bool isdowntomove;
    public bool isoutbomb;
    /// <summary>
    /// Set by CheckAroundIsExist when any non-"off" target is within checkradius, and cleared only
    /// when none at all is. While it is set, Update skips Attack and check.
    /// </summary>
    public bool iscanattack = false;
    /// <summary>
    /// Ensures destory starts only one fadein.
    /// </summary>
    private bool isfade = false;
    /// <summary>
    /// Ensures checkdead starts only one dead coroutine at a time.
    /// </summary>
    private bool isdead = false;
    /// <summary>
    /// Set when a target at rest is within checkradius of point; run, walk and the jump start all
    /// require it.
    /// </summary>
    public bool isjump = false;
    /// <summary>
    /// Set 0.5 s after checkplayer sees the first target above at rest, and cleared 0.5 s after it
    /// sees one below while airborne.
    /// </summary>
    public bool isbegin = false;
    /// <summary>
    /// Set by checkangle when the target is within 45° of vertical.
    /// </summary>
    public bool isoffset = false;
    /// <summary>
    /// Written by CheckHeadIsPlatForm from the upward tile ray on the side the whale faces.
    /// </summary>
    public bool isready = false;
    /// <summary>
    /// Set when a target is within 0.75 units vertically; blocks run and the jump start.
    /// </summary>
    public bool ishight = false;
    /// <summary>
    /// Set by checkangle when the target is more than 85° from horizontal, that is nearly straight
    /// above or below; run then starts no new movement.
    /// </summary>
    public bool isforbiden = false;
    public bool isstair;
    /// <summary>
    /// True when a non-"off" enemy is within 4 units and an eye probe touches a stair while
    /// bomb.isstair is set; blocks run and checkhightwall.
    /// </summary>
    public bool isstairnear = false;
    /// <summary>
    /// Toggled only by checkismovebegin and checkismoveend.
    /// </summary>
    public bool iscanmove;
    public bool ishighmove = false;
    /// <summary>
    /// Written by CheckBombHight from the last target it checks: true when that target is within
    /// 0.75 units vertically. It enables walk in Update.
    /// </summary>
    public bool ishuipin = false;
    /// <summary>
    /// Cleared while a non-"off" enemy is within 4 units and a stair within 1.25 units with
    /// bomb.isstair set.
    /// </summary>
    public bool isding;


    /// <summary>
    /// Horizontal push checksum applies to the player each physics step during isout.
    /// </summary>
    public float forcex;
    /// <summary>
    /// Upward force used by VerticalJump.
    /// </summary>
    public float forcey;

    /// <summary>
    /// Length of the upward tile rays in CheckHeadIsPlatForm.
    /// </summary>
    public float jumpdistance;
    public float attackforce;
    /// <summary>
    /// Radius of the player-layer search in Attack.
    /// </summary>
    public float attackdistance;
    /// <summary>
    /// Horizontal force of the angle jumps; the sign picks the side.
    /// </summary>
    public float anglex;
    /// <summary>
    /// Vertical force of the angle jumps, overwritten by OnCollisionStay2D to 850, 650 or 1100
    /// depending on what the whale touches.
    /// </summary>
    public float angley;

    /// <summary>
    /// Absolute gaps and their two ratios, written by checkangle.
    /// </summary>
    private float offsetx;
    private float offsety;
    private float ratioxy;
    private float ratioyx;

    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    public GameObject floatr;

    public float checktime;
    /// <summary>
    /// Fade value: 1 from Start, lowered by fadein and applied by destory.
    /// </summary>
    public float alpha;

    public bool ismove;

    [Header("Array")]
    private GameObject[] platform;

    public Transform leftgound;
    public Transform rightground;
    /// <summary>
    /// Edge points for Gravatity's side ground rays.
    /// </summary>
    public Transform LeftGround;
    public Transform RightGround;
    /// <summary>
    /// Stair probes used by Update, dis and checkhightwall.
    /// </summary>
    public Transform lefteye;
    public Transform righteye;
    /// <summary>
    /// Spawn point used by outbombanimation.
    /// </summary>
    public Transform shoot1;
    public Transform shoot2;
    public Transform shoot3;

    /// <summary>
    /// Static fields keep their values across scene loads, so Start resets the shared flags here
    /// before any Update reads them.
    /// </summary>
    private void Start()
    {
        isblood = false;
        player.iskey = true;
        // Each tile must carry a Collider2D, because IgnorePlatForm fetches one from every entry.
        platform = GameObject.FindGameObjectsWithTag("tile");
        // With whalesum at -1 the counter in Update reads 3 - (-1) = "4 / 4", and it drops by one
        // as whalesum rises.
        explisionforce.whalesum = -1;
        alpha = 1;
        explisionforce.wha = true;
        isding = true;
        isoutbomb = true;
        isdowntomove = true;
        isborm = true;
        isanimation = true;
        // The components are cached before speed is set, because every later probe uses rig, col,
        // ani or sp.
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        ani = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();
        isturn = true;
        iscontinue = true;
        ischeck = true;
        isdelay = true;
        speed = CurrentSpeed;
    }

    private void Update()
    {
        // Nothing runs once whalesum reaches 3 or while player.iskey is false; the else branch
        // then handles the fade.
        if (explisionforce.whalesum != 3 && player.iskey)
        {
            // For example, whalesum 1 shows "2 / 4".
            txt.text = (3 - explisionforce.whalesum) + " / 4";
            checkdead();
            if (explisionforce.wha)
            {
                // While "dead" is set, the AI is frozen; dead() clears the flag after 2 s.
                if (!ani.GetBool("dead"))
                {
                    // With a target around, the player strike and the player lock are skipped for
                    // the frame.
                    if (!iscanattack)
                    {
                        Attack();
                        check();
                    }
                    // checkdis runs before each PickBomb call, so isnear reflects the targets
                    // found in this frame.
                    checkdis();
                    checkani();
                    PickBomb();
                    checkdis();
                    checkplayer();
                    CheckAroundIsExist();
                    CheckHeadIsPlatForm();
                    CheckBombHight();
                    Gravatity();
                    IgnorePlatForm();
                    // AnimationInAnytime may zero "speed" here, but run and walk below can set it
                    // back to 1 in the same frame.
                    AnimationInAnytime();
                    PickBomb();
                    // One stair collider within 1.25 units and one enemy within 4 units;
                    // OverlapCircle returns a single hit, not necessarily the nearest.
                    Collider2D stair = Physics2D.OverlapCircle(transform.position, 1.25f, LayerMask.GetMask("stair"));
                    Collider2D enemy = Physics2D.OverlapCircle(transform.position, 4f, LayerMask.GetMask("enemy"));
                    if (enemy != null && stair != null && bomb.isstair && enemy.gameObject.tag != "off")
                    {
                        isding = false;
                    }
                    else
                    {
                        isding = true;
                    }
                    Collider2D stair1 = Physics2D.OverlapCircle(lefteye.position, 0.15f, LayerMask.GetMask("stair"));
                    Collider2D stair2 = Physics2D.OverlapCircle(righteye.position, 0.15f, LayerMask.GetMask("stair"));
                    // The eye probes are only 0.15 units wide, so this fires only when a stair
                    // touches an eye.
                    if (enemy != null && (stair1 != null || stair2 != null) && enemy.gameObject.tag != "off" && bomb.isstair)
                    {
                        isstairnear = true;
                    }
                    else
                    {
                        isstairnear = false;
                    }
                    // The jump path needs a target above (isbegin) that is neither close (isnear)
                    // nor level (ishight).
                    if (isbegin && isjump && !isnear && isdelay && !ishight)
                    {
                        ani.SetBool("run", false);
                        // Started by name every frame the condition holds; each instance stops the
                        // whale and waits 0.5 s before calling JumpOrNot.
                        StartCoroutine("jump");
                    }
                    // run handles targets that are neither level, below nor near a stair.
                    if (iscontinue && !isnear && !ishight && isjump && isdelay && isdowntomove && !islow && !isstairnear)
                    {
                        speed = CurrentSpeed;
                        run();
                    }
                    // walk handles targets within 0.75 units vertically (ishuipin), where ishight
                    // also keeps run from starting.
                    if (isdelay && iscontinue && !isnear && isjump && isdowntomove && ishuipin)
                    {
                        speed = CurrentSpeed;
                        walk();
                    }
                }
            }
        }
        else if (explisionforce.whalesum == 3)
        {
            // destory is called every frame from here until the object is gone.
            if (SceneManager.GetActiveScene().buildIndex != 27 && player.iskey)
            {
                destory();
            }
        }
    }

    private void FixedUpdate()
    {
        // Uses the same gates as Update, so physics-step checks stop when the AI is frozen.
        if (explisionforce.whalesum != 3 && player.iskey && explisionforce.wha && !ani.GetBool("dead"))
        {
            // Head and drop checks begin only after 15% of the idle animation has played.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    checkheadbomb();
                }
            }
            
            checklow();
            dis();
            // A stair touching an eye suppresses the wall-jump check, which is handled by dis
            // instead.
            if (!isstairnear)
            {
                checkhightwall();
            }
            if (!isjump)
            {
                // While the attack animation plays on the ground, checksum pushes the player each
                // physics step.
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {
                    checksum();
                }
            }
        }
    }

    public void checkismovebegin()
    {
        // Only this method and checkismoveend touch iscanmove, and nothing in this class reads it.
        iscanmove = false;
    }

    public void checkismoveend()
    {
        iscanmove = true;
    }

    public void outbombanimation()
    {
        // Spawns a copy of B at shoot1 and raises the static isoutbom flag.
        Instantiate(B, shoot1.position, Quaternion.identity);
        isoutbom = true;
    }


    /// <summary>
    /// The first collider in the 5-unit overlap is taken as the target; with none there, no jump
    /// starts.
    /// </summary>
    private void checklow()
    {
        Collider2D stair = Physics2D.OverlapCircle(groundpoint.position, 0.5f, LayerMask.GetMask("stair"));
        // Acts only when a target is below and the whale touches a stair or "clound" object.
        if (islow && IsStair)
        {
            Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, 5f, LayerMask.GetMask("enemy"));
            // It jumps only from vertical rest. StartCoroutine runs the jump up to its first yield
            // at once, clearing ischeck, so the second test below fails in the same call.
            if (ischeck && enemy.Length != 0 && rig.velocity.y > -0.001f && rig.velocity.y < 0.001f && enemy[0].gameObject.transform.position.x < transform.position.x && enemy[0].gameObject.tag != "off")
            {
                StartCoroutine(leftAngleJump());
            }
            if (ischeck && enemy.Length != 0 && rig.velocity.y > -0.001f && rig.velocity.y < 0.001f && enemy[0].gameObject.transform.position.x > transform.position.x && enemy[0].gameObject.tag != "off")
            {
                StartCoroutine(rightAngleJump());
            }
        }
    }

    private void checkheadbomb()
    {
        RaycastHit2D headray = Physics2D.Raycast(checkpoint.position, Vector2.up, 2f, LayerMask.GetMask("enemy"));
        // Any one enemy within 4 units; checkangle then sets isdown, which the drop below depends
        // on.
        Collider2D enemy = Physics2D.OverlapCircle(transform.position, 4f, LayerMask.GetMask("enemy"));
        if (enemy != null)
        {
            checkangle(enemy.gameObject);
            if (!bomb.isstair && !isstair)
            {
                if (isdown)
                {
                    // A drop-through starts when the target stands still horizontally, more than 1
                    // unit below, with bomb.isrun set.
                    if (enemy.gameObject.GetComponent<Rigidbody2D>().velocity.x > -0.001f && enemy.gameObject.GetComponent<Rigidbody2D>().velocity.x < 0.001f && transform.position.y - enemy.gameObject.transform.position.y > 1f && bomb.isrun)
                    {
                        // Both facings lead to the same stop and drop.
                        if (ischeck)
                        {
                            if (sp.flipX)
                            {
                                ani.SetFloat("speed", 0f);
                                StartCoroutine(ignore(enemy.gameObject));
                            }
                        }

                        if (ischeck)
                        {
                            if (!sp.flipX)
                            {
                                ani.SetFloat("speed", 0f);
                                StartCoroutine(ignore(enemy.gameObject));
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // With no enemy within 4 units, the head flag is cleared and the animation stops.
            ishead = false;
            ani.SetFloat("speed", 0f);
        }
    }

    private IEnumerator ignore(GameObject g)
    {
        // Blocks run and walk for the whole 1.1 s.
        isdowntomove = false;
        // The collider is off for 0.1 s while a 240-unit downward force pulls the whale, so it
        // falls through the surface it stood on.
        col.enabled = false;
        rig.AddForce(-Vector2.up * 240f);
        ani.SetFloat("down", rig.velocity.y);
        yield return new WaitForSeconds(0.1f);
        col.enabled = true;
        yield return new WaitForSeconds(1f);
        isdowntomove = true;
    }

    private IEnumerator fadein()
    {
        // The colour is applied once here; destory reapplies alpha every frame.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        while (alpha > 0f)
        {
            // Alpha falls by half of each frame's time, so going from 1 to 0 takes about 2 s.
            alpha -= Time.deltaTime / 2;
            // A zero-second wait resumes on the next frame.
            yield return new WaitForSeconds(0f);
        }
    }

    /// <summary>
    /// Called every frame once defeated. Each call applies the current alpha and destroys the
    /// object once alpha is below 0.01; the first call starts the fadein coroutine.
    /// </summary>
    private void destory()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        if (alpha - 0f < 0.01f)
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
    /// When "dead" is set, one dead() coroutine starts; it clears the flag 2 s later.
    /// </summary>
    private void checkdead()
    {
        if (ani.GetBool("dead"))
        {
            // The swallow marker is hidden as soon as the whale is dead.
            warn.SetActive(false);
            if (!isdead)
            {
                isdead = true;
                StartCoroutine(dead());
            }
        }
    }

    private IEnumerator dead()
    {
        yield return new WaitForSeconds(2f);
        ani.SetBool("dead", false);
        isdead = false;
        // Setting wha again lets Update resume the AI.
        explisionforce.wha = true;
    }

    private void checkani()
    {
        // Any "off"-tagged collider within radius stops the animation speed.
        Collider2D[] off = Physics2D.OverlapCircleAll(transform.position, radius, laymask);
        if (off.Length != 0)
        {
            foreach (Collider2D o in off)
            {
                if (o.gameObject.tag == "off")
                {
                    ani.SetFloat("speed", 0f);
                }
            }
        }
    }

    private void PickBomb()
    {
        // Looks 5 units left and right from supereye for a laymask collider.
        RaycastHit2D roayleft = Physics2D.Raycast(supereye.position, -Vector2.right, 5f, laymask);
        RaycastHit2D roayright = Physics2D.Raycast(supereye.position, Vector2.right, 5f, laymask);
        Collider2D[] enemy = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        // This block and the next differ only in the flipX test, so either facing leads to the
        // same swallow start.
        if (ischeck && isnear && rig.velocity.y >= -0.1f && rig.velocity.y <= 0.1f)
        {
            if (roayleft.collider != null || roayright.collider != null)
            {
                if (!sp.flipX)
                {
                    // checkdis, run just before in Update, clears isnear when no enemy-layer
                    // collider is within radius of the same point. The target must also be at rest
                    // vertically.
                    if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                    {
                        warn.SetActive(true);
                        ani.SetFloat("speed", 0f);
                        speed = 0;
                        // The return skips the speed reset at the end, so the whale stays stopped.
                        StartCoroutine(triger());
                        return;
                    }
                }
            }
        }
        if (ischeck && isnear && rig.velocity.y >= -0.1f && rig.velocity.y <= 0.1f)
        {
            if (roayleft.collider != null || roayright.collider != null)
            {
                if (sp.flipX)
                {
                    if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                    {
                        warn.SetActive(true);
                        ani.SetFloat("speed", 0f);
                        speed = 0;
                        StartCoroutine(triger());
                        return;
                    }
                }
            }
        }
        // Reached when no swallow starts, restoring the working speed.
        speed = CurrentSpeed;
    }

    private IEnumerator triger()
    {
        // Faces the target before the swallow animation starts.
        checkposition();
        ani.SetBool("swallow", true);
        isdelay = false;
        // Timeline: swallow on at 0 s, iseat set at 0.5 s, swallow off at 0.6 s, speed zeroed at
        // 0.75 s, and every flag released at 1.75 s.
        yield return new WaitForSeconds(0.5f);
        iseat = true;
        yield return new WaitForSeconds(0.1f);
        ani.SetBool("swallow", false);
        yield return new WaitForSeconds(0.15F);
        ani.SetFloat("speed", 0f);
        yield return new WaitForSeconds(1f);
        isdelay = true;
        isnear = false;
        iseat = false;
    }

    /// <summary>
    /// Takes the first enemy within 1 unit. With none there nothing changes, and with several, only
    /// the first is taken.
    /// </summary>
    public void pick()
    {
        Collider2D[] pickenemy = Physics2D.OverlapCircleAll(transform.position, 1f, LayerMask.GetMask("enemy"));
        if (pickenemy.Length != 0)
        {
            Bomb.Add(pickenemy[0].gameObject);
            Destroy(pickenemy[0].gameObject);
            iseat = false;
        }
    }

    private void checkdis()
    {
        Collider2D[] enemy = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        foreach (Collider2D e in enemy)
        {
            if (e.gameObject.tag != "off")
            {
                // The rest test uses an open upper bound here, unlike the other checks.
                if (e.gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && e.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0.001f)
                {
                    isnear = true;
                    ani.SetFloat("speed", 0f);
                }
            }

            // An "off"-tagged collider hides the marker but does not clear isnear.
            if (e.gameObject.tag == "off")
            {
                warn.SetActive(false);
            }
        }
        // isnear is cleared only when no enemy-layer collider is in range at all.
        if (enemy.Length == 0)
        {
            isnear = false;
            warn.SetActive(false);
        }
    }

    private void walk()
    {
        // The first laymask collider within distance is the target.
        Collider2D[] enemy = Physics2D.OverlapCircleAll(transform.position, distance, laymask);
        if (enemy.Length == 0)
        {
            ani.SetBool("run", false);
            ani.SetBool("idle", true);
            iseat = false;
            return;
        }
        if (enemy[0].gameObject.tag == "off")
        {
            ani.SetFloat("speed", 0f);
            iseat = false;
        }
        else if (!enemy[0].GetComponent<Animator>().GetBool("off") && enemy[0].gameObject.tag != "off")
        {
            if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.000001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.000001f)
            {
                // Movement only starts from idle past 15% of the clip; once "speed" is 1, the
                // block below keeps moving.
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                    {
                        Debug.Log("walk");
                        isanimation = true;
                        ani.SetFloat("speed", 1f);
                        ani.SetBool("attack", false);
                        // A 0.1-unit dead zone: a target 0.05 units to the right leaves flipX
                        // false.
                        if (enemy[0].transform.position.x - transform.position.x > 0.1f)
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
        if (ani.GetFloat("speed") == 1f)
        {
            ani.SetFloat("speed", 1f);
            // Moves toward the target's x at the whale's own height without overshooting; with
            // speed 3 and a 0.02 s frame, that is 0.06 units.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(enemy[0].transform.position.x, transform.position.y, 0f), speed * Time.deltaTime);
            if (enemy[0].transform.position.x - transform.position.x > 0.1f)
            {
                sp.flipX = true;
            }
            else
            {
                sp.flipX = false;
            }
        }
    }

    private Vector2 direction(Transform from, GameObject target)
    {
        // Vector3 minus Vector3 is narrowed to Vector2, dropping z.
        dir = target.transform.position - from.position;
        return normaldir = dir.normalized;
    }

    /// <summary>
    /// Not started in this class. After 0.25 s it shows the hit, disables the player script and
    /// pushes the player away from the whale, then restores both 0.5 s later.
    /// </summary>
    private IEnumerator wait()
    {
        yield return new WaitForSeconds(0.25f);
        Player.GetComponent<Animator>().SetBool("hit", true);
        Player.GetComponent<player>().enabled = false;
        pushdir = direction(transform, Player);
        // pushdir points from the whale to the player, so the push sends the player away.
        Player.GetComponent<Rigidbody2D>().AddForce(pushdir * force);
        yield return new WaitForSeconds(0.5f);
        Player.GetComponent<Animator>().SetBool("hit", false);
        Player.GetComponent<player>().enabled = true;
    }

    /// <summary>
    /// Not called in this class. Sets isvertical only; nothing here clears it.
    /// </summary>
    private void CheckBombVelocity()
    {
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (collider2Ds.Length != 0)
        {
            if (collider2Ds[0].gameObject.GetComponent<Rigidbody2D>().velocity.y == 0f)
            {
                isvertical = true;
            }
        }
    }

    private void AnimationInAnytime()
    {
        // No target within checkradius, or any "off"-tagged one among them, stops the animation
        // speed.
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (collider2Ds.Length == 0)
        {
            ani.SetFloat("speed", 0f);
            return;
        }
        else
        {
            foreach (Collider2D collider2D in collider2Ds)
            {
                if (collider2D.gameObject.tag == "off")
                {
                    ani.SetFloat("speed", 0f);
                }
            }
        }
    }

    private void IgnorePlatForm()
    {
        foreach (GameObject p in platform)
        {
            // While rising, the whale passes up through every tile; when falling or still,
            // collisions return so it lands on them.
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
    /// Public effect spawners at the feet; no method in this class calls them.
    /// </summary>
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

    private void Gravatity()
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
        RaycastHit2D isGroundray = Physics2D.Raycast(groundpoint.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D isGroundleft = Physics2D.Raycast(LeftGround.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D isGroundright = Physics2D.Raycast(RightGround.position, -transform.up, groundradius, tilelaymask);
        if (isGroundray.collider == null)
        {
            // gravityScale is 6 on both branches; only the animator value differs.
            rig.gravityScale = 6;
            ischeckenemy = false;
        }
        else
        {
            ani.SetFloat("up", rig.velocity.y);
            rig.gravityScale = 6;
            ischeckenemy = false;
        }
        // With flipX false, the whale faces left, so a missing floor under the left edge raises
        // ischeckenemy.
        if (isGroundleft.collider == null)
        {
            if (ani.GetBool("run") || ani.GetBool("pick"))
            {
                if (!sp.flipX)
                {
                    ischeckenemy = true;
                }
            }
        }
        if (isGroundright.collider == null)
        {
            if (ani.GetBool("run") || ani.GetBool("pick"))
            {
                if (sp.flipX)
                {
                    ischeckenemy = true;
                }
            }
        }
    }

    private void CheckBombHight()
    {
        // Each target overwrites the flags in turn, so the last one decides. Trace with dy =
        // target minus whale y: for dy 0.5, ishight and ishuipin are set; for dy -0.5, ishight,
        // islow and ishuipin are set. For dy 2 all three are cleared, and for dy -2 ishight keeps
        // its earlier value while islow is set and ishuipin cleared.
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (collider2Ds.Length == 0)
        {
            // With no targets, the level and below flags are reset, and ishuipin keeps its last
            // value.
            ishight = false;
            islow = false;
            return;
        }
        foreach (Collider2D c in collider2Ds)
        {
            if (Mathf.Abs(c.transform.position.y - transform.position.y) < 0.75f && c.gameObject.tag != "off")
            {
                ishight = true;
            }
            else if (c.transform.position.y > transform.position.y && c.gameObject.tag != "off")
            {
                ishight = false;
                islow = false;
            }

            if (transform.position.y - c.gameObject.transform.position.y > 0.1f)
            {
                if (c.gameObject.tag != "off")
                {
                    islow = true;
                }
            }

            if (Mathf.Abs(c.transform.position.y - transform.position.y) < 0.1f)
            {
                if (c.gameObject.tag != "off")
                {
                    islow = false;
                }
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

    /// <summary>
    /// enemy[0] is read without a length check, so the caller must make sure an enemy-layer object is
    /// within checkradius of point. isjump from CheckAroundIsExist only checks laymask.
    /// </summary>
    private void run()
    {
        // Only enemy is used below; this ray's result is not read.
        RaycastHit2D ray = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        // Sets isforbiden, which decides below whether a new run may start.
        checkangle(enemy[0].gameObject);
        if (!isforbiden)
        {
            // A run to the right starts only from idle past 15%, toward a target at rest at least
            // 1.5 units right.
            if (enemy[0].transform.position.x - transform.position.x >= 1.5f)
            {
                if (enemy[0].gameObject.tag != "off")
                {
                    if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
                }
            }
        }
        // Once the run animation plays, the whale keeps translating right each frame until the
        // target is within 1.5 units.
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && enemy[0].transform.position.x - transform.position.x >= 1.5f && enemy[0].gameObject.tag != "off")
        {
            speed = CurrentSpeed;
            ani.SetFloat("speed", 1f);
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
        if (!isforbiden)
        {
            // Mirror of the right-hand case for targets 1.5 or more units to the left.
            if (transform.position.x - enemy[0].transform.position.x >= 1.5f)
            {
                if (enemy[0].gameObject.tag != "off")
                {
                    if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
                }
            }
        }
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && transform.position.x - enemy[0].transform.position.x >= 1.5f && enemy[0].gameObject.tag != "off")
        {
            speed = CurrentSpeed;
            ani.SetFloat("speed", 1f);
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }
    }

    private void CheckHeadIsPlatForm()
    {
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        // The rays point along each edge transform's up axis for jumpdistance, against tiles.
        RaycastHit2D checkleft = Physics2D.Raycast(left.position, left.up, jumpdistance, tilelaymask);
        RaycastHit2D checkright = Physics2D.Raycast(right.position, right.up, jumpdistance, tilelaymask);
        // The x comparisons give the same result either side, so isready is true exactly when the
        // ray on the faced side hits nothing. A target at exactly the whale's x, or no target at
        // all, leaves it unchanged.
        foreach (Collider2D C in collider2Ds)
        {
            if (sp.flipX && checkleft.collider == null && C.gameObject.transform.position.x > transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && checkleft.collider == null && C.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && checkleft.collider != null && C.gameObject.transform.position.x < transform.position.x)
            {
                isready = false;
            }
            else if (sp.flipX && checkleft.collider != null && C.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }

            if (!sp.flipX && checkright.collider == null && C.gameObject.transform.position.x > transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && checkright.collider == null && C.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && checkright.collider != null && C.gameObject.transform.position.x < transform.position.x)
            {
                isready = false;
            }
            else if (!sp.flipX && checkright.collider != null && C.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }
        }

    }

    private void CheckAroundIsExist()
    {
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        // isjump needs a target at rest, while iscanattack needs only one not tagged "off".
        foreach (Collider2D c in collider2Ds)
        {
            if (c.gameObject.tag != "off")
            {
                if (c.gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && c.gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                {
                    isjump = true;
                }
            }
            if (c.gameObject.tag != "off")
            {
                iscanattack = true;
            }
        }
        // Only "off"-tagged targets leave both flags at their earlier values.
        if (collider2Ds.Length == 0)
        {
            isjump = false;
            iscanattack = false;
        }
    }

    private void checkplayer()
    {
        RaycastHit2D isGroundray = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (collider2Ds.Length != 0)
        {
            // A coroutine starts each frame the condition holds, so isbegin follows the target's
            // side with a 0.5 s lag.
            if (collider2Ds[0].transform.position.y > transform.position.y)
            {
                if (collider2Ds[0].GetComponent<Rigidbody2D>().velocity.y == 0f)
                {
                    StartCoroutine(wait1());
                }
            }
            else if (collider2Ds[0].transform.position.y < transform.position.y)
            {
                // Clearing isbegin for a target below happens only while the whale's own ground
                // ray misses.
                if (collider2Ds[0].GetComponent<Rigidbody2D>().velocity.y == 0f)
                {
                    if (isGroundray.collider == null)
                    {
                        StartCoroutine(wait2());
                    }
                }
            }
        }
    }

    private IEnumerator wait1()
    {
        yield return new WaitForSeconds(0.5f);
        isbegin = true;
    }

    private IEnumerator wait2()
    {
        yield return new WaitForSeconds(0.5f);
        isbegin = false;
    }

    /// <summary>
    /// isGround1 and isGround2 are the same ray. isoffset means the target is within 45° of
    /// vertical, so this angled jump is for bombs above within 1.5 units horizontally. With no
    /// target in range it does not jump.
    /// </summary>
    private void JumpOrNot()
    {
        RaycastHit2D isGround1 = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D isGround2 = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (isoffset && enemy.Length != 0)
        {
            if (ischeck)
            {
                // A target 0 to 1.5 units right gets a right angle jump, and one 0 to 1.5 units
                // left a left jump. With dx exactly 0 the first jump clears ischeck, so the second
                // does not start.
                if (enemy[0].gameObject.transform.position.x - transform.position.x <= 1.5f && enemy[0].gameObject.transform.position.x - transform.position.x >= 0f)
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                    {
                        if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                        {
                            if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                            {
                                ani.SetFloat("speed", 0f);
                                StartCoroutine(rightAngleJump());
                            }

                        }
                    }
                }
            }
        }
        if (isoffset && enemy.Length != 0)
        {
            if (ischeck)
            {
                if (transform.position.x - enemy[0].gameObject.transform.position.x <= 1.5f && transform.position.x - enemy[0].gameObject.transform.position.x >= 0f)
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                    {
                        if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                        {
                            if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                            {
                                ani.SetFloat("speed", 0f);
                                StartCoroutine(leftAngleJump());

                            }

                        }
                    }
                }
            }
        }
        // Both air branches set the same gravity scale of 6.
        if (isGround1.collider != null)
        {
            ani.SetBool("idle", true);
        }
        else if (isGround1.collider == null)
        {
            if (isGround1.collider == null || isGround2.collider == null)
            {
                if (rig.velocity.y < 0f)
                {
                    rig.gravityScale = 6;
                }
                else if (rig.velocity.y > 0f)
                {
                    rig.gravityScale = 6;
                }
            }
        }
    }

    private IEnumerator jump()
    {
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (collider2Ds.Length != 0)
        {
            // collider2Ds[0] is read again after the wait; if it was destroyed in the meantime, the jump stops.
            if (collider2Ds[0].gameObject.transform.position.x - transform.position.x <= 1.5f && collider2Ds[0].gameObject.transform.position.x - transform.position.x >= 0f)
            {
                // The whale stops and waits 0.5 s so the target can settle before the angle is
                // measured.
                ani.SetFloat("speed", 0f);
                speed = 0;
                yield return new WaitForSeconds(0.5f);
                if (collider2Ds[0] == null)
                {
                    yield break;
                }
                checkangle(collider2Ds[0].gameObject);
                JumpOrNot();
            }

            // With dx exactly 0 both blocks match, each with its own wait.
            if (transform.position.x - collider2Ds[0].gameObject.transform.position.x <= 1.5f && transform.position.x - collider2Ds[0].gameObject.transform.position.x >= 0f)
            {
                ani.SetFloat("speed", 0f);
                speed = 0;
                yield return new WaitForSeconds(0.5f);
                if (collider2Ds[0] == null)
                {
                    yield break;
                }
                checkangle(collider2Ds[0].gameObject);
                JumpOrNot();
            }
        }

    }

    /// <summary>
    /// Not started in this class. The 1 s ischeck lock, used by all jumps, keeps a new jump
    /// from starting before this one lands.
    /// </summary>
    private IEnumerator VerticalJump()
    {
        ani.SetFloat("speed", 0f);
        iscontinue = false;
        rig.AddForce(Vector2.up * forcey);
        ischeck = false;
        yield return new WaitForSeconds(1f);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }

    private IEnumerator rightAngleJump()
    {
        // Faces right and pushes by (anglex, angley); angley depends on the last surface touched.
        ani.SetFloat("speed", 0f);
        iscontinue = false;
        sp.flipX = true;
        rig.AddForce(new Vector2(anglex,angley));
        // ischeck and iscontinue stay off for 1 s, so no other jump or run starts mid-air.
        ischeck = false;
        yield return new WaitForSeconds(1f);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }

    private IEnumerator leftAngleJump()
    {
        // Mirror of rightAngleJump: a force of (-anglex, angley), facing left.
        ani.SetFloat("speed", 0f);
        iscontinue = false;
        rig.AddForce(new Vector2(-anglex, angley));
        ischeck = false;
        sp.flipX = false;
        yield return new WaitForSeconds(1f);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }

    /// <summary>
    /// Gives several angle flags from |dx| and |dy|. For dx=1, dy=2: atan(dx/dy)=26.6° sets
    /// isoffset, and atan(dy/dx)=63.4° sets isturn and isdown. With dy=0, ratioxy is infinite and atan(ratioxy)
    /// is 90°. With both 0, the results are NaN and every flag becomes false.
    /// </summary>
    private void checkangle(GameObject A)
    {
        offsetx = Mathf.Abs(A.transform.position.x - transform.position.x);
        offsety = Mathf.Abs(A.transform.position.y - transform.position.y);
        ratioxy = offsetx / offsety;
        ratioyx = offsety / offsetx;
        // Converts radians to degrees.
        if (Mathf.Atan(ratioxy) / Mathf.PI * 180 >= 0f && Mathf.Atan(ratioxy) / Mathf.PI * 180 <= 45)
        {
            isoffset = true;
        }
        else
        {
            isoffset = false;
        }

        // The 50° boundary is shared: exactly 50° sets isturn, and anything below sets isturnleft.
        if ((Mathf.Atan(ratioyx) / Mathf.PI * 180 >= 50) && (Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 85))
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

        // With dx 0 the angle is 90°, so isforbiden and isdown are both set.
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 > 85.0001f && Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 90.0001f)
        {
            isforbiden = true;
        }
        else
        {
            isforbiden = false;
        }

        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 > 35.0001f && Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 90f)
        {
            isdown = true;
        }
        else
        {
            isdown = false;
        }
    }

    private void checkposition()
    {
        // Faces the first target with a 0.1-unit dead zone favouring left.
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (collider2Ds.Length != 0)
        {
            if (collider2Ds[0].transform.position.x - transform.position.x > 0.1f)
            {
                sp.flipX = true;
            }
            else
            {
                sp.flipX = false;
            }
        }
    }

    private void checkhightwall()
    {
        // Stair rays reach 1.25 units outward from each eye.
        RaycastHit2D lefty = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D righty = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (enemy.Length != 0)
        {
            // Debug.DrawLine draws only in the editor's Scene view.
            Debug.DrawLine(lefteye.position, lefty.point, Color.red);
            Debug.DrawLine(righteye.position, righty.point, Color.red);
            // A stair ray hit on either side starts a jump toward the side where the target lies.
            if (enemy[0].transform.position.x < transform.position.x)
            {
                if (lefty.collider != null || righty.collider != null)
                {
                    if (bomb.isstair && ischeck && isjump && !ishight && enemy[0].gameObject.tag != "off")
                    {
                        ani.SetFloat("speed", 0f);
                        speed = 0f;
                        if (ani.GetFloat("speed") == 0f)
                        {
                            StartCoroutine(leftAngleJump());
                        }

                    }
                }


            }
            else
            {
                if (lefty.collider != null || righty.collider != null)
                {
                    if (bomb.isstair && ischeck && isjump && !ishight && enemy[0].gameObject.tag != "off")
                    {
                        ani.SetFloat("speed", 0f);
                        speed = 0f;
                        if (ani.GetFloat("speed") == 0f)
                        {
                            StartCoroutine(rightAngleJump());
                        }

                    }
                }

            }
        }
    }

    private void dis()
    {
        Collider2D stairl = Physics2D.OverlapCircle(lefteye.position, 0.15f, LayerMask.GetMask("stair"));
        Collider2D stairr = Physics2D.OverlapCircle(righteye.position, 0.15f, LayerMask.GetMask("stair"));
        // Acts only while an enemy-layer target is within checkradius.
        Collider2D[] enemy = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (enemy.Length != 0)
        {
            // A stair at the left eye starts a right angle jump, and one at the right eye a left
            // jump. rightAngleJump then sets flipX itself.
            if (stairl != null)
            {
                // The first jump clears ischeck before returning, so when both eyes touch stairs,
                // only one jump starts per call.
                if (ischeck)
                {
                    if (bomb.isstair && isjump)
                    {
                        if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                        {
                            if (enemy[0].gameObject.tag != "off")
                            {
                                sp.flipX = false;
                                ani.SetFloat("speed", 0f);
                                StartCoroutine(rightAngleJump());
                            }

                        }
                    }
                }
            }
            if (stairr != null)
            {
                if (ischeck)
                {
                    if (bomb.isstair && isjump)
                    {
                        if (enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && enemy[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                        {
                            if (enemy[0].gameObject.tag != "off")
                            {
                                sp.flipX = false;
                                ani.SetFloat("speed", 0f);
                                StartCoroutine(leftAngleJump());
                            }
                        }
                    }
                }
            }
        }
    }

    private void Attack()
    {
        // The first player-layer collider within attackdistance is checked, and it must also be
        // tagged "player".
        Collider2D[] colls = Physics2D.OverlapCircleAll(transform.position, attackdistance, LayerMask.GetMask("player"));
        if (colls.Length != 0 && !isattack)
        {
            // No strike while the player is dead or while player.ishudun or player.iswudi is set.
            if (!Player.GetComponent<Animator>().GetBool("dead") && !player.ishudun && !player.iswudi && colls[0].gameObject.tag == "player")
            {
                // Only strikes when the player is within 0.5 units vertically, then faces it.
                if (Mathf.Abs(transform.position.y - Player.gameObject.transform.position.y) < 0.5f)
                {
                    ani.SetBool("attack", true);
                    Player.GetComponent<Animator>().SetFloat("speed", 0f);
                    ani.SetFloat("speed", 0f);
                    StartCoroutine(ti());
                    // The player is frozen at once; check keeps it frozen while isattack lasts.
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

    private IEnumerator ti()
    {
        // The attack animation and isout last 0.5 s; isattack lasts 4.5 s, which acts as a
        // cooldown.
        ani.SetBool("attack", true);
        isout = true;
        isattack = true;
        yield return new WaitForSeconds(0.5f);
        ani.SetBool("attack", false);
        isout = false;
        yield return new WaitForSeconds(4f);
        isattack = false;
        speed = CurrentSpeed;
    }

    /// <summary>
    /// Public; marks the player as hit: it raises isblood and both counters, sets the player's
    /// "dead" bool and triggers the camera shake.
    /// </summary>
    public void checkattack()
    {
        isblood = true;
        being.times++;
        explisionforce.sum++;
        player.iscanmove = false;
        Player.GetComponent<Animator>().SetBool("dead", true);
        CameraShake.isshakeCamera = true;
    }

    private void check()
    {
        // While isattack lasts, the player is kept frozen each frame unless player.iswudi is set.
        if (isattack)
        {
            if (!player.iswudi)
            {
                player.iscanmove = false;
            }
        }


    }

    private void checksum()
    {
        // Pushes the player in the direction the whale faces. Called every physics step during
        // isout, so the force adds up over the 0.5 s.
        if (isout && sp.flipX)
        {
            if (!player.iswudi)
            {
                player.iscanmove = false;
                Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * forcex);
            }
        }
        else if (isout && !sp.flipX)
        {
            if (!player.iswudi)
            {
                player.iscanmove = false;
                Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * forcex);
            }
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Runs for each contact every physics step, so with several contacts, the last one
        // processed sets angley.
        if (collision.gameObject.tag == "stair")
        {
            angley = 850;
            IsStair = true;
            return;
        }
        if (collision.gameObject.tag == "clound")
        {
            angley = 650;
            IsStair = true;
            return;
        }
        // Any other contact restores the default jump height but leaves IsStair unchanged.
        angley = 1100;

    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Leaving any stair or "clound" object clears IsStair, even while the whale still touches
        // another.
        if (collision.gameObject.tag == "stair" || collision.gameObject.tag == "clound")
        {
            IsStair = false;
        }
    }
}
