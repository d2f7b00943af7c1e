/*
 * Drives a 2D character that hunts objects on the "enemy" physics layer. It walks, runs or jumps
 * toward the first one its overlap queries return, stops beside it to play an attack and throw it,
 * and separately strikes and pushes the Player object when that comes within reach. Update shows a
 * counter from the static explisionforce.blue and, while the character is alive and
 * explisionforce.isblue holds, runs sensing methods that write shared bool flags (isjump, isnear,
 * ishight, islow, isstairnear and others); later steps, FixedUpdate and the next frame read those
 * flags to choose run, walk or a jump. Coroutines clear flags such as isdelay, iscontinue, ischeck
 * and isdowntomove for fixed times, so other steps hold off meanwhile, and Animator parameters
 * "speed", "run", "idle", "attack" and "dead" carry state between methods. Once
 * explisionforce.blue equals 3 the sprite fades out and the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start fetches Rigidbody2D, Collider2D, Animator and SpriteRenderer from this same GameObject, so
/// all four must be on it. Throughout the code sp.flipX true means facing right: it is set true
/// whenever a target lies more than 0.1 to the right.
/// </summary>
public class blueattack : MonoBehaviour
{
    /// <summary>
    /// Receives the counter string built in Update.
    /// </summary>
    public Text txt;
    Animator ani;
    Collider2D col;
    SpriteRenderer sp;
    Rigidbody2D rig;

    /// <summary>
    /// speed is the working move speed; it is zeroed while stopping beside a target and restored
    /// from CurrentSpeed. radius bounds the pickup and nearness circles, distance the walk search,
    /// and itemradius the circle whose colliders get their contacts ignored.
    /// </summary>
    [SerializeField] float speed, CurrentSpeed,radius, itemradius, distance,playerradius;
    public LayerMask laymask;
    [Header("point")]
    public Transform leftarmcheck, rightarmcheck,point;

    /// <summary>
    /// Static, so one value is shared by every instance of this class; isattack spans the attack
    /// timer in ti, and Gravatity rewrites ischeckenemy each frame.
    /// </summary>
    public static bool isthrow,isattack,ischeckenemy,isblood;
    /// <summary>
    /// Most of these flags are written by one sensing method and read by another in the same or a
    /// later frame; isjump, for example, comes from CheckAroundIsExist and gates Attack, run, walk
    /// and jump in Update.
    /// </summary>
    public bool iseat,isnear,isground,isturn, isturnleft,isvertical,isout,ishead,islow,isdown,isdowntomove,iscanattack,isjump,isbegin,isoffset,isready,ishight, isforbiden,isstair,ishigh,isstairnear,iscanmove,ishuipin,IsStair,ischeckwall;
    [Header("point")]
    public Transform bombcheck;
    Vector2 dir, normaldir, pushdir;
    public GameObject Warning,Player;
    public float forcex, forcey, jumpdistance,attackforce,attackdistance;
    /// <summary>
    /// checkradius is the radius around point used by most target queries; force is the impulse
    /// size wait applies to Player.
    /// </summary>
    [SerializeField] float  checkradius, force;
    public bool ishurt;
    /// <summary>
    /// Components of the throw velocity set in pick; x is mirrored for a leftward throw.
    /// </summary>
    public Vector2 throwdir;
    public Transform checkground,checkpoint,groundpoint,right,left;
    [Header("other")]
    [SerializeField] float groundradius,groundradius1;
    public LayerMask tilelaymask,playermask,tilelaymask1;
    public GameObject warn;
    Vector3 lastpos;
    /// <summary>
    /// Force for the angled jumps; OnCollisionStay2D overwrites angley from the tag of the surface
    /// being touched.
    /// </summary>
    public float anglex,angley;
    /// <summary>
    /// Scratch values for checkangle: the absolute x and y gaps to the target and their two ratios.
    /// </summary>
    float offsetx, offsety, ratioxy, ratioyx;
    public GameObject runeffect, jumpeffect,falleffect,coloregg;
    public float checktime;
    public bool ismove = false;
    /// <summary>
    /// Sprite opacity during the final fade; fadein lowers it from 1 toward 0.
    /// </summary>
    public float alpha;
    /// <summary>
    /// Keeps destory from starting a second fade coroutine.
    /// </summary>
    bool isfadein;
    /// <summary>
    /// Keeps checkdead from starting a second stun coroutine while one is waiting.
    /// </summary>
    bool isdead;
    public GameObject floatr;
    /// <summary>
    /// Resets shared statics on both this class and explisionforce; static fields belong to the
    /// type, so any instance's Start resets them for every other instance too.
    /// </summary>
    void Start()
    {
        isblood = false;
        player.iskey = true;
        // Tile objects are gathered once here, so IgnorePlatForm only handles those tagged "tile"
        // at start.
        platform = GameObject.FindGameObjectsWithTag("tile");
        // With blue at -1 the counter in Update reads "4 / 4".
        explisionforce.blue = -1;
        alpha = 1;
        explisionforce.isblue = true;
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
        // CurrentSpeed is the configured speed; speed is restored from it after every stop.
        speed = CurrentSpeed;

    }
    void Update()
    {
        // The counter shows 3 minus blue: blue -1 gives "4 / 4", blue 2 gives "1 / 4". Reaching 3
        // takes the other branch, so "0 / 4" is never written here.
        if (explisionforce.blue != 3)
        {
            txt.text = (3- explisionforce.blue) + " / 4";
            checkdead();
            if (explisionforce.isblue && !ani.GetBool("dead"))
            {
                // The isjump read here is the value CheckAroundIsExist left on the previous frame,
                // because that method runs later in this block. Attacks on the Player only happen
                // while no resting target is flagged.
                if (!isjump)
                {
                    Debug.Log("enter");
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
                // A stair within 1.25 of the body and a target within 4 decide ischeckwall: it is
                // false only when that target is not tagged "off" and bomb.isstair holds.
                Collider2D stair = Physics2D.OverlapCircle(transform.position, 1.25f, LayerMask.GetMask("stair"));
                Collider2D bombcatch = Physics2D.OverlapCircle(transform.position, 4f, LayerMask.GetMask("enemy"));
                if (bombcatch != null && stair != null && bomb.isstair && bombcatch.gameObject.tag != "off")
                {
                    ischeckwall = false;
                }
                else
                {
                    ischeckwall = true;
                }
                // isstairnear ends true only when a target within 4 of the body, a stair within
                // 0.25 of either eye, a target not tagged "off" and bomb.isstair all hold; it
                // blocks run here and checkhightwall in FixedUpdate.
                Collider2D leftstair = Physics2D.OverlapCircle(lefteye.position, 0.25f, LayerMask.GetMask("stair"));
                Collider2D rightstair = Physics2D.OverlapCircle(righteye.position, 0.25f, LayerMask.GetMask("stair"));
                if (bombcatch != null)
                {
                    if ((leftstair != null || rightstair != null))
                    {
                        if (bombcatch.gameObject.tag != "off" && bomb.isstair)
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
                // The jump coroutine, started by name, halts the character when a target sits
                // within 1.5 horizontally and then tries an angled jump; isbegin comes from
                // checkplayer's delayed coroutines.
                if (isbegin && isjump && !isnear && isdelay && !ishight)
                {
                    ani.SetBool("run", false);
                    StartCoroutine("jump");


                }
                // Running needs a resting target in range (isjump), no pickup target at the feet
                // (isnear), a target neither at about the same height (ishight) nor below (islow),
                // no stair close by, and no jump, pickup or drop-through in progress (iscontinue,
                // isdelay, isdowntomove).
                if (iscontinue && !isnear && !ishight && isjump && isdelay && isdowntomove && !islow&&!isstairnear)
                {
                    Debug.Log("runing");
                    speed = CurrentSpeed;
                    run();
                }

                // Walking covers the same-height case: ishight and ishuipin mean a target within
                // 0.75 vertically.
                if (isdelay && ishight && iscontinue && !isnear && isjump && isdowntomove && ishuipin)
                {
                    Debug.Log("walking");
                    speed = CurrentSpeed;
                    walk();
                }
            }
        }
        else if (explisionforce.blue == 3)
        {
            // Runs every frame once defeated, so destory is entered repeatedly; it starts the fade
            // only the first time.
            destory();
        }
    }
    /// <summary>
    /// The jump and push checks here only run while the character is not defeated, not stunned, and
    /// isblue holds.
    /// </summary>
    private void FixedUpdate()
    {
        if (explisionforce.blue != 3 && !ani.GetBool("dead")&& explisionforce.isblue)
        {
            checklow();
            dis();
            if (!isstairnear)
            {
                checkhightwall();
            }
            // Waiting until 15% of the idle clip has played keeps a fresh return to idle from
            // triggering the drop-through at once.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    checkheadbomb();
                }
            }
            // checksum pushes the Player every physics step while the attack clip plays.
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
    /// Each new contact overwrites isstair, so the tag of the most recently entered collider
    /// decides it.
    /// </summary>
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
        // These public setters toggle iscanmove; nothing in this class reads it.
        iscanmove = false;

    }
    public void checkismoveend()
    {
        iscanmove = true;

    }
    /// <summary>
    /// Lowers alpha by deltaTime/2 per frame, so starting from 1 it reaches 0 in about 2 seconds;
    /// WaitForSeconds(0) resumes on the next frame. The color is set only once here, and destory
    /// applies each new alpha.
    /// </summary>
    IEnumerator fadein()
    {
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        while (alpha > 0)
        {
            alpha -= Time.deltaTime / 2;
            yield return new WaitForSeconds(0);
        }

    }
    /// <summary>
    /// Applies the current alpha and destroys the object once alpha drops below 0.01. fadein is
    /// started on the first call only, so one coroutine runs the fade.
    /// </summary>
    void destory()
    {
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        // Destroy removes the object at the end of the frame once alpha is below 0.01.
        if (alpha - 0f < 0.01f)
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
    /// Called every frame while "dead" is set; one dead() coroutine runs per stun and clears the
    /// flag.
    /// </summary>
    void checkdead()
    {
        // While "dead" is set, the speed parameter stays 0 and the warning is hidden; Update skips
        // all movement under the same condition.
        if (ani.GetBool("dead"))
        {
            ani.SetFloat("speed", 0f);
            warn.SetActive(false);
            if (!isdead)
            {
                isdead = true;
                StartCoroutine(dead());
            }
           

        }
        

    }
    /// <summary>
    /// The stun lasts 2 seconds. Afterwards the animator flag, isdead and explisionforce.isblue are
    /// restored, so the next stun can start a new coroutine.
    /// </summary>
    IEnumerator dead()
    {

        yield return new WaitForSeconds(2f);
        ani.SetBool("dead", false);
        isdead = false;
        explisionforce.isblue = true;

    }
    /// <summary>
    /// Runs only while a target is below (islow) and the body touches a stair or cloud (IsStair).
    /// The first collider in a 4-unit circle picks the jump side by its x position, provided it is
    /// not tagged "off" and is not moving vertically.
    /// </summary>
    private void checklow()
    {

        Collider2D stair = Physics2D.OverlapCircle(groundpoint.position, 0.5f, LayerMask.GetMask("stair"));
        if (islow && IsStair)
        {
            Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, 4f, LayerMask.GetMask("enemy"));
            if (bombcatch.Length != 0)
            {
                // The jump coroutine clears ischeck for 1 s, which stops this method from starting
                // another jump on the following physics steps.
                if (ischeck && bombcatch[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f && bombcatch[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f && bombcatch[0].gameObject.transform.position.x < transform.position.x && bombcatch[0].gameObject.tag != "off")
                {
                    StartCoroutine(leftAngleJump());
                }
                if (ischeck && bombcatch[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f && bombcatch[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f && bombcatch[0].gameObject.transform.position.x > transform.position.x && bombcatch[0].gameObject.tag != "off")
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
    /// Drops through the floor when a resting target within 4 lies more than 1 unit below and
    /// steeply enough for isdown (more than 40 degrees above horizontal), unless a stair is touched
    /// or bomb.isstair holds. checkangle also refreshes the angle flags that run and JumpOrNot
    /// read.
    /// </summary>
    private void checkheadbomb()
    {
        RaycastHit2D headray = Physics2D.Raycast(checkpoint.position, Vector2.up, 2f, LayerMask.GetMask("enemy"));
        Collider2D bombcatch = Physics2D.OverlapCircle(transform.position, 4f, LayerMask.GetMask("enemy"));
        if (bombcatch != null)
        {
            checkangle(bombcatch.gameObject);
            if (!isstair && isdown && bombcatch.gameObject.GetComponent<Rigidbody2D>().velocity.y > -0.001f && bombcatch.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0.001f && transform.position.y - bombcatch.gameObject.transform.position.y > 1f && !bomb.isstair)
            {
                // Either facing leads to the same drop-through.
                if (ischeck && sp.flipX)
                {
                    ani.SetFloat("speed", 0f);
                    StartCoroutine(ignore(bombcatch.gameObject));
                }
                if (ischeck && !sp.flipX)
                {
                    ani.SetFloat("speed", 0f);
                    StartCoroutine(ignore(bombcatch.gameObject));
                }
            }

        }
        else
        {
            // With nothing within 4, ishead and the idle animation flag are cleared.
            ishead = false;
            ani.SetBool("idle", false);
        }
    }

    /// <summary>
    /// Disables the collider for 0.1 s while pushing down with a force of 240, so the body falls
    /// through what it stands on. isdowntomove stays false for 1.1 s, which blocks run and walk
    /// until it lands.
    /// </summary>
    IEnumerator ignore(GameObject g)
    {
        isdowntomove = false;
        col.enabled = false;
        rig.AddForce(-Vector2.up * 240f);
        ani.SetFloat("down", rig.velocity.y);
        yield return new WaitForSeconds(0.1f);
        col.enabled = true;
        ani.SetFloat("speed", 0f);
        yield return new WaitForSeconds(1f);
        isdowntomove = true;

    }
    /// <summary>
    /// Stops for a pickup when a target is at the feet (isnear) and horizontal velocity is at most
    /// 0.1. The 5-unit ray from the eye on the facing side (the left eye when flipX is false) must
    /// hit a collider not tagged "off", and the first body-centred hit must be resting.
    /// </summary>
    private void PickBomb()
    {
        RaycastHit2D left = Physics2D.Raycast(lefteye.position, -Vector2.right, 5f, LayerMask.GetMask("enemy"));
        RaycastHit2D right = Physics2D.Raycast(righteye.position, Vector2.right, 5f, LayerMask.GetMask("enemy"));
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        // isnear is set from the feet, so a target within radius of them can lie outside radius of
        // the body: bombcatch is checked for one before bombcatch[0] is read.
        if (isnear && rig.velocity.x <= 0.1f && left.collider != null && !sp.flipX && left.collider.gameObject.tag != "off" && bombcatch.Length != 0 && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            // With speed zeroed and the warning shown, triger then holds off run, walk and jump
            // through isdelay.
            speed = 0f;
            ani.SetFloat("speed", 0f);
            warn.SetActive(true);
            StartCoroutine(triger());
        }
        else if (isnear && rig.velocity.x <= 0.1f && right.collider != null && sp.flipX && right.collider.gameObject.tag != "off" && bombcatch.Length != 0 && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            speed = 0f;
            ani.SetFloat("speed", 0f);
            warn.SetActive(true);
            StartCoroutine(triger());

        }
        else
        {
            // Reset every frame when no pickup applies, so speed stays 0 only while one of the
            // branches above keeps matching.
            speed = CurrentSpeed;
        }
    }
    /// <summary>
    /// isdelay is false for 1.25 s; iseat is true only in the window from 0.75 s to 1.25 s.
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
    /// Public; throws the first enemy-layer collider within radius if neither its animator "off"
    /// flag nor its tag marks it off. With throwdir (5, 3) and no rotation, a right-facing throw
    /// sets velocity (5, 3) and a left-facing one (-5, 3). With nothing in range, the attack flag
    /// is cleared so the clip ends.
    /// </summary>
    public void pick()
    {
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        if (bombcatch.Length == 0)
        {
            
            ani.SetBool("attack", false);
        }
        else
        {
            if (!bombcatch[0].GetComponent<Animator>().GetBool("off") && bombcatch[0].gameObject.tag != "off")
            {
                if (sp.flipX)
                {
                    // With gravityScale 1 the thrown object falls under normal gravity, and its
                    // tag becomes "o".
                    bombcatch[0].GetComponent<Rigidbody2D>().gravityScale = 1f;
                    bombcatch[0].GetComponent<Rigidbody2D>().velocity = transform.right * throwdir.x + transform.up * throwdir.y;
                    bombcatch[0].gameObject.tag = "o";

                    ani.SetBool("attack", false);
                   

                }
                if (!sp.flipX)
                {
                    bombcatch[0].GetComponent<Rigidbody2D>().gravityScale = 1f;
                    bombcatch[0].GetComponent<Rigidbody2D>().velocity = -transform.right * throwdir.x + transform.up * throwdir.y;
                    // Only the leftward throw switches off the target's collider for 0.5 s,
                    // through waitdisplay.
                    StartCoroutine(waitdisplay(bombcatch[0].gameObject));
                    bombcatch[0].gameObject.tag = "o";

                    ani.SetBool("attack", false);

                }
            }
        }
    }
    /// <summary>
    /// Turns g's collider off for 0.5 s, then back on.
    /// </summary>
    IEnumerator waitdisplay(GameObject g)
    {
        g.gameObject.GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        g.gameObject.GetComponent<Collider2D>().enabled = true;
    }
    /// <summary>
    /// Searches around the feet (groundpoint). isnear and facing are set when any collider not
    /// tagged "off" is found while vertical velocity is exactly 0; facing follows hit[0], not the
    /// collider being checked.
    /// </summary>
    private void checkdis()
    {
        Collider2D[] hit = Physics2D.OverlapCircleAll(groundpoint.position, radius, LayerMask.GetMask("enemy"));
        foreach (Collider2D c in hit)
        {
            if (c.gameObject.tag != "off" && rig.velocity.y == 0)
            {
                isnear = true;
                ani.SetFloat("speed", 0f);
                if (hit[0].transform.position.x - transform.position.x > 0.1f)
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
        // Only an empty result clears isnear; if every hit is "off" or the body is moving
        // vertically, isnear keeps its previous value.
        if (hit.Length == 0)
        {
            isnear = false;
            warn.SetActive(false);
        }
       
    }
    /// <summary>
    /// Searches within distance of the body. Once idle has played 15%, a resting, non-off first hit
    /// starts the walk by setting the speed parameter to 1; while that parameter stays 1, the body
    /// slides toward the target's x at its own height.
    /// </summary>
    private void walk()
    {
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(transform.position, distance, LayerMask.GetMask("enemy"));
        if (bombcatch.Length == 0)
        {
            ani.SetBool("run", false);
            ani.SetBool("idle", true);
            iseat = false;
        }
        else
        {
            Debug.Log("walking1");
            if (bombcatch[0].gameObject.tag == "off")
            {
                ani.SetBool("run", false);
                ani.SetBool("idle", true);
                iseat = false;
            }
            else
            {
                if (!bombcatch[0].GetComponent<Animator>().GetBool("off") && bombcatch[0].gameObject.tag != "off" && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.000001f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.000001f)
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                    {
                        if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                        {
                            Debug.Log("hellow world");
                            isanimation = true;
                            ani.SetFloat("speed", 1.0f);
                            ani.SetBool("attack", false);
                            if (bombcatch[0].transform.position.x - transform.position.x > 0.1f)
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
            // AnimationInAnytime runs earlier in Update and may set the parameter to 0, so walking
            // continues only while the checks above put it back to 1. With speed 3 and a 0.02 s
            // frame, each step moves at most 0.06, and MoveTowards never passes the target's x.
            if (ani.GetFloat("speed") == 1f)
            {
                ani.SetFloat("speed", 1f);
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(bombcatch[0].transform.position.x, transform.position.y, 0), speed * Time.deltaTime);
                if (bombcatch[0].transform.position.x - transform.position.x > 0.1f)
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
    /// Returns the unit vector from "from" to target and keeps the raw and unit vectors in dir and
    /// normaldir; matching positions give a zero vector.
    /// </summary>
    private Vector2 direction(Transform from, GameObject target)
    {
        dir = target.transform.position - from.position;

        return normaldir = dir.normalized;
    }
    /// <summary>
    /// Sets the attack flag after 0.5 s.
    /// </summary>
    IEnumerator think()
    {
        yield return new WaitForSeconds(0.5f);
        ani.SetBool("attack", true);

    }
    /// <summary>
    /// After 0.25 s, pushes Player away from this body with an impulse of size force; with force 10
    /// and Player straight to the right, the impulse is (10, 0).
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.25f);
        pushdir = direction(transform, Player);
        Player.GetComponent<Rigidbody2D>().AddForce(pushdir * force, ForceMode2D.Impulse);
    }
    /// <summary>
    /// Makes this collider ignore contacts with every enemy-layer collider within itemradius. The
    /// code never sets them back to colliding, so each pair stays ignored once it has come close.
    /// </summary>
    void ignore()
    {
        Collider2D[] itemcatch = Physics2D.OverlapCircleAll(transform.position, itemradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D c in itemcatch)
        {
            Physics2D.IgnoreCollision(c, col, true);
        }
    }

    /// <summary>
    /// Filled in Start with every object tagged "tile".
    /// </summary>
    [Header("Array")]
    GameObject[] platform;
    /// <summary>
    /// Sets isvertical when the first hit around point has zero vertical velocity; nothing here
    /// clears it.
    /// </summary>
    private void CheckBombVelocity()
    {
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (bombcatch.Length != 0)
        {
            if (bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y == 0)
            {
                isvertical = true;
            }
        }
    }
    /// <summary>
    /// Zeroes the speed parameter when no collider lies around point or any of them is tagged
    /// "off"; walk and run must set it back to 1 to keep moving.
    /// </summary>
    private void AnimationInAnytime()
    {
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (bombcatch.Length == 0)
        {
            ani.SetFloat("speed", 0);
        }
        else
        {
            foreach (var bomb in bombcatch)
            {
                if (bomb.gameObject.tag == "off")
                {
                    ani.SetFloat("speed", 0);
                }
            }
        }
    }
    /// <summary>
    /// While rising, the body ignores every tile collider; while falling or resting, it collides
    /// with them again, so it jumps up through tiles and lands on top. Every object tagged "tile"
    /// is expected to carry a Collider2D.
    /// </summary>
    private void IgnorePlatForm()
    {
        foreach (var platForms in platform)
        {
            if (rig.velocity.y > 0)
            {
                Physics2D.IgnoreCollision(col, platForms.GetComponent<Collider2D>(), true);
            }
            else if (rig.velocity.y <= 0)
            {
                Physics2D.IgnoreCollision(col, platForms.GetComponent<Collider2D>(), false);
            }
        }
    }
    /// <summary>
    /// Copies vertical velocity into the "up" and "down" parameters each frame. Both ground
    /// outcomes set gravityScale 6 and clear ischeckenemy; the hit case only adds a debug line.
    /// </summary>
    private void Gravatity()
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
        RaycastHit2D hit = Physics2D.Raycast(groundpoint.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D hit1 = Physics2D.Raycast(LeftGround.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D hit2 = Physics2D.Raycast(RightGround.position, -transform.up, groundradius, tilelaymask);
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
        // ischeckenemy turns true while running when the ground ray under the leading edge
        // (LeftGround facing left, RightGround facing right) finds no tile within groundradius,
        // that is, at a drop ahead.
        if(hit1.collider == null && ani.GetBool("run") && !sp.flipX)
        {
            ischeckenemy = true;
        }
        if(hit2.collider == null && ani.GetBool("run") && sp.flipX)
        {
            ischeckenemy = true;
        }
    }
    /// <summary>
    /// Classifies each collider around point by its height relative to the body, and later
    /// colliders overwrite earlier ones. Examples: a target 0.5 above sets ishight and ishuipin; 1
    /// above sets ishigh and clears ishight, islow and ishuipin; 0.3 below sets ishight, islow and
    /// ishuipin.
    /// </summary>
    private void CheckBombHight()
    {
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        // An empty result clears ishight, islow and ishigh but leaves ishuipin as it was.
        if (bombcatch.Length == 0)
        {
            ishight = false;
            islow = false;
            ishigh = false;
        }
        else
        {
            foreach (Collider2D c in bombcatch)
            {
                // A collider more than 0.75 below matches neither branch, so ishight keeps its
                // earlier value.
                if (Mathf.Abs(c.transform.position.y - transform.position.y) < 0.75f && c.gameObject.tag != "off")
                {
                    ishight = true;
                }
                else if (c.transform.position.y > transform.position.y && c.gameObject.tag != "off")
                {
                    ishight = false;
                    ishigh = true;
                    islow = false;
                }
                if ((transform.position.y - c.gameObject.transform.position.y) > 0.1f && c.gameObject.tag != "off")
                {
                    islow = true;

                }
                // Level targets (under 0.1 apart) clear islow and ishigh; this cannot clash with
                // the islow test above, which needs a gap over 0.1.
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
    /// Reads bombcatch[0] without a length check. Update only calls this when isjump is set, and
    /// CheckAroundIsExist clears isjump earlier in the same frame when this same query around point
    /// comes back empty. A run starts from idle once a resting target is at least 1.5 away and
    /// isforbiden is clear, and continues in the run state until the gap is under 1.5.
    /// </summary>
    private void run()
    {
        RaycastHit2D groundcheck = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        checkangle(bombcatch[0].gameObject);
        if (!isforbiden &&  bombcatch[0].transform.position.x - transform.position.x >= 1.5f   && bombcatch[0].gameObject.tag != "off" && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    Debug.Log("right");
                    speed = CurrentSpeed;
                    sp.flipX = true;
                    ani.SetFloat("speed", 1f);
                }
            }
        }
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run"))
        {
            if (bombcatch[0].transform.position.x - transform.position.x >= 1.5f  && bombcatch[0].gameObject.tag != "off")
            {
                speed = CurrentSpeed;
                ani.SetFloat("speed", 1f);

                // Translate moves speed units per second in local space; with speed 5 and a 0.02 s
                // frame, a target 4 away gets 0.1 closer each frame, and movement stops once it is
                // under 1.5 away.
                transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
        }
        // Mirror of the rightward case, facing and moving left.
        if (!isforbiden && transform.position.x - bombcatch[0].transform.position.x >= 1.5f && bombcatch[0].gameObject.tag != "off" && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run"))
        {
            if (transform.position.x - bombcatch[0].transform.position.x >= 1.5f && bombcatch[0].gameObject.tag != "off")
            {
                speed = CurrentSpeed;
                ani.SetFloat("speed", 1f);
                transform.Translate(Vector3.left * speed * Time.deltaTime);
            }
        }


    }
    /// <summary>
    /// isready ends true when the upward ray of length jumpdistance from the side the sprite faces
    /// (right when flipX) finds no tile, and false when it finds one. The x comparisons only matter
    /// for a target at exactly the body's x: then no branch fires and isready keeps its value.
    /// </summary>
    private void CheckHeadIsPlatForm()
    {
        RaycastHit2D righthit = Physics2D.Raycast(right.position, right.up, jumpdistance, tilelaymask);
        RaycastHit2D lefthit = Physics2D.Raycast(left.position, left.up, jumpdistance, tilelaymask);
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D c in bombcatch)
        {
            if (sp.flipX && righthit.collider == null && c.gameObject.transform.position.x > transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && righthit.collider == null && c.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX && righthit.collider != null && c.gameObject.transform.position.x < transform.position.x)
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
            else if (!sp.flipX && lefthit.collider != null && c.gameObject.transform.position.x < transform.position.x)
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
    /// isjump marks a resting target and iscanattack any target not tagged "off". Only an empty
    /// result clears them, so both stay true while only "off" or moving colliders remain in range.
    /// </summary>
    private void CheckAroundIsExist()
    {
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        foreach (var bomb in bombcatch)
        {
            if (bomb.gameObject.tag != "off"  && bomb.gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && bomb.gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
            {
                isjump = true;
            }

            if(bomb.gameObject.tag != "off")
            {
                iscanattack = true;
            }
        }
        if (bombcatch.Length == 0)
        {
            isjump = false;
            iscanattack = false;
        }

    }
    /// <summary>
    /// Uses the first collider around point. One above and still sets isbegin after 0.5 s; one
    /// below and still, with no ground under the feet, clears it after 0.5 s. A coroutine can start
    /// on every frame the condition holds, and each one only writes isbegin.
    /// </summary>
    private void checkplayer()
    {
        RaycastHit2D groundcheck = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (bombcatch.Length != 0)
        {
            if (bombcatch[0].transform.position.y > transform.position.y && bombcatch[0].GetComponent<Rigidbody2D>().velocity.y == 0)
            {
                StartCoroutine(wait1());
            }
            else if (bombcatch[0].transform.position.y < transform.position.y && bombcatch[0].GetComponent<Rigidbody2D>().velocity.y == 0 && groundcheck.collider == null)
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
    /// Once idle has played 15%, starts an angled jump toward a first target that is resting,
    /// within 1.5 horizontally, and at least as far off vertically as horizontally (isoffset). Sets
    /// the idle flag when ground lies under the feet.
    /// </summary>
    void JumpOrNot()
    {
        RaycastHit2D ground = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D checkground = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (isoffset && ischeck && bombcatch.Length != 0 && bombcatch[0].gameObject.transform.position.x - transform.position.x <= 1.5f && bombcatch[0].gameObject.transform.position.x - transform.position.x >= 0f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
        
                    ani.SetFloat("speed", 0f);
                   
                    StartCoroutine(rightAngleJump());

                }
            }
        }
        // A target at exactly the same x passes both range tests, but rightAngleJump clears
        // ischeck before its first wait, so this second test fails and only one jump starts.
        if (isoffset && ischeck && bombcatch.Length != 0 && transform.position.x - bombcatch[0].gameObject.transform.position.x <= 1.5f && transform.position.x - bombcatch[0].gameObject.transform.position.x >= 0f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    ani.SetFloat("speed", 0f);
                    StartCoroutine(leftAngleJump());
                  
                }
            }
        }

        if (ground.collider != null)
        {
            ani.SetBool("idle", true);
        }
    }
    /// <summary>
    /// Stops for 0.5 s before deciding, and recomputes the angle because the target may have moved
    /// meanwhile. A target at exactly the same x matches both branches, so the stop and decision
    /// run twice, 0.5 s apart.
    /// </summary>
    IEnumerator jump()
    {
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (bombcatch.Length != 0)
        {
            if (bombcatch[0].gameObject.transform.position.x - transform.position.x <= 1.5f && bombcatch[0].gameObject.transform.position.x - transform.position.x >= 0f)
            {
                ani.SetFloat("speed", 0f);
                speed = 0f;
                yield return new WaitForSeconds(0.5f);
                checkangle(bombcatch[0].gameObject);
                JumpOrNot();


            }
            if (transform.position.x - bombcatch[0].gameObject.transform.position.x <= 1.5f && transform.position.x - bombcatch[0].gameObject.transform.position.x >= 0f)
            {
                ani.SetFloat("speed", 0f);
                speed = 0f;
                yield return new WaitForSeconds(0.5f);
                checkangle(bombcatch[0].gameObject);
                JumpOrNot();

            }

        }


    }
    /// <summary>
    /// One upward push of forcey; iscontinue and ischeck stay cleared for 1 s, so run, walk and the
    /// other jump triggers hold off.
    /// </summary>
    IEnumerator VerticalJump()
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
    /// <summary>
    /// Applies (anglex, angley) once as a normal force, so the resulting speed depends on the
    /// body's mass. For 1 s, ischeck stays false, blocking the other jump triggers, and iscontinue
    /// stays false, blocking run and walk. islow is cleared at the end so checklow waits for a
    /// fresh reading.
    /// </summary>
    IEnumerator rightAngleJump()
    {
        ani.SetFloat("speed", 0f);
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
    /// Mirror of rightAngleJump, with the x force negated and the sprite facing left.
    /// </summary>
    IEnumerator leftAngleJump()
    {
        ani.SetFloat("speed", 0f);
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
    /// Classifies the direction to A by its angle above horizontal (ratioyx). For dx=1, dy=2 the
    /// angle is about 63.4 degrees, so isturn and isdown are true and isforbiden is false. If dx or
    /// dy is 0 the ratio is infinite and Atan gives 90; if both are 0, NaN makes every check false.
    /// </summary>
    void checkangle(GameObject A)
    {
        offsetx = Mathf.Abs(A.transform.position.x - transform.position.x);
        offsety = Mathf.Abs(A.transform.position.y - transform.position.y);
        ratioxy = offsetx / offsety;
        ratioyx = offsety / offsetx;
        // isoffset holds when the angle from vertical is at most 45 degrees; for dx=1, dy=2 that
        // angle is about 26.6 degrees, so isoffset is true.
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
        // isturnleft is the shallow case, under 50 degrees above horizontal; it is false in the
        // dx=1, dy=2 example.
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 < 50 && Mathf.Atan(ratioyx) / Mathf.PI * 180 >= 0)
        {
            isturnleft = true;
        }
        else
        {
            isturnleft = false;
        }
        // isforbiden marks a target nearly straight above or below (85 to 90 degrees); run will
        // not start toward such a target.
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
    /// When a target is found around point, an angled jump toward its side starts if a stair lies
    /// within 1.25 of either eye, bomb.isstair and isjump hold, ischeck is set, and the target is
    /// neither level (ishight) nor tagged "off".
    /// </summary>
    private void checkhightwall()
    {
        RaycastHit2D leftray = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D rightray = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (bombcatch.Length != 0)
        {
            Debug.DrawLine(lefteye.position, leftray.point,Color.red);
            Debug.DrawLine(righteye.position, rightray.point,Color.red);
            if (bombcatch[0].transform.position.x < transform.position.x)
            {
                if ((leftray.collider != null || rightray.collider != null) && bomb.isstair && ischeck && isjump && !ishight && bombcatch[0].gameObject.tag != "off")
                {
                    ani.SetFloat("speed", 0f);
                    speed = 0f;
                    if (ani.GetFloat("speed") == 0f)
                    {
                        StartCoroutine(leftAngleJump());
                    }
                }
            }
            else
            {
                if ((leftray.collider != null || rightray.collider != null) && bomb.isstair && ischeck && isjump && !ishight && bombcatch[0].gameObject.tag != "off")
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

    /// <summary>
    /// A stair touching the left eye starts a rightward jump, and one at the right eye a leftward
    /// jump; both need a resting, non-off target around point. If both eyes touch, the first jump
    /// clears ischeck before the second test runs, so only the rightward one starts.
    /// </summary>
    private void dis()
    {
        Collider2D leftstair = Physics2D.OverlapCircle(lefteye.position, 0.25f, LayerMask.GetMask("stair"));
        Collider2D rightstair = Physics2D.OverlapCircle(righteye.position, 0.25f, LayerMask.GetMask("stair"));
        Collider2D[] bombcatch = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (leftstair != null && ischeck && bomb.isstair && isjump && bombcatch.Length != 0 && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f && bombcatch[0].gameObject.tag != "off")
        {
            sp.flipX = false;
            ani.SetFloat("speed", 0f);

            StartCoroutine(rightAngleJump());
        }
        if (rightstair != null && ischeck && bomb.isstair && isjump && bombcatch.Length != 0 && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && bombcatch[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f && bombcatch[0].gameObject.tag != "off")
        {
            sp.flipX = false;
            ani.SetFloat("speed", 0f);

            StartCoroutine(leftAngleJump());
        }
    }

    public bool isanimation = true;
    /// <summary>
    /// isdelay, iscontinue and ischeck are the gates that the jump and pickup coroutines clear for
    /// a while; isborm, iswalk and iscontinueboom are static and shared.
    /// </summary>
    public bool isdelay = true, iscontinue = true, ischeck = true;
    public static bool isborm = true, iswalk = true, iscontinueboom = true;
    /// <summary>
    /// Probe points: lefteye and righteye serve the stair checks and pickup rays, and LeftGround
    /// and RightGround the edge checks in Gravatity.
    /// </summary>
    public Transform leftgound, rightround, lefteye, righteye;
    public Transform LeftGround, RightGround,leftwall,rightwall;
    /// <summary>
    /// Hits the Player when a player-layer collider is within attackdistance, the first one is
    /// tagged "player", and the height gap is under 0.5. Player's animator must not be "dead", and
    /// neither player.ishudun nor player.iswudi may hold. The character then faces the Player and
    /// blocks its movement; ti can start on each frame these conditions hold.
    /// </summary>
    void Attack()
    {
        Collider2D[] touch = Physics2D.OverlapCircleAll(transform.position, attackdistance, LayerMask.GetMask("player"));
        if (touch.Length != 0)
        {
            Debug.Log("ljljljljl");
            if (!Player.GetComponent<Animator>().GetBool("dead") && !player.ishudun && !player.iswudi && touch[0].gameObject.tag == "player" && Mathf.Abs(transform.position.y - Player.gameObject.transform.position.y) < 0.5f)
            {
                Debug.Log("hhhhh");
                Player.GetComponent<Animator>().SetFloat("speed", 0f);

                ani.SetFloat("speed", 0f);
                StartCoroutine(ti());
                player.iscanmove = false;

                if (Player.transform.position.x > transform.position.x)
                {
                    sp.flipX = true;
                }
                else
                {
                    sp.flipX = false; ;
                }
            }
        }
    }
    /// <summary>
    /// The attack clip and isout last 0.5 s, the window in which checksum pushes the Player.
    /// isattack stays true for 4.5 s, and until then check leaves player.iscanmove alone.
    /// </summary>
    IEnumerator ti()
    {
        ani.SetBool("attack", true);
        isout = true;
        isattack = true;
        yield return new WaitForSeconds(0.5f);
        ani.SetBool("attack", false);
        isout = false;
        yield return  new WaitForSeconds(4f);
        isattack = false;
        speed = CurrentSpeed;

    }

    /// <summary>
    /// Public; acts only when no resting target is flagged (isjump false). It counts a hit in
    /// explisionforce.sum, sets Player's dead flag, stops its movement and sets
    /// CameraShake.isshakeCamera.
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
    /// Gives the Player its movement back once the attack timer ends or player.iswudi holds.
    /// </summary>
    void check()
    {
        if (!isattack || player.iswudi)
        {
            player.iscanmove = true;
        }
    }
    /// <summary>
    /// On each physics step in the attack state, during the isout window, pushes the Player by
    /// forcex in the direction the sprite faces.
    /// </summary>
    void checksum()
    {
      
        if(isout && sp.flipX && !player.iswudi)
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
    /// Sets the angled-jump height per surface: 850 on "stair", 650 on "clound", 1250 elsewhere.
    /// With several contacts, the last callback in a step wins, and other surfaces do not clear
    /// IsStair.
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
    /// Leaving any stair or cloud clears IsStair, even if another such contact remains.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "stair" || collision.gameObject.tag == "clound")
        {
            IsStair = false;
        }
    }
}
