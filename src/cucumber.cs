/*
 * Drives a 2D enemy that each frame scans the "enemy" physics layer for nearby objects not tagged
 * "off". It walks, runs or jumps toward them, and when it is close and facing one it plays a
 * "blow" sequence; the public pick() then disables that object's bomb, bombdestroy and
 * explisionforce components and tags it "off". Update runs the overlap-circle and raycast sensing
 * that sets the many bool flags, then chooses between jump, run and walk from those flags.
 * FixedUpdate handles stair and low-target angled jumps and pushes the player back during the
 * attack animation. Coroutines clear shared flags such as ischeck, iscontinue, isdelay and
 * isdowntomove for fixed delays, which blocks later frames' branches, and once
 * explisionforce.cucumbersum reaches 3 the sprite fades out and coloregg replaces it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cucumber : MonoBehaviour
{
    public bool isanimation = true;
    /// <summary>
    /// Shows the remaining count as (3 - explisionforce.cucumbersum) followed by " / 4", rewritten
    /// every active frame.
    /// </summary>
    public Text txt;
    /// <summary>
    /// Cleared for 1.25 s by triger while the blow sequence plays; the jump, run and walk branches
    /// in Update all require it.
    /// </summary>
    public bool isdelay = true;
    /// <summary>
    /// Cleared for 1 s by each angled or vertical jump coroutine, so no other jump test that
    /// requires it can start a second jump mid-air.
    /// </summary>
    public bool ischeck = true;
    /// <summary>
    /// Cleared for 1 s by the jump coroutines; run and walk in Update require it, so horizontal
    /// movement stops while airborne.
    /// </summary>
    public bool iscontinue = true;
    private Animator ani; 
    private Collider2D col; 
    private SpriteRenderer sp; 
    private Rigidbody2D rig; 
    /// <summary>
    /// Made active while the blow sequence starts in PickBomb, and hidden on death, when no target
    /// is in radius, or when a target in radius is "off".
    /// </summary>
    public GameObject warn;
    public GameObject Warning;
    /// <summary>
    /// Its Animator, Rigidbody2D and position are read or changed by Attack, checksum, checkattack
    /// and wait, so it must carry those components.
    /// </summary>
    public GameObject Player;
    public GameObject floatr;
    /// <summary>
    /// Working move speed: reset to CurrentSpeed by most movement code and set to 0 while blowing
    /// or preparing a jump.
    /// </summary>
    [SerializeField]
    private float speed; 
    /// <summary>
    /// Base speed from the inspector; Start copies it into speed, and later code restores speed
    /// from it.
    /// </summary>
    [SerializeField]
    private float CurrentSpeed; 
    /// <summary>
    /// Reach for blowing out a target: PickBomb, pick and checkdis all scan this radius.
    /// </summary>
    [SerializeField]
    private float radius; 
    /// <summary>
    /// Radius inside which ignore() turns off collisions between this collider and enemy-layer
    /// colliders.
    /// </summary>
    [SerializeField]
    private float itemradius; 
    /// <summary>
    /// Search radius walk() uses to find a target to approach.
    /// </summary>
    [SerializeField]
    private float distance;
    [SerializeField]
    private float playerradius;
    /// <summary>
    /// Impulse magnitude wait() applies to Player along the direction away from this object.
    /// </summary>
    [SerializeField]
    private float force;
    public LayerMask laymask;
    /// <summary>
    /// True only during the window from 0.75 s to 1.25 s into triger; walk and De also clear it.
    /// </summary>
    public bool iseat;
    public bool ishurt; 
    /// <summary>
    /// direction() writes the raw offset here and its unit vector into normaldir; wait() stores the
    /// result in pushdir.
    /// </summary>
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
    /// <summary>
    /// Radius of the main scan circle around point; most sensing methods use it, so changing it
    /// shifts every flag that depends on that scan.
    /// </summary>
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
    /// <summary>
    /// Static, so shared by every cucumber instance and kept across scene loads; Start resets
    /// isblood, isborm and iscontinueboom whenever an instance starts.
    /// </summary>
    public static bool isthrow; 
    public static bool isborm = true; 
    public static bool isattack; 
    public static bool iswalk = true; 
    public static bool ischeckenemy; 
    public static bool isblood; 
    public static bool iscontinueboom = true; 
    public Vector2 throwdir; 
    /// <summary>
    /// True when checkdis finds a non-"off" target within radius of groundpoint while this body's
    /// vertical velocity is exactly 0. It is cleared only when that scan is empty, so otherwise it
    /// keeps its last value.
    /// </summary>
    public bool isnear; 
    public bool isground; 
    /// <summary>
    /// isturn, isturnleft, isoffset, isforbiden and isdown are all written only by checkangle from
    /// the angle to a target.
    /// </summary>
    public bool isturn; 
    public bool isturnleft; 
    public bool isvertical; 
    public bool isout; 
    public bool ishead; 
    /// <summary>
    /// Set when a target in the check circle is more than 0.1 units below; the jump coroutines
    /// clear it when they finish.
    /// </summary>
    public bool islow;
    public bool isdown; 
    /// <summary>
    /// Cleared for 1.1 s by the drop-through coroutine ignore(GameObject); run and walk require it.
    /// </summary>
    public bool isdowntomove; 
    public bool iscanattack; 
    /// <summary>
    /// Blocks a new Attack until ti finishes its 4.5 s cycle.
    /// </summary>
    private bool isattacking;
    /// <summary>
    /// Makes destory start the fade coroutine only once.
    /// </summary>
    private bool isfade;
    /// <summary>
    /// Makes checkdead start the dead coroutine only once per death.
    /// </summary>
    private bool isdead;
    /// <summary>
    /// Set by CheckAroundIsExist when a non-"off", vertically still target is in the check circle.
    /// It is cleared only when that circle is empty, and it gates the movement branches and the
    /// player attack.
    /// </summary>
    public bool isjump;
    /// <summary>
    /// Set 0.5 s after checkplayer sees a target above, and cleared 0.5 s after it sees one below
    /// with no ground under this object; the jump branch requires it.
    /// </summary>
    public bool isbegin; 
    public bool isoffset;
    public bool isready; 
    /// <summary>
    /// True when a target is within 0.75 units vertically, so walk() handles it; run and the stair
    /// jump in checkhightwall require it to be false.
    /// </summary>
    public bool ishight; 
    /// <summary>
    /// True when the target is almost straight above or below (steeper than 85 degrees); run() will
    /// not start moving then.
    /// </summary>
    public bool isforbiden;
    /// <summary>
    /// Reflects only the most recently entered collision; exiting does not clear it.
    /// </summary>
    public bool isstair; 
    public bool ishigh; 
    public bool isstairnear; 
    public bool iscanmove; 
    /// <summary>
    /// Also means "within 0.75 units vertically", but the last object in the scan decides it, while
    /// any object can set ishight.
    /// </summary>
    public bool ishuipin;
    /// <summary>
    /// True while touching an object tagged "stair" or "clound", cleared when leaving either;
    /// checklow needs it.
    /// </summary>
    public bool IsStair;
    /// <summary>
    /// Recomputed every active frame in Update.
    /// </summary>
    public bool ischeckwall;
    /// <summary>
    /// Force checksum pushes the player with on each physics step of the attack animation.
    /// </summary>
    public float forcex;
    public float forcey;
    /// <summary>
    /// Length of the upward tile rays from left and right used to set isready.
    /// </summary>
    public float jumpdistance;
    public float attackforce;
    /// <summary>
    /// Radius of the player-layer scan in Attack.
    /// </summary>
    public float attackdistance;
    /// <summary>
    /// Horizontal and vertical force of the angled jumps; OnCollisionStay2D overwrites angley
    /// according to the surface being touched.
    /// </summary>
    public float anglex;
    public float angley;
    /// <summary>
    /// Scratch values for checkangle: absolute offsets to the target and their two ratios.
    /// </summary>
    private float offsetx;
    private float offsety;
    private float ratioxy;
    private float ratioyx;
    /// <summary>
    /// Prefabs spawned at groundpoint by the public runeff, jumpeff and falleff.
    /// </summary>
    public GameObject runeffect;
    public GameObject jumpeffect; 
    public GameObject falleffect;
    /// <summary>
    /// Activated just before this object is destroyed at the end of the fade.
    /// </summary>
    public GameObject coloregg;
    public float checktime;
    /// <summary>
    /// Sprite opacity: 1 at Start, lowered by fadein, and applied to the sprite by destory each
    /// frame.
    /// </summary>
    public float alpha;
    /// <summary>
    /// Resets per-level state, including static flags that would otherwise carry over from a
    /// previous scene, and caches the components the other methods use.
    /// </summary>
    private void Start()
    {
        isblood = false;
        player.iskey = true;
        // Only objects tagged "tile" at Start are collected, and IgnorePlatForm needs each one to
        // have a Collider2D.
        platform = GameObject.FindGameObjectsWithTag("tile");
        // Starting at -1 makes the counter text read "4 / 4"; the level-end branch in Update fires
        // when the count reaches 3.
        explisionforce.cucumbersum = -1f;
        alpha = 1f; 
        explisionforce.cum = true;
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
        speed = CurrentSpeed;
    }
    public bool ismove;
    [Header("Array")]
    private GameObject[] platform;
    /// <summary>
    /// Runs only while the level is unfinished and player.iskey is set. The sensing methods run
    /// first so that the flags they set decide the jump, run and walk branches later in the same
    /// frame.
    /// </summary>
    private void Update()
    {
        if (explisionforce.cucumbersum != 3&&player.iskey)
        {
            // Example: cucumbersum -1 shows "4 / 4", and cucumbersum 2 shows "1 / 4".
            txt.text = (3-explisionforce.cucumbersum).ToString()+" / 4";
            checkdead();
            // explisionforce.cum must be true and the death animation flag off; the dead coroutine
            // sets cum back to true after 2 s.
            if (explisionforce.cum&&!ani.GetBool("dead"))
            {
                // Player attack and movement release run only when no settled target is in the
                // check circle.
                if (!isjump)
                {
                    Attack();
                    check();
                }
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
                // Probes for a stair within 1.25 units and an enemy-layer object within 4 units of
                // the body centre.
                Collider2D stair = Physics2D.OverlapCircle(transform.position, 1.25f, LayerMask.GetMask("stair"));
                Collider2D enemy = Physics2D.OverlapCircle(transform.position, 4f, LayerMask.GetMask("enemy"));
                // ischeckwall is false only when both probes hit, bomb.isstair is set and the
                // enemy is not "off"; any other case makes it true.
                if (enemy!=null&&stair!=null&&bomb.isstair&&enemy.gameObject.tag!="off")
                {
                    ischeckwall = false;
                }
                else
                {
                    ischeckwall = true;
                }
                // Small 0.15-radius probes at each eye detect stair contact on either side.
                Collider2D lefteyec = Physics2D.OverlapCircle(lefteye.position, 0.15f, LayerMask.GetMask("stair"));
                Collider2D righteyec = Physics2D.OverlapCircle(righteye.position, 0.15f, LayerMask.GetMask("stair"));
                // isstairnear ends true only when an enemy is within 4 units, an eye touches a
                // stair, that enemy is not "off" and bomb.isstair is set; every other path clears
                // it.
                if (enemy!=null)
                {
                    if (lefteyec!=null||righteyec!=null)
                    {
                        if (enemy.gameObject.tag!="off"&&bomb.isstair)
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
                // StartCoroutine is called on each frame these conditions hold, so several jump
                // coroutines can overlap while they wait out their 0.5 s.
                if (isbegin && isjump && !isnear && isdelay && !ishight) 
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine("jump");
                }
                // Run is used for targets that are neither level (ishight) nor below (islow) and
                // away from stairs, and only outside blow, jump and drop-through lockouts.
                if (iscontinue && !isnear && !ishight && isjump && isdelay && isdowntomove && !islow && !isstairnear)  
                {
                    Debug.Log("runing");
                    speed = CurrentSpeed;
                    run();
                }
                // Walk handles a target roughly level with this object (ishight and ishuipin both
                // true).
                if (isdelay && ishight && iscontinue && !isnear && isjump && isdowntomove && ishuipin)
                {
                        speed = CurrentSpeed;
                        walk();
                }
            }
        }
        else if(explisionforce.cucumbersum == 3)
        {
            // Called every frame after the count reaches 3, so the fade advances until destory
            // removes the object; scene build index 25 is excluded.
            if(SceneManager.GetActiveScene().buildIndex != 25&& player.iskey)
            {
                destory();
            }
        }
    }

    /// <summary>
    /// Same guard as Update, minus the explisionforce.cum check, which sits in the condition here;
    /// these checks apply physics forces, so they run on the physics step.
    /// </summary>
    private void FixedUpdate()
    {
        if (explisionforce.cucumbersum != 3 && !ani.GetBool("dead")&&player.iskey&&explisionforce.cum)
        {
            checklow(); 
            dis(); 
            // Near stairs, Update's stair logic is left in charge and the wall jump check is
            // skipped.
            if (!isstairnear)
            {
                checkhightwall(); 
            }
            // Waits until the idle animation is at least 15% played, so a drop-through is not
            // triggered the instant the object returns to idle.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime>=0.15f)
                {
                    checkheadbomb(); 
                }
            }
            // Pushes the player only on steps where the attack animation state is playing.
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
    /// Lowers alpha by half of each frame's deltaTime until it reaches 0. Starting from 1 that
    /// takes about 2 seconds, for example about 120 frames at 60 fps.
    /// </summary>
    IEnumerator fadein()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        while (alpha>0)
        {
            alpha -= (Time.deltaTime/2);
            yield return new WaitForSeconds(0f);
        }
    }

    /// <summary>
    /// The test is true once alpha is below 0.01, including negative values from the last fade
    /// step, so coloregg appears and the object is destroyed on that frame.
    /// </summary>
    private void destory()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        if (alpha-0f<0.01f)
        {
            coloregg.SetActive(true);
            Destroy(this.gameObject);
        }
        // destory runs every frame, so only the first call starts the fade coroutine.
        if (!isfade)
        {
            isfade = true;
            StartCoroutine(fadein());
        }
    }
    /// <summary>
    /// While the "dead" bool is set the blow animation and warning stay off; the isdead latch keeps
    /// a single recovery coroutine.
    /// </summary>
    private void checkdead()
    {
        if (ani.GetBool("dead"))
        {
            ani.SetBool("blow", false);
            warn.SetActive(false);
            if (!isdead)
            {
                isdead = true;
                StartCoroutine(dead());
            }
        }
    }

    /// <summary>
    /// After 2 s the death flag clears and explisionforce.cum is set, so Update's main branch
    /// resumes.
    /// </summary>
    IEnumerator dead()
    {
        yield return new WaitForSeconds(2f);
        ani.SetBool("dead", false);
        isdead = false;
        explisionforce.cum = true;
    }

    /// <summary>
    /// When a target is below (islow) and this object stands on a stair or cloud, jumps diagonally
    /// toward the target's side.
    /// </summary>
    private void checklow()
    {
        Collider2D stair = Physics2D.OverlapCircle(groundpoint.position, 0.5f, LayerMask.GetMask("stair"));
        if (islow && IsStair)
        {
            // islow comes from the larger check circle, so olist may be empty.
            Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, 4f, LayerMask.GetMask("enemy"));
                // StartCoroutine runs the jump coroutine up to its first yield at once, so ischeck
                // is already false when the second test runs and at most one jump starts per call.
                // A target at exactly the same x matches neither test.
                if (ischeck && olist.Length != 0 && olist[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f && olist[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f && olist[0].gameObject.transform.position.x < transform.position.x && olist[0].gameObject.tag != "off")
                {
                    StartCoroutine(leftAngleJump());
                }
                if (ischeck && olist.Length != 0 && olist[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f && olist[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f && olist[0].gameObject.transform.position.x > transform.position.x && olist[0].gameObject.tag != "off")
                {
                    StartCoroutine(rightAngleJump());
                }
        }
        else
        {
            return;
        }
    }


    /// <summary>
    /// Drops through the platform when a still target is more than 1 unit below at a steep angle
    /// (isdown) and neither this object nor bomb.isstair is on a stair; either facing leads to the
    /// same drop.
    /// </summary>
    private void checkheadbomb()
    {
        RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, Vector2.up, 2f, LayerMask.GetMask("enemy"));
        Collider2D coll = Physics2D.OverlapCircle(transform.position, 4f, LayerMask.GetMask("enemy"));
        if (coll != null)
        {
            // checkangle must run first because the isdown test below reads the flag it sets.
            checkangle(coll.gameObject);
            if (!isstair && isdown && coll.gameObject.GetComponent<Rigidbody2D>().velocity.y > -0.001f && coll.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0.001f && transform.position.y - coll.gameObject.transform.position.y > 1f && !bomb.isstair)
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
            ishead = false;
            ani.SetFloat("speed", 0);
        }
    }

    /// <summary>
    /// Turns off this collider for 0.1 s while pushing down with a force of 240, so the body falls
    /// through the floor, then turns it back on. isdowntomove stays false for 1.1 s in total to
    /// block run and walk.
    /// </summary>
    IEnumerator ignore(GameObject g)
    {
        isdowntomove = false;
        col.enabled = false; 
        rig.AddForce(-Vector2.up * 240f);
        ani.SetFloat("down", rig.velocity.y);
        yield return new WaitForSeconds(0.1f); 
        col.enabled = true; 
        ani.SetFloat("speed", 0);
        yield return new WaitForSeconds(1f); 
        isdowntomove = true;      
    }
    /// <summary>
    /// Starts the blow sequence when a target is near (isnear), this body is not moving right
    /// faster than 0.1, the eye ray in the facing direction hits a non-"off" target within 5 units,
    /// and the nearest scanned target is vertically still.
    /// </summary>
    private void PickBomb()
    {
        // flipX false faces left (the movement code sets flipX true for targets to the right), so
        // the left-eye ray pairs with flipX false and the right-eye ray with flipX true.
        RaycastHit2D lefteyehit = Physics2D.Raycast(lefteye.position, -Vector2.right, 5, LayerMask.GetMask("enemy"));
        RaycastHit2D righteyehit = Physics2D.Raycast(righteye.position, Vector2.right, 5, LayerMask.GetMask("enemy"));
        Collider2D[] olist = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));     
                if (isnear && rig.velocity.x <= 0.1f && lefteyehit.collider != null && sp.flipX == false&&lefteyehit.collider.gameObject.tag!="off" && olist.Length != 0 && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                {
                    speed = 0;
                    ani.SetFloat("speed", 0);
                    warn.SetActive(true);
                    // triger is started again on each frame these conditions still hold.
                    StartCoroutine(triger());
                }
                else if (isnear && rig.velocity.x <= 0.1f && righteyehit.collider != null && sp.flipX == true&& righteyehit.collider.gameObject.tag != "off" && olist.Length != 0 && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f) 
                {
                    speed = 0;
                    ani.SetFloat("speed", 0);
                    warn.SetActive(true);
                    StartCoroutine(triger());
                }
                else
                {
                    // Any frame without a blow target restores the normal speed.
                    speed = CurrentSpeed;
                }
    }
    /// <summary>
    /// isdelay stays false for 1.25 s, which holds every movement branch, and iseat is true only
    /// from 0.75 s to 1.25 s.
    /// </summary>
    IEnumerator triger()
    {
        ani.SetBool("blow", true);
        isdelay = false; 
        yield return new WaitForSeconds(0.75f);
        iseat = true;
        yield return new WaitForSeconds(0.5f);
        iseat = false;
        ani.SetFloat("speed", 0);
        isdelay = true;
    }
    /// <summary>
    /// Acts on the first collider in radius and requires it to have an Animator. With none in range
    /// it only stops the blow animation, and a target already "off" is left alone.
    /// </summary>
    public void pick()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));      
        if (colliders.Length == 0)
        {
            ani.SetBool("blow", false);
            return;
        }
        if (!colliders[0].GetComponent<Animator>().GetBool("off")&&colliders[0].gameObject.tag!="off")
        {
            colliders[0].GetComponent<Animator>().SetBool("off", true);
            colliders[0].GetComponent<Animator>().SetBool("borm", false);
            // The Animator returns the value just set, so this test passes and De starts right
            // after the "off" flag is set.
            if (colliders[0].GetComponent<Animator>().GetBool("off"))
            {
                StartCoroutine(De(colliders[0].gameObject));
            }   
        }
    }
    /// <summary>
    /// Disables the target's bombdestroy, bomb and explisionforce components and tags it "off",
    /// which every scan here skips. iseat is cleared and iscontinueboom set 2 s later.
    /// </summary>
    IEnumerator De(GameObject g)
    {
        ani.SetBool("blow", false);
        g.gameObject.GetComponent<bombdestroy>().enabled = false;
        g.gameObject.GetComponent<bomb>().enabled = false;
        g.gameObject.GetComponent<explisionforce>().enabled = false;
        // Both the bomb class's static isborm and this class's static isborm are cleared, so the
        // change is visible to every instance.
        bomb.isborm = false;
        g.gameObject.GetComponent<bomb>().IsBorm = false;
        isborm = false;
        g.gameObject.tag = "off";
        isanimation = false;
        yield return new WaitForSeconds(2f);
        iseat = false;
        iscontinueboom = true;
    }

    /// <summary>
    /// Takes the facing from the first collider in the list. The exact vertical-velocity test means
    /// isnear is set only while the body rests on ground.
    /// </summary>
    private void checkdis() 
    {
        Collider2D[] olist = Physics2D.OverlapCircleAll(groundpoint.position,radius, LayerMask.GetMask("enemy"));      
        for (int i = 0; i < olist.Length; i++)                                                                        
        {
            if (olist[i].gameObject.tag!="off"&&rig.velocity.y==0)
            {
                isnear = true;
                ani.SetFloat("speed", 0);
                float x = olist[0].transform.position.x - transform.position.x; 
                if (x > 0.1f)
                {
                    sp.flipX = true;
                }
                else
                {
                    sp.flipX = false;
                }
            }
            if (olist[i].gameObject.tag == "off")  
            {
                warn.SetActive(false);
            }
        }
        if (olist.Length == 0)
        {
            isnear = false; 
            warn.SetActive(false);
        }
    }
    /// <summary>
    /// The local array col hides the collider field inside this method. Movement keeps y fixed and
    /// moves only x toward the first target at speed per second.
    /// </summary>
    private void walk()  
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, distance, LayerMask.GetMask("enemy"));     
        if (col.Length == 0)
        {
            ani.SetFloat("speed", 0);
            iseat = false;
            return;
        }
        else
        {
            if (col[0].gameObject.tag == "off")
            {
                ani.SetFloat("speed", 0);
                iseat = false;
            }
            else
            {
                if (!col[0].GetComponent<Animator>().GetBool("off") && col[0].gameObject.tag != "off" 
                    && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y>=-0.000001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.000001f)
                {
                    // Motion starts only from idle after 15% of that animation. On later frames
                    // the animator's speed of 1 keeps the block at the end moving.
                    if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                    {
                        if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime>=0.15f)
                        {
                            isanimation = true;
                            ani.SetFloat("speed", 1);
                            ani.SetBool("attack", false);
                            if (col[0].transform.position.x - transform.position.x > 0.1f)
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
        }
        if (ani.GetFloat("speed") == 1)
        {
            ani.SetFloat("speed", 1);
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(col[0].transform.position.x, transform.position.y, 0), speed * Time.deltaTime);
            // Example: a target 0.05 units to the right is inside the 0.1 dead zone, so flipX
            // becomes false and the sprite faces left.
            if (col[0].transform.position.x - transform.position.x > 0.1f)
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
    /// Returns the unit vector from the transform to the target and keeps both the raw and normalized vectors in fields.
    /// </summary>
    private Vector2 direction(Transform from, GameObject target)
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
    /// After 0.25 s pushes Player with an impulse of force along the unit vector from this object
    /// to the player.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.25f);
        pushdir = direction(transform, Player); 
        Player.GetComponent<Rigidbody2D>().AddForce(pushdir * force,ForceMode2D.Impulse); 
    }
    /// <summary>
    /// Runs every active frame. Turning collisions off for each nearby enemy-layer collider lets
    /// targets overlap this body, and this method does not turn them back on.
    /// </summary>
    private void ignore()
    {
        Collider2D[] olist = Physics2D.OverlapCircleAll(transform.position, itemradius, LayerMask.GetMask("enemy")); ;
        foreach (Collider2D collider in olist)
        {
            Physics2D.IgnoreCollision(collider, col, true);
        }
    }
    private void CheckBombVelocity()
    {
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        {
            if (olist.Length != 0)
            {
                if (olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y == 0)
                {
                    isvertical = true;
                }
            }
        }
    }

    /// <summary>
    /// Forces the animator speed to 0 when the check circle is empty or holds any "off" object; run
    /// or walk later in the same frame can set it back to 1.
    /// </summary>
    private void AnimationInAnytime() 
    {
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (olist.Length==0)
        {
            ani.SetFloat("speed", 0);
        }
        else
        {
            for (int i = 0; i < olist.Length; i++)
            {
                if (olist[i].gameObject.tag=="off")  
                {
                    ani.SetFloat("speed", 0);
                }
            }        
        }
    }
    /// <summary>
    /// Makes the tiles one-way. Example: at velocity.y 2 the body passes through every tile, and at
    /// 0 or -3 it collides with them again.
    /// </summary>
    private void IgnorePlatForm() 
    {
        foreach (GameObject g in platform)  
        {
            if (rig.velocity.y > 0) 
            {
                Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), true);
            }
            else if (rig.velocity.y <= 0) 
            {
                Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), false);
            }
        }
    }
    public void runeff()
    {
        Instantiate(runeffect,groundpoint.position,Quaternion.identity);
    }
    public void jumpeff() 
    {
        Instantiate(jumpeffect,groundpoint.position,Quaternion.identity);
    }
    public void falleff()
    {
        Instantiate(falleffect,groundpoint.position,Quaternion.identity);
    }
    /// <summary>
    /// gravityScale is set to 6 in both branches. ischeckenemy becomes true when the ground ray
    /// under the leading foot (LeftGround when facing left, RightGround when facing right) misses
    /// while the run or pick animation bool is set, marking a ledge ahead.
    /// </summary>
    private void Gravatity()  
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
        RaycastHit2D groundhit = Physics2D.Raycast(groundpoint.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D groundleft = Physics2D.Raycast(LeftGround.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D groundright = Physics2D.Raycast(RightGround.position, -transform.up, groundradius, tilelaymask);
        if (groundhit.collider==null)
        {
            rig.gravityScale = 6;
            ischeckenemy = false;
        }
        else
        {
            ani.SetFloat("up", rig.velocity.y);
            Debug.DrawLine(groundpoint.position, groundhit.point, Color.blue);
            rig.gravityScale = 6;
            ischeckenemy = false;
        }
        if (groundleft.collider==null)
        {
            if (ani.GetBool("run") || ani.GetBool("pick"))
            {
                if (sp.flipX==false)
                {
                    ischeckenemy = true;
                }
            }
        }
        if (groundright.collider==null)
        {
            if (ani.GetBool("run") || ani.GetBool("pick"))
            {
                if (sp.flipX==true)
                {
                    ischeckenemy = true;
                }
            }
        }
    }
    /// <summary>
    /// Classifies each scanned target's height relative to this object, and later colliders in the
    /// list overwrite flags set by earlier ones.
    /// </summary>
    private void CheckBombHight()
    {
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (olist.Length == 0)
        {
            ishight = false;
            islow = false;
            ishigh = false;
        }
        else
        {
            for (int i = 0; i < olist.Length; i++)
            {
                // Example: a target 0.5 above sets ishight and ishuipin. One 2 above sets ishigh
                // and clears ishight, islow and ishuipin. One 2 below leaves ishight unchanged,
                // sets islow and clears ishuipin.
                if (Mathf.Abs(olist[i].transform.position.y - transform.position.y)<0.75f && olist[i].gameObject.tag!="off") 
                {
                    ishight = true;
                }
                else if (olist[i].transform.position.y > transform.position.y && olist[i].gameObject.tag!="off")
                {
                    ishight = false;
                    ishigh = true;
                    islow = false;
                }
                if (transform.position.y - olist[i].gameObject.transform.position.y > 0.1f && olist[i].gameObject.tag!="off")
                {
                    islow = true;
                }   
                if (Mathf.Abs(olist[i].transform.position.y - transform.position.y) < 0.1f && olist[i].gameObject.tag!="off")
                {
                    islow = false;
                    ishigh = false;
                } 
                if (Mathf.Abs(olist[i].transform.position.y - transform.position.y) < 0.75f && olist[i].gameObject.tag != "off")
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
    /// Update calls this only while isjump is true, which CheckAroundIsExist sets only when this
    /// same circle is non-empty, so olist[0] exists. Example: a target 3 right and 0.5 up gives an
    /// angle of about 9.5 degrees, so isforbiden is false and the object turns right and runs.
    /// </summary>
    private void run() 
    {
        RaycastHit2D groundhit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        {
            checkangle(olist[0].gameObject);
            // A run starts only from idle after 15% of that animation, and only when the target is
            // at least 1.5 units away horizontally, outside the steep zone and vertically still.
            if (!isforbiden && olist[0].transform.position.x - transform.position.x >= 1.5f && olist[0].gameObject.tag != "off"
                && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
            // While the run animation plays, moves 1 speed-unit per second toward the target until
            // the gap drops below 1.5.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && olist[0].transform.position.x - transform.position.x >= 1.5f && olist[0].gameObject.tag != "off")
            {
                speed = CurrentSpeed; 
                ani.SetFloat("speed", 1);
                transform.Translate(Vector3.right * speed * Time.deltaTime);
            }

            if (!isforbiden && transform.position.x - olist[0].transform.position.x >= 1.5f && olist[0].gameObject.tag != "off"
                && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && transform.position.x - olist[0].transform.position.x >= 1.5f && olist[0].gameObject.tag != "off")
            {
                speed = CurrentSpeed; 
                ani.SetFloat("speed", 1);
                transform.Translate(Vector3.left * speed * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// Only the head ray on the facing side matters (left when flipX is true, right otherwise):
    /// isready is true when that ray finds no tile within jumpdistance. The target's side does not
    /// change the result, and a target at exactly the same x or an empty scan leaves isready
    /// unchanged.
    /// </summary>
    private void CheckHeadIsPlatForm() 
    {
        RaycastHit2D lefthead = Physics2D.Raycast(left.position, left.up, jumpdistance, tilelaymask);
        RaycastHit2D righthead = Physics2D.Raycast(right.position, right.up, jumpdistance, tilelaymask);
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D col in olist)
        {
            if (sp.flipX == true && lefthead.collider == null && col.gameObject.transform.position.x > transform.position.x) 
            {
                isready = true;
            }
            else if (sp.flipX == true && lefthead.collider == null && col.gameObject.transform.position.x < transform.position.x)     
            {
                isready = true;
            }
            else if (sp.flipX == true && lefthead.collider != null && col.gameObject.transform.position.x < transform.position.x) 
            {
                isready = false;
            }
            else if (sp.flipX == true && lefthead.collider != null && col.gameObject.transform.position.x > transform.position.x) 
            {
                isready = false;  
            }
            if (sp.flipX == false && righthead.collider == null && col.gameObject.transform.position.x > transform.position.x) 
            {
                isready = true;
            }
            else if (sp.flipX == false && righthead.collider == null && col.gameObject.transform.position.x < transform.position.x)    
            {
                isready = true;
            }
            else if (sp.flipX == false && righthead.collider != null && col.gameObject.transform.position.x < transform.position.x) 
            {
                isready = false;
            }
            else if (sp.flipX == false && righthead.collider != null && col.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;  
            }
        }
    }

    /// <summary>
    /// isjump and iscanattack are cleared only when the circle is empty; a non-empty circle of
    /// "off" or moving objects leaves them as they were.
    /// </summary>
    private void CheckAroundIsExist() 
    {
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        for (int i = 0; i < olist.Length; i++)
        {
            if (olist[i].gameObject.tag != "off" && olist[i].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && olist[i].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
            {
                isjump = true;
            }
            if (olist[i].gameObject.tag != "off")
            {
                iscanattack = true;
            }
        }
        if (olist.Length == 0)
        {
            isjump = false; 
            iscanattack = false; 
        }
    }
    /// <summary>
    /// Despite the name, this looks at the first enemy-layer target: a still target above starts
    /// wait1, while one below with no ground under this object starts wait2. A new coroutine starts
    /// on each such frame.
    /// </summary>
    private void checkplayer() 
    {
        RaycastHit2D groundhit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));     
        if (olist.Length != 0)
        {
            if (olist[0].transform.position.y > transform.position.y && olist[0].GetComponent<Rigidbody2D>().velocity.y == 0)
            {
                StartCoroutine(wait1());
            }
            else if (olist[0].transform.position.y < transform.position.y && olist[0].GetComponent<Rigidbody2D>().velocity.y == 0 && groundhit.collider == null)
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
    /// <summary>
    /// isoffset means the vertical gap is at least the horizontal one. With the first target within
    /// 1.5 units to the right it jumps right, and within 1.5 to the left it jumps left. At equal x
    /// the right jump wins, because it clears ischeck before the left test.
    /// </summary>
    private void JumpOrNot()
    {
        RaycastHit2D groundhit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (isoffset && ischeck && olist.Length != 0 && olist[0].gameObject.transform.position.x - transform.position.x <= 1.5f && olist[0].gameObject.transform.position.x - transform.position.x >= 0
            && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
        if (isoffset && ischeck && olist.Length != 0 && transform.position.x - olist[0].gameObject.transform.position.x <= 1.5f && transform.position.x - olist[0].gameObject.transform.position.x >= 0
            && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
        // When standing on ground, the run animation is stopped whether or not a jump started.
        if (groundhit.collider != null)
        {
            ani.SetFloat("speed", 0);
        }
    }
    /// <summary>
    /// Holds still for 0.5 s, re-reads the angle, then lets JumpOrNot decide. The null check relies
    /// on Unity's overloaded equality, which reports a destroyed target as null.
    /// </summary>
    IEnumerator jump() 
    {
        Collider2D[] colls = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (colls.Length != 0)
        {
            if (colls[0].gameObject.transform.position.x - transform.position.x <= 1.5f && colls[0].gameObject.transform.position.x - transform.position.x >= 0)
            {
                ani.SetFloat("speed", 0);
                speed = 0;
                yield return new WaitForSeconds(0.5f);
                if (colls[0] == null)
                {
                    yield break;
                }
                checkangle(colls[0].gameObject);
                JumpOrNot(); 
            }
            if (transform.position.x - colls[0].gameObject.transform.position.x <= 1.5f && transform.position.x - colls[0].gameObject.transform.position.x >= 0)
            {
                ani.SetFloat("speed", 0);
                speed = 0;
                yield return new WaitForSeconds(0.5f);
                if (colls[0] == null)
                {
                    yield break;
                }
                checkangle(colls[0].gameObject);
                JumpOrNot();
            }
        }
    }
    /// <summary>
    /// Applies the upward force once, with the same 1 s lockout of ischeck and iscontinue as the
    /// angled jumps.
    /// </summary>
    IEnumerator VerticalJump() 
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        rig.AddForce(Vector2.up * forcey);   
        ischeck = false;
        yield return new WaitForSeconds(1f);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }
    /// <summary>
    /// AddForce here is applied once, so the jump height depends on the size of angley, which the
    /// current surface sets. For 1 s ischeck blocks new jumps and iscontinue blocks running, and
    /// islow is cleared at the end.
    /// </summary>
    IEnumerator rightAngleJump()  
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        sp.flipX = true;
        rig.AddForce(new Vector2(anglex,angley));
        ischeck = false;
        yield return new WaitForSeconds(1f);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }
    /// <summary>
    /// Mirror of rightAngleJump: faces left and pushes with -anglex.
    /// </summary>
    IEnumerator leftAngleJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false; 
        sp.flipX = false;
        rig.AddForce(new Vector2(-anglex,angley));
        ischeck = false;
        yield return new WaitForSeconds(1f);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }
    /// <summary>
    /// ratioxy and ratioyx are the horizontal/vertical and vertical/horizontal ratios; atan gives the angle in
    /// degrees. Example: offsetx=1, offsety=1 gives 45 degrees, so isoffset and isturnleft are set and isdown
    /// is too (above 40).
    /// </summary>
    private void checkangle(GameObject A) 
    {
        offsetx = Mathf.Abs(A.transform.position.x - transform.position.x);
        offsety = Mathf.Abs(A.transform.position.y - transform.position.y);
        // If the bomb is exactly level, offsety is 0 and ratioxy is infinite, giving 90 degrees; if both are
        // 0, ratioxy and ratioyx are NaN and every comparison is false.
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
        // Example: offsetx 0.2 and offsety 3 give atan(15), about 86.2 degrees, so isforbiden and
        // isdown are set, isturn and isturnleft are cleared, and isoffset is set.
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
    /// Short 1.25-unit eye rays against the stair layer start an angled jump toward the target's
    /// side when a stair is in the way, the target is not level and bomb.isstair is set.
    /// </summary>
    private void checkhightwall()
    {
        RaycastHit2D lefteyehit = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D righteyehit = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (olist.Length != 0)
        {
            Debug.DrawLine(lefteye.position, lefteyehit.point, Color.red);
            Debug.DrawLine(righteye.position, righteyehit.point, Color.red);
            if (olist[0].transform.position.x < transform.position.x)
            {
                if ((lefteyehit.collider != null || righteyehit.collider != null) && bomb.isstair && ischeck && isjump && !ishight && olist[0].gameObject.tag!="off")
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
                if ((lefteyehit.collider != null || righteyehit.collider != null) && bomb.isstair && ischeck && isjump && !ishight && olist[0].gameObject.tag!="off")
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
    /// An eye touching a stair starts a jump away from that side: the left eye jumps right and the
    /// right eye jumps left. If both touch, only the right jump starts, since it clears ischeck,
    /// and rightAngleJump sets flipX to true right after this line clears it.
    /// </summary>
    private void dis()
    {
        Collider2D lefteyec = Physics2D.OverlapCircle(lefteye.position, 0.15f, LayerMask.GetMask("stair"));
        Collider2D righteyec = Physics2D.OverlapCircle(righteye.position, 0.15f, LayerMask.GetMask("stair"));
        Collider2D[] olist = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (olist.Length != 0)
        {
            if (lefteyec != null && ischeck && bomb.isstair && isjump && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f && olist[0].gameObject.tag != "off")
            {
                sp.flipX = false;
                ani.SetFloat("speed", 0);
                StartCoroutine(rightAngleJump());
            }
            if (righteyec != null && ischeck && bomb.isstair && isjump && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && olist[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f && olist[0].gameObject.tag != "off")
            {
                sp.flipX = false;
                ani.SetFloat("speed", 0);
                StartCoroutine(leftAngleJump());
            }
        }
    }
    /// <summary>
    /// Starts an attack when a "player"-tagged object is within attackdistance and Player is within
    /// 0.5 vertically, alive, and not flagged ishudun or iswudi. The facing and height tests use
    /// the Player field, not the collider found.
    /// </summary>
    private void Attack()
    {
        Collider2D[] colls = Physics2D.OverlapCircleAll(transform.position, attackdistance, LayerMask.GetMask("player"));
        if (colls.Length!=0 && !isattacking)
        {
            if (!Player.GetComponent<Animator>().GetBool("dead")
                && !player.ishudun && !player.iswudi && colls[0].gameObject.tag == "player" 
                && Mathf.Abs(transform.position.y - Player.gameObject.transform.position.y) < 0.5f)
            {
                Player.GetComponent<Animator>().SetFloat("speed", 0);
                ani.SetFloat("speed", 0);
                isattacking = true;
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
    /// <summary>
    /// The attack animation and the isout knockback window last 0.5 s, followed by a 4 s cooldown
    /// before isattacking clears and speed is restored.
    /// </summary>
    IEnumerator ti() 
    {
        ani.SetBool("attack", true);
        isout = true;
        isattack = true;
        yield return new WaitForSeconds(0.5f);
        ani.SetBool("attack", false);
        isout = false;
        yield return new WaitForSeconds(4f);
        isattack = false;
        isattacking = false;
        speed = CurrentSpeed;
    }
    /// <summary>
    /// Public: counts a hit on the shared counters, freezes and kills the player, and requests a
    /// camera shake.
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
    /// <summary>
    /// Gives the player control back once no attack is active or the player is flagged iswudi.
    /// </summary>
    private void check()
    {
        if (!isattack||player.iswudi)
        {
            player.iscanmove = true;
        }
    }
    /// <summary>
    /// Each physics step inside the isout window pushes the player along the facing: +x when flipX
    /// is true, -x otherwise.
    /// </summary>
    private void checksum() 
    {
        if (isout && sp.flipX&&!player.iswudi)
        {
            player.iscanmove = false; 
            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(1,0)*forcex);   
        }
        else if (isout && !sp.flipX&&!player.iswudi)
        {
            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * forcex);
        }
    }
    /// <summary>
    /// Sets the angled-jump height per contact surface: 850 on stairs and 650 on clouds, both
    /// marking IsStair, and 1100 on anything else without touching IsStair. With several contacts,
    /// the last callback in a step wins.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag=="stair")
        {
            angley = 850;
            IsStair = true;
        }
        else if(collision.gameObject.tag == "clound")
        {
            angley = 650;
            IsStair = true;
        }
        else
        {
            angley = 1100;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "stair" || collision.gameObject.tag == "clound")
        {
            IsStair = false;
        }
    }
    public Transform leftgound;
    public Transform rightround;
    /// <summary>
    /// Eye points used by the stair probes and rays in Update, PickBomb, checkhightwall and dis.
    /// </summary>
    public Transform lefteye;
    public Transform righteye;
    /// <summary>
    /// Foot points for the ledge rays in Gravatity.
    /// </summary>
    public Transform LeftGround;
    public Transform RightGround;
    public Transform leftwall;
    public Transform rightwall;
}
