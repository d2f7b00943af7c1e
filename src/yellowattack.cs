/*
 * Drives an enemy character in a 2D Unity scene that hunts objects on the "enemy" physics layer
 * and attacks the player. Each frame, Update runs a set of overlap and raycast checks that set
 * many bool fields. It then uses those flags to pick one of jump(), run() or walk(), and also lets
 * PickBomb and Attack start their timed animations. FixedUpdate adds stair and height jumps, plus
 * a push on the player during the attack animation. Coroutines lock behaviour for fixed times
 * through shared flags: ischeck blocks new jumps, iscontinue, isdelay and isdowntomove block
 * movement, and isout marks the push window. Other state is shared through static fields of
 * explisionforce, bomb, player and CameraShake and through Animator parameters. When
 * explisionforce.yellow reaches 3, the object fades out and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class yellowattack : MonoBehaviour
{
    /// <summary>
    /// Shows the counter built in Update from explisionforce.yellow.
    /// </summary>
    public Text txt;
  
    /// <summary>
    /// Cached in Start and used later without null checks, so the object must carry all four
    /// components.
    /// </summary>
    Animator ani;
    Collider2D col;
    SpriteRenderer sp;
    Rigidbody2D rig;

    public GameObject warn;
    public GameObject Warning;
    public GameObject Player;
    public GameObject floatr;
      
    /// <summary>
    /// Working move speed: Start and most movement paths copy CurrentSpeed into it, and PickBomb,
    /// jump and checkhightwall set it to 0 to hold the object still.
    /// </summary>
    [SerializeField]
    private float speed ;
    [SerializeField]
    private float CurrentSpeed ;
    /// <summary>
    /// Search radius used around groundpoint by checkdis and around the body by PickBomb and pick.
    /// </summary>
    [SerializeField]
    private float radius ;
    /// <summary>
    /// Radius around the body inside which ignore() turns off collisions with enemy-layer
    /// colliders; this class never turns them back on.
    /// </summary>
    [SerializeField]
    private float itemradius;
    /// <summary>
    /// Search radius around the body used by walk.
    /// </summary>
    [SerializeField]
    private float distance;
    [SerializeField]
    private float playerradius;
    /// <summary>
    /// Impulse scale applied to the player by wait().
    /// </summary>
    [SerializeField]
    private float force;
    public LayerMask laymask;
    public bool iseat;
    public bool ishurt;
    /// <summary>
    /// dir and normaldir are written by direction(); pushdir is written by wait().
    /// </summary>
    Vector2 dir;
    Vector2 normaldir;
    Vector2 pushdir;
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


    Vector3 lastpos;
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
    /// These statics are shared by every instance and keep their values after an object is
    /// destroyed, which is why Start resets several of them.
    /// </summary>
    public static bool isthrow;
    public static bool isattack;
    public static bool ischeckenemy;
    public static bool isblood;
    /// <summary>
    /// Velocity components that pick gives a thrown object: x along the facing side and y upward.
    /// </summary>
    public Vector2 throwdir;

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
    public bool isbegin;
    public bool isoffset;
    public bool isready;
    public bool ishight;
    public bool isforbiden;
    public bool isstair;
    public bool ishigh;
    public bool isstairnear;
    public bool iscanmove;
    public bool ishuipin;
    public bool IsStair;
    public bool ischeckwall;

    /// <summary>
    /// forcex is the per-step push in checksum; forcey is the upward force in VerticalJump.
    /// </summary>
    public float forcex ;
    public float forcey ;
    /// <summary>
    /// Length of the upward rays in CheckHeadIsPlatForm.
    /// </summary>
    public float jumpdistance;
    public float attackforce;
    /// <summary>
    /// Radius of the player-layer search in Attack.
    /// </summary>
    public float attackdistance;
    /// <summary>
    /// Force of the angled jumps; angley is overwritten by OnCollisionStay2D while the body touches
    /// anything.
    /// </summary>
    public float anglex;
    public float angley;
    /// <summary>
    /// Scratch values written by checkangle for the most recent target.
    /// </summary>
    float offsetx;
    float offsety;
    float ratioxy;
    float ratioyx;

    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    public GameObject coloregg;

    public float checktime;
    /// <summary>
    /// Sprite opacity: 1 from Start, lowered by fadein and applied by destory.
    /// </summary>
    public float alpha;
    /// <summary>
    /// One-shot guards, so destory starts fadein once and checkdead starts dead() once.
    /// </summary>
    bool isfadein;
    bool isdead;
    public bool ismove;

    [Header("Array")]
    GameObject[] platform;

    public static bool isborm = true;
    public static bool iswalk = true;
    public bool isanimation = true;
 
    public bool isdelay = true;
    public bool ischeck = true;
  
    public bool iscontinue = true;
  
    public static bool iscontinueboom = true;
    // Start is called before the first frame update

    public Transform leftgound;
    public Transform rightround;
    public Transform lefteye;
    public Transform righteye;
    public Transform LeftGround;
    public Transform RightGround;
    public Transform leftwall;
    public Transform rightwall;
    /// <summary>
    /// Puts shared statics and local flags into their starting state and caches components; every
    /// other method relies on these values being set.
    /// </summary>
    void Start()
    {
        isblood = false;
        platform = GameObject.FindGameObjectsWithTag("tile");
        // A value of -1 makes Update show "4 / 4", since it displays 3 minus this value.
        explisionforce.yellow = -1;
      
        alpha = 1;
        explisionforce.isyellow = true;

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
        // Syncs the working speed with the Inspector value.
        speed = CurrentSpeed;
    }

    // Update is called once per frame
    void Update()
    {
       
        if (explisionforce.yellow != 3)
        {
            // Example: yellow -1 shows "4 / 4" and yellow 2 shows "1 / 4". At 3, the else branch
            // takes over and this text stops updating.
            txt.text = (3 - explisionforce.yellow) + " / 4";
            checkdead();
            // Behaviour runs only while the static isyellow is set and the Animator's dead bool is
            // clear. dead() sets isyellow back to true two seconds after a death.
            if (explisionforce.isyellow && !ani.GetBool("dead"))
            {
                // Attack and check run only while isjump is false.
                if (!isjump)
                {
                    Attack();
                    check();

                }
                // The checks below run in this order every frame. AnimationInAnytime can zero the
                // speed parameter, and run or walk must set it back to 1 in the same frame for the
                // object to move.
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
                // stair and coll take the first stair and bomb found within fixed radii; which one
                // is first is not defined when several overlap.
                Collider2D stair = Physics2D.OverlapCircle(transform.position, 1.25f, LayerMask.GetMask("stair"));
                Collider2D coll = Physics2D.OverlapCircle(transform.position, 4, LayerMask.GetMask("enemy"));

                // ischeckwall is false only when a stair lies within 1.25, a non-"off" enemy-layer
                // object lies within 4, and bomb.isstair is set.
                if (coll != null && stair!=null && bomb.isstair && coll.gameObject.tag != "off")
                {
                    ischeckwall = false;
                }
                else
                {
                    ischeckwall = true;
                }
                // Small stair probes at each eye; either one counting feeds isstairnear.
                Collider2D leftstair = Physics2D.OverlapCircle(lefteye.position, 0.25f, LayerMask.GetMask("stair"));
                Collider2D rightstair = Physics2D.OverlapCircle(righteye.position, 0.25f, LayerMask.GetMask("stair"));
                // isstairnear needs a non-"off" enemy-layer object within 4, a stair at one eye,
                // and bomb.isstair. When set, it stops run and, in FixedUpdate, checkhightwall.
                if (coll != null)
                {
                    if (leftstair != null || rightstair != null)
                    {
                        if (coll.gameObject.tag != "off" && bomb.isstair)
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


                // Starting by name launches a new jump() instance on every frame this gate holds.
                // isbegin comes from checkplayer's delayed coroutines, and isdelay is cleared
                // while triger runs.
                if (isbegin  && isjump && !isnear  && isdelay && !ishight)
                {

                    ani.SetFloat("speed", 0);
                                                   
                    StartCoroutine("jump");

                }

                // run needs !ishight and walk needs ishight, so at most one of the two moves the
                // object in a frame. Both are blocked while a jump (iscontinue), triger (isdelay)
                // or drop (isdowntomove) is in progress.
                if (iscontinue && !isnear && !ishight && isjump && isdelay && isdowntomove && !islow && !isstairnear)
                {
                    Debug.Log("runing");
                     speed = CurrentSpeed;
                    run();
                }


                // ishuipin must also hold, meaning the last object CheckBombHight examined was
                // within 0.75 vertically.
                if (isdelay && ishight && iscontinue && !isnear && isjump && isdowntomove && ishuipin)
                {
                    Debug.Log("walking");
                    speed = CurrentSpeed;
                    walk();
                }
                else
                {
                    return;
                }

            }
        }
        else if (explisionforce.yellow == 3)
        {
            // Runs every frame once yellow reaches 3, driving the fade until the object is
            // destroyed.
            destory();
        }


    }
    private void FixedUpdate()
    {

        // Same gate as Update, so physics-step checks stop while dead or after defeat.
        if (explisionforce.yellow != 3 && !ani.GetBool("dead")&& explisionforce.isyellow)
        {
            checklow();
            dis();

            // Wall jumps by checkhightwall are skipped while a stair is close to the eyes.
            if (!isstairnear)
            {
                checkhightwall();
            }

            // Waiting until 15% into the idle clip keeps checkheadbomb from firing the moment the
            // idle state is entered. Several other checks use the same 0.15 threshold.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    checkheadbomb();

                }
            }

            // The push on the player happens only while the attack clip plays and isjump is false.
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
    /// isstair follows only the most recently entered collision. Leaving a stair does not clear it,
    /// but entering any other collider does.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag=="stair")
            {
            isstair = true;
        }
        else
        {
            isstair = false;
        }
    }
    /// <summary>
    /// These toggle this object's own iscanmove, which is separate from the static player.iscanmove
    /// set elsewhere.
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
    /// Applies the current alpha once, then lowers it by half the frame time every frame. Going
    /// from 1 to 0 takes about two seconds, while destory keeps applying the value.
    /// </summary>
    IEnumerator fadein()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
        while (alpha > 0)
        {
          
            alpha -= Time.deltaTime/ 2;
            yield return new WaitForSeconds(0);
        }
      

    }
    /// <summary>
    /// Called every frame once defeated; fadein is started on the first call only, and the object
    /// is destroyed once alpha drops below 0.01.
    /// </summary>
    void destory()
    {
        // The colour is reapplied every frame because fadein only changes the number.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
        // Checked before the fade is started, so an alpha of 1 on the first call does not destroy
        // the object.
        if (alpha- 0<0.01f)
        {
            Destroy(this.gameObject);
        }
        if (!isfadein)
        {
            isfadein = true;
            StartCoroutine(fadein());
        }
    }
    /// <summary>
    /// While the death flag is set, one revive coroutine runs; it clears the flag two seconds after
    /// it starts.
    /// </summary>
    void checkdead()
    {
        // While dead, movement animation and the warning marker are shut off every frame.
        if(ani.GetBool("dead"))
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
    /// Clears the Animator's dead bool and restores isyellow, both of which Update and FixedUpdate
    /// require before any behaviour runs.
    /// </summary>
    IEnumerator dead()
    {
        yield return new WaitForSeconds(2);
        ani.SetBool("dead", false);
        isdead = false;
        explisionforce.isyellow = true;
    }
    /// <summary>
    /// Angled jump toward the first enemy-layer object within 4 of point. It runs only when
    /// CheckBombHight marked this object as above its target (islow) and it is touching a stair or
    /// "clound" surface (IsStair).
    /// </summary>
    void checklow()
    {
        Collider2D stair = Physics2D.OverlapCircle(groundpoint.transform.position,0.5f, LayerMask.GetMask("stair"));
        if (islow && IsStair)
        {
            Collider2D[] col = Physics2D.OverlapCircleAll(point.position, 4f, LayerMask.GetMask("enemy"));
            if(col.Length!=0)
            {
                // Vertical speed within ±0.001 counts as resting. The x comparison picks the side,
                // and a target at exactly the same x starts no jump.
                if (ischeck && col[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f  && col[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f && col[0].gameObject.transform.position.x < transform.position.x && col[0].gameObject.tag != "off")
                {
                    StartCoroutine(leftAngleJump());
                }

                // leftAngleJump above runs to its first yield at once and clears ischeck, so at
                // most one of these two jumps starts in a call.
                if (ischeck && col[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f && col[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f && col[0].gameObject.transform.position.x > transform.position.x&& col[0].gameObject.tag != "off")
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
    void checkheadbomb()
    {

        RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, Vector2.up,2,LayerMask.GetMask("enemy"));

        // Uses the first enemy-layer object within 4 of the body. checkangle refreshes isdown for
        // it before the test below.
        Collider2D col = Physics2D.OverlapCircle(transform.position, 4, LayerMask.GetMask("enemy"));
        if (col != null)
        {
            checkangle(col.gameObject);
            // Drops toward a resting target at least one unit below. The angle must be steep:
            // isdown needs atan(dy/dx) above 40°. Example: dx 1, dy 2 gives about 63°, so the drop
            // runs if the other conditions hold.
            if (!isstair  && isdown  && col.gameObject.GetComponent<Rigidbody2D>().velocity.y > -0.001f && col.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0.001f && transform.position.y - col.gameObject.transform.position.y > 1 && !bomb.isstair)
            {
                // Both flipX branches do the same thing, so only ischeck decides here.
                if (ischeck && sp.flipX)
                {
                    ani.SetFloat("speed", 0);
              
                    StartCoroutine(ignore(col.gameObject));
                }
                if (ischeck && !sp.flipX)
                {
                    ani.SetFloat("speed", 0);
                   
                    StartCoroutine(ignore(col.gameObject));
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
    /// Turns off the body's collider for 0.1 s while pushing down with 240, then keeps isdowntomove
    /// false for another second. run and walk stay blocked for about 1.1 s in total.
    /// </summary>
    IEnumerator ignore(GameObject g)
    {
      
        
        isdowntomove = false;
            col.enabled = false;
        rig.AddForce(-Vector2.up*240);
        ani.SetFloat("down", rig.velocity.y);
        yield return new WaitForSeconds(0.1f);
          col.enabled = true;
        ani.SetFloat("speed", 0);
        yield return new WaitForSeconds(1);

        isdowntomove = true;
    }
    /// <summary>
    /// Starts the grab when a target is close (isnear), the body is not moving right faster than
    /// 0.1, and the eye ray on the facing side hits a resting, non-"off" enemy-layer object within
    /// 5.
    /// </summary>
    void PickBomb()
    {
        RaycastHit2D leftray = Physics2D.Raycast(lefteye.position, -Vector2.right, 5, LayerMask.GetMask("enemy"));
        RaycastHit2D rightray = Physics2D.Raycast(righteye.position, Vector2.right, 5, LayerMask.GetMask("enemy"));
        Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        // isnear set in checkdis comes from a bomb within radius of the feet, which can lie outside
        // radius of the body, so col is checked for one before col[0] is read.
        if (isnear  && rig.velocity.x <= 0.1f && leftray.collider != null && !sp.flipX && leftray.collider.gameObject.tag != "off"  && col.Length != 0 && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {

            // The first branch needs !flipX and the left ray, the second needs flipX and the right
            // ray. flipX true means facing right, as checkdis sets it when the target's x is
            // larger.
            speed = 0;
            ani.SetFloat("speed", 0);
            warn.SetActive(true);
            // A new triger starts on each frame this branch is taken.
            StartCoroutine(triger());


        }

        else if (isnear  && rig.velocity.x <= 0.1f && rightray.collider != null && sp.flipX && rightray.collider.gameObject.tag != "off"  && col.Length != 0 && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {

            speed = 0;
            ani.SetFloat("speed", 0);
            warn.SetActive(true);
            StartCoroutine(triger());


        }
        else
        {
            // Any frame without a grab restores normal speed.
            speed = CurrentSpeed;
        }
    }
    /// <summary>
    /// Grab timeline: the attack bool is set and isdelay is cleared at once. iseat is true from
    /// 0.75 s to 1.25 s, and isdelay returns at 1.25 s, which re-allows jump, run and walk.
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
    /// Throws the first enemy-layer object within radius of the body. The attack bool is cleared
    /// only if nothing is found or the object is thrown, so an object whose Animator "off" bool or
    /// tag is "off" leaves it set.
    /// </summary>
    public void pick()
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));

        if (col.Length == 0)
        {
            ani.SetBool("attack", false);

        }
        else if (!col[0].GetComponent<Animator>().GetBool("off") && col[0].gameObject.tag != "off")
        {
            // flipX true throws along transform.right. Example: throwdir (3, 5) on an unrotated
            // body gives velocity (3, 5), and the other branch gives (-3, 5).
            if (sp.flipX)
            {
                col[0].GetComponent<Rigidbody2D>().gravityScale = 1;
                

                col[0].GetComponent<Rigidbody2D>().velocity = transform.right * throwdir.x + transform.up * throwdir.y;
                // Retagging changes the tag away from "off", so the checks that skip "off" still
                // see a thrown object.
                col[0].gameObject.tag = "o";
                ani.SetBool("attack", false);
            }
            if (!sp.flipX)
            {
                col[0].GetComponent<Rigidbody2D>().gravityScale = 1 ;
                col[0].GetComponent<Rigidbody2D>().velocity = -transform.right * throwdir.x + transform.up * throwdir.y;
                // Only a leftward throw turns the object's collider off, for half a second.
                StartCoroutine(waitdisplay(col[0].gameObject));
                col[0].gameObject.tag = "o";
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
    /// Sets isnear and facing from enemy-layer objects within radius of groundpoint, but only while
    /// this body's vertical speed is exactly 0.
    /// </summary>
    void checkdis()
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(groundpoint.position, radius, LayerMask.GetMask("enemy"));

        foreach (var item in col)
        {
            if (item.gameObject.tag != "off" && rig.velocity.y == 0)
            {
             
                isnear = true;
                ani.SetFloat("speed", 0);
                // Facing follows col[0] even while looping over other items. Example: col[0] 0.05
                // to the right is under the 0.1 threshold, so flipX stays false.
                if (col[0].transform.position.x - this.transform.position.x > 0.1f)
                {
                    sp.flipX = true;
                   
                }

                else
                {
                    sp.flipX = false;
                  
                }
            }

            if (item.gameObject.tag == "off")
            {
                warn.SetActive(false);
            }
        }
        // isnear is cleared only when nothing is in range; a set of only "off" objects leaves it
        // as it was.
        if (col.Length == 0)
        {
            isnear = false;
            warn.SetActive(false);
        }
    }
    /// <summary>
    /// Walks toward the first enemy-layer object within distance when it is at about the same
    /// height, which the walk gate in Update requires.
    /// </summary>
    void walk()
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, distance, LayerMask.GetMask("enemy"));
        if (col.Length == 0)
        {
            ani.SetFloat("speed", 0);
            iseat = false;
        }
        else
        {
            Debug.Log("walking1");


            if (col[0].gameObject.tag == "off")
            {
                ani.SetFloat("speed", 0);
                iseat = false;
            }

            else if (!col[0].GetComponent<Animator>().GetBool("off") && col[0].gameObject.tag != "off"  && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.000001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.000001f)
            {
                // Walking can only start once the idle clip is at least 15% played. After that,
                // the speed parameter alone keeps it going.
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                    {
                        Debug.Log("hellow world");
                        isanimation = true;
                        ani.SetFloat("speed", 1);
                        ani.SetBool("attack", false);

                        if (col[0].transform.position.x - this.transform.position.x > 0.1f)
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

            // Moves on any frame where the speed parameter is already 1, whether it was set above
            // or earlier in this frame.
            if (ani.GetFloat("speed") == 1)
            {
                ani.SetFloat("speed", 1);

                // Only x changes and the step never overshoots. Example: speed 3 at deltaTime 0.02
                // moves 0.06 units per frame until the x values match.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(col[0].transform.position.x, transform.position.y, 0), speed * Time.deltaTime);
                if (col[0].transform.position.x - this.transform.position.x > 0.1f)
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
    /// Returns the unit vector from the given transform to the target and stores both the raw and
    /// the normalised vector in fields.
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
    /// After 0.25 s, knocks the player away from this object with an impulse of size force.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.25f);
        pushdir = direction(transform, Player);
        Player.GetComponent<Rigidbody2D>().AddForce(pushdir * force, ForceMode2D.Impulse);
    }
    /// <summary>
    /// Each call adds every enemy-layer collider within itemradius to the ignored pairs of this
    /// body's collider.
    /// </summary>
    void ignore()
    {
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, itemradius, LayerMask.GetMask("enemy"));
        foreach (var item in cols)
        {

            Physics2D.IgnoreCollision(item, col, true);

        }
    }
    void CheckBombVelocity()
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));

        if (col.Length != 0 && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y == 0)
        {
            isvertical = true;
        }

    }
    /// <summary>
    /// Clears the speed parameter when nothing is near point or any nearby object is tagged "off".
    /// </summary>
    void AnimationInAnytime()
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (col.Length == 0)
        {
            ani.SetFloat("speed", 0);
            return;
        }
        foreach (var item in col)
        {
            if (item.gameObject.tag == "off")
            {
                ani.SetFloat("speed", 0);
            }
        }


    }
    /// <summary>
    /// One-way platforms: while rising, collisions with every gathered tile are ignored; when
    /// falling or still, they are restored. Each tile must have a Collider2D.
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
    /// Sets gravityScale to 6 whether or not ground is found. The static ischeckenemy becomes true
    /// only when the run bool is set and the foot ray on the facing side finds no tile: the left
    /// foot when flipX is false, the right foot when it is true.
    /// </summary>
    void Gravatity()
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D lefthit = Physics2D.Raycast(LeftGround.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D righthit = Physics2D.Raycast(RightGround.position, -transform.up, groundradius, tilelaymask);
        if (hit.collider == null)
        {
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
        if (lefthit.collider == null && ani.GetBool("run") && !sp.flipX)
        {
            ischeckenemy = true;
        }
        if (righthit.collider == null && ani.GetBool("run") && sp.flipX)
        {
            ischeckenemy = true;
        }

    }
    /// <summary>
    /// Classifies the height of nearby non-"off" objects relative to this body. When there are
    /// several, later items overwrite earlier flags, and ishuipin comes from the last item alone.
    /// </summary>
    void CheckBombHight()
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (col.Length == 0)
        {
            ishight = false;
            islow = false;
            ishigh = false;
            return;
        }
        foreach (var item in col)
        {


            // Example: an object 0.5 below sets ishight, islow and ishuipin. One 1.0 below sets
            // islow, clears ishuipin and leaves ishight as it was. One 0.05 above sets ishight and
            // ishuipin and clears islow and ishigh.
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
          
            if (transform.position.y - item.gameObject.transform.position.y >0.1f && item.gameObject.tag != "off")
            {
                islow = true;
            }
            if (Mathf.Abs(item.transform.position.y - transform.position.y) < 0.1f && item.gameObject.tag != "off")
            {
               
                islow = false;
                ishigh = false;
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

    /// <summary>
    /// Runs toward the first object near point while it is at least 1.5 away on x. Movement starts
    /// from idle past 15% and continues while the run state plays.
    /// </summary>
    void run()
    {
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        // run is reached only when isjump is true. CheckAroundIsExist cleared isjump earlier this
        // frame if this same query was empty, so col[0] exists here.
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));

        checkangle(col[0].gameObject);



        // isforbiden, from checkangle, blocks starting a run when the target is almost straight
        // above or below. Example: target 2 right and resting starts the run; once it is 1.4
        // right, neither move block applies.
        if (!isforbiden && col[0].transform.position.x - this.transform.position.x >= 1.5f && col[0].gameObject.tag != "off" && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
       
        // Translate moves along the local right axis by speed per second.
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && col[0].transform.position.x - this.transform.position.x >= 1.5f && col[0].gameObject.tag != "off")
        {
            speed = CurrentSpeed;
            ani.SetFloat("speed", 1);
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
      

        if (!isforbiden && this.transform.position.x - col[0].transform.position.x >= 1.5f && col[0].gameObject.tag != "off" && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
        

        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run") && this.transform.position.x - col[0].transform.position.x >= 1.5f && col[0].gameObject.tag != "off")
        {
            speed = CurrentSpeed;
            ani.SetFloat("speed", 1);

            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }
    }
    /// <summary>
    /// isready tracks whether the upward ray on the facing side, of length jumpdistance, is free of
    /// tiles. Objects at exactly this x leave it unchanged.
    /// </summary>
    void CheckHeadIsPlatForm()
    {
       
        RaycastHit2D hit = Physics2D.Raycast(right.position, right.up, jumpdistance, tilelaymask);
        RaycastHit2D hit1 = Physics2D.Raycast(left.position, left.up, jumpdistance, tilelaymask);
        
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));

        foreach (var item in col)
        {
            if (sp.flipX && hit.collider == null && item.gameObject.transform.position.x > this.transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && hit.collider == null && item.gameObject.transform.position.x < this.transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && hit.collider != null && item.gameObject.transform.position.x < this.transform.position.x)
            {
                isready = false;
            }
            else if (sp.flipX && hit.collider != null && item.gameObject.transform.position.x > this.transform.position.x)
            {
                isready = false;
            }

            if (!sp.flipX && hit1.collider == null && item.gameObject.transform.position.x > this.transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && hit1.collider == null && item.gameObject.transform.position.x < this.transform.position.x)
            {
                isready = true;
            }
            else if (!sp.flipX && hit1.collider != null && item.gameObject.transform.position.x < this.transform.position.x)
            {
                isready = false;
            }
            else if (!sp.flipX && hit1.collider != null && item.gameObject.transform.position.x > this.transform.position.x)
            {
                isready = false;
            }
        }
       
     }
    /// <summary>
    /// isjump needs a resting, non-"off" object near point, and iscanattack any non-"off" one. Both
    /// are cleared only when nothing is found at all.
    /// </summary>
    void CheckAroundIsExist()
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        foreach (var item in col)
        { 
            if (item.gameObject.tag != "off" &&  item.gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && item.gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f )
            {
                isjump = true;
            }
            if (item.gameObject.tag != "off" )
            {
                iscanattack = true;
            }
             
               
            
        }
        if (col.Length == 0)
        {
            isjump = false;
            iscanattack = false;
        }
    }

    /// <summary>
    /// Sets isbegin after a 0.5 s delay: true when the first object near point is above and exactly
    /// still vertically, false when it is below and this body has no tile under it. A new coroutine
    /// starts each frame a case holds.
    /// </summary>
    void checkplayer()
    {
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);

        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));

        if (col.Length != 0)
        {
            if (col[0].transform.position.y > transform.position.y && col[0].GetComponent<Rigidbody2D>().velocity.y == 0)
            {
              
                StartCoroutine(wait1());
            }
            else if (col[0].transform.position.y < transform.position.y && col[0].GetComponent<Rigidbody2D>().velocity.y == 0 && hit.collider == null)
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
    /// Chooses the angled jump toward a nearby resting target. isoffset requires dx no larger than
    /// dy, and the target must be 0 to 1.5 away on the matching side.
    /// </summary>
    void JumpOrNot()
    {
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D hit1 = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));

        if (isoffset  && ischeck && col.Length != 0 && col[0].gameObject.transform.position.x - this.transform.position.x <= 1.5f && col[0].gameObject.transform.position.x - this.transform.position.x >= 0 && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
        // At equal x both blocks match, but the first jump has already cleared ischeck, so only
        // rightAngleJump starts.
        if (isoffset  && ischeck && col.Length != 0 && this.transform.position.x - col[0].gameObject.transform.position.x <= 1.5f && this.transform.position.x - col[0].gameObject.transform.position.x >= 0 && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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

        // Sets the Animator's idle bool when a tile is under groundpoint.
        if (hit.collider != null)
        {
            ani.SetBool("idle", true);

        }


    }

    /// <summary>
    /// When the first object near point is within 1.5 on x, stops, waits half a second, recomputes
    /// the angle and lets JumpOrNot decide. At exactly equal x both blocks run, one after the
    /// other.
    /// </summary>
    IEnumerator jump()
    {
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (coll.Length != 0)

        {
            if (coll[0].gameObject.transform.position.x - this.transform.position.x <= 1.5f && coll[0].gameObject.transform.position.x - this.transform.position.x >= 0)
            {

                ani.SetFloat("speed", 0);
                speed = 0;
                yield return new WaitForSeconds(0.5f);
                checkangle(coll[0].gameObject);

                JumpOrNot();
            }

            if (this.transform.position.x - coll[0].gameObject.transform.position.x <= 1.5f && this.transform.position.x - coll[0].gameObject.transform.position.x >= 0)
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
    /// Straight jump with force forcey. It blocks new jumps and run or walk for one second, then
    /// clears islow.
    /// </summary>
    IEnumerator VerticalJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        rig.AddForce(Vector2.up*forcey);
        ischeck = false;
        yield return new WaitForSeconds(1);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }
    /// <summary>
    /// Right-facing angled jump with force (anglex, angley). ischeck and iscontinue stay false for
    /// one second, which blocks every other jump trigger and run or walk. islow is cleared at the
    /// end.
    /// </summary>
    IEnumerator rightAngleJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        sp.flipX = true;

        rig.AddForce(new Vector2(anglex, angley));


        ischeck = false;
        yield return new WaitForSeconds(1);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }
    /// <summary>
    /// Mirror of rightAngleJump with force (-anglex, angley), facing left.
    /// </summary>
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
    /// Angles in degrees between the bomb and the enemy: ratioxy uses dx/dy, ratioyx uses dy/dx.
    /// Example: dx 1, dy 2 gives atan(ratioyx) ≈ 63.4°, so isturn and isdown are true, isforbiden false.
    /// </summary>
    void checkangle(GameObject A)
    {
        offsetx = Mathf.Abs(A.transform.position.x - transform.position.x);
        offsety = Mathf.Abs(A.transform.position.y - transform.position.y);
        // Zero dx or dy makes ratioxy or ratioyx infinite, and atan then gives 90°; both zero gives
        // NaN and every range test fails.
        ratioxy = offsetx / offsety;
        ratioyx = offsety / offsetx;
        // isoffset holds when atan(dx/dy) is at most 45°. Example: dx 2, dy 1 gives about 63°, so
        // isoffset is false, while atan(dy/dx) of about 27° sets isturnleft only.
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
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 < 50 && Mathf.Atan(ratioyx) / Mathf.PI * 180 >=0)
        {
            isturnleft = true;
        }

        else
        {
            isturnleft = false;
        }

        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 > 85.0001f && Mathf.Atan(ratioyx) / Mathf.PI * 180 <=90.0001f)
        {
            isforbiden = true;
        }
       
        else
        {
            isforbiden = false;
        }

        

        // Between 40° and 50°, isdown and isturnleft are both true.
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 >40.0001f && Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 90f)
        {
            isdown = true;
        }
        else
        {
            isdown = false;
        }
    }
    /// <summary>
    /// Jumps toward the target's side when a stair lies within 1.25 of either eye. It requires
    /// bomb.isstair, no jump lock, a resting target near point (isjump) that is not at the same
    /// height (!ishight), and a target not tagged "off".
    /// </summary>
    void checkhightwall()
    {
        RaycastHit2D hit = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D hit1 = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (col.Length != 0)
        {
            Debug.DrawLine(lefteye.position, hit.point, Color.red);
            Debug.DrawLine(righteye.position, hit1.point, Color.red);

            // A target with smaller x jumps left; any other jumps right.
            if (col[0].transform.position.x < transform.position.x)
            {
                if ((hit.collider != null || hit1.collider != null) && bomb.isstair &&  ischeck && isjump && !ishight && col[0].gameObject.tag != "off"   )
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
                if ((hit.collider != null || hit1.collider != null) && bomb.isstair && ischeck && isjump && !ishight && col[0].gameObject.tag != "off")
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
    /// Jumps away from a stair touching an eye: a stair at the left eye starts rightAngleJump, and
    /// one at the right eye starts leftAngleJump. The target near point must be resting and not
    /// tagged "off".
    /// </summary>
    void dis()
    {
        Collider2D hit = Physics2D.OverlapCircle(lefteye.position, 0.25f, LayerMask.GetMask("stair"));
        Collider2D hit1 = Physics2D.OverlapCircle(righteye.position, 0.25f, LayerMask.GetMask("stair"));

        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
       
        if (hit != null && ischeck && bomb.isstair && isjump&& col.Length != 0 && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f &&col[0].gameObject.tag != "off")
        {
            // rightAngleJump sets flipX to true as it starts, replacing this assignment. It also
            // clears ischeck, so if both eyes touch a stair, the second test fails.
            sp.flipX = false;
            ani.SetFloat("speed", 0);
            StartCoroutine(rightAngleJump());
        }
        if (hit1 != null && ischeck && bomb.isstair && isjump && col.Length != 0 && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f && col[0].gameObject.tag != "off")
        {
            sp.flipX = false;
            ani.SetFloat("speed", 0);
            StartCoroutine(leftAngleJump());
        }
    }
    /// <summary>
    /// Starts an attack when a player-layer collider is within attackdistance and roughly level:
    /// under 0.5 apart vertically. The player must not be dead and player.ishudun and player.iswudi
    /// must both be false.
    /// </summary>
    void Attack()
    {
        Collider2D[] col = Physics2D.OverlapCircleAll(transform.position, attackdistance, LayerMask.GetMask("player"));
        if (col.Length != 0 && !Player.gameObject.GetComponent<Animator>().GetBool("dead") && !player.ishudun && !player.iswudi)
        {
            // The tag is read from the found collider, but height and side come from the Player
            // field.
            if (col[0].gameObject.tag == "player" && Mathf.Abs(transform.position.y - Player.gameObject.transform.position.y) < 0.5)
            {
                Player.GetComponent<Animator>().SetFloat("speed", 0);
                ani.SetFloat("speed", 0);
                // A new ti starts each frame this holds, and player.iscanmove stays false until
                // check sees isattack cleared.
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
    /// The attack bool and isout stay set for 0.5 s, which is the window in which checksum pushes
    /// the player. The static isattack stays set for 4.5 s from this start, after which speed is
    /// restored.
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
    /// Counts a hit in explisionforce.sum, locks the player, sets the player's dead bool and
    /// requests a camera shake, but only when isjump is false.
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
    /// Releases the player's movement once isattack has cleared or player.iswudi is set.
    /// </summary>
    void check()
    {
        if (!isattack || player.iswudi)
        {
            
            player.iscanmove = true;
        }

    }
    /// <summary>
    /// Pushes the player toward the facing side with forcex on each physics step while isout is
    /// set, unless player.iswudi is set.
    /// </summary>
    void checksum()
    {
        if(isout && sp.flipX && !player.iswudi)
        {
            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0)*forcex);
           
        }
        else if(isout && !sp.flipX && !player.iswudi)
        {
            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * forcex);
            
        }
    }

    /// <summary>
    /// Sets the angled-jump height from the surface in contact: 850 on "stair", 650 on "clound",
    /// 1250 on anything else. With several contacts, the last callback in a step wins.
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

            // Touching other surfaces leaves IsStair unchanged; only leaving a stair or "clound"
            // clears it.
            angley = 1250;

        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "stair" || collision.gameObject.tag == "clound")
        {
            IsStair = false;
        }
    }
}
