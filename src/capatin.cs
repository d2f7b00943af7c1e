/*
 * Drives one non-player character each frame. Once the static explisionforce.capsum reaches 3, it
 * fades out and destroys itself. Until then, it runs physics queries around itself to decide
 * whether to flee from nearby objects on the "enemy" layer, jump, walk away from walls or attack
 * the player. Update runs the per-frame checks in a fixed order (one-way platforms, gravity, wall
 * check, distance check), and each behaviour then runs only behind the flags those checks set.
 * Timed behaviour lives in coroutines that change speed, iscanjump, isattack and Animator bools,
 * then restore them later. It shares static state with explisionforce, player, being and
 * CameraShake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class capatin : MonoBehaviour
{
    public static bool iswalk=true;
    public Text txt;
    public bool ishurt=true;
    private Animator ani;
    private  Collider2D col;
    private SpriteRenderer sp;
    private Rigidbody2D rig;
    public GameObject warn;
    public GameObject Warning;
    public Transform leftarmcheck;
    public Transform rightarmcheck;
    public Transform point;
    public Transform groundpoint;
    /// <summary>
    /// Working horizontal speed. Start copies CurrentSpeed into it, the jump coroutines set it to 0
    /// to stop sideways motion, and they restore it from CurrentSpeed afterwards.
    /// </summary>
    [SerializeField]
    private float speed;
    [SerializeField]
    private float CurrentSpeed;
    /// <summary>
    /// Used both as the circle radius in checkdis and as the length of the sideways enemy-layer
    /// rays in publiccheck and checkpubliccheck.
    /// </summary>
    [SerializeField]
    private float radius;
    [SerializeField]
    private float itemradius;
    [SerializeField]
    private float playerradius;
    [SerializeField]
    private float rayradius;
    [SerializeField]
    private float walktime;
    [SerializeField]
    private float checkradius;
    public float force;
    public float jumpforce;
    public float groundradius;
    public float jumpradius;
    public float anglex;
    public float angley;
    public float strongforce;
    public float alpha;
    public LayerMask laymask;
    public LayerMask layerMask;
    public LayerMask tilelaymask;
    public LayerMask wallmask;
    public static bool ispersonblood;
    public static bool isblood;
    public bool isnear;
    private GameObject[] platform;
    public GameObject Player;
    public GameObject floatr;
    public bool bombisleft;
    public bool bombisright;
    public bool isout;
    public bool isjump;
    public bool iswall;
    public bool iswallright;
    public bool iswallleft;
    public bool iscanjump;
    public bool isleft;
    public bool isright;
    public bool isattack;
    public bool iscancontinue;
    /// <summary>
    /// isfade and isdead are one-shot guards. destory and checkdead run every frame, and these
    /// flags make each start its coroutine only once per episode.
    /// </summary>
    private bool isfade;
    private bool isdead;
    private Vector2 dir;
    private Vector2 normaldir;
    private Vector2 pushdir;
    public GameObject bomb;
    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    public GameObject leftwall;
    public GameObject rightwall;
    public Transform leftgound;
    public Transform rightround;


    // Start is called before the first frame update
    void Start()
    {
        // Resets the shared static state for a new level. capsum -1 makes the counter read 4 / 4,
        // and cap true lets Update run its behaviour branch.
        isblood = false;
        platform = GameObject.FindGameObjectsWithTag("tile");
        ispersonblood = true;
        explisionforce.capsum = -1 ;
        alpha = 1;
        explisionforce.cap = true;
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        ani = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();
        // The serialized speed value is overwritten here, so the inspector's CurrentSpeed is what
        // takes effect.
        speed = CurrentSpeed;

    }

    // Update is called once per frame
    void Update()
    {
        // checkdead runs before the gates below, so a dead Animator state clears the flee and wall
        // flags and starts the pause in dead() in the same frame.
        checkdead();
        if (explisionforce.capsum != 3)
        {
            // The counter shows 3 - capsum: capsum -1 shows 4 / 4 and capsum 2 shows 1 / 4. At
            // capsum 3 the else branch runs instead.
            txt.text = (3 - explisionforce.capsum) + " / 4";
            if (explisionforce.cap)
            {
                if (!ani.GetBool("dead"))
                {
                    Debug.Log("capatin");
                    ignorecube1();
                    gravatity();
                    CW();
                    checkdis();
                    // Attacking happens only while not jumping, fleeing or wall walking. Any of
                    // those flags set earlier this frame by CW or checkdis suppresses it for the
                    // frame.
                    if (!isjump && !ani.GetBool("scare") && !iswallleft && !iswallright && !bombisleft && !bombisright && !ani.GetBool("dead"))
                    {
                        Attack();
                        check();
                    }
                    // Fleeing needs iscanjump and a vertical velocity of at most 0.1, so it pauses
                    // during a jump's lockout and while rising.
                    if (!iswallleft && !iswallright && iscanjump && (rig.velocity.y <= 0.1f && !ani.GetBool("dead")))
                    {
                        PickBomb();
                    }
                    if (!isjump && iscanjump && rig.velocity.y <= 0.1f && (iswallleft || iswallright) && !ani.GetBool("dead"))
                    {
                        wallmove();
                    }

                }

            }
        }
        else if(explisionforce.capsum==3)
        {
            // Reaching capsum 3 starts the fade-out, except in the scene with build index 24.
            // There the object stays and nothing else in Update runs.
            if(SceneManager.GetActiveScene().buildIndex!=24 )
            destory();
        }
    }
    private void FixedUpdate()
    {
        // Handles the physics-step parts. The jump decision runs only while not falling faster
        // than 1 unit per second. The push on the player runs only while the Animator's base layer
        // is in the attack state.
        if (explisionforce.capsum != 3)
        {
            if (!ani.GetBool("dead"))

            {
                if (rig.velocity.y > -1)
                {
                    publiccheck();
                }
            }
            if (!isjump && !ani.GetBool("scare") && !ani.GetBool("dead"))
            {
                if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
                {
                    checksum();
                }
            }
        }
        
    }
    IEnumerator fadein()
    {

        // The fade coroutine only lowers alpha; the colour is reapplied each frame by destory(),
        // which Update calls every frame.
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        while (alpha > 0)
        {
            Debug.Log(alpha);
            // Subtracting deltaTime/2 each frame takes alpha from 1 to 0 in about two seconds; for
            // example, 0.016 s frames lower it by 0.008 each.
            alpha -= Time.deltaTime / 2;
            yield return new WaitForSeconds(0);
        }
    }

    void destory()
    {
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        // The comparison also catches alpha dropping below zero on the last fade step. Destroy
        // takes effect at the end of the frame.
        if (alpha - 0f < 0.01f)
        {

            Destroy(gameObject);

        }
        // Update calls destory every frame, so only the first call starts fadein.
        if (!isfade)
        {
            isfade = true;
            StartCoroutine(fadein());
        }
    }
    private void checkdead()
    {
        // While the Animator's dead bool is set, flee and wall state is cleared every frame, so
        // neither resumes when the character revives.
        if (ani.GetBool("dead"))
        {
            ani.SetBool("scare", false);
            bombisleft = false;
            bombisright = false;
            iswallright = false;
            iswallleft = false;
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
        // cap is static, so clearing it shuts Update's behaviour branch for every capatin for two
        // seconds. Afterwards dead is cleared and isdead reset, so a later death can run this
        // again.
        explisionforce.cap = false;
        yield return new WaitForSeconds(2);
        ani.SetBool("dead", false);
        isdead = false;
        explisionforce.cap = true;
    }
    /// <summary>
    /// Sets isjump when an enemy-layer object tagged on, of or o lies in the checkradius circle and
    /// both it and this body have exactly zero vertical velocity. isjump and scare are cleared only
    /// when the circle is empty; otherwise isjump stays as it was.
    /// </summary>
    void CheckAroundIsExist()
    {
        Collider2D[] c = Physics2D.OverlapCircleAll(point.position, checkradius, LayerMask.GetMask("enemy"));
        foreach (Collider2D c1 in c)
        {
            if (c1.gameObject.tag == "on" || c1.gameObject.tag == "of" || c1.gameObject.tag == "o")
            {
                if (c1.gameObject.GetComponent<Rigidbody2D>().velocity.y == 0 && rig.velocity.y == 0)
                {
                    isjump = true;
                }
            }




        }
        if (c.Length == 0)
        {
            isjump = false;
            ani.SetBool("scare", false);
        }
    }
    /// <summary>
    /// Moves the character away in each frame it runs, using local-space Translate rather than the
    /// Rigidbody. speed is reset from CurrentSpeed because a jump coroutine may have zeroed it.
    /// </summary>
    private void PickBomb()
    {
        if (bombisright)
        {
            Debug.Log("leave");
            ani.SetBool("scare", true);
            warn.SetActive(true);
            speed = CurrentSpeed;
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
        if (bombisleft)
        {
            ani.SetBool("scare", true);
            warn.SetActive(true);
            speed = CurrentSpeed;
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }
    }
    private void checkdis()
    {

        // Only c[0], the first collider found in the radius circle, decides the flee direction;
        // other nearby objects are ignored.
        Collider2D[] c = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        if (c.Length == 0)
        {
            warn.SetActive(false);
            isnear = false;
            bombisleft = false;
            bombisright = false;
            ani.SetBool("scare", false);
            iswallright = false;
            iswallleft = false;
            return;
        }
        // Objects tagged offf or off, including ones CW retagged to offf, stop the flee once they
        // are no longer rising.
        if (c[0].gameObject.tag == "offf" || c[0].gameObject.tag == "off")
        {
            if (c[0].gameObject.GetComponent<Rigidbody2D>().velocity.y <= 0.1f)
            {
                bombisleft = false;
                bombisright = false;
                ani.SetBool("scare",false);
            }
        }
        // The four branches run in sequence and can overwrite each other. The net result is to
        // flee left when the object is strictly to the right, and to flee right otherwise.
        // Example: self at x 5 and object at x 3 leave a gap of 2, under 4, so bombisright is set.
        // At equal x with flipX false, the second branch sets flipX true, and the fourth then
        // switches back to right.
        if (c[0].GetComponent<Rigidbody2D>().velocity.y <= 0.1f)
        {
            if (c[0].gameObject.tag == "on" || c[0].gameObject.tag == "o")
            {
                if (c[0].GetComponent<Rigidbody2D>().velocity.y <= 0.1f && sp.flipX == false && transform.position.x > c[0].gameObject.transform.position.x && Mathf.Abs(transform.position.x-c[0].gameObject.transform.position.x)<4)
                {
                    Debug.Log("running1");
                    bombisright = true;
                    bombisleft = false;
                    sp.flipX = false;
                    ani.SetBool("scare", false);
                }
                if (c[0].GetComponent<Rigidbody2D>().velocity.y <= 0.1f && sp.flipX == false && transform.position.x <= c[0].gameObject.transform.position.x && Mathf.Abs(transform.position.x - c[0].gameObject.transform.position.x) < 4)
                {
                    bombisleft = true;
                    bombisright = false;
                    sp.flipX = true;
                    ani.SetBool("scare", false);
                }
                if (c[0].GetComponent<Rigidbody2D>().velocity.y <= 0.1f && sp.flipX == true && transform.position.x < c[0].gameObject.transform.position.x && Mathf.Abs(transform.position.x - c[0].gameObject.transform.position.x) < 4)
                {
                    bombisleft = true;
                    bombisright = false;
                    sp.flipX = true;
                    ani.SetBool("scare", false);
                }
                if (c[0].GetComponent<Rigidbody2D>().velocity.y <= 0.1f && sp.flipX == true && transform.position.x >= c[0].gameObject.transform.position.x && Mathf.Abs(transform.position.x - c[0].gameObject.transform.position.x) < 4)
                {
                    Debug.Log("running1");
                    bombisright = true;
                    bombisleft = false;
                    sp.flipX = false;
                    ani.SetBool("scare", false);
                }




            }
        }
    }
    /// <summary>
    /// Chooses a vertical jump each physics step. r and r2 look sideways for enemy-layer objects up
    /// to radius. l and r1 look upward along each arm for the layer named UI, up to jumpradius.
    /// underfoot tests the enemy layer at the feet.
    /// </summary>
    private void publiccheck()
    {
        RaycastHit2D r = Physics2D.Raycast(rightarmcheck.position, transform.right, radius, LayerMask.GetMask("enemy"));
        RaycastHit2D r2 = Physics2D.Raycast(leftarmcheck.position, -transform.right, radius, LayerMask.GetMask("enemy"));
        RaycastHit2D l = Physics2D.Raycast(leftarmcheck.position, leftarmcheck.up, jumpradius, LayerMask.GetMask("UI"));
        RaycastHit2D r1 = Physics2D.Raycast(rightarmcheck.position, rightarmcheck.up, jumpradius, LayerMask.GetMask("UI"));
        Collider2D underfoot = Physics2D.OverlapCircle(groundpoint.position, groundradius, LayerMask.GetMask("enemy"));
        // && binds tighter than ||. So this passes when both up rays and the right ray hit, or
        // when the left ray hits and both up rays hit objects tagged tile.
        if ((r1.collider != null && l.collider != null && r.collider != null) || (r2.collider != null && r1.collider != null && r1.collider.gameObject.tag == "tile") && l.collider != null && l.collider.gameObject.tag == "tile")
        {
            Debug.Log("hit");
            if (!sp.flipX)
            {
                Debug.DrawLine(leftarmcheck.position, l.point, Color.red);
                // StartCoroutine runs canmove up to its first yield at once, so iscanjump is
                // already false for the next if. It also stays false for later steps until the 1.5
                // s lockout ends, which allows one jump per lockout.
                if (l.collider != null && r1.collider != null && rig.velocity.y >= 0 && underfoot==null&& iscanjump)
                {
                    Debug.Log("jump");
                    StartCoroutine(canmove());
                    warn.SetActive(true);

                }
                // When an enemy-layer object is under the feet (underfoot), the larger strongforce is
                // used instead of jumpforce.
                if (l.collider != null && rig.velocity.y >= 0 && underfoot!=null && iscanjump)
                {
                    Debug.Log("jump");
                    StartCoroutine(strongcanmove());
                    warn.SetActive(true);

                }
              
            }
            else
            {
                Debug.DrawLine(rightarmcheck.position, r.point, Color.red);
                // Mirrors the branch above for a character facing left, using the right arm's ray
                // r1 for the strong jump.
                if (r1.collider != null && l.collider != null && rig.velocity.y >= 0 && underfoot==null&& iscanjump)
                {
                    StartCoroutine(canmove());
                    warn.SetActive(true);

                }
                if (r1.collider != null && rig.velocity.y >= 0 && underfoot != null && iscanjump)
                {
                    StartCoroutine(strongcanmove());
                    warn.SetActive(true);

                }

            }

        }
        else
        {
            return;

        }

    }
    /// <summary>
    /// Uses the same ray setup as publiccheck, but with tilelaymask for the upward rays. It only
    /// starts 2 s iscanjump lockouts and applies no force. These coroutines do not check iscanjump
    /// first, so one call can start several, and each restores iscanjump after its own wait.
    /// </summary>
    private void checkpubliccheck()
    {
        RaycastHit2D r = Physics2D.Raycast(rightarmcheck.position, transform.right, radius, LayerMask.GetMask("enemy"));
        RaycastHit2D r2 = Physics2D.Raycast(leftarmcheck.position, -transform.right, radius, LayerMask.GetMask("enemy"));
        RaycastHit2D l = Physics2D.Raycast(leftarmcheck.position, leftarmcheck.up, jumpradius, tilelaymask);
        RaycastHit2D r1 = Physics2D.Raycast(rightarmcheck.position, rightarmcheck.up, jumpradius, tilelaymask);
        if (r.collider != null || r2.collider != null)

        {
            if (!sp.flipX)
            {
                Debug.DrawLine(leftarmcheck.position, l.point, Color.red);
                if (l.collider != null && r.collider != null && rig.velocity.y >= 0)
                {
                    StartCoroutine(can());
                }
                if (l.collider != null && rig.velocity.y >= 0 && r1.collider == null && !sp.flipX)
                {
                    StartCoroutine(right());
                }
                if (l.collider != null && rig.velocity.y >= 0 && r1.collider == null && sp.flipX)

                {
                    StartCoroutine(left());
                }
            }
            else
            {
                Debug.DrawLine(rightarmcheck.position, r.point, Color.red);
                if (r1.collider != null && r2.collider != null && rig.velocity.y >= 0)
                {
                    StartCoroutine(can());
                }
                if (r1.collider != null && rig.velocity.y >= 0 && l.collider == null && !sp.flipX)
                {
                    StartCoroutine(right());
                }
                if (r1.collider != null && rig.velocity.y >= 0 && l.collider == null && sp.flipX)

                {
                    StartCoroutine(left());

                }

            }

        }
    }
    /// <summary>
    /// Applies one AddForce in the default force mode and stops sideways motion. iscanjump stays
    /// false for 1.5 s (1 + 0.5) before speed returns to CurrentSpeed.
    /// </summary>
    IEnumerator strongcanmove()
    {
        speed = 0;
        ani.SetBool("scare", false);
        ani.SetBool("idle", true);
        iscanjump = false;
        Debug.Log("jump");
        rig.AddForce(Vector2.up * strongforce);
        yield return new WaitForSeconds(1);
        ani.SetBool("scare", false);
        ani.SetBool("idle", true);
        yield return new WaitForSeconds(0.5f);
        speed = CurrentSpeed;
        iscanjump = true;
    }
    /// <summary>
    /// Same sequence as strongcanmove but with jumpforce, used when nothing on the enemy layer is
    /// under the feet.
    /// </summary>
    IEnumerator canmove()
    {
        speed = 0;
        ani.SetBool("scare", false);
        ani.SetBool("idle", true);
        iscanjump = false;
        Debug.Log("jump");
        rig.AddForce(Vector2.up * jumpforce);
        yield return new WaitForSeconds(1);
        ani.SetBool("scare", false);
        ani.SetBool("idle", true);
        yield return new WaitForSeconds(0.5f);
        speed = CurrentSpeed;
        iscanjump = true;
    }
    /// <summary>
    /// Diagonal jump with the vertical part scaled to 40 percent; for example, anglex 300 and
    /// angley 500 give a force of (-300, 200). The lockout is 2 s here instead of 1.5 s.
    /// </summary>
    IEnumerator canleftmove()
    {
        speed = 0;
        ani.SetBool("scare", false);
        ani.SetBool("idle", true);
        iscanjump = false;
        Debug.Log("leftjump");
        rig.AddForce(new Vector2(-anglex, angley * 0.4f));
        yield return new WaitForSeconds(1);
        ani.SetBool("scare", false);
        ani.SetBool("idle", true);
        yield return new WaitForSeconds(1f);
        speed = CurrentSpeed;
        iscanjump = true;
    }
    /// <summary>
    /// Mirror of canleftmove with a positive x force.
    /// </summary>
    IEnumerator canrightmove()
    {
        speed = 0;
        ani.SetBool("scare", false);
        ani.SetBool("idle", true);
        iscanjump = false;
        Debug.Log("rightjump");
        rig.AddForce(new Vector2(anglex, angley * 0.4f));
        yield return new WaitForSeconds(1);
        ani.SetBool("scare", false);
        ani.SetBool("idle", true);
        yield return new WaitForSeconds(1f);
        speed = CurrentSpeed;
        iscanjump = true;
    }
    /// <summary>
    /// can, left and right behave the same: each only holds iscanjump false for 2 s.
    /// </summary>
    IEnumerator can()
    {
        iscanjump = false;
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
        iscanjump = true;
    }
    IEnumerator left()
    {
        iscanjump = false;
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
        iscanjump = true;
    }
    IEnumerator right()
    {
        iscanjump = false;
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
        iscanjump = true;
    }
    /// <summary>
    /// Stops sideways motion, waits 1 s, then jumps with jumpforce and restores speed. Unlike
    /// canmove, it leaves iscanjump untouched.
    /// </summary>
    IEnumerator waitjump()
    {
        ani.SetBool("scare", false);
        ani.SetBool("idle", true);
        speed = 0;
        yield return new WaitForSeconds(1f);
        rig.AddForce(Vector2.up * jumpforce);
        speed = CurrentSpeed;
    }

    /// <summary>
    /// Uses 0.5-unit rays along the local x axis against wallmask, and a right wall wins over a
    /// left one. Flags are set only if an enemy-layer object lies within 100 units, and the first
    /// one found is retagged offf, so checkdis stops fleeing from it. The flags are cleared by
    /// checkdis when nothing is within radius, by checkdead, or 6 s after a wall walk starts.
    /// </summary>
    private void CW()
    {
        RaycastHit2D r = Physics2D.Raycast(rightarmcheck.position, transform.right, 0.5f, wallmask);
        RaycastHit2D l = Physics2D.Raycast(leftarmcheck.position, -transform.right, 0.5f, wallmask);
        Collider2D[] c = Physics2D.OverlapCircleAll(transform.position, 100, LayerMask.GetMask("enemy"));
        if (c.Length != 0)
        {
            if (r.collider != null)
            {
                iswallright = true;
                c[0].gameObject.tag = "offf";
            }
            else if (l.collider != null)
            {
                iswallleft = true;
                c[0].gameObject.tag = "offf";
            }

        }
    }
    /// <summary>
    /// Update calls this in every qualifying frame, and each call starts a new coroutine that moves
    /// the character for that one frame. Continuous walking comes from these repeated starts.
    /// </summary>
    void wallmove()
    {
        if (iswallleft)
        {
            StartCoroutine(rightwalk());

        }
        else if (iswallright)
        {
            StartCoroutine(leftwalk());

        }
    }
    IEnumerator rightwalk()
    {

        // Moves only while within 15 units of leftwall on x. Unlike leftwalk, speed is not reset
        // here, so a zero speed left by a jump coroutine keeps the character still.
        if (Mathf.Abs(transform.position.x - leftwall.transform.position.x) < 15) {
            warn.SetActive(true);
            sp.flipX = false;
            transform.Translate(Vector3.right * speed * Time.deltaTime);
            ani.SetBool("scare", true);
            ani.SetBool("idle", false);
        }
      
        // Each coroutine clears the wall flag 6 s after it started, so the first one started ends
        // the walk while later ones are still waiting.
        yield return new WaitForSeconds(6f);
      
        iswallleft = false;
    }
    IEnumerator leftwalk()
    {

        // Mirror of rightwalk, measured against rightwall, and it restores speed before moving.
        if (Mathf.Abs(transform.position.x - rightwall.transform.position.x) < 15) {
            warn.SetActive(true);
            speed = CurrentSpeed;
            sp.flipX = true;
            transform.Translate(Vector3.left * speed * Time.deltaTime);
            ani.SetBool("scare", true);
            ani.SetBool("idle", false);
        }
        
        yield return new WaitForSeconds(6f);
     
        iswallright = false;
    }

    /// <summary>
    /// Feeds vertical velocity to the Animator's up and down floats. gravityScale is 6 in both
    /// branches, and the ground ray only draws a debug line when it hits tilelaymask.
    /// </summary>
    void gravatity()
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);

        RaycastHit2D r = Physics2D.Raycast(groundpoint.position, -transform.up, groundradius, tilelaymask);
        if (r.collider == null)
        {
            rig.gravityScale = 6;
        }
        else
        {
            ani.SetFloat("up", rig.velocity.y);
            Debug.DrawLine(groundpoint.position, r.point, Color.blue);
            rig.gravityScale = 6;
        }
    }
    private void ignorecube1()
    {
        foreach (GameObject go in platform)
        {
            // While rising the enemy passes through every "tile" object and becomes solid again
            // once moving down or still, giving one-way platforms; platform is collected once in Start,
            // so tiles spawned later are not included.
            if (rig.velocity.y > 0)
            {
                Physics2D.IgnoreCollision(col, go.GetComponent<Collider2D>(), true);
            }
            else if (rig.velocity.y <= 0)
            {
                Physics2D.IgnoreCollision(col, go.GetComponent<Collider2D>(), false);
            }
        }
    }
    /// <summary>
    /// Each effect prefab is spawned at the feet with no rotation and no parent, so it stays where
    /// it was spawned.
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
    /// <summary>
    /// Starts an attack under several conditions: a collider tagged player is within 0.5 units on
    /// the player layer, at nearly the same height (under 0.5 units apart in y). The Player must
    /// not be dead, and player.ishudun and player.iswudi must both be false. The isattack check
    /// blocks a new attack until ti ends its 4.5 s cycle.
    /// </summary>
    void Attack()
    {

        Collider2D[] c = Physics2D.OverlapCircleAll(transform.position, 0.5f, LayerMask.GetMask("player"));
        if (c.Length != 0 && !isattack)
        {
            if (!Player.GetComponent<Animator>().GetBool("dead")&& !player.ishudun && !player.iswudi)
            {
                if (c[0].gameObject.tag == "player")
                {
                    if (Mathf.Abs(transform.position.y - Player.gameObject.transform.position.y) < 0.5f)
                    {
                        
                        Debug.Log("attack");
                        Player.GetComponent<Animator>().SetFloat("speed", 0);
                        ani.SetBool("scare", false);
                        StartCoroutine(ti());
                       player.iscanmove = false;
                        Debug.Log(player.iscanmove);

                        // Faces the Player so that checksum pushes it the right way; flipX false
                        // pushes toward +x.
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
        }

    }
    /// <summary>
    /// Keeps isout true for 0.5 s, during which checksum pushes the Player. It then waits 4 s more
    /// before isattack clears and another attack can start.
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
        //can attack again
        speed = CurrentSpeed;
    }
    /// <summary>
    /// Marks the Player dead and counts the hit in being.times and explisionforce.sum. It also
    /// blocks player movement and sets CameraShake's shake flag.
    /// </summary>
    public void checkattack()
    {
        isblood = true;
        being.times++;
        explisionforce.sum++;
        player.iscanmove = false;
        ispersonblood = false;
        Player.gameObject.GetComponent<Animator>().SetBool("dead", true);
        CameraShake.isshakeCamera = true;
    }
    /// <summary>
    /// Runs each Update while attacking and clears player.iscanmove every frame for the whole 4.5 s
    /// cycle, unless player.iswudi is set.
    /// </summary>
    void check()
    {
        if (isattack)
        {
            if (!player.iswudi)
            {
                player.iscanmove = false;
            }
            
        }
    }
    /// <summary>
    /// Called each physics step while in the attack state. During the isout window it pushes the
    /// Player with force 45 along +x or -x, by facing. At a 0.02 s fixed step, the 0.5 s window
    /// gives about 25 pushes.
    /// </summary>
    void checksum()
    {
        if (isout)
        {
            if (!sp.flipX)
            {
                if (!player.iswudi)
                {
                    player.iscanmove = false;
                    Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * 45);
                    Debug.Log(explisionforce.sum);
                }
               
            }
            else
            {
                if (!player.iswudi)
                {
                    player.iscanmove = false;
                    Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * 45);
                    Debug.Log(explisionforce.sum);
                }
                
                
            }
        }
    }
}
