/*
 * Chases the first entry of the static starattack3.enemy list once a random delay has passed, then
 * scores and removes that target on contact. Update runs the timer, the hint canvases, one-way
 * platform collisions, horizontal movement and the contact check. FixedUpdate runs the vertical
 * moves in a fixed order: offsetjump, then jump, then down. Coroutines clear the isjump, isdown
 * and iscontinue flags for fixed times so that moves do not overlap. On a hit the component
 * switches cwmove back on and disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class starattack : MonoBehaviour
{
    /// <summary>
    /// Hint panels, each shown for 3.5 seconds: canvas when the chase starts moving, canvas1 after
    /// three angled jumps, and canvas2 after lingering near point3 or point4.
    /// </summary>
    public GameObject canvas;
    public GameObject canvas1;
    public GameObject canvas2;
    public float force;
    private Rigidbody2D rig;
    /// <summary>
    /// Holds every object tagged tile, gathered once in Start, so tiles created later are not in
    /// Gravatity's loop.
    /// </summary>
    private GameObject[] platform;
    private Collider2D col;
    private Animator ani;
    public Transform point;
    public Transform point1;
    public Transform point2;
    public Transform point3;
    public Transform point4;


    /// <summary>
    /// isjump and isdown stay true while no straight jump or drop-through is running. jumpdelay
    /// clears isjump for 1 second and downdelay clears isdown for 0.075 seconds, and move(), jump()
    /// and down() all check them.
    /// </summary>
    private bool isjump;
    private bool isdown;
    private bool isleft;
    private bool isright;
    private bool isattack;
    /// <summary>
    /// The three isdisplay flags are set when the matching coroutine starts and are reset only in
    /// Start, so each canvas appears at most once per instance.
    /// </summary>
    private bool isdisplay;
    /// <summary>
    /// False for one second during an angled jump, which blocks both move() and another angled
    /// jump.
    /// </summary>
    private bool iscontinue;
    private bool isforbiden;
    private bool isdisplay1;
    private bool isdisplay2;
    private SpriteRenderer sp;

    public GameObject a;
    /// <summary>
    /// A and B bound the random delay time. Float Random.Range can return either bound, so the
    /// delay lies in [A, B].
    /// </summary>
    public float A;
    public float B;
    public float time;
    public float cur;
    public float speed;
    public float curspeed;
    public float point3cur;
    public float point4cur;
    public int jumpt;
    public float A1;
    public float B1;
    public float C;
    public float D;
    // Start is called before the first frame update
    void Start()
    {
        jumpt = 0;
        iscontinue = true;
        isdisplay = false;
        isdisplay1 = false;
        GetComponent<cwmove>().enabled = true;
        GetComponent<starattack>().enabled = true;
        cur = 0;
        time= Random.Range(A, B);
        isattack = false;
        sp = GetComponent<SpriteRenderer>();
        platform = GameObject.FindGameObjectsWithTag("tile");
        isjump = true;
        isdown = true;
        isleft = false;
        isright = false;
        isdisplay2 = false;
        rig = GetComponent<Rigidbody2D>();
        ani = GetComponent<Animator>();
        col = GetComponent<Collider2D>();
        GetComponent<TrailRenderer>().enabled = false;
        point3cur = 0;
        point4cur = 0;

    }
    IEnumerator delay()
    {
        isdisplay = true;
        canvas.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas.SetActive(false);
    }
    IEnumerator delay1()
    {
        isdisplay1 = true;
        canvas1.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas1.SetActive(false);
    }
    IEnumerator delay2()
    {
        isdisplay2 = true;
        canvas2.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas2.SetActive(false);
    }
    /// <summary>
    /// Diagonal jump to the left. It zeroes speed so move() adds no drift, counts toward jumpt, and
    /// clears iscontinue for one second. The force is added once, so the wait only holds the
    /// lockout.
    /// </summary>
    IEnumerator leftAngleJump()
    {
        jumpt++;
        sp.flipX = false;
        speed = 0;
        ani.SetFloat("speed", 0);
        iscontinue = false;
        ani.SetFloat("up", rig.velocity.y);
        rig.AddForce(new Vector2(-300, 1250));
        yield return new WaitForSeconds(1);
        iscontinue = true;
    }
    IEnumerator rightAngleJump()
    {
        jumpt++;
        sp.flipX = true;
        speed = 0;
        ani.SetFloat("speed", 0);

        iscontinue = false;
        ani.SetFloat("up", rig.velocity.y);
        rig.AddForce(new Vector2(300, 1250));
        yield return new WaitForSeconds(1);
        iscontinue = true;

    }
    /// <summary>
    /// Measures the angle of the line to the target above the horizontal, as atan(B1/A1) converted
    /// to degrees. For a target 2 up and 0.15 across, D is about 13.3, giving about 85.7 degrees,
    /// which is inside (85.0001, 90.0001], so isforbiden is set. With A1 = 0 and B1 &gt; 0, D is
    /// infinite and Atan gives exactly 90, which is also forbidden. With both gaps 0, D is NaN,
    /// every comparison fails, and isforbiden is cleared.
    /// </summary>
    void checkangle(GameObject a)
    {
        A1 = Mathf.Abs(a.transform.position.x - transform.position.x);
        B1 = Mathf.Abs(a.transform.position.y - transform.position.y);
        C = A1 / B1;
        D = B1 / A1;
        if ((Mathf.Atan(D) / Mathf.PI * 180 > 85.0001f && Mathf.Atan(D) / Mathf.PI * 180 <= 90.0001f))
        {
            isforbiden = true;
        }
        else
        {
            isforbiden = false;
        }

    }
    /// <summary>
    /// Starts an angled jump toward the target's side when the target is nearly overhead, more than
    /// 1 unit higher and at least 0.1 to one side, and this object is vertically still. Because
    /// checkangle needs more than 85 degrees, a target 2 units up only qualifies with a sideways
    /// gap between 0.1 and about 0.175. Inside 0.1, neither branch fires.
    /// </summary>
    void offsetjump()
    {
        checkangle(starattack3.enemy[0]);
        if (rig.velocity.y < 0.1f &&
            rig.velocity.y > -0.1f &&
            isforbiden &&
            starattack3.enemy[0].transform.position.x - transform.position.x >= 0.1f &&
            starattack3.enemy[0].transform.position.y - transform.position.y > 1 &&
            iscontinue
            )
        {
            StartCoroutine(rightAngleJump());
        }
        if (rig.velocity.y < 0.1f &&
            rig.velocity.y > -0.1f &&
            isforbiden &&
            transform.position.x - starattack3.enemy[0].transform.position.x >= 0.1f &&
            starattack3.enemy[0].transform.position.y - transform.position.y > 1 &&
            iscontinue
            )
        {
            StartCoroutine(leftAngleJump());
        }

    }
    // Update is called once per frame
    void Update()
    {

        cur += Time.deltaTime;
        if (cur >= time)
        {
            if (jumpt >= 3 && !isdisplay1)
            {
                StartCoroutine(delay1());
            }
            // Staying within 1 unit of point3 adds to point3cur, and leaving resets it. After 3
            // seconds canvas2 appears. point4 works the same way, and both share the isdisplay2
            // guard.
            if (Vector2.Distance(transform.position, point3.position) < 1)
            {

                point3cur += Time.deltaTime;
                if (point3cur >= 3 && !isdisplay2)
                {
                    StartCoroutine(delay2());
                }
            }
            else
            {
                point3cur = 0;
            }
            if (Vector2.Distance(transform.position, point4.position) < 1)
            {
                point4cur += Time.deltaTime;
                if (point4cur >= 3 && !isdisplay2)
                {
                    StartCoroutine(delay2());
                }
            }
            else
            {
                point4cur = 0;
            }
            // cwmove is kept off every frame while the chase runs. It is switched back on only
            // when the target is reached.
            GetComponent<cwmove>().enabled = false;
            a.SetActive(true);
            Gravatity();
            if (iscontinue && !isforbiden)
            {
                move();
            }
            // Contact is a distance under 0.5 measured with Vector3, so z differences count.
            if (Vector3.Distance(transform.position, starattack3.enemy[0].transform.position) < 0.5f && !isattack)
            {
                // dead is set before the tag test. A target whose tag matches none of the five
                // branches is marked but stays at enemy[0] with isattack still false, so this
                // repeats each frame.
                starattack3.enemy[0].GetComponent<Animator>().SetBool("dead", true);

                // Only the branch for the reached target's tag runs, as each removes enemy[0].
                if (starattack3.enemy[0].gameObject.tag == "cucumber")
                {
                    // Each branch adds one to its tag's counter in explisionforce, removes the
                    // target from the shared list, and restores cwmove. It then disables this
                    // component and its trail, which stops further Update and FixedUpdate calls.
                    explisionforce.cucumbersum += 1;
                    isattack = true;
                    ani.SetBool("attack", false);
                    starattack3.enemy.Remove(starattack3.enemy[0]);
                    GetComponent<cwmove>().enabled = true;
                    GetComponent<starattack>().enabled = false;
                    GetComponent<TrailRenderer>().enabled = false;
                }
                else if (starattack3.enemy[0].gameObject.tag == "bald")
                {                   
                    explisionforce.baldsum += 1;
                    isattack = true;
                    ani.SetBool("attack", false);
                    starattack3.enemy.Remove(starattack3.enemy[0]);
                    GetComponent<cwmove>().enabled = true;
                    GetComponent<starattack>().enabled = false;
                    GetComponent<TrailRenderer>().enabled = false;
                }
                else if (starattack3.enemy[0].gameObject.tag == "whale")
                {
                    explisionforce.whalesum += 1;
                    isattack = true;
                    ani.SetBool("attack", false);
                    starattack3.enemy.Remove(starattack3.enemy[0]);
                    GetComponent<cwmove>().enabled = true;
                    GetComponent<starattack>().enabled = false;
                    GetComponent<TrailRenderer>().enabled = false;

                }
                else if (starattack3.enemy[0].gameObject.tag == "guy")
                {
                    explisionforce.guysum += 1;
                    isattack = true;
                    ani.SetBool("attack", false);
                    starattack3.enemy.Remove(starattack3.enemy[0]);
                    GetComponent<cwmove>().enabled = true;
                    GetComponent<starattack>().enabled = false;
                    GetComponent<TrailRenderer>().enabled = false;
                }
                else if (starattack3.enemy[0].gameObject.tag == "capatin")
                {
                    explisionforce.capsum += 1;
                    isattack = true;

                    ani.SetBool("attack", false);
                    starattack3.enemy.Remove(starattack3.enemy[0]);
                    GetComponent<cwmove>().enabled = true;
                    GetComponent<starattack>().enabled = false;
                    GetComponent<TrailRenderer>().enabled = false;
                }
            }
        }
        

    }
    /// <summary>
    /// Physics-step moves are gated by the same timer. Order matters through the flags: a straight
    /// jump started in jump() clears isjump, so down() cannot start a drop-through in the same
    /// step.
    /// </summary>
    private void FixedUpdate()
    {
        if (cur >= time)
        {
            offsetjump();
            jump();
            down();
        }
    }
    /// <summary>
    /// Straight jump: it drops the attack animation and speed, then pushes up by force at gravity
    /// scale 4. It holds isjump false for one second, during which move() cannot restore speed and
    /// jump() and down() do not fire.
    /// </summary>
    IEnumerator jumpdelay()
    {
        ani.SetBool("attack", false);
        speed = 0;
        isjump = false;
        rig.gravityScale = 4;
        rig.AddForce(Vector2.up * force);
        ani.SetFloat("up", rig.velocity.y);
        yield return new WaitForSeconds(1);
        isjump = true;
    }
    /// <summary>
    /// Drop-through: the collider is off for 0.075 seconds while a downward push of 250 carries the
    /// object below the tile it stands on. isdown stays false for that time.
    /// </summary>
    IEnumerator downdelay()
    {
        isdown = false;
        col.enabled = false;
        rig.AddForce(-Vector2.up * 250);
        yield return new WaitForSeconds(0.075f);
        isdown = true;
        col.enabled = true;
    }

    /// <summary>
    /// Makes tiles one-way platforms. Collisions with every tile are ignored while rising and
    /// restored at zero or downward speed, so the object lands on tiles only from above.
    /// </summary>
    void Gravatity()
    {
        foreach (GameObject go in platform)
        {
            if ((rig.velocity.y) > 0)
            {
                Physics2D.IgnoreCollision(col, go.GetComponent<Collider2D>(), true);
            }
            else if ((rig.velocity.y) <= 0)
            {
                Physics2D.IgnoreCollision(col, go.GetComponent<Collider2D>(), false);
            }
        }
    }
    /// <summary>
    /// Turns the trail on, then restores speed and the attack animation when no jump or drop is
    /// running, and shows canvas once. Direction is re-chosen only while the animator is in its
    /// attack state; otherwise the last direction holds, and flipX true means facing right.
    /// </summary>
    void move()
    {
        GetComponent<TrailRenderer>().enabled = true;
        if (isdown == true && isjump == true)
        {
            speed = curspeed;
            ani.SetBool("attack", true);
            if (!isdisplay)
            {
                StartCoroutine(delay());
            }
        }

        if (transform.position.x < starattack3.enemy[0].transform.position.x && starattack3.enemy[0] && isdown)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
            {
                isleft = false;
                isright = true;
            }
        }

        if (transform.position.x >= starattack3.enemy[0].transform.position.x && starattack3.enemy[0])
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
            {
                isright = false;
                isleft = true;
            }
        }
        if (isright == true)
        {
            Debug.Log("isr");
            transform.Translate(Vector3.right * speed * Time.deltaTime);
            sp.flipX = true;

        }

        if (isleft == true)
        {
            Debug.Log("isr");
            transform.Translate(Vector3.left * speed * Time.deltaTime);
            sp.flipX = false;

        }
    }
    /// <summary>
    /// Jumps straight up when a tile lies within 2 units above either probe, the target is more
    /// than 1 unit higher, and both bodies are vertically still. Both flipX branches run the same
    /// test, and each returns before the fall check that raises gravity scale to 8.
    /// </summary>
    void jump()
    {
        ani.SetFloat("up", rig.velocity.y);
        if (sp.flipX == false && isjump == true)
        {
            // Raycasts see only the UI layer; the tile tag then selects platforms among the hits.
            RaycastHit2D left = Physics2D.Raycast(point1.position, Vector2.up, 2f, LayerMask.GetMask("UI"));
            RaycastHit2D right = Physics2D.Raycast(point2.position, Vector2.up, 2f, LayerMask.GetMask("UI"));
            if (right.collider != null || left.collider != null)
            {
                if ((left.collider != null && left.collider.tag == "tile") || (right.collider != null && right.collider.tag == "tile"))
                {
                    if (starattack3.enemy[0].transform.position.y - transform.position.y > 1 &&
                    starattack3.enemy[0].GetComponent<Rigidbody2D>().velocity.y > -0.1f &&
                    starattack3.enemy[0].GetComponent<Rigidbody2D>().velocity.y < 0.1f
                    && isjump == true
                    && rig.velocity.y > -0.1f
                    && rig.velocity.y < 0.1f
                    && isdown == true)
                    {

                        rig.gravityScale = 4;
                        StartCoroutine(jumpdelay());
                        return;
                    }
                }
            }
        }


        if (sp.flipX == true && isjump == true)
        {
            RaycastHit2D left = Physics2D.Raycast(point1.position, Vector2.up, 2f, LayerMask.GetMask("UI"));
            RaycastHit2D right = Physics2D.Raycast(point2.position, Vector2.up, 2f, LayerMask.GetMask("UI"));
            if (right.collider != null || left.collider != null)
            {
                if ((left.collider != null && left.collider.tag == "tile") || (right.collider != null && right.collider.tag == "tile"))
                {
                    if (starattack3.enemy[0].transform.position.y - transform.position.y > 1 &&
                   starattack3.enemy[0].GetComponent<Rigidbody2D>().velocity.y > -0.1f &&
                   starattack3.enemy[0].GetComponent<Rigidbody2D>().velocity.y < 0.1f
                   && isjump == true
                   && rig.velocity.y > -0.1f && rig.velocity.y < 0.1f
                   && isdown == true)
                    {
                        rig.gravityScale = 4;
                        StartCoroutine(jumpdelay());
                        return;
                    }
                }
            }
        }
        if (rig.velocity.y < -0.1f)
        {
            rig.gravityScale = 8;
        }
    }
    /// <summary>
    /// Drops through the platform when something on the UI layer overlaps a 0.25 radius at point,
    /// the target is more than 1 unit lower and not moving vertically, and no jump or drop is
    /// running.
    /// </summary>
    void down()
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);

        if (Physics2D.OverlapCircle(point.transform.position, 0.25f, LayerMask.GetMask("UI")) != null)
        {
            if (transform.position.y - starattack3.enemy[0].transform.position.y > 1 &&
                 starattack3.enemy[0].GetComponent<Rigidbody2D>().velocity.y > -0.1f &&
                 starattack3.enemy[0].GetComponent<Rigidbody2D>().velocity.y < 0.1f && isdown == true && isjump == true)
            {
                Debug.Log("down");
                StartCoroutine(downdelay());
                return;
            }

        }
    }
}
