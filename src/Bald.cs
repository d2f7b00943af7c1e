/*
 * Runs one enemy character that reacts to objects on the "enemy" layer and attacks the player,
 * using Unity's frame and physics callbacks. Each frame, while the shared explisionforce.baldsum
 * is not 5, explisionforce.bal is set and the animator's "dead" flag is clear, Update runs a fixed
 * chain of overlap and raycast probes that set many boolean fields. Those flags then decide
 * whether it starts the jump coroutine, runs toward a target above it, or walks to one at its own
 * height. FixedUpdate adds the drop-through, stair and angled-jump checks and pushes the player
 * during the "attack 0" animation state. Coroutines clear ischeck, iscontinue, isdelay and
 * isdowntomove for set times, so those flags act as locks that stop a new jump, pick or walk from
 * starting while one is under way. When baldsum reaches 5, outside scene build index 23, the
 * sprite fades out and the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Reads and writes static members of explisionforce, bomb, player, enemytip2, being and
/// CameraShake, so its behaviour also depends on what those hold.
/// </summary>
public class Bald : MonoBehaviour
{
    /// <summary>
    /// Shows 5 minus the shared count, then " / 6": with baldsum at -1 from Start it reads "6 / 6",
    /// and at 4 it reads "1 / 6".
    /// </summary>
    public Text txt;
    [Header("character")]
    Animator ani;
    Collider2D col;
    SpriteRenderer sp;
    Rigidbody2D rig;
    [Header("point")]
    public Transform leftarmcheck;
    [Header("point")]
    public Transform rightarmcheck;
    [Header("point")]
    public Transform point;
    [Header("point")]
    public Transform checkground;
    [Header("point")]
    public Transform leftcheck;
    [Header("point")]
    public Transform rightcheck;
    /// <summary>
    /// Origin of the short upward raycast in checkheadbomb and of the upward ray in
    /// checkverticalbomb.
    /// </summary>
    public Transform checkpoint;
    /// <summary>
    /// Origin of the downward ground raycasts, and the spot where the run, jump and fall effect
    /// prefabs are spawned.
    /// </summary>
    public Transform groundpoint;
    public Transform right;
    public Transform left;
    Vector3 lastpos;
    [Header("other")]
    [SerializeField]
    private float speed;
    [Header("other")]
    [SerializeField]
    private float CurrentSpeed;
	[Header("other")]
    [SerializeField]
    private float radius;
	[Header("other")]
    [SerializeField]
    private float itemradius;
    [Header("other")]
    [SerializeField]
    private float distance;
    [Header("other")]
    [SerializeField]
    private float checkradius;
    [Header("other")]
    [SerializeField]
    private float groundradius;
    [Header("other")]
    [SerializeField]
    private float groundradius1;
    /// <summary>
    /// Layer of the objects this character tracks, walks to, faces and throws.
    /// </summary>
    public LayerMask laymask;
    public LayerMask tilelaymask;
    public LayerMask playermask;
    public LayerMask tilelaymask1;
    public LayerMask alllayer;
    public static bool iswalk = true;
    /// <summary>
    /// Cleared by CheckBomb on every frame that no pick is started.
    /// </summary>
    public static bool isthrow;
    /// <summary>
    /// Cleared at the start of each Gravatity call and set again only when the ground ray on the
    /// facing side finds no tile.
    /// </summary>
    public static bool ischeckenemy;
    /// <summary>
    /// Reset in Start and set by checkattack when a hit lands on the player.
    /// </summary>
    public static bool isblood;
    /// <summary>
    /// Speed components given to a thrown object in pick; the x part is mirrored to match the
    /// facing side.
    /// </summary>
    public Vector2 throwdir;
    /// <summary>
    /// Set by CheckBombDistacne when an untagged enemy-layer object is within radius; cleared when
    /// none is, and by triger after a pick.
    /// </summary>
    public bool isnear;
    public bool isground;
    public bool isturn;
    public bool isturnleft;
    public bool isvertical;
    public bool isout;
    public bool ishead;
    public bool isdown;
    public bool isdownpick;
    /// <summary>
    /// Set by CheckBombHight when a target lies more than 0.75 below; each jump coroutine clears it
    /// when its lock ends.
    /// </summary>
    public bool islow;
    public bool iscmove;
    /// <summary>
    /// False for 1.1 seconds while ignore drops the character through a platform, which keeps run
    /// and WalkToBomb from starting.
    /// </summary>
    public bool isdowntomove;
    /// <summary>
    /// True while touching a collider tagged "stair" or "clound" (set in OnCollisionStay2D, cleared
    /// on exit); checklow needs it.
    /// </summary>
    public bool IsStair;
    public bool ischeckwall;
    public bool isattack;
    public bool isjump;
    public bool isbegin;
    public bool isoffset;
    public bool isattack1;
    public bool isready;
    /// <summary>
    /// True when no target is in range or a target sits within 0.75 vertically; false when it is
    /// higher. It picks walking (true) over running and jumping (false).
    /// </summary>
    public bool ishight;
    /// <summary>
    /// Set by checkangle when the target is within 2.5 degrees of straight above or below; it keeps
    /// run from turning toward it.
    /// </summary>
    public bool isforbiden;
    public bool isdelayattack;
    public bool ishighwall;
    /// <summary>
    /// Set on entering a collision with a "stair"-tagged collider and cleared on entering any
    /// other, so it follows the latest contact only.
    /// </summary>
    public bool isstair;
    public bool ishigh;
    /// <summary>
    /// Recomputed every frame in Update; while true it blocks run and checkhightwall so that dis
    /// handles the stair.
    /// </summary>
    public bool isstairnear;
    public bool iscanmove;
    /// <summary>
    /// Holds the result for the last object in CheckBombHight's loop: true when that object is
    /// untagged "off" and within 0.75 vertically.
    /// </summary>
    public bool ishuipin;
    /// <summary>
    /// Cleared by triger for the 1.75 seconds of a pick; jump, run and WalkToBomb all need it.
    /// </summary>
    public bool isdelay = true;
    /// <summary>
    /// Cleared for one second by each jump coroutine; checklow, checkheadbomb, JumpOrNot,
    /// checkhightwall and dis all need it before starting a jump.
    /// </summary>
    public bool ischeck = true;
    /// <summary>
    /// Cleared for one second by each jump coroutine; run and WalkToBomb need it.
    /// </summary>
    public bool iscontinue = true;
    /// <summary>
    /// Makes destory start fadein once.
    /// </summary>
    private bool isfade;
    /// <summary>
    /// Makes checkdead start the dead coroutine once per death.
    /// </summary>
    private bool isdead;
    /// <summary>
    /// Upward force used by VerticalJump.
    /// </summary>
    public float force;
    /// <summary>
    /// Horizontal force checksum applies to the player while isout is true.
    /// </summary>
    public float forcex;
    public float forcey;
    public float jumpdistance;
    public float attackforce;
    /// <summary>
    /// Radius of Attack's overlap on the "player" layer.
    /// </summary>
    public float attackdistance;
    /// <summary>
    /// Horizontal part of the angled-jump force; the vertical part angley is chosen by
    /// OnCollisionStay2D from the surface touched.
    /// </summary>
    public float anglex;
    public float t;
    public float angley;
    /// <summary>
    /// Player object whose Animator and Rigidbody2D the attack code drives.
    /// </summary>
    public GameObject Player;
    private float offsetx;
    private float offsety;
    private float ratioxy;
    private float ratioyx;
    private Vector2 dir;
    private Vector2 normaldir;
    private Vector2 pushdir;
    private int S=1;
    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    /// <summary>
    /// Warning object shown when a pick starts and hidden on death, when no enemy-layer object is
    /// within radius, or when one tagged "off" is.
    /// </summary>
    public GameObject warn;
    public GameObject floatr;
    public float checktime;
    /// <summary>
    /// Fade value, starting at 1; fadein lowers it and destory writes it to the sprite.
    /// </summary>
    public float alpha;
	public bool ismove;
    [Header("Array")]
    GameObject[] platform;
    public Transform leftground;
    public Transform rightground;
    public Transform lefteye;
    public Transform righteye;
    /// <summary>
    /// Origins of the side ground rays in Gravatity that detect an edge ahead.
    /// </summary>
    public Transform LeftGround;
    public Transform RightGround;
    public Transform leftwall;
    public Transform rightwall;    
    void Start()
    {
        // Static fields keep their values while the program runs, so the shared flags and count
        // are reset here for each new instance.
        isblood = false;
        platform = GameObject.FindGameObjectsWithTag("tile");
        // From -1 the shared count needs six increases to reach the 5 that ends Update's behaviour
        // and starts the fade.
        explisionforce.baldsum = -1;
        alpha = 1;
        explisionforce.bal = true;
        ischeckwall = true;
        isdowntomove = true;
        isdelayattack = true;
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        ani = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();
        isturn = true;
        iscontinue = true;
        ischeck = true;
        isdelay = true;
        isdown = true;
        isdownpick = true;
        // Components are cached above before any probe runs; speed starts equal to the base speed.
        speed = CurrentSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // A count of exactly 5 is the end state; any other value keeps the character active.
        if (explisionforce.baldsum != 5)
        {
            txt.text = (5 - explisionforce.baldsum).ToString() + " / 6";
            checkdead();
            // While bal is false or the death animation flag is set, only the counter text and
            // checkdead run.
            if (explisionforce.bal && ani.GetBool("dead") == false)
            {           
                // isattack holds the value CheckAroundIsExist left last frame, so Attack and check
                // only run while no untagged enemy-layer object is within checkradius.
                if (isattack == false)
                {
                    Attack();           
                    check();
                }

                // These probes run in this order every active frame and set the flags read by the
                // jump, run and walk decisions below.
                checkplayer();
                CheckAroundIsExist();
                CheckHeadIsPlatForm();
                CheckBombDistacne();
                CheckBombHight();
                Gravatity();
                CheckBomb();
                IgnorePlatForm();     
                AnimationInAnytime();
                // Stairs within 1.25 and enemy-layer objects within 4 of the character's position.
                Collider2D stair = Physics2D.OverlapCircle(transform.position, 1.25f, LayerMask.GetMask("stair"));
                Collider2D coll = Physics2D.OverlapCircle(transform.position, 4f, LayerMask.GetMask("enemy"));
                if (coll != null && stair != null && bomb.isstair == true &&  coll.gameObject.tag != "off")
                {
                    ischeckwall = false;
                }
                else
                {
                    ischeckwall = true;
                }
                Collider2D leftstair = Physics2D.OverlapCircle(lefteye.position, 0.1f, LayerMask.GetMask("stair"));
                Collider2D rightstair = Physics2D.OverlapCircle(righteye.position, 0.1f, LayerMask.GetMask("stair"));
                // isstairnear is true only when an untagged enemy-layer object is within 4,
                // bomb.isstair is set and either eye overlaps a stair.
                if (coll != null)
                {
                    if (leftstair != null || rightstair != null)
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


                // StartCoroutine by name starts a new copy on every frame these conditions hold;
                // each copy waits 0.5 seconds before acting.
                if (isbegin==true&&isjump==true&&isnear==false&&isdelay==true&&ishight==false)
                    {
                        ani.SetBool("run", false);
                        StartCoroutine("jump");
                    }           
                    
                // With ishight and islow both false the target is more than 0.75 above, so run
                // moves sideways until it is within 1.5 and jump takes over.
                if (iscontinue == true && isnear == false && ishight == false && isjump == true && isdelay == true && isdowntomove == true && islow == false&&isstairnear==false)
                    {
                    speed = CurrentSpeed;
                        run();                      
                    }
                // Same-height targets (ishight and ishuipin) are approached on foot by WalkToBomb
                // instead.
                if (isdelay == true&&ishight==true && iscontinue == true && isnear == false && isjump == true && isdowntomove == true&&ishuipin==true)
                    {
                    speed = CurrentSpeed;
                    WalkToBomb();
                        return;
                    }
            }
        }
        else if (explisionforce.baldsum == 5)
        {

            // Scene build index 23 never fades or destroys the character.
            if (SceneManager.GetActiveScene().buildIndex != 23)
            {
                destory();
            }
 
        }
    }   
	/// <summary>
	/// Physics-rate checks under the same gating as Update.
	/// </summary>
	void FixedUpdate(){	
    if (explisionforce.baldsum != 5 && explisionforce.bal == true && ani.GetBool("dead") == false)
        {
            checklow();
            // Waiting until the idle clip is 15 percent through keeps the drop-through check from
            // firing on the first frame of idle.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >=0.15f)
                {
                    checkheadbomb();
                }
            }         
            dis();
            // Near a stair the eye-overlap jump in dis is used instead of the wall raycast check.
            if (isstairnear == false)
            {
                checkhightwall();
            }
            // The player is pushed only in the "attack 0" state, not mid-jump and not during a
            // pick.
            if (isjump == false && isdelayattack == true)
            {
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack 0"))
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
    void checklow()
    {
        Collider2D checkgrounds = Physics2D.OverlapCircle(groundpoint.position, 0.5f, LayerMask.GetMask("stair"));
        // Jumps from a stair or cloud toward a lower target only when the character is still
        // vertically (speed within ±0.001) and no stair-layer bomb state is set.
        if (bomb.isstair == false && islow == true && IsStair == true && rig.velocity.y >-0.001f && rig.velocity.y <0.001f)
        {
            // Nothing on the enemy layer may lie within 4 of point, so coll is checked before
            // coll[0] is read.
            Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, 4, LayerMask.GetMask("enemy"));
            // A target to the left starts a left jump and one to the right a right jump; a target
            // at exactly the same x starts neither.
            if (ischeck == true && coll.Length != 0 && coll[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f && coll[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f && coll[0].gameObject.transform.position.x < transform.position.x && coll[0].gameObject.tag!="off")
            {
               StartCoroutine(leftAngleJump());               
            }
            if (ischeck == true && coll.Length != 0 && coll[0].GetComponent<Rigidbody2D>().velocity.y > -0.001f && coll[0].GetComponent<Rigidbody2D>().velocity.y < 0.001f && coll[0].gameObject.transform.position.x > transform.position.x && coll[0].gameObject.tag != "off")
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
    /// Lowers alpha by deltaTime/2 each frame, so from 1 it reaches 0 in about two seconds;
    /// WaitForSeconds(0) resumes on the next frame.
    /// </summary>
    IEnumerator fadein()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        while (alpha>0)
        {
            alpha -= Time.deltaTime / 2.0f;
            yield return new WaitForSeconds(0f);
        }
    }
    /// <summary>
    /// Called every frame once the count reaches five. The first call starts the fadein coroutine,
    /// and each call copies the current alpha to the sprite. The object is destroyed on the first
    /// frame alpha falls below 0.01.
    /// </summary>
    void destory()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        if ((alpha - 0)< 0.01f)
        {
            Destroy(this.gameObject);
        }
        if (isfade == false)
        {
            isfade = true;
            StartCoroutine(fadein());
        }
    }
    /// <summary>
    /// The warning is hidden on every frame the death flag is set, while isdead limits the restore
    /// coroutine to one at a time.
    /// </summary>
    void checkdead()
    {
        if (ani.GetBool("dead") == true)
        {
            warn.SetActive(false);
            if (isdead == false)
            {
                isdead = true;
                StartCoroutine(dead());
            }
        }
    }
    /// <summary>
    /// Clears the dead flag two seconds after it is first seen. checkdead starts one copy of this
    /// per death, and the next death can start it again once it has finished.
    /// </summary>
    IEnumerator dead()
    {
        yield return new WaitForSeconds(2f);
        ani.SetBool("dead", false);
        isdead = false;
        // Setting bal again lets Update and FixedUpdate resume the full behaviour.
        explisionforce.bal = true;
    }
    /// <summary>
    /// Drops through the platform below when a still target is more than 1 unit lower and steep
    /// enough for isdown.
    /// </summary>
    void checkheadbomb()
    {
        RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, Vector2.up,2f, LayerMask.GetMask("enemy"));
        Collider2D coll = Physics2D.OverlapCircle(transform.position, 4f, LayerMask.GetMask("enemy"));
        if (coll!=null)
        {
            // checkangle updates isdown for this target. Example: 1 across and 1.5 down is about
            // 56 degrees from horizontal, so isdown is true.
            checkangle(coll.gameObject);
            if (isstair == false&&isdown==true && coll.gameObject.GetComponent<Rigidbody2D>().velocity.y> -0.001f && coll.gameObject.GetComponent<Rigidbody2D>().velocity.y < 0.001f && transform.position.y- coll.gameObject.transform.position.y>1)
            {
                 
                 
                if (ischeck == true && sp.flipX == true)
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine(ignore(coll.gameObject)); 
                }
                if (ischeck == true && sp.flipX == false)
                {
                    ani.SetFloat("speed", 0);
                    StartCoroutine(ignore(coll.gameObject));
                }
			}
        }
        else
        {
            // With no enemy-layer object within 4 the run parameter is zeroed.
            ishead = false;
            ani.SetFloat("speed", 0f);
        }
		
		
    }
    /// <summary>
    /// Turns the collider off for 0.1 seconds while pushing down with 240 force, so the character
    /// falls through the surface beneath it.
    /// </summary>
    IEnumerator ignore(GameObject g)
    {
        isdowntomove = false;
        ani.SetBool("run", false);
        isdownpick = false;
        col.enabled = false;
        rig.AddForce(-Vector2.up*240f);
        ani.SetFloat("down", rig.velocity.y);
        // isdown stays false during the 0.1 seconds, which blocks a second drop; isdownpick and
        // isdowntomove come back after a further second.
        isdown = false;
       
        yield return new WaitForSeconds(0.1f);
        col.enabled = true;
        isdown = true;
        yield return new WaitForSeconds(1f);
        isdownpick = true;
        isdowntomove = true;
        
        
        
    }
    /// <summary>
    /// Sets isvertical when the first overlapped object has exactly zero vertical speed; this
    /// method only ever sets it, never clears it.
    /// </summary>
    void CheckBombVelocity()
{
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if(col.Length!= 0&&col[0].gameObject.GetComponent<Rigidbody2D>().velocity.y==0)
    {
        isvertical = true;
    }
}
/// <summary>
/// Zeroes the speed parameter when nothing is within checkradius or when any overlapped object is
/// tagged "off".
/// </summary>
void AnimationInAnytime()
{
        Collider2D[] col = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (col.Length == 0)
        {
            ani.SetFloat("speed", 0f);
            return;
        }
        else
        {
            foreach (var item in col)
            {
                if (item.gameObject.tag == "off")
                {
                    ani.SetFloat("speed", 0f);
                    
                }
            }
        }
}

    /// <summary>
    /// While rising, collisions with every tile platform are ignored so the character passes up
    /// through them; they return once it is falling or still.
    /// </summary>
    void IgnorePlatForm()
{
        foreach (var item in platform)
        {
            if (rig.velocity.y > 0)
                Physics2D.IgnoreCollision(col, item.GetComponent<Collider2D>(),true);
            else if (rig.velocity.y <= 0)
                Physics2D.IgnoreCollision(col, item.GetComponent<Collider2D>(), false);
        }
        
}
    #region Gravity

    /// <summary>
    /// Spawns the run, jump and fall effect prefabs at the feet.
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

    #region 修正重力角度

    /// <summary>
    /// ishighwall is cleared on every call. Both ground branches set gravityScale to 6, so gravity
    /// is the same whether or not ground is found.
    /// </summary>
    void Gravatity()
    {
        ishighwall = false;
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
        RaycastHit2D checkground = Physics2D.Raycast(groundpoint.position, -transform.up, groundradius, tilelaymask);
        RaycastHit2D checkLeft = Physics2D.Raycast(LeftGround.position,-transform.up, groundradius, tilelaymask);
        RaycastHit2D checkRight = Physics2D.Raycast(RightGround.position, -transform.up, groundradius, tilelaymask);
        if (checkground.collider == null)
        {
            ischeckenemy = false;
            rig.gravityScale =6f;
        }				
        else if (checkground.collider !=null)
        {

            ischeckenemy = false;
            ani.SetFloat("up", rig.velocity.y);
            Debug.DrawLine(groundpoint.position, checkground.point, Color.blue);
            rig.gravityScale =6f;
        }
        // The left foot ray counts only while facing left (flipX true) and the right one only
        // while facing right, so ischeckenemy marks an edge ahead in a run, pick or idle state.
        if (checkLeft.collider == null)
        {
            if (ani.GetBool("run") == true || ani.GetBool("pick") == true || ani.GetBool("idle")==true)
            {
                if (sp.flipX == true)
                {
                    ischeckenemy = true;
                }
            }
        }
        if (checkRight.collider == null)
        {
            if (ani.GetBool("run") == true || ani.GetBool("pick") == true || ani.GetBool("idle")==true)
            {
                if (sp.flipX == false)
                {
                    ischeckenemy = true;
                }
            }
        }
    }

    #endregion

    #endregion
    #region run
    /// <summary>
    /// Thresholds of 0.75: a target 0.5 above gives ishight and ishuipin true; 2 above gives both
    /// false; 1 below sets islow and leaves ishight as it was.
    /// </summary>
    void CheckBombHight()
{
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (coll.Length==0)
        {
            ishight = true;
            islow = false;
            iscmove = false;
            ani.SetFloat("speed",0f);
            return;
        }
        else
        {
            // With several objects each one updates the flags in turn, so for ishuipin only the
            // last one decides.
            iscmove = true;
            foreach (var item in coll)
            {
                if (Mathf.Abs(item.transform.position.y-transform.position.y)< 0.75f&&item.gameObject.tag!="off")
                {
                    ishight = true;
                    islow = false;
                }
                else if (item.transform.position.y > transform.position.y && item.gameObject.tag != "off")
                {
                    ishight = false;
                    islow = false;
                }
                if (item.transform.position.y<transform.position.y&& transform.position.y- item.transform.position.y>0.75f && item.gameObject.tag != "off")
                {
                    islow = true;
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
    /// Stores the offset and its unit vector in dir and normaldir and returns the unit vector from
    /// `from` to target.
    /// </summary>
    Vector2 direction(Transform from, GameObject target)
{
        dir = target.transform.position - from.position;
        return normaldir = dir.normalized;
}
    void run()
{
        RaycastHit2D hitleft = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D hitright = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D checkgrounds = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius,LayerMask.GetMask("enemy"));
        checkangle(coll[0].gameObject);
        
        // Turning right needs the target at rest, at least 1.5 to the right, not nearly straight
        // up or down, and the idle clip 15 percent through.
        if (!isforbiden && coll[0].transform.position.x - transform.position.x >= 1.5f &&  coll[0].gameObject.tag != "off" && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
          if(ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    if (isstairnear == false)
                    {
                        speed = CurrentSpeed;
                        sp.flipX = false;
                        ani.SetFloat("speed", 1f);
                    }
                }
            }
        }
        // Movement happens only in the "run" state and stops once the gap drops below 1.5.
        // Example: with CurrentSpeed 2 a gap of 3 closes to 1.5 in about 0.75 seconds.
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run"))
        {
            if (coll[0].transform.position.x - transform.position.x >= 1.5f && coll[0].gameObject.tag != "off")
            {
                speed = CurrentSpeed;
                ani.SetFloat("speed", 1f);
                transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
        }
        if (!isforbiden && transform.position.x - coll[0].transform.position.x >= 1.5f && coll[0].gameObject.tag != "off" && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                {
                    if (isstairnear == false)
                    {
                        speed = CurrentSpeed;
                        sp.flipX = true;
                        ani.SetFloat("speed", 1f);
                    }
                }
            }
        }
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("run"))
        {
            if (transform.position.x - coll[0].transform.position.x >= 1.5f && coll[0].gameObject.tag != "off")
            {
                speed = CurrentSpeed;
                ani.SetFloat("speed", 1f);
                transform.Translate(Vector3.left * speed * Time.deltaTime);
            }
        }
    }
    #endregion
    #region jump
    /// <summary>
    /// isready becomes true when the head ray on the side chosen by flipX (left when false, right
    /// when true) finds no tile within jumpdistance, and false when it does.
    /// </summary>
    void CheckHeadIsPlatForm()
{
        RaycastHit2D checkLeftHead = Physics2D.Raycast(left.position, left.up, jumpdistance, tilelaymask);
        RaycastHit2D checkRightHead = Physics2D.Raycast(right.position, right.up, jumpdistance, tilelaymask);
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        foreach (var item in coll)
        {
            // Both x branches give the same result, so the target's side only matters when its x
            // equals this object's x, where isready is left as it was.
            if (sp.flipX==false && checkLeftHead.collider==null && item.gameObject.transform.position.x>transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX == false && checkLeftHead.collider==null && item.gameObject.transform.position.x < transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX == false && checkLeftHead.collider != null && item.gameObject.transform.position.x < transform.position.x)
            {
                isready = false;
            }
            else if ( sp.flipX == false && checkLeftHead.collider != null && item.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }
            if (sp.flipX == true && checkRightHead.collider == null && item.gameObject.transform.position.x> transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX == true && checkRightHead.collider == null && item.gameObject.transform.position.x< transform.position.x)
            {
                isready = true;
            }
            else if (sp.flipX == true && checkRightHead.collider != null && item.gameObject.transform.position.x < transform.position.x)
            {
                isready = false;
            }
            else if(sp.flipX == true && checkRightHead.collider != null && item.gameObject.transform.position.x > transform.position.x)
            {
                isready = false;
            }
        }
    }
    /// <summary>
    /// isjump needs an untagged target at rest and isattack any untagged target. Both clear only
    /// when the overlap is empty, so moving or "off" objects leave the old values.
    /// </summary>
    private void CheckAroundIsExist()
{
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius,  LayerMask.GetMask("enemy"));
        if (coll.Length != 0)
        {
            foreach (var item in coll)
            {
                if (item.gameObject.tag!="off" && item.gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && item.gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f) { 
                    isjump = true;
                }            
                if (item.gameObject.tag !="off")
                {
                    isattack=true;
                }
            }

        }
        if (coll.Length==0)
        {
            isjump = false;
            isattack = false;
            ani.SetFloat("speed",0f);
        }
    }
    /// <summary>
    /// A still target above sets isbegin after 0.5 seconds; a still target below while no ground is
    /// under the feet clears it after 0.5 seconds.
    /// </summary>
    void checkplayer()
{
        RaycastHit2D checkgrounds = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (coll.Length != 0)
        {
            if (coll[0].transform.position.y > transform.position.y&&coll[0].GetComponent<Rigidbody2D>().velocity.y==0)
            {
                StartCoroutine(wait1());
            }
            else  if (coll[0].transform.position.y < transform.position.y && coll[0].GetComponent<Rigidbody2D>().velocity.y==0 &&checkgrounds.collider==null)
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
        yield return  new WaitForSeconds(0.5f);
        isbegin = false;
    }
    /// <summary>
    /// Angled jump toward a still target within 1.5 horizontally that is steep enough for isoffset.
    /// Example: 1 across and 2 up is 26.6 degrees from vertical, so it jumps.
    /// </summary>
    void JumpOrNot()
{
        RaycastHit2D checkground = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D checkgrouns = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (isoffset && ischeck == true && coll.Length != 0 && coll[0].gameObject.transform.position.x - transform.position.x <= 1.5f && coll[0].gameObject.transform.position.x - transform.position.x >=0 && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f) {
                    ani.SetFloat("speed", 0);
                    StartCoroutine(rightAngleJump());
                }
            }                    
        }
        if (isoffset && ischeck == true && coll.Length != 0 && transform.position.x - coll[0].gameObject.transform.position.x <= 1.5f && transform.position.x - coll[0].gameObject.transform.position.x >=0 && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && coll[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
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
        // Sets the idle bool when ground is under the feet.
        if (checkground.collider != null)
        {
            ani.SetBool("idle", true);
            
        }
    }
    /// <summary>
    /// Stops, waits half a second, then re-measures the angle to the same collider and lets
    /// JumpOrNot decide on the jump.
    /// </summary>
    IEnumerator jump()
{
       
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (coll.Length != 0)
        {
            if (coll[0].gameObject.transform.position.x - transform.position.x <= 1.5f && coll[0].gameObject.transform.position.x - transform.position.x >= 0)
            {
                ani.SetFloat("speed", 0f);
                speed = 0f;
                yield return new WaitForSeconds(0.5f);
                // Unity's overloaded == is true for a destroyed object, so a target destroyed
                // during the wait ends the coroutine.
                if (coll[0] == null)
                {
                    yield break;
                }
                checkangle(coll[0].gameObject);
                JumpOrNot();
            }
            if (transform.position.x - coll[0].gameObject.transform.position.x <= 1.5f && transform.position.x - coll[0].gameObject.transform.position.x >= 0)
            {
                ani.SetFloat("speed", 0f);
                speed = 0f;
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
    /// <summary>
    /// Straight jump with the same one-second lock as the angled jumps.
    /// </summary>
    IEnumerator VerticalJump()
{
        ani.SetFloat("speed", 0f);
        iscontinue = false;
        rig.AddForce(Vector2.up * force);
        ischeck = false;
        yield return new WaitForSeconds(1f);
        ischeck = true;
        iscontinue = true;
        islow = false;
    }
    /// <summary>
    /// Faces right and applies (anglex, angley) once; ischeck stays false for one second so no
    /// other jump check can start another during the flight.
    /// </summary>
    IEnumerator rightAngleJump()
{
        ani.SetFloat("speed", 0f);
        iscontinue = false;
        sp.flipX = false;
        ani.SetFloat("up", rig.velocity.y);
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
        ani.SetFloat("speed", 0f);
        iscontinue = false;
        sp.flipX = true;
        ani.SetFloat("up", rig.velocity.y);     
        rig.AddForce(new Vector2(-anglex, angley));
        ischeck = false;
        yield return new WaitForSeconds(1f);
        ischeck = true;
        islow = false;
        iscontinue = true;
    }
    /// <summary>
    /// Zeroes the speed parameter when a playermask object is within itemradius straight up from
    /// checkpoint.
    /// </summary>
    void checkverticalbomb()
{
        RaycastHit2D checkverticall = Physics2D.Raycast(checkpoint.position, transform.up, itemradius, playermask);
        if (checkverticall.collider != null)
        {
            ani.SetFloat("speed", 0f);           
        }
    }
    /// <summary>
    /// atan(offsetx/offsety) gives the angle from vertical, and atan(offsety/offsetx) gives the angle from horizontal. For
    /// example, with a gap of 3 across and 1 up, the angle from horizontal is about 18.4 degrees,
    /// so isoffset is false, isturnleft is true, isdown is false and isforbiden is false. When offsetx
    /// equals offsety equals 0, both ratios are NaN, every comparison fails, and all five flags go false.
    /// </summary>
    void checkangle(GameObject A)
{
        offsetx = Mathf.Abs(A.transform.position.x - transform.position.x);
        offsety = Mathf.Abs(A.transform.position.y - transform.position.y);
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
        if(Mathf.Atan(ratioyx) / Mathf.PI * 180 >= 50 && Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 85)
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
        // Example: 0.04 across and 1 up gives atan(25), about 87.7 degrees, so isforbiden is true.
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 > 87.5f && Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 90)
        {
            isforbiden = true;
        }
        else
        {
            isforbiden = false;
        }
        // The isdown band overlaps isturnleft between 40.0001 and 50 degrees, so a target at 45
        // degrees sets both.
        if (Mathf.Atan(ratioyx) / Mathf.PI * 180 > 40.0001f && Mathf.Atan(ratioyx) / Mathf.PI * 180 <= 90)
        {
            isdown = true;
        }
        else
        {
            isdown = false;
        }
    }
    #endregion

    #region bomb
    /// <summary>
    /// Starts a pick when a level target is near and at rest and a laymask object lies within 5
    /// along either eye ray; the early return keeps speed at 0.
    /// </summary>
    void CheckBomb()
{
        RaycastHit2D checkgrounds = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D checkLeft = Physics2D.Raycast(lefteye.position, -Vector2.right, 5f, laymask);
        RaycastHit2D checkRight = Physics2D.Raycast(righteye.position, Vector2.right, 5f, laymask);
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        if (isnear==true && rig.velocity.y <= 0.001f && ishight)
        {
            if (checkLeft.collider != null || checkRight.collider != null)
            {
                // isnear is true here only if CheckBombDistacne found an enemy-layer object in the
                // same radius this frame, which is why cols[0] exists.
                if (sp.flipX == true &&cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y>= -0.001f && cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                {
                    warn.SetActive(true);
                    checkposition();
                    ani.SetFloat("speed", 0f);
                    speed = 0f;
                    StartCoroutine(triger());
                    return;
                }
            }
        }
        if (isnear == true && rig.velocity.y <= 0.1f && ishight)
        {
            if (checkLeft.collider != null || checkRight.collider != null)
            {
                if (sp.flipX == false && cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f)
                {
                    warn.SetActive(true);
                    checkposition();
                    ani.SetFloat("speed", 0f);
                    speed = 0f;
                    StartCoroutine(triger());
                    return;
                }
            }
        }
        // Reached when no pick started; speed goes back to the base value.
        isthrow = false;
        speed = CurrentSpeed;
    }
    /// <summary>
    /// Faces the first laymask object within checkradius: right when its x is greater, otherwise
    /// left.
    /// </summary>
    void checkposition()
{
        Collider2D[] coll = Physics2D.OverlapCircleAll(point.position, checkradius, laymask);
        if (coll.Length != 0)
        {
            if (coll[0].transform.position.x > transform.position.x)
            {
                sp.flipX = false;
            }
            else
            {
                sp.flipX = true;
            }
        }
    }
    /// <summary>
    /// "pick" stays on for 1.25 seconds; isdelay and isdelayattack stay off for 1.75 seconds,
    /// pausing run, jump, walking and the player push.
    /// </summary>
    IEnumerator triger()
{
        ani.SetBool("pick", true);
        isdelay = false;
        isdelayattack = false;
        yield return new WaitForSeconds(1.25f);
        ani.SetFloat("speed", 0f);
        ani.SetBool("pick", false);
        yield return new WaitForSeconds(0.5f);
        isdelay = true;
        isnear = false;
        isdelayattack = true;
    }
    /// <summary>
    /// Throws each laymask object within 0.5 of point. Example: throwdir (4, 6) with no rotation
    /// gives velocity (-4, 6) facing left and (4, 6) facing right.
    /// </summary>
    public void pick()
{
        Collider2D[] cols = Physics2D.OverlapCircleAll(point.position, 0.5f, laymask);
        foreach (var item in cols)
        {
            if (sp.flipX == true)
            {
                item.GetComponent<Rigidbody2D>().gravityScale = 1;
                item.GetComponent<Rigidbody2D>().velocity=-transform.right * throwdir.x + transform.up * throwdir.y;
                // Retagging makes the thrown object differ from the "off" tag checks; right-facing
                // throws also hide its collider for half a second.
                item.gameObject.tag = "o";
                ani.SetBool("pick", false);
             
            }

            if (sp.flipX == false)
            {
                item.GetComponent<Rigidbody2D>().gravityScale = 1;
                item.GetComponent<Rigidbody2D>().velocity=transform.right * throwdir.x + transform.up * throwdir.y;
                StartCoroutine(waitdisplay(item.gameObject));
                item.gameObject.tag = "o";
                ani.SetBool("pick", false);
                
            }
        }
    }
    /// <summary>
    /// Turns the thrown object's collider off for 0.5 seconds and then back on.
    /// </summary>
    IEnumerator waitdisplay(GameObject g)
{
        g.gameObject.GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        g.gameObject.GetComponent<Collider2D>().enabled = true;
    }
    /// <summary>
    /// Marks the character near and faces cols[0] whenever an untagged enemy-layer object is within
    /// radius while its own vertical speed is under 0.1.
    /// </summary>
    void CheckBombDistacne()
{
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, radius,LayerMask.GetMask("enemy"));
        if (cols.Length != 0)
        {
            foreach (var item in cols)
            {
                if (item.gameObject.tag !="off" && rig.velocity.y >= -0.1f && rig.velocity.y< 0.1f)
                {
                    ani.SetFloat("speed", 0f);
                    isnear = true;
                    // Faces right only when cols[0] is more than 0.1 to the right; anything within
                    // 0.1 or to the left faces left.
                    if (cols[0].transform.position.x - transform.position.x > 0.1f)
                    {
                        sp.flipX = false;
                    }
                    else
                    {
                        sp.flipX = true;
                    }
                }
                if (item.gameObject.tag=="off")
                {
                    warn.SetActive(false);
                }
			}
		}
        if(cols.Length == 0)
        {
            isnear = false;
            warn.SetActive(false);
        }   
    }
    /// <summary>
    /// Walks along x only toward the first laymask object within distance when it is less than 1
    /// unit off vertically and at rest.
    /// </summary>
    void WalkToBomb()
{
        RaycastHit2D checkgrounds = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        RaycastHit2D checkgrounds2 = Physics2D.Raycast(groundpoint.position, -Vector2.up, groundradius, tilelaymask);
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, distance, laymask);
        if (cols.Length != 0)
        {
           if(cols[0].gameObject.tag== "off")
            {
                ani.SetFloat("speed", 0f);
            }
          else if (Mathf.Abs(cols[0].transform.position.y-transform.position.y)<1&& cols[0].gameObject.tag != "off" && cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y > -0.000001f && cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y < 0.000001f)
            {
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.15f)
                    {
                        // Facing is updated only when the target is more than 0.5 away and 0.1 off
                        // in x, and this object is not moving vertically.
                        if (cols[0].transform.position.x - transform.position.x > 0.1f && Vector2.Distance(transform.position, cols[0].gameObject.transform.position) > 0.5f && rig.velocity.y > -0.1f && rig.velocity.y < 0.1f)
                        {
                            sp.flipX = false;
                        }
                        if (transform.position.x - cols[0].transform.position.x > 0.1f && Vector2.Distance(transform.position, cols[0].gameObject.transform.position) > 0.5f && rig.velocity.y > -0.1f && rig.velocity.y < 0.1f)
                        {
                            sp.flipX = true;
                        }
                        ani.SetFloat("speed", 1f);
                    }
                }
            }
            if (ani.GetFloat("speed") == 1f)
            {
                ani.SetFloat("speed", 1f);             
                // MoveTowards stops at the target x without passing it, and the y stays the
                // character's own.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(cols[0].transform.position.x, transform.position.y, 0f), speed * Time.deltaTime);              
                    if (cols[0].transform.position.x - transform.position.x > 0.1f)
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
    /// <summary>
    /// Sets the run parameter and, after 0.25 seconds, takes one MoveTowards step toward g along x.
    /// </summary>
    IEnumerator move(GameObject g)
{
        ani.SetFloat("speed", 1f);
        yield return new WaitForSeconds(0.25f);  
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(g.transform.position.x, transform.position.y, 0f), speed * Time.deltaTime);
    }
    /// <summary>
    /// A stair within 1.25 ahead of either eye and a target above (ishight false) starts an angled
    /// jump toward the target's side; equal x counts as right.
    /// </summary>
    void checkhightwall()
    {
        RaycastHit2D checkleft = Physics2D.Raycast(lefteye.position, -Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        RaycastHit2D checkright = Physics2D.Raycast(righteye.position, Vector2.right, 1.25f, LayerMask.GetMask("stair"));
        Collider2D[] cols = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (cols.Length != 0)
        {
            Debug.DrawLine(lefteye.position, checkleft.point, Color.red);
            Debug.DrawLine(righteye.position, checkright.point, Color.red);
            if (cols[0].transform.position.x < transform.position.x)
            {
                if (checkleft.collider != null || checkright.collider != null)
                {
                    if (bomb.isstair == true && ischeck == true && isjump == true && ishight == false && cols[0].gameObject.tag != "off")
                    {
                        ani.SetFloat("speed", 0);
                        speed = 0f;
                        if(ani.GetFloat("speed")==0)
                        {
                            StartCoroutine(leftAngleJump());
                        }
                    }
                }
            }
            else
            {
                if (checkleft.collider != null || checkright.collider != null)
                {
                    if (bomb.isstair == true && ischeck == true && isjump == true && ishight == false && cols[0].gameObject.tag != "off")
                    {
                        ani.SetFloat("speed", 0);
                        speed = 0f;

                        if (ani.GetFloat("speed") == 0)
                        {
                            StartCoroutine(rightAngleJump());
                        }
                    }
                }
            }

        }
        else { return; }
    }

    /// <summary>
    /// When an eye overlaps a stair and a still untagged target is in range, the left eye starts a
    /// right jump and the right eye a left jump.
    /// </summary>
    void dis()
    {
        Collider2D leftstair = Physics2D.OverlapCircle(lefteye.position, 0.1f, LayerMask.GetMask("stair"));
        Collider2D rightstair = Physics2D.OverlapCircle(righteye.position, 0.1f, LayerMask.GetMask("stair"));
        Collider2D[] cols = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        if (cols.Length != 0)
        {
            if (leftstair != null && ischeck == true && bomb.isstair == true && isjump == true && cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f && cols[0].gameObject.tag != "off")
            {
                speed = 0f;
                ani.SetFloat("speed", 0);
                StartCoroutine(rightAngleJump());
            }
            if (rightstair != null && ischeck == true && bomb.isstair == true && isjump == true && cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y >= -0.001f && cols[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.001f && cols[0].gameObject.tag != "off")
            {
                speed = 0f;
                ani.SetFloat("speed", 0);
                StartCoroutine(leftAngleJump());
            }
        }
    }
    #endregion

    #region attack
    /// <summary>
    /// Attacks when the first "player"-layer hit within attackdistance is tagged "player", is
    /// within 0.5 vertically, is alive, and no shield or invulnerability flag is set.
    /// </summary>
    void Attack()
{
        Collider2D[] colls = Physics2D.OverlapCircleAll(transform.position, attackdistance, LayerMask.GetMask("player"));
        if (colls.Length != 0 && ani.GetBool("attack")==false && isattack1==false && Player.GetComponent<Animator>().GetBool("dead")==false&& player.ishudun==false && player.iswudi==false &&enemytip2.iswudi==false && colls[0].gameObject.tag=="player"&& Mathf.Abs(transform.position.y-Player.gameObject.transform.position.y)<0.5f)
        {
            Player.GetComponent<Animator>().SetFloat("speed", 0);
            ani.SetFloat("speed", 0);
            StartCoroutine(ti());
            // player.iscanmove is a static on the player class, separate from the Player field.
            player.iscanmove = false;
            if (Player.transform.position.x> transform.position.x)
            {
                sp.flipX = false;
            }
            else
            {
                sp.flipX = true;
            }
        }
    }
    /// <summary>
    /// After 0.5 seconds isout opens a 0.5-second push window; isattack1 blocks a new attack for 4
    /// seconds, and speed returns after 4.5 seconds.
    /// </summary>
    IEnumerator ti()
{
        ani.SetBool("attack", true);
        yield return new WaitForSeconds(0.5f);
        isout = true;
        isattack1 = true;
        ani.SetBool("attack", false);
        yield return new WaitForSeconds(0.5f);
        isout = false;
        yield return new WaitForSeconds(3.5f);
        isattack1 = false;
        speed = CurrentSpeed;
    }
    /// <summary>
    /// Records a hit: increments being.times and explisionforce.sum, marks the player dead and
    /// shakes the camera.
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
    /// Keeps the player frozen for as long as isattack1 is set, unless either invulnerability flag
    /// is on.
    /// </summary>
    void check()
{
        if(isattack1==true && player.iswudi==false && enemytip2.iswudi == false)
        {
            player.iscanmove = false;
            return;
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// While isout is true, each physics step pushes the player by forcex in the direction this
    /// character faces.
    /// </summary>
    void checksum()
{
        if (isout == true && sp.flipX == false && player.iswudi == false)
        {
            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 0) * forcex);
            return;
        }
        else if (isout == true && sp.flipX == true && player.iswudi == false)
        {
            player.iscanmove = false;
            Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1f, 0) * forcex);
            return;
        }
    }
    #endregion
    /// <summary>
    /// angley is 850 on a stair, 650 on a cloud and 1100 on anything else; with several contacts,
    /// whichever callback runs last sets it.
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
            // Other surfaces leave IsStair as it is.
            angley=1100;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        // Leaving a stair or cloud clears IsStair even if another such contact remains.
        if (collision.gameObject.tag == "stair" || collision.gameObject.tag == "clound")
        {
            IsStair = false;          
        }
    }
}
