/*
 * Drives an enemy that seeks objects on the "enemy" layer (bombs), runs or walks to them, jumps
 * onto stairs and platforms to reach them, then picks them up and throws them; it also strikes and
 * shoves the player at close range. Each frame, Update refreshes sensing flags from overlap
 * circles and raycasts, then chooses between jump, run and walk from those flags, while
 * FixedUpdate starts stair jumps, drops and the attack push. Coroutines set shared bools (isdelay,
 * iscontinue, ischeck, isdowntomove) for fixed times, and the per-frame checks read those bools,
 * so a jump, drop or pick plays out before another move begins. Static fields on this class and on
 * explisionforce, bomb, player and CameraShake link it to other scripts. Once explisionforce.star
 * reaches 3, the sprite fades out and the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Rigidbody2D, Collider2D, Animator and SpriteRenderer on the same object; Start fetches
/// all four with GetComponent. In this class, flipX true means the sprite faces right (+x) and
/// false means it faces left.
/// </summary>
public class starattackbomb : MonoBehaviour
{
    /// <summary>
    /// Shows a counter every frame as (3 - explisionforce.star) + " / 4".
    /// </summary>
    public Text txt;
    private Animator ani;
    private Collider2D col;
    private SpriteRenderer sp;
    private Rigidbody2D rig;
    /// <summary>
    /// Turned on while a pick is starting; hidden on death, when no bomb is within radius of
    /// groundpoint, or when a nearby bomb is tagged "off".
    /// </summary>
    public GameObject warn;
    public GameObject Warning;
    public GameObject Player;
    public GameObject floatr;
    /// <summary>
    /// Working move speed: stops set it to 0, and the movement paths copy CurrentSpeed back into
    /// it, as Start also does.
    /// </summary>
    [SerializeField] private float speed;
    [SerializeField] private float CurrentSpeed;
    /// <summary>
    /// Bomb scan radius used by checkdis (around groundpoint) and by PickBomb and pick (around
    /// transform.position).
    /// </summary>
    [SerializeField] private float radius;
    /// <summary>
    /// Bombs inside this radius have their collisions with this object turned off by ignore().
    /// </summary>
    [SerializeField] private float itemradius;
    /// <summary>
    /// Radius of the bomb scan in walk().
    /// </summary>
    [SerializeField] private float distance;
    [SerializeField] private float playerradius;
    /// <summary>
    /// Scale of the impulse that wait() applies to the player.
    /// </summary>
    [SerializeField] private float force;
    public LayerMask laymask;
    public bool iseat;
    public bool ishurt;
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
    [SerializeField] private float checkradius;
    [Header("other")]
    [SerializeField] private float groundradius;
    [Header("other")]
    [SerializeField] private float groundradius1;
    public LayerMask tilelaymask;
    public LayerMask playermask;
    public LayerMask tilelaymask1;

    //bool
    public static bool isthrow;
    /// <summary>
    /// Static, so every instance shares one value; ti raises isattack for 4.5 seconds and check
    /// reads it to keep the player frozen.
    /// </summary>
    public static bool isattack;
    public static bool ischeckenemy;
    public static bool isblood;
    /// <summary>
    /// Velocity given to a thrown bomb; pick mirrors x to match the facing.
    /// </summary>
    public Vector2 throwdir;
    /// <summary>
    /// Set by checkdis while a non-"off" bomb is within radius and this object is grounded; cleared
    /// only when that scan is empty.
    /// </summary>
    public bool isnear;
    public bool isground;
    public bool isturn;
    public bool isturnleft;
    public bool isvertical;
    public bool isout;
    public bool ishead;
    public bool islow;
    public bool isdown;
    public bool isdowntomove;
    public bool iscanattack;
    public bool isjump;
    /// <summary>
    /// Set or cleared half a second after checkplayer sees a bomb above or below; the jump branch
    /// in Update requires it.
    /// </summary>
    public bool isbegin;
    /// <summary>
    /// isoffset, isturn, isturnleft, isforbiden and isdown are all rewritten by checkangle from the
    /// angle to one bomb.
    /// </summary>
    public bool isoffset;
    /// <summary>
    /// Written by CheckHeadIsPlatForm.
    /// </summary>
    public bool isready;
    /// <summary>
    /// ishight, ishigh, islow and ishuipin are the vertical classification written by
    /// CheckBombHight.
    /// </summary>
    public bool ishight;
    public bool isforbiden;
    /// <summary>
    /// isstair comes from OnCollisionEnter2D; IsStair (below) stays true while a "stair" or
    /// "clound" contact lasts.
    /// </summary>
    public bool isstair;
    public bool ishigh;
    /// <summary>
    /// Computed each Update: true while a bomb is near and an eye touches a stair; it blocks run
    /// and skips checkhightwall.
    /// </summary>
    public bool isstairnear;
    public bool iscanmove;
    public bool ishuipin;
    public bool IsStair;
    public bool ischeckwall;


    /// <summary>
    /// Horizontal force that checksum applies to the player during the attack window.
    /// </summary>
    public float forcex;
    public float forcey;
    /// <summary>
    /// Length of the upward rays in CheckHeadIsPlatForm.
    /// </summary>
    public float jumpdistance;
    public float attackforce;
    /// <summary>
    /// Player-layer radius checked by Attack.
    /// </summary>
    public float attackdistance;
    /// <summary>
    /// Force of the angle jumps; OnCollisionStay2D overwrites angley with 850, 650 or 1250
    /// depending on the surface.
    /// </summary>
    public float anglex;
    public float angley;

    private float offsetx;
    private float offsety;
    /// <summary>
    /// Ratios of the x and y offsets to a bomb; checkangle turns them into angles.
    /// </summary>
    private float ratioxy;
    private float ratioyx;


    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    public GameObject coloregg;
    public float checktime;
    /// <summary>
    /// Sprite opacity for the final fade; Start sets it to 1 and fadein lowers it.
    /// </summary>
    public float alpha;
    bool isfadein;
    bool isdead;
    public bool ismove;

    //array
    [Header("Array")]
    private GameObject[] platform;
    public Transform leftgound;
    public Transform rightround;
    /// <summary>
    /// Origins of the 0.25-radius stair probes, the 1.25-unit stair rays and the 5-unit bomb rays.
    /// </summary>
    public Transform lefteye;
    public Transform righteye;
    /// <summary>
    /// Start points of the edge rays in Gravatity, one on each side.
    /// </summary>
    public Transform LeftGround;
    public Transform RightGround;

    public Transform leftwall;
    public Transform rightwall;

    public static bool isborm=true;
    public static bool iswalk=true;
    public static bool iscontinueboom = true;
    public bool isanimation = true;
    /// <summary>
    /// Cleared while triger runs; jump, run and walk all require it.
    /// </summary>
    public bool isdelay = true;
    /// <summary>
    /// Cleared for 1 second by each angle jump; every jump trigger and the drop in checkheadbomb
    /// require it.
    /// </summary>
    public bool ischeck = true;
    /// <summary>
    /// Cleared for 1 second during jumps; run and walk require it.
    /// </summary>
    public bool iscontinue = true;
    // Start is called before the first frame update
    
    void Start()
    {
        isblood = false;
        // Holds only the "tile" objects that exist when Start runs; IgnorePlatForm toggles
        // collisions against this array.
        platform = GameObject.FindGameObjectsWithTag("tile");
        // star starts at -1, so txt first reads "4 / 4"; the AI block in Update runs until star
        // reaches 3.
        explisionforce.star = -1;
        alpha = 1;
        explisionforce.isstar = true;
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

    // Update is called once per frame
    void Update()
    {
        if(explisionforce.star!=3)
        {
            // Example: with star at 2 the text reads "1 / 4"; the next step, star 3, switches
            // Update to the fade branch.
            txt.text = (3 - explisionforce.star) + " / 4";
            checkdead();
            // isstar is set again by dead(), and the Animator's "dead" bool pauses all sensing and
            // movement until then.
            if(explisionforce.isstar&&!ani.GetBool("dead"))
            {
                // isjump is true once CheckAroundIsExist has seen a resting bomb; the player
                // attack and its release run only while no such bomb is around.
                if(!isjump)
                {
                    Attack();
                    check();
                }
               


                // Order matters: these calls refresh isnear, isjump, isbegin, ishight, islow and
                // ishuipin, and the jump, run and walk choices later in this same frame read them.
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

                // Box looks for a stair within 1.25 units and coll for a bomb within 4 units, both
                // around the object's own position.
                Collider2D Box = Physics2D.OverlapCircle(transform.position, 1.25f, LayerMask.GetMask("stair"));
                Collider2D coll = Physics2D.OverlapCircle(transform.position, 4, LayerMask.GetMask("enemy"));
                // ischeckwall is false only when a stair and a non-"off" bomb are both near and
                // bomb.isstair is set; otherwise it is true.
                if (coll != null && Box != null && bomb.isstair && coll.gameObject.tag != "off")
                {
                   ischeckwall = false;
                }
                else
                {
                    ischeckwall = true;
                }


                // Small probes at each eye; either one touching a stair counts, and isstairnear
                // also needs the bomb within 4 units, not tagged "off", with bomb.isstair set.
                Collider2D ColliderLeftEye = Physics2D.OverlapCircle(lefteye.position,0.25f, LayerMask.GetMask("stair"));
                Collider2D ColliderRightEye = Physics2D.OverlapCircle(righteye.position, 0.25f, LayerMask.GetMask("stair"));
                if (coll != null)
                {

                  
                    if (ColliderLeftEye != null || ColliderRightEye != null)
                    {
                        if (coll.gameObject.tag != "off" && bomb.isstair == true)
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


                // Jump path: a bomb was seen above (isbegin), a resting bomb is in range, there is
                // no pick nearby or under way, and the bomb is not level within 0.75 units.
                if (isbegin == true && isjump && !isnear && isdelay && !ishight)
                {
                    ani.SetBool("run", false);
                    StartCoroutine("jump");
                }
               
                // Run path: the bomb is neither level (ishight) nor below (islow), no jump or drop
                // lock is active, and no stair is at the eyes.
                if (iscontinue == true && !isnear && !ishight && isjump && isdelay && isdowntomove&&!islow &&!isstairnear )
                {
                   Debug.Log("runing");
                    speed = CurrentSpeed;
                   
                    run();
                  
                }
               
                    // Walk path: used instead of run when the bomb is level within 0.75 units
                    // (ishight and ishuipin).
                    if (isdelay && ishight && iscontinue && !isnear && isjump && isdowntomove && ishuipin)
                    {
                        Debug.Log("walking");
                        speed = CurrentSpeed;
                        walk();
                    }

            }

        }
        else if(explisionforce.star==3)
        {


            // Called every frame once the wave ends; only the first call starts the fadein
            // coroutine, and each call draws the shrinking alpha.
            destory();
        }
       


    }
    /// <summary>
    /// Stair and ledge jumps, the head drop and the attack push run here at the physics rate, under
    /// the same gates as the Update AI block.
    /// </summary>
    private void FixedUpdate()
    {

        if (explisionforce.star != 3 && !ani.GetBool("dead") && explisionforce.isstar)
        {
            checklow();

            dis();
            if (!isstairnear)
            {
                checkhightwall();
            }
            // Waiting until 15% of the idle clip has played keeps a drop from starting in the same
            // moment that the object lands in idle.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    checkheadbomb();
                }
            }

           
            // The player is pushed only while the "attack" state plays and no resting bomb is
            // around.
            if (!isjump)
            {
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {


                    checksum();

                }
            }
           
        }


    }
    /// <summary>
    /// Each new contact overwrites isstair, so touching any other object clears it, even if a stair
    /// is still touched.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "stair")
        {
            isstair =true;
        }
        else
        {
            isstair = false;
        }

    }
    /// <summary>
    /// Public setters for iscanmove, paired as begin (false) and end (true).
    /// </summary>
    public void checkismovebegin()
    {
        iscanmove = false;
    }
    public void checkismoveend()
    {
        iscanmove = true;
    }


    /// <summary>
    /// Each frame alpha drops by deltaTime / 2, so it falls from 1 to 0 in about 2 seconds;
    /// WaitForSeconds(0) resumes on the next frame. The colour is set only once here, and destory
    /// applies the falling alpha each frame.
    /// </summary>
    IEnumerator fadein() {

        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        while (alpha>0)
        {
            alpha -= Time.deltaTime /2;

            yield return new WaitForSeconds(0f);
        }
    }

     void destory() {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        // The object is removed as soon as alpha falls below 0.01, before it has to reach exactly
        // 0.
        if(alpha-0<0.01f)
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
    /// Runs every frame before the AI gate; while "dead" is set it keeps the speed parameter at 0
    /// and the warning hidden.
    /// </summary>
    void checkdead()
    {
        if(ani.GetBool("dead"))
        {
            ani.SetFloat("speed", 0);
            warn.SetActive(false);
            // dead() starts once while the "dead" flag is set; after 2 seconds it clears the flag
            // and allows behaviour to resume.
            if (!isdead)
            {
                isdead = true;
                StartCoroutine(dead());
            }
        }


    }

   
    /// <summary>
    /// Setting isstar back to true reopens the gates in Update and FixedUpdate that check it.
    /// </summary>
    IEnumerator dead()
    {


        yield return new WaitForSeconds(2f);
        ani.SetBool("dead", false);
        isdead = false;
        explisionforce.isstar = true;



    }

    /// <summary>
    /// Only while a bomb is below (islow) and a stair or "clound" is touched (IsStair) does this
    /// jump toward a resting bomb within 4 units of point.
    /// </summary>
    void checklow()
    {
        Collider2D boxCollider = Physics2D.OverlapCircle(groundpoint.position, 0.5f, LayerMask.GetMask("stair"));
        if (islow&&IsStair== true)
        {
            Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, 4, LayerMask.GetMask("enemy"));
            if (hits.Length != 0)
            {
                if (ischeck)
                {
                    // The left and right tests both read ischeck; StartCoroutine runs
                    // leftAngleJump up to its first yield, which clears ischeck, so only one jump
                    // can start per call.
                    if (hits[0].GetComponent<Rigidbody2D>().velocity.y > -0.001 && hits[0].GetComponent<Rigidbody2D>().velocity.y < 0.001 && hits[0].gameObject.transform.position.x < transform.position.x && hits[0].gameObject.tag!="off")
                    {
                        StartCoroutine(leftAngleJump());

                    }
                }

                if (ischeck)
                {
                    if (hits[0].GetComponent<Rigidbody2D>().velocity.y > -0.001 && hits[0].GetComponent<Rigidbody2D>().velocity.y < 0.001 && hits[0].gameObject.transform.position.x > transform.position.x && hits[0].gameObject.tag != "off")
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
    /// Drops through the floor toward a bomb below: it needs a steep angle (isdown, over 40° from
    /// horizontal), more than 1 unit of height above a resting bomb, and no stair contact on either
    /// side.
    /// </summary>
    void checkheadbomb()
    {

        RaycastHit2D ray = Physics2D.Raycast(checkpoint.position, Vector2.up, 2, LayerMask.GetMask("enemy"));
        Collider2D coll = Physics2D.OverlapCircle(transform.position, 4, LayerMask.GetMask("enemy"));
        if (coll != null)
        {
            checkangle(coll.gameObject);
            if (!isstair && isdown && ischeck && coll.gameObject.GetComponent<Rigidbody2D>().velocity.y > -0.001 && coll.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0.001 && transform.position.y - coll.gameObject.transform.position.y > 1f && !bomb.isstair)
            {
               
                // The two branches do the same thing and together cover both facings, so exactly
                // one runs.
                if (sp.flipX && ischeck)
                {
                    ani.SetFloat("speed", 0f);
                    StartCoroutine(ignore(coll.gameObject));
                }
                if (!sp.flipX && ischeck)
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine(ignore(coll.gameObject));
                }
            }

        }
        else
        {
            // Reached only when no bomb is within 4 units at all.
            ishead = false;
            ani.SetBool("idle",false);
        }




    }
    /// <summary>
    /// The own collider is off for 0.1 seconds while a 240 downward force pulls the object through
    /// the platform; isdowntomove then blocks run and walk for 1 more second.
    /// </summary>
    IEnumerator ignore(GameObject g)
    {
        isdowntomove = false;
        col.enabled = false;
        rig.AddForce(-Vector2.up * 240);
        ani.SetFloat("down", rig.velocity.y);
        yield return new WaitForSeconds(0.1f);

        col.enabled = true;
        ani.SetFloat("speed", 0);

        yield return new WaitForSeconds(1f);
        isdowntomove = true;
    }
    /// <summary>
    /// Starts a pick when a bomb is near, the object has almost stopped horizontally (velocity x ≤
    /// 0.1), a 5-unit eye ray on the facing side hits a bomb that is not "off", and the nearest
    /// scanned bomb is resting.
    /// </summary>
    void PickBomb()
    {



        RaycastHit2D left1 = Physics2D.Raycast(lefteye.position, -Vector2.right, 5, LayerMask.GetMask("enemy"));
        RaycastHit2D right1 = Physics2D.Raycast(righteye.position, Vector2.right,5, LayerMask.GetMask("enemy"));
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        // Facing left (flipX false) uses the left eye ray; the block below mirrors this with the
        // right eye ray.
        if (isnear == true && rig.velocity.x <= 0.1f && left1.collider != null && !sp.flipX && left1.collider.gameObject.tag != "off")
        {
            // hits is filled with a different radius than the rays use, so it may be empty even
            // when a ray hits; it is checked before hits[0] is read.
            if (hits.Length != 0 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001)
            {
                speed = 0;
                ani.SetFloat("speed", 0);


                warn.SetActive(true);
                StartCoroutine(triger());
                return;
            }

        }
        if (isnear == true && rig.velocity.x <= 0.1f && right1.collider != null && sp.flipX && right1.collider.gameObject.tag != "off")
        {
            if (hits.Length != 0 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001)
            {
                speed = 0;
                ani.SetFloat("speed", 0);

                warn.SetActive(true);
                StartCoroutine(triger());
                return;
            }

        }
        // Any frame in which no pick starts puts the speed back to CurrentSpeed.
        speed = CurrentSpeed;







    }




    /// <summary>
    /// Timeline: at 0 s the attack plays and isdelay blocks movement; iseat is true from 0.75 s to
    /// 1.25 s; at 1.25 s the speed parameter is zeroed and movement is allowed again.
    /// </summary>
    IEnumerator triger()
    {
        
        ani.SetBool("attack", true);
        isdelay = false;
        yield return new WaitForSeconds(0.75f);
        iseat = true;
        yield return new WaitForSeconds(0.5f);
        iseat = false;
        ani.SetFloat("speed", 0f);
        isdelay = true;




    }

    /// <summary>
    /// Public, so other code can trigger the throw; with no bomb in radius it only ends the attack
    /// animation.
    /// </summary>
    public void pick()
    {
       
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        if (hits.Length == 0)
        {
            ani.SetBool("attack", false);
            return;
        }

        // The bomb is skipped if its Animator "off" bool is set or it is tagged "off".
        if (!hits[0].GetComponent<Animator>().GetBool("off") && hits[0].gameObject.tag != "off")
        {
            
            // Example with throwdir (3, 4) and an unrotated transform: facing right gives velocity
            // (3, 4) and facing left gives (-3, 4). gravityScale is set to 1 first, so the bomb
            // falls in an arc.
            if (sp.flipX)
            {
                hits[0].GetComponent<Rigidbody2D>().gravityScale = 1;
                hits[0].GetComponent<Rigidbody2D>().velocity = transform.right * throwdir.x + transform.up * throwdir.y;
                hits[0].gameObject.tag = "o";
                ani.SetBool("attack", false);
             
            }
            if (!sp.flipX)
            {
                hits[0].GetComponent<Rigidbody2D>().gravityScale = 1;
                hits[0].GetComponent<Rigidbody2D>().velocity = -transform.right * throwdir.x + transform.up * throwdir.y;
                // Only the left-facing throw also turns off the bomb's collider for 0.5 seconds.
                StartCoroutine(waitdisplay(hits[0].gameObject));
                hits[0].gameObject.tag = "o";
                ani.SetBool("attack", false);
                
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
    /// Sets isnear and turns toward the bomb; the facing follows hits[0], not the bomb the loop is
    /// looking at.
    /// </summary>
    void checkdis()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(groundpoint.position, radius, LayerMask.GetMask("enemy"));
        foreach (Collider2D item in hits)
        {
            if (item.gameObject.tag != "off")
            {
                // Grounded here means vertical velocity exactly 0.
                if (rig.velocity.y == 0)
                {
                    isnear = true;
                    ani.SetFloat("speed", 0);
                    // Example: bomb at x 3.2 and self at x 3.0 gives 0.2 > 0.1, so the sprite
                    // faces right; a gap of 0.1 or less faces left.
                    if (hits[0].transform.position.x - transform.position.x > 0.1f)
                    {
                        sp.flipX = true;
                    }
                    else
                    {
                        sp.flipX = false;
                    }
                }

            }
            if (item.gameObject.tag == "off")
            {
                warn.SetActive(false);
            }

        }
        if (hits.Length == 0)
        {
            isnear = false;
            warn.SetActive(false);

        }


    }

    /// <summary>
    /// Uses its own scan of radius distance around transform; hits[0] picks both the target and the
    /// direction.
    /// </summary>
    void walk()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, distance, LayerMask.GetMask("enemy"));
        if (hits.Length == 0)
        {
           
            
            ani.SetBool("run", false);
            ani.SetBool("idle", true);
            iseat = false;
        }
        else
        {
            Debug.Log("walking1");
            // If the first bomb found is "off", walking stops and idle plays, even when other
            // bombs are in range.
            if (hits[0].gameObject.tag == "off")
            {
               

                ani.SetBool("run", false);
                ani.SetBool("idle", true);
                iseat = false;
            }



            else if (!hits[0].GetComponent<Animator>().GetBool("off") && hits[0].gameObject.tag != "off" && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.000001 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.000001)
            {

                if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                    {
                        Debug.Log("hellow world");
                        isanimation = true;
                        ani.SetFloat("speed", 1);
                        ani.SetBool("attack", false);
                        if (hits[0].transform.position.x - transform.position.x > 0.1f)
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
            // Moves only along x toward the bomb and keeps the own y. Example: speed 2 and
            // deltaTime 0.02 give 0.04 units per frame, and MoveTowards never overshoots the
            // target x.
            if (ani.GetFloat("speed") == 1)
            {
                ani.SetFloat("speed", 1);
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(hits[0].transform.position.x, transform.position.y, 0), speed * Time.deltaTime);
                if (hits[0].transform.position.x - transform.position.x > 0.1f)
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
    /// Writes the raw offset into dir and the unit vector into normaldir, then returns the unit
    /// vector.
    /// </summary>
    Vector2 direction(Transform from, GameObject target)
    {
        dir = target.transform.position - from.position;
        return normaldir = dir.normalized;
    }
    /// <summary>
    /// Sets the attack animation after 0.5 seconds.
    /// </summary>
    IEnumerator think()
    {
        yield return new WaitForSeconds(0.5f);
        ani.SetBool("attack", true);

    }
    /// <summary>
    /// After 0.25 seconds, pushes the player away from this object with an impulse of force along
    /// the unit direction.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.25f);
        pushdir = direction(transform, Player);
        Player.GetComponent<Rigidbody2D>().AddForce(pushdir * force, ForceMode2D.Impulse);
    }
    /// <summary>
    /// Turns off collisions between this object and every bomb within itemradius; nothing in this
    /// class turns those pairs back on.
    /// </summary>
    void ignore()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, itemradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D item in hits)
        {
            Physics2D.IgnoreCollision(item, col, true);
        }

    }

    /// <summary>
    /// Sets isvertical when the first bomb in range has zero vertical velocity; it is never cleared
    /// here.
    /// </summary>
    void CheckBombVelocity()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (hits.Length != 0)
        {
            if (hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y == 0)
            {
                isvertical = true;
            }
        }
    }
    /// <summary>
    /// Resets the speed parameter to 0 when no bomb is in range or any bomb in range is "off"; run
    /// and walk later in the same Update can set it back to 1.
    /// </summary>
    void AnimationInAnytime()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (hits.Length == 0)
        {
            ani.SetFloat("speed", 0);
            
        }
        else
        {
            foreach (Collider2D item in hits)
            {
                if (item.gameObject.tag == "off")
                {
                    ani.SetFloat("speed", 0);
                   

                }
               
            }
         }
    }

    /// <summary>
    /// Makes the "tile" platforms one-way: collisions are ignored while rising (velocity y &gt; 0)
    /// and restored while falling or still.
    /// </summary>
    void IgnorePlatForm()
    {
        foreach (var item in platform)
        {
            if (rig.velocity.y > 0)
            {

                Physics2D.IgnoreCollision(col, item.GetComponent<Collider2D>(), true);
            }
            else if (rig.velocity.y <= 0)
            {

                Physics2D.IgnoreCollision(col, item.GetComponent<Collider2D>(), false);
            }
        }

    }
    /// <summary>
    /// Gravity scale is 6 on both branches; the ground ray only adds a debug line and the "up"
    /// parameter. ischeckenemy is then raised while running if the edge ray on the facing side
    /// finds no ground.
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

        // Facing left (flipX false) uses the left ray; the next block mirrors this on the right.
        if (raygroundLeft.collider == null && ani.GetBool("run")&&!sp.flipX)
        {

            ischeckenemy = true;
        }
      

        if(raygroundRight.collider==null && ani.GetBool("run")&&sp.flipX)
        {
            ischeckenemy = true;
        }







    }

    /// <summary>
    /// Sorts each non-"off" bomb by height. Example: a bomb 0.5 below gives |dy| 0.5 &lt; 0.75, so
    /// ishight and ishuipin are true, and 0.5 &gt; 0.1, so islow is true. A bomb 2 above gives
    /// ishigh true and islow false. ishight is cleared only by a bomb above or by an empty scan,
    /// and ishuipin reflects the last bomb looped.
    /// </summary>
    void CheckBombHight()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));


        if (hits.Length == 0)
        {
            ishight = false;
            islow = false;
            ishigh = false;
            return;
        }
        else
        {
            foreach (Collider2D item in hits)
            {

                if (Mathf.Abs(item.transform.position.y - transform.position.y) < 0.75f && item.gameObject.tag != "off")
                {
                    ishight = true;
                }

                else if (item.transform.position.y > transform.position.y && item.gameObject.tag != "off")
                {
                    ishight = false;
                    ishigh = true;
                    islow = false;
                }
             
                if (transform.position.y - item.gameObject.transform.position.y > 0.1f && item.gameObject.tag != "off")
                {
                    islow = true;
                }
                if (Mathf.Abs(item.transform.position.y - transform.position.y) < 0.1f && item.gameObject.tag != "off")
                {
                    islow = false;
                    ishigh = false;
                }
                if (Mathf.Abs(item.transform.position.y - transform.position.y) < 0.75f && item.gameObject.tag != "off")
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
    /// Runs only if a bomb is nearer than 1.5 units on neither side. From idle (after 15% of the
    /// clip), setting speed to 1 starts the move, and the Translate steps run while the "run" state
    /// plays.
    /// </summary>
    void run()
    {
        RaycastHit2D ray = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        // Refreshes isforbiden from the nearest bomb before the start checks below read it.
        checkangle(hits[0].gameObject);
        // Example: bomb at x 4 and self at x 1 gives 3 ≥ 1.5, so the object turns right and starts
        // running; within 1.5 units neither side fires.
        if (!isforbiden && hits[0].transform.position.x - transform.position.x >= 1.5f && hits[0].gameObject.tag != "off" && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001)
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
         // Keeps moving right each frame at speed until the gap drops under 1.5.
         if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && hits[0].transform.position.x - transform.position.x >= 1.5f && hits[0].gameObject.tag != "off")
        {
            
            speed = CurrentSpeed;
            ani.SetFloat("speed", 1);
            transform.Translate(Vector3.right * speed * Time.deltaTime);
           
        }

        if (!isforbiden && transform.position.x - hits[0].transform.position.x >= 1.5f && hits[0].gameObject.tag != "off" && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001)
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
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && transform.position.x - hits[0].transform.position.x >= 1.5f && hits[0].gameObject.tag != "off")
        {
           
            speed = CurrentSpeed;
            ani.SetFloat("speed", 1);
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }

    
    }
    

    /// <summary>
    /// isready follows the upward ray on the facing side: clear gives true, blocked gives false.
    /// The bomb's x matters only when it equals the own x, where no branch fires, and with no bomb
    /// in range isready keeps its old value.
    /// </summary>
    void CheckHeadIsPlatForm()
    {
        RaycastHit2D ray = Physics2D.Raycast(right.position, right.up, jumpdistance, tilelaymask);
        RaycastHit2D ray1 = Physics2D.Raycast(left.position, left.up, jumpdistance, tilelaymask);
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D hit in hits)
        {
            if (sp.flipX && ray.collider == null && hit.gameObject.transform.position.x > transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && ray.collider == null && hit.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && ray.collider != null && hit.gameObject.transform.position.x < transform.position.x)
            {
                isready = false;
            }

            else if (sp.flipX && ray.collider != null && hit.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }

            if (!sp.flipX && ray1.collider == null && hit.gameObject.transform.position.x > transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && ray1.collider == null && hit.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && ray1.collider != null && hit.gameObject.transform.position.x < transform.position.x)
            {
                isready = false;
            }

            else if (!sp.flipX && ray1.collider != null && hit.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }



        }
    }

    /// <summary>
    /// isjump needs a non-"off" resting bomb and iscanattack needs any non-"off" bomb; both are
    /// cleared only when the scan is empty.
    /// </summary>
    void CheckAroundIsExist()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D hit in hits)
        {
            if (hit.gameObject.tag != "off" && hit.gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001 && hit.gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001)
            {

                isjump = true;
            }
            if (hit.gameObject.tag != "off")
            {
                iscanattack = true;
            }
        }
        if (hits.Length == 0)
        {
            isjump = false;
            iscanattack = false;
        }
    }

    /// <summary>
    /// Looks at the first bomb near point: a resting bomb above sets isbegin after 0.5 seconds; a
    /// resting bomb below with no ground under this object clears it after 0.5 seconds.
    /// </summary>
    void checkplayer()
    {
        RaycastHit2D ray = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (hits.Length != 0)
        {
            if (hits[0].transform.position.y > transform.position.y && hits[0].GetComponent<Rigidbody2D>().velocity.y == 0)
            {
                StartCoroutine(wait1());
            }
            if (hits[0].transform.position.y < transform.position.y && hits[0].GetComponent<Rigidbody2D>().velocity.y == 0 && ray.collider == null)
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
    /// Chooses a side jump when the bomb is steep (isoffset, so dx ≤ dy), within 0 to 1.5 units
    /// sideways, resting, and idle has played 15%; then it marks idle if grounded.
    /// </summary>
    void JumpOrNot()
    {
        RaycastHit2D ray = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D ray1 = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if ((isoffset == true&& ischeck) && hits.Length != 0 && hits[0].gameObject.transform.position.x - transform.position.x <= 1.5f && hits[0].gameObject.transform.position.x - transform.position.x >= 0 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001)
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
        if ((isoffset == true && ischeck) && hits.Length != 0 && transform.position.x - hits[0].gameObject.transform.position.x <= 1.5f && transform.position.x - hits[0].gameObject.transform.position.x >= 0 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001)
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
        if (ray.collider != null)
        {
            ani.SetBool("idle", true);
        }

        else if (ray.collider == null)
        {
            // Both rays are cast the same way; either way the gravity scale ends up at 6.
            if (ray.collider == null || ray1.collider == null)
            {
                if (rig.velocity.y < 0)
                {
                    rig.gravityScale = 6;
                }
                else if (rig.velocity.y > 0)
                {
                    rig.gravityScale = 6;
                }
            }


        }

    }

    /// <summary>
    /// Pauses 0.5 seconds with speed 0 before re-measuring the angle, so JumpOrNot sees where the
    /// bomb is then. A bomb at exactly the same x satisfies both windows, and then both run in
    /// turn.
    /// </summary>
    IEnumerator jump()
    {

        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (hits.Length == 0)
        {
            yield break;
        }

        if (hits[0].gameObject.transform.position.x - transform.position.x <= 1.5f && hits[0].gameObject.transform.position.x - transform.position.x >= 0)
        {
            ani.SetFloat("speed", 0);
            speed = 0;

            yield return new WaitForSeconds(0.5f);
            checkangle(hits[0].gameObject);
            JumpOrNot();
        }
        if (transform.position.x - hits[0].gameObject.transform.position.x <= 1.5f && transform.position.x - hits[0].gameObject.transform.position.x >= 0)
        {
            ani.SetFloat("speed", 0);
            speed = 0;

            yield return new WaitForSeconds(0.5f);
            checkangle(hits[0].gameObject);
            JumpOrNot();
        }
    }

    /// <summary>
    /// A straight upward jump of forcey, with the same 1-second locks as the angle jumps.
    /// </summary>
    IEnumerator VerticalJump()
    {

        ani.SetFloat("speed", 0);

        iscontinue = false;
        rig.AddForce(Vector2.up *forcey);
        ischeck = false;
        yield return new WaitForSeconds(1f);

        ischeck = true;
        iscontinue = true;
        islow = false;


    }
    /// <summary>
    /// Turns right and applies the force once (default ForceMode2D.Force). ischeck stays off for 1
    /// second so no other jump can start, and islow is cleared when the lock ends.
    /// </summary>
    IEnumerator rightAngleJump()
    {
        ani.SetFloat("speed", 0);
      
            iscontinue = false;
       
            sp.flipX = true;
            rig.AddForce(new Vector2(anglex, angley));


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
        rig.AddForce(new Vector2(-anglex, angley));

        ischeck = false;
        yield return new WaitForSeconds(1f);
        ischeck = true;
        iscontinue = true;
        islow = false;


    }

    /// <summary>
    /// Example: bomb 1 across and 2 up gives atan(0.5) ≈ 26.6° so isoffset is true, and atan(2) ≈
    /// 63.4° so isturn and isdown are true while isturnleft and isforbiden are false. With dy 0,
    /// ratioxy is infinite (90°, isoffset false) and ratioyx is 0; if both offsets are 0, both
    /// ratios are NaN and every range test is false.
    /// </summary>
    void checkangle(GameObject A)
    {
        offsetx = Mathf.Abs(A.transform.position.x - transform.position.x);
        offsety = Mathf.Abs(A.transform.position.y - transform.position.y);
        ratioxy = offsetx / offsety;
        ratioyx = offsety / offsetx;
        if (Mathf.Atan(ratioxy) / Mathf.PI * 180f >= 0 && Mathf.Atan(ratioxy) / Mathf.PI * 180f <= 45f)
        {

            isoffset = true;

        }
        else
        {
            isoffset = false;
        }
        //turn
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180f >= 50f && Mathf.Atan(ratioyx) / Mathf.PI * 180f <= 85f)
        {
            isturn = true;
        }
        else
        {
            isturn = false;
        }
        //turnleftright
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180f < 50f && Mathf.Atan(ratioyx) / Mathf.PI * 180f >= 0)
        {
            isturnleft = true;
        }
        else
        {
            isturnleft = false;
        }

        // Above about 85° from horizontal the bomb is almost straight above or below, and run will
        // not start toward it.
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180f > 85.0001f && Mathf.Atan(ratioyx) / Mathf.PI * 180f <= 90.0001f)
        {
            isforbiden = true;
        }
        else
        {
            isforbiden = false;
        }

        if (Mathf.Atan(ratioyx) / Mathf.PI * 180f > 40.0001f && Mathf.Atan(ratioyx) / Mathf.PI * 180f <= 90f)
        {
            isdown = true;
        }
        else
        {
            isdown = false;
        }



    }
    /// <summary>
    /// When a stair is within 1.25 units of either eye, the object stops and jumps toward the side
    /// the bomb is on (left of own x gives leftAngleJump, otherwise rightAngleJump). This needs
    /// bomb.isstair, ischeck, a resting bomb in range (isjump), a bomb not level with it, and the
    /// bomb not "off".
    /// </summary>
    void checkhightwall()
    {
        RaycastHit2D leftray = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D rightray = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));

        if (hits.Length != 0)
        {
            Debug.DrawLine(lefteye.position, leftray.point, Color.red);
            Debug.DrawLine(righteye.position, rightray.point, Color.red);

            if (hits[0].transform.position.x < transform.position.x)
            {
                if ((leftray.collider != null || rightray.collider != null) && (bomb.isstair== true && ischeck && isjump == true && ishight == false&&hits[0].gameObject.tag!="off"))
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
                if ((leftray.collider != null || rightray.collider != null) && (bomb.isstair== true && ischeck && isjump == true && ishight == false&&hits[0].gameObject.tag != "off"))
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
    /// Eye contact with a stair starts a jump away from it: a stair at the left eye gives a right
    /// jump, and at the right eye a left jump. isjump is set by the last Update, so hits is checked
    /// for a bomb before hits[0] is read.
    /// </summary>
    void dis()
    {
        Collider2D box = Physics2D.OverlapCircle(lefteye.position, 0.25f, LayerMask.GetMask("stair"));
        Collider2D box1 = Physics2D.OverlapCircle(righteye.position, 0.25f, LayerMask.GetMask("stair"));
        Collider2D[] hits = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));

        if (box != null&&ischeck && bomb.isstair==true&&isjump&& hits.Length != 0 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001 && hits[0].gameObject.tag != "off")
        {
            
            {
                
                // rightAngleJump runs to its first yield at once and sets flipX to true, so this
                // facing holds only for that moment.
                sp.flipX = false;
                ani.SetFloat("speed", 0);
                StartCoroutine(rightAngleJump());
            }
        }
        if (box1 != null && ischeck && bomb.isstair==true&&isjump&&hits.Length != 0 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001 && hits[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001 && hits[0].gameObject.tag != "off")
        {
      
            {
                sp.flipX = false;
                ani.SetFloat("speed", 0);
                StartCoroutine(leftAngleJump());
            }
        }
    }
    /// <summary>
    /// Strikes only a player within attackdistance and within 0.5 units vertically who is not dead
    /// and not flagged ishudun or iswudi; it freezes the player and turns to face them.
    /// </summary>
    void Attack()
    {

        
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position,attackdistance, LayerMask.GetMask("player"));
        if (hits.Length != 0 && Player.GetComponent<Animator>().GetBool("dead") == false && !player.ishudun && !player.iswudi && hits[0].gameObject.tag == "player" && Mathf.Abs(transform.position.y - Player.gameObject.transform.position.y) < 0.5)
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
    /// <summary>
    /// Timeline: at 0 s the attack plays and isout opens the push window; at 0.5 s both end; at 4.5
    /// s isattack is cleared and the speed is restored.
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
     
        speed = CurrentSpeed;

    }

    /// <summary>
    /// Public, so other code can trigger the hit; only when no resting bomb is around does it count
    /// a hit in explisionforce.sum, freeze and kill the player, and request a camera shake.
    /// </summary>
    public void checkattack()
    {
       
        if (!isjump)
        {
            explisionforce.sum++;
            player.iscanmove = false;
            Player.GetComponent<Animator>().SetBool("dead", true);
            CameraShake.isshakeCamera = true;
        }
    }
    /// <summary>
    /// Gives the player movement back when no attack is active, or during an attack if the player
    /// is flagged iswudi.
    /// </summary>
    void check()
    {
        if (!isattack) 
        { 
            player.iscanmove = true; }
        
        else if (isattack== true)
        {
           if (player.iswudi == true) 
            {
                player.iscanmove = true;
            }
        
        }
    }
    /// <summary>
    /// Called each physics step while the attack state plays; during the 0.5-second isout window it
    /// pushes the player by forcex in the facing direction.
    /// </summary>
    void checksum()
    {
        if (isout && sp.flipX && player.iswudi==false)
        {
            
            
            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce((new Vector2(1, 0)) * forcex) ;

        }
     
           else if (isout && !sp.flipX && player.iswudi==false)
        {
           
            
            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce((new Vector2(-1, 0)) * forcex);

        }
          
        
      
        
    }


    /// <summary>
    /// angley is chosen by the surface touched: 850 for "stair", 650 for "clound", 1250 otherwise;
    /// with several contacts, the last callback in a step wins. IsStair is not cleared here.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "stair")
        {
            angley = 850;
            IsStair = true;
        }
        else if (collision.gameObject.tag == "clound")
        {
            angley = 650;
            IsStair = true;
        }
        else
        {
            angley = 1250;
           
        }
    }
    /// <summary>
    /// Leaving a "stair" or "clound" contact clears IsStair, even if another such contact remains.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "stair" || collision.gameObject.tag == "clound")
        {
            IsStair = false;

        }
    }
}
