/*
 * Chases starattack1.enemy[0] while the static being.times equals 1, plays an attack animation on
 * contact, and removes the target once that animation finishes. Update runs gravity scale, the
 * hint canvases, one-way platform collisions, horizontal movement and the contact check.
 * FixedUpdate runs offsetjump, jump and down, but only while the list has an entry. Coroutines
 * clear isjump, isdown and iscontinue for fixed times so moves do not overlap. attack() marks the
 * target dead and zeroes being.times, which stops the chase branches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class starattack2 : MonoBehaviour
{
    /// <summary>
    /// Hint panels, each shown at most once for 3.5 seconds: canvas when chasing starts, canvas1
    /// after four angled jumps, and canvas2 near point3 or point4.
    /// </summary>
    public GameObject canvas;
    public GameObject canvas1;
    public GameObject canvas2;
    public float force;
    public float speed;
    public float curspeed;
    private Rigidbody2D rig;
    private GameObject[] platform;
    private Collider2D col;
    private Animator ani;
    public Transform point;
    public Transform point1;
    public Transform point2;
    public Transform point3;
    public Transform point4;
    /// <summary>
    /// jumpdelay clears isjump for 1 second and downdelay clears isdown for 0.075 seconds. move(),
    /// jump() and down() all wait on these flags.
    /// </summary>
    public bool isjump;
    public bool isdown;
    /// <summary>
    /// Facing kept between frames, re-chosen only while the animator is in its run state.
    /// </summary>
    public bool isleft;
    public bool isright;
    public bool isattack;
    public bool isdisplay;
    public bool isdisplay1;
    public bool isdisplay2;
    private SpriteRenderer sp;
    public GameObject a;
    /// <summary>
    /// checkangle overwrites A and B with the horizontal and vertical gaps, and C and D with their
    /// two ratios.
    /// </summary>
    public float A;
    public float B;
    public float C;
    public float D;
    public float point3cur;
    public float point4cur;
    public bool isforbiden;
    public bool iscontinue;
    public int jumpt;
    // Start is called before the first frame update
    void Start()
    {
        isdisplay2 = false;
        jumpt = 0;
        isdisplay = false;
        GetComponent<cwmove>().enabled = true;
        GetComponent<starattack2>().enabled = true;
        GetComponent<being>().enabled = true;
        isattack = false;
        sp = GetComponent<SpriteRenderer>();
        platform = GameObject.FindGameObjectsWithTag("tile");
        isjump = true;
        isdown = true;
        isleft = false;
        isright = false;
        iscontinue = true;
        rig = GetComponent<Rigidbody2D>();
        ani = GetComponent<Animator>();
        col = GetComponent<Collider2D>();
        point3cur = 0;
        point4cur = 0;
    }
    /// <summary>
    /// Needs an entry in starattack1.enemy because it reads index 0. Zeroing being.times halts the
    /// times-equals-1 branch in Update and FixedUpdate.
    /// </summary>
    public void attack()
    {
        starattack1.enemy[0].GetComponent<Animator>().SetBool("dead", true);
        being.times = 0;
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
    /// Angled jump to the left with a push of (-275, 875). It zeroes speed, counts toward jumpt,
    /// and clears iscontinue for one second.
    /// </summary>
    IEnumerator leftAngleJump()
    {
        jumpt++;
        sp.flipX = false;
        speed = 0;
        ani.SetFloat("speed", 0);
        iscontinue = false;
        ani.SetFloat("up", rig.velocity.y);
        rig.AddForce(new Vector2(-275, 875));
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
        
        rig.AddForce(new Vector2(275, 875));
        yield return new WaitForSeconds(1);
        iscontinue = true;
        
    }
    /// <summary>
    /// Same test as in starattack: atan(B/A) in degrees, above 85.0001 and up to 90.0001, sets
    /// isforbiden. Gaps of 0.1 across and 3 up give about 88.1 degrees, which is forbidden; 1
    /// across and 3 up give about 71.6 degrees, which is allowed.
    /// </summary>
    void checkangle(GameObject a)
    {
        A = Mathf.Abs(a.transform.position.x - transform.position.x);
        B = Mathf.Abs(a.transform.position.y - transform.position.y);
        C = A / B;
        D = B / A;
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
    /// Angled jump toward the target's side when the target is nearly overhead, more than 1 unit up
    /// and at least 0.1 across, and this object is vertically still.
    /// </summary>
    void offsetjump()
    {
        checkangle(starattack1.enemy[0]);
        if(rig.velocity.y<0.1f && 
            rig.velocity.y>-0.1f && 
            isforbiden &&
            starattack1.enemy[0].transform.position.x - transform.position.x>=0.1f &&
            starattack1.enemy[0].transform.position.y - transform.position.y>1 && 
            iscontinue
            )
        {
            StartCoroutine(rightAngleJump());
        }
        if (rig.velocity.y < 0.1f &&
            rig.velocity.y > -0.1f &&
            isforbiden &&
            transform.position.x- starattack1.enemy[0].transform.position.x >= 0.1f &&
            starattack1.enemy[0].transform.position.y - transform.position.y > 1 &&
            iscontinue
            )
        {
            StartCoroutine(leftAngleJump());
        }
        
    }
    // Update is called once per frame
    void Update()
    {
        // The chase runs only while being.times is exactly 1. The finished-attack check after this
        // block runs regardless of that value.
        if (being.times==1)
        {
            // Sets gravity scale to 8 while falling faster than 0.1 and to 4 otherwise, every
            // frame.
            if (rig.velocity.y < -0.1f)
            {
                rig.gravityScale = 8;
            }
            else
            {
                rig.gravityScale = 4;
            }
            if (jumpt >= 4 && !isdisplay1)
            {
                StartCoroutine(delay1());

            }
            // Staying within 1 unit of point3 or point4 for 3 seconds shows canvas2, and leaving
            // resets that point's timer.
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
            GetComponent<cwmove>().enabled = false;
            a.SetActive(true);
            Gravatity();
            // The horizontal chase waits out angled jumps and pauses while the target is nearly
            // overhead.
            if (!isforbiden && iscontinue && starattack1.enemy.Count > 0)
            {
                move();
            }
            // isempty only tells whether anything is in range; enemy[0] is missing while nothing
            // was queued, so move(), this check and FixedUpdate wait for an entry.
            if (!starattack1.isempty && starattack1.enemy.Count > 0)
            {
                if (Vector3.Distance(transform.position, starattack1.enemy[0].transform.position) < .75f && !isattack)
                {
                    // attack is set before the tag checks, so every GetBool test below passes, and
                    // since the tags differ, at most one counter moves. Any other tag starts the
                    // animation without scoring or setting isattack.
                    ani.SetBool("attack", true);
                    if (starattack1.enemy[0].gameObject.tag == "cucumber" && ani.GetBool("attack"))
                    {
                        explisionforce.cucumbersum += 1;
                        isattack = true;
                    }
                    if (starattack1.enemy[0].gameObject.tag == "bald" && ani.GetBool("attack"))
                    {
                        explisionforce.baldsum += 1;
                        isattack = true;
                    }
                    if (starattack1.enemy[0].gameObject.tag == "whale" && ani.GetBool("attack"))
                    {
                        explisionforce.whalesum += 1;
                        isattack = true;
                    }
                    if (starattack1.enemy[0].gameObject.tag == "guy" && ani.GetBool("attack"))
                    {
                        explisionforce.guysum += 1;
                        isattack = true;
                    }
                    if (starattack1.enemy[0].gameObject.tag == "capatin" && ani.GetBool("attack"))
                    {
                        explisionforce.capsum += 1;
                        isattack = true;
                    }
                } 
            }      
        }
        // Once the attack state has played through once, with normalizedTime at 1 or more, the
        // target is dropped from the shared list. The attack bool, this component and being are
        // then switched off, and cwmove is re-enabled.
        if (ani.GetCurrentAnimatorStateInfo(0).IsName("attack"))
        {
            if (ani.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                starattack1.enemy.Remove(starattack1.enemy[0]);
                ani.SetBool("attack", false);
                GetComponent<cwmove>().enabled = true;
                GetComponent<starattack2>().enabled = false;
                GetComponent<being>().enabled = false;
            }
            
        }
        
    }
    /// <summary>
    /// Each of the three moves reads enemy[0], so the count check must pass first.
    /// </summary>
    private void FixedUpdate()
    {
        if (being.times == 1 && starattack1.enemy.Count > 0)
        {
            offsetjump();
            jump();
            down();
        }
    }
    IEnumerator delay()
    {
        isdisplay = true;
        canvas.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas.SetActive(false);
    }
    /// <summary>
    /// Restores speed and the run animation when no jump or drop is running, and shows canvas once.
    /// Direction changes only in the run state and only when the target is at least 0.1 away
    /// horizontally, so inside that gap the last direction holds.
    /// </summary>
    void move()
    {
      
       
        if (isdown == true && isjump == true)
        {
            speed = curspeed;
            ani.SetFloat("speed", 1);
            if (!isdisplay)
            {
                StartCoroutine(delay());
            }
        }

        if (starattack1.enemy[0].transform.position.x-transform.position.x>=0.1f && starattack1.enemy[0] && isdown)
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("run"))
            {
                isleft = false;
                isright = true;
            }
        }

        if (transform.position.x-starattack1.enemy[0].transform.position.x>=0.1f && starattack1.enemy[0])
        {
            if (ani.GetCurrentAnimatorStateInfo(0).IsName("run"))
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
            Debug.Log("isl");
            transform.Translate(Vector3.left * speed * Time.deltaTime);
            sp.flipX = false;
            
        }
    }
    /// <summary>
    /// Straight jump: it stops the run animation and speed, pushes up by force at gravity scale 4,
    /// and holds isjump false for one second.
    /// </summary>
    IEnumerator jumpdelay()
    {
        ani.SetFloat("speed", 0);
        speed = 0;
        isjump = false;
        rig.gravityScale = 4;
        rig.AddForce(Vector2.up * force);
        ani.SetFloat("up", rig.velocity.y);
        yield return new WaitForSeconds(1);
        isjump = true;
    }
    /// <summary>
    /// Drop-through: the collider is off for 0.075 seconds under a downward push of 250, with
    /// isdown false meanwhile.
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
    /// Ignores collisions with all tiles while rising and restores them at zero or downward speed,
    /// so tiles act as one-way platforms.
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
    /// Jumps straight up when a UI-layer object tagged tile is within 2 units above point1 or
    /// point2, the target is more than 1 unit higher, and both bodies are vertically still.
    /// </summary>
    void jump()
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);
       
        if (sp.flipX == false && isjump == true)
        {
            RaycastHit2D left = Physics2D.Raycast(point1.position, Vector2.up, 2f, LayerMask.GetMask("UI"));
            RaycastHit2D right = Physics2D.Raycast(point2.position, Vector2.up, 2f, LayerMask.GetMask("UI"));
            if (right.collider != null || left.collider != null)
            {
                if ((left.collider != null && left.collider.tag == "tile") || (right.collider != null && right.collider.tag == "tile"))
                {
                    if (starattack1.enemy[0].transform.position.y - transform.position.y > 1 &&
                    starattack1.enemy[0].GetComponent<Rigidbody2D>().velocity.y > -0.1f &&
                    starattack1.enemy[0].GetComponent<Rigidbody2D>().velocity.y < 0.1f

                    && isjump == true
                    && rig.velocity.y > -0.1f
                    && rig.velocity.y < 0.1f
                    && isdown == true)
                    {
                        
                        rig.gravityScale = 4;
                        StartCoroutine(jumpdelay());
                        
                    }
                }
            }
        }
        // This fall check runs between the two branches. When the first branch jumps, the second
        // is skipped because jumpdelay has already cleared isjump.
        if (rig.velocity.y < -0.1f)
        {
            rig.gravityScale = 8;
        }

        if (sp.flipX == true && isjump == true)
        {
            RaycastHit2D left = Physics2D.Raycast(point1.position, Vector2.up, 2f, LayerMask.GetMask("UI"));
            RaycastHit2D right = Physics2D.Raycast(point2.position, Vector2.up, 2f, LayerMask.GetMask("UI"));
            if (right.collider != null || left.collider != null)
            {
                if ((left.collider != null && left.collider.tag == "tile") || (right.collider != null && right.collider.tag == "tile"))
                {
                    if (starattack1.enemy[0].transform.position.y - transform.position.y > 1 &&
                   starattack1.enemy[0].GetComponent<Rigidbody2D>().velocity.y > -0.1f &&
                   starattack1.enemy[0].GetComponent<Rigidbody2D>().velocity.y < 0.1f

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
    /// Drops through the platform under point when the target is more than 1 unit lower and not
    /// moving vertically, and no jump or drop is running.
    /// </summary>
    void down()
    {
        ani.SetFloat("up", rig.velocity.y);
        ani.SetFloat("down", rig.velocity.y);

        if (Physics2D.OverlapCircle(point.transform.position, 0.25f, LayerMask.GetMask("UI")) != null)
        {
            if (transform.position.y - starattack1.enemy[0].transform.position.y > 1 &&
                 starattack1.enemy[0].GetComponent<Rigidbody2D>().velocity.y > -0.1f &&
                 starattack1.enemy[0].GetComponent<Rigidbody2D>().velocity.y < 0.1f && isdown == true && isjump == true
                )
            {
                Debug.Log("down");
                StartCoroutine(downdelay());
                return;
            }
        }
    }
}
