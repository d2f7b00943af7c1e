/*
 * Drives a companion character that follows the object tagged "player" along x, jumps up through
 * platforms tagged "tile", drops down through ground below it, and leaps sideways onto "stair"
 * layer objects when the player stands higher. Update handles following and gravity scaling.
 * FixedUpdate chooses between the stair checks and the jump and drop checks using static isstair
 * flags set from collisions. The static flags isjump, ispick and iscontinue, and the instance flag
 * ischeckwall, act as locks that coroutines or the checks clear and later restore. In build scene
 * 15 it shows a canvas after lingering near point a or b, and in build scene 3 it pushes one
 * nearby "enemy" layer object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class cwmove : MonoBehaviour
{
    public float speed;
  
    /// <summary>
    /// Copied into speed while following; speed drops to 0 once the player is within radius.
    /// </summary>
    public   float curspeed;
    /// <summary>
    /// Horizontal distance to the player below which move() stops following.
    /// </summary>
    public  float radius;
    /// <summary>
    /// Upward force for jumps, overwritten on every collision-stay frame (800 on "stair", 650 on
    /// "clound", 950 otherwise), so the inspector value matters only before the first contact.
    /// </summary>
    public float force;
    /// <summary>
    /// These statics are shared by every instance and outlive scene loads, which is why Start
    /// resets them.
    /// </summary>
    public static bool isjump = true;
    public static bool isdown = true;
    public static bool ispick=true;
    public Transform point;
    private Animator ani;
    private Collider2D col;
    private Rigidbody2D rig;
    private GameObject[] platform;
    /// <summary>
    /// Set true one second after the scene-3 push begins.
    /// </summary>
    public static bool isscene7pick;
    /// <summary>
    /// Cleared for one second during an angled stair jump so move() stops steering and the stair
    /// checks cannot fire again.
    /// </summary>
    public static bool iscontinue;
    /// <summary>
    /// Set by OnCollisionEnter2D from the tag of the latest contact only.
    /// </summary>
    public static bool isstair;
    public bool ischeckwall;
    public LayerMask layer;
  
    /// <summary>
    /// Seconds that must accumulate in cur before the scene-3 push may happen.
    /// </summary>
    public float time;
     public float cur;
    /// <summary>
    /// curr times lingering near b and cura times lingering near a; each resets to 0 when the
    /// character leaves.
    /// </summary>
    public float curr;
    float cura;
    bool iscanjump;
    public Transform a;
    public Transform b;
    public GameObject canvas;
    public GameObject canvas1;
    void Start()
    {
        this.GetComponent<SpriteRenderer>().flipX = false; 
        // Tiles are gathered once here, so tiles created later are never toggled by Gravatity.
        platform = GameObject.FindGameObjectsWithTag("tile");
        ischeckwall = true;
         iscontinue = true;
        ispick = true;
        cur = 0;
        isscene7pick = false;
        isjump = true;
        isdown = true;
        ani = GetComponent<Animator>();
        ani.SetBool("attack", false);
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
    }

    // Update is called once per frame
   void Update()
    {
      
        // The lingering checks run only in build scene 15, and a and b must be assigned there.
        if (SceneManager.GetActiveScene().buildIndex == 15)
        {
            checkchange();
            checkchange1();
        }
        Debug.Log("is" + iscontinue.ToString());
        Debug.Log("is" + ischeckwall.ToString());
        // Following needs both flags: iscontinue is false during an angled jump, and ischeckwall
        // is false on a frame when a stair check fires.
        if (iscontinue && ischeckwall)
        {
            Debug.Log("enter");
            move();
        }
        Gravatity();
        // Falling faster than 0.1 doubles gravity from 4 to 8 so descents are quicker than
        // ascents.
        if (rig.velocity.y<-0.1f)
        { rig.gravityScale = 8;
        }
        else
        {  rig.gravityScale = 4; }
    }
    private void FixedUpdate()
    {
        ani.SetFloat("up", rig.velocity.y);
        if(player.isstair)
        { 
            checkwallright();
            checkwallleft();
        }
        if(!player.isstair)
        {
            jump();
        }
        if(!isstair)
        {
            down();
        }
        scene7pick();
    }
    /// <summary>
    /// Example: standing within 1.5 units of a for 5 accumulated seconds activates canvas1;
    /// stepping away hides it and restarts the timer from 0.
    /// </summary>
    void checkchange()
    {
        if (Mathf.Abs(transform.position.x - a.transform.position.x) < 1.5f)
        {
            cura += Time.deltaTime;
            if (cura >= 5)
            {
                canvas1.SetActive(true);
                Debug.Log("hello");
            }
                
        }
        else { canvas1.SetActive(false);cura = 0; }
    }
    void checkchange1()
    {
        if (Mathf.Abs(transform.position.x - b.transform.position.x) < 1.5f)
        {
            curr += Time.deltaTime;
            if (curr >= 5)
            {
                canvas.SetActive(true);
                Debug.Log("hello");
            }
             
        }
        else { canvas.SetActive(false);curr = 0; }    
    }
    void scene7pick()
    {
        // Searches a 100-unit circle on the "enemy" layer; only the first hit is pushed.
        Collider2D[] inrange = Physics2D.OverlapCircleAll(transform.position, 100f, LayerMask.GetMask("enemy"));
        cur += Time.deltaTime;
        // Needs the timer past time, a target in range and ispick set; it then acts only in build
        // scene 3 while START.isblue is true.
        if (cur >= time && inrange.Length != 0&&ispick)
        {if(SceneManager.GetActiveScene().buildIndex==3&&START.isblue)
            {
                // ispick is cleared as the push starts, so one coroutine and one push start.
                ispick = false;
                StartCoroutine(scene7pickdelay(inrange[0].gameObject));
            }
            
        }
    }
    IEnumerator scene7pickdelay(GameObject bomb)
    {
        // Applies an impulse of (30, 30), pushing the target up and to the right at once.
        bomb.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 1f) * 30, ForceMode2D.Impulse);
        yield return new WaitForSeconds(1);
        ispick = false;
        isscene7pick = true;
    }
    /// <summary>
    /// Example: with radius 2 and the player 5 units to the right, it moves toward the player's x
    /// at curspeed and keeps its own y. flipX is true while the player is to the right.
    /// </summary>
    void move()
    {
        // An object tagged "player" must exist, because its transform is read right away.
        GameObject pl = GameObject.FindGameObjectWithTag("player");
        if (Mathf.Abs(transform.position.x - pl.transform.position.x) > radius)
        {           
            speed = curspeed;
            ani.SetFloat("speed", 1);
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(pl.transform.position.x, transform.position.y), speed * Time.deltaTime);
        }
        else
        {
            speed = 0;
            ani.SetFloat("speed", 0);
        }
        if (transform.position.x > pl.transform.position.x)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
       
    }
    /// <summary>
    /// Makes tiles one-way: while rising, collisions with every tile are ignored so it passes up
    /// through them; at zero or downward velocity they are restored so it lands.
    /// </summary>
    void Gravatity()
    {
        foreach(GameObject g in platform)
        {
            if (rig.velocity.y>0)
            {               
               
                Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), true);          
            }
            else if (rig.velocity.y <= 0)
            {
            
                Physics2D.IgnoreCollision(col, g.GetComponent<Collider2D>(), false);      
            }
        }
    }
    void jump()
    {
        ani.SetFloat("up", rig.velocity.y);
        GameObject pl = GameObject.FindGameObjectWithTag("player");
        if (transform.position.x > pl.transform.position.x)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
        // Looks 4 units straight up from point on the "UI" layer; the hit must also carry the
        // "tile" tag.
        RaycastHit2D hit = Physics2D.Raycast(point.position, Vector2.up, 4f,LayerMask.GetMask("UI"));
      
            // Jumps only when a tile is overhead, the player is more than 1 unit higher, both
            // bodies are vertically still (|vy| < 0.1), and isjump is set.
            if (hit.collider!=null&&hit.collider.tag == "tile" &&pl.transform.position.y- transform.position.y>1&& pl.GetComponent<Rigidbody2D>().velocity.y > -0.1f && pl.GetComponent<Rigidbody2D>().velocity.y < 0.1f&&isjump&&rig.velocity.y > -0.1f && rig.velocity.y < 0.1f)
            {
            // jumpdelay clears isjump at once, so no second jump starts within its one-second
            // wait.
            StartCoroutine(jumpdelay());
            }
        else if (rig.velocity.y < -0.1f)
        { rig.gravityScale = 8; }
        if(hit.collider==null&&pl.transform.position.y - transform.position.y > 1 && pl.GetComponent<Rigidbody2D>().velocity.y > -0.1f && pl.GetComponent<Rigidbody2D>().velocity.y < 0.1f && isjump && rig.velocity.y > -0.1f && rig.velocity.y < 0.1f)
        { iscanjump = false;
            Debug.Log("jjumm");

        }
        else
        { iscanjump = true; }
            

        
    }
    void down()
    {
        ani.SetFloat("up", rig.velocity.y);
        GameObject pl = GameObject.FindGameObjectWithTag("player");
        if (transform.position.x > pl.transform.position.x)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
        // The layer mask decides what counts as ground within 0.25 units of point.
        Collider2D ground = Physics2D.OverlapCircle(point.transform.position, 0.25f, layer);
        // The mirror of jump: it drops when it stands more than 1 unit above a vertically still
        // player.
        if (ground!=null&&transform.position.y -pl.transform.position.y >1 && pl.GetComponent<Rigidbody2D>().velocity.y > -0.1f && pl.GetComponent<Rigidbody2D>().velocity.y < 0.1f && isdown && rig.velocity.y > -0.1f && rig.velocity.y < 0.1f)
        { StartCoroutine(downdelay()); }
    }
    IEnumerator jumpdelay()
    {
        isjump = false;
        // Gravity is reset to 4 before the push because Update may have set it to 8 during a fall.
        rig.gravityScale = 4;
         rig.AddForce(Vector2.up * force);
        ani.SetFloat("up", rig.velocity.y);
        yield return new WaitForSeconds(1);
        isjump = true;
    }
    IEnumerator downdelay()
    { col.enabled = false;
        rig.AddForce(-Vector2.up * 250);
        yield return new WaitForSeconds(0.075f);
        isdown = true;
        col.enabled = true;
    }
    /// <summary>
    /// Casts 2.5 units left on the "stair" layer; the player must be over 0.5 units higher and
    /// vertically still, and iscontinue set. Otherwise ischeckwall returns to true.
    /// </summary>
    void checkwallleft()
    {
        GameObject pl = GameObject.FindGameObjectWithTag("player");
        ani.SetFloat("up", rig.velocity.y);
        if (transform.position.x > pl.transform.position.x)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
        if(Physics2D.Raycast(new Vector2(transform.position.x,transform.position.y), Vector2.left, 2.5f, LayerMask.GetMask("stair")).collider!=null&&pl.transform.position.y-transform.position.y>0.5f&&pl.GetComponent<Rigidbody2D>().velocity.y>-0.1f&&pl.GetComponent<Rigidbody2D>().velocity.y<0.1f&&iscontinue)
        {
            ischeckwall = false;
            StartCoroutine(leftAngleJump());
            
        }
        else
        { ischeckwall = true; }

    }
    void checkwallright()
    {
        GameObject pl = GameObject.FindGameObjectWithTag("player");
        ani.SetFloat("up", rig.velocity.y);
        if (transform.position.x > pl.transform.position.x)
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = false;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().flipX = true;
        }
        // -Vector2.left points right, so this is the mirror of checkwallleft.
        if (Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), -Vector2.left, 2.5f, LayerMask.GetMask("stair")).collider != null && pl.transform.position.y - transform.position.y > 0.5f && pl.GetComponent<Rigidbody2D>().velocity.y > -0.1f && pl.GetComponent<Rigidbody2D>().velocity.y < 0.1f && iscontinue)
        {

            ischeckwall = false;
          StartCoroutine(rightAngleJump());
           
        }
        else
        { ischeckwall = true; }



    }
    /// <summary>
    /// Applies one push of (-200, force) up and to the left, and holds iscontinue false for one
    /// second.
    /// </summary>
    IEnumerator leftAngleJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
          ani.SetFloat("up",rig.velocity.y);
        rig.AddForce(new Vector2(-200, force));
        yield return new WaitForSeconds(1);
        iscontinue = true;
    }
    IEnumerator rightAngleJump()
    {
        ani.SetFloat("speed", 0);
        iscontinue = false;
        ani.SetFloat("up", rig.velocity.y);
        rig.AddForce(new Vector2(200, force));
        yield return new WaitForSeconds(1);

        iscontinue = true;
    }

    /// <summary>
    /// Any contact not tagged "stair" or "clound" clears the shared isstair flag, even while it
    /// still touches a stair.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag=="stair"||collision.gameObject.tag=="clound")
        {
            isstair = true;
        }
        else
        { isstair = false; }
        
    }
    private void OnCollisionStay2D(Collision2D collision)
    {   
         if(collision.gameObject.tag=="stair")
        {
            force = 800;
        }
        else if(collision.gameObject.tag == "clound")
        {
            force = 650;
        }
        else
        { force = 950; }
    }
} 
