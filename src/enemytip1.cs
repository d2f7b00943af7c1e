/*
 * Scripts a short sequence that moves the player GameObject by hand, driven by bool flags shared
 * between Update, FixedUpdate and coroutines. Five seconds after Awake, move() walks the player
 * toward putend, and arrival sets isdown so that FixedUpdate's Jump() pushes this object's body up
 * once when the ground ray hits. Once that body is falling, waitswitch() sets iscandown after 3 s.
 * Down() then pushes the player down and runs ignore(), which lets it drop through the ground.
 * ignore() finally sets ismovetoend, so movetoend() walks the player to end and opens the door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class enemytip1 : MonoBehaviour
{
    public GameObject Enemy, player;
    public GameObject image1, image2,image3,bomb,checkpoint,door;
    /// <summary>
    /// end and putend are walk targets, and only their x is followed: the player keeps its own y
    /// while walking.
    /// </summary>
    public Transform end, put, putend;
    /// <summary>
    /// cur is the walking speed copied into speed each frame (4 from Start), t is how long ignore()
    /// keeps the player's collider off, and force is the single upward push in Jump().
    /// </summary>
    public float speed, cur,t,force;
    /// <summary>
    /// isjump lets Jump() push only once, iscandown gates Down(), isdown gates Jump() and is set
    /// when the first walk ends, and ismovetoend hands walking from move() to movetoend().
    /// </summary>
    public bool isput, isleave,iscandown,isjump,iscanmove,isdown,ismovetoend;
    public static bool isopen;
    /// <summary>
    /// Set the first time the body falls during the jump phase, so waitswitch() is started only
    /// once.
    /// </summary>
    bool iswaitswitch;
    Animator ani;
    Rigidbody2D rig;
    /// <summary>
    /// Objects whose colliders this object passes through while rising; see ignorecube().
    /// </summary>
    public GameObject[] g1;
    Collider2D col;
    private void Awake()
    {
        // Called by name, so renaming delay breaks this without a compile error. It sets iscanmove,
        // which starts move().
        Invoke("delay", 5f);
    }

    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider2D>();
        rig = GetComponent<Rigidbody2D>();
        ani = GetComponent<Animator>();
        cur = 4f;
        isput = true;
        isleave = true;
        isjump = true;
    }
    void delay()
    {
        iscanmove = true;
    }
    void checkdead()
    {
        if (explisionforce.baldsum == 0)
        {
            Invoke("destory", 2f);
        }

    }
     void destory() 
    {
        Destroy(Enemy.gameObject); 
        isleave = true;

    }

    // Update is called once per frame
    void Update()
    {
        // Once ignore() has finished, ismovetoend is true and move() stands aside, so only
        // movetoend() moves the player.
        move();
        ignorecube();
        gravity();
        movetoend();
    }
    private void FixedUpdate()
    {
        Debug.Log("vel" + rig.velocity.y);
        // Jump() runs only in physics steps after move() has reached putend.
        if (isdown)
        {
          Jump();

        }
        // Down() runs every physics step, and its own checks decide when it acts.
        Down();
        
        
    }
    void gravity()
    {
                // The animator's "up" and "down" floats both get the vertical velocity every
                // frame.
                ani.SetFloat("up",rig.velocity.y);
                ani.SetFloat("down", rig.velocity.y);
            // The ray looks 0.25 units down from checkpoint on the ground layer, and both branches
            // set gravityScale to 6.
            if (Physics2D.Raycast(checkpoint.transform.position, -Vector2.up, 0.25f, LayerMask.GetMask("ground")).collider==null)
            {
                rig.gravityScale = 6;
                ani.SetFloat("up",rig.velocity.y);
                ani.SetFloat("down",rig.velocity.y);

        }
            else
        {
                ani.SetFloat("up",rig.velocity.y);
                ani.SetFloat("down", rig.velocity.y);
                rig.gravityScale = 6;
        }
            
        
    }
    void movetoend()
    {
        if (ismovetoend)
        {
            door.gameObject.GetComponent<Animator>().SetBool("open", true);
            image3.SetActive(true);
            player.GetComponent<SpriteRenderer>().flipX = false;
            speed = cur;
            // MoveTowards toward a target at the player's own y moves it only along x, by at most
            // speed × deltaTime per frame; at speed 4 and 60 fps that is about 0.067 units.
            player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(end.transform.position.x, player.gameObject.transform.position.y), speed * Time.deltaTime);
            player.gameObject.GetComponent<Animator>().SetFloat("speed",1f);
            // Distance here is to end itself, y included, so this check only passes when the
            // player's y is within 0.75 of end's.
            if (Vector2.Distance(player.transform.position, end.transform.position) < 0.75f)
            {
                speed = 0;
                player.gameObject.GetComponent<Animator>().SetFloat("speed",0f);
            }

        }
    }
    void move()
    {
        if(iscanmove&&!ismovetoend)
        {
            image3.SetActive(true);
            player.GetComponent<SpriteRenderer>().flipX = false;
            speed = cur;
            player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(putend.transform.position.x, player.gameObject.transform.position.y), speed * Time.deltaTime);
            player.gameObject.GetComponent<Animator>().SetFloat("speed", 1f);
                // Arrival hands control to the jump phase: clearing iscanmove stops move(), and
                // setting isdown lets FixedUpdate call Jump().
                if (Vector2.Distance(player.transform.position, putend.transform.position) < 0.5f)
               {
                
           
                    iscanmove = false;
                    isdown = true;
                speed = 0;
                player.gameObject.GetComponent<Animator>().SetFloat("speed", 0f);
            
           
               }


        }
    }
    void Down()
    {
        // Acts only while the 0.2-unit ray from checkpoint finds no ground and the player's
        // vertical speed is within ±0.1, as at the top of an arc, and only after waitswitch() has
        // set iscandown.
        if (Physics2D.Raycast(checkpoint.transform.position, -Vector2.up, 0.2f, LayerMask.GetMask("ground")).collider==null && player.GetComponent<Rigidbody2D>().velocity.y >= -0.1f && player.GetComponent<Rigidbody2D>().velocity.y <= 0.1f)
        {
            if (iscandown)
            {
                image1.SetActive(true);
                player.GetComponent<Rigidbody2D>().gravityScale = 6;
                // One 250-unit downward force is added to the player's Rigidbody2D in this physics
                // step.
                player.GetComponent<Rigidbody2D>().AddForce(-Vector2.up*250f);
                StartCoroutine(ignore());
                if (rig.velocity.y < 0)
                {
                    
                    gameObject.GetComponent<Rigidbody2D>().gravityScale = 6;
                    
                }
               


            }

        }
        
    }
    /// <summary>
    /// Turns off the player's collider for t seconds so it falls through the ground, then turns it
    /// back on. One second later it starts the walk to end.
    /// </summary>
    IEnumerator ignore()
    {
        
       player.gameObject.GetComponent<Animator>().SetFloat("speed", 0f);
        player.GetComponent<Collider2D>().enabled = false;
            yield return new WaitForSeconds(t);
            player.GetComponent<Collider2D>().enabled = true;
        // Clearing iscandown stops Down() from acting again.
        iscandown = false;
        player.gameObject.GetComponent<Animator>().SetFloat("speed", 0f);
        yield return new WaitForSeconds(1f);
        iscanmove = true;
        ismovetoend = true;
    }
    void Jump()
    {
        
        // A hit on the ground layer within 0.2 units below checkpoint counts as grounded.
        RaycastHit2D pointInfo = Physics2D.Raycast(checkpoint.transform.position, -Vector2.up, 0.2f, LayerMask.GetMask("ground"));
        Debug.DrawRay(checkpoint.transform.position, pointInfo.point, Color.blue);
      
        if (isdown)
        {
            
        if (pointInfo.collider != null)
        {
            if (isjump)
            {
                    gameObject.GetComponent<Rigidbody2D>().gravityScale = 6;
                    image2.SetActive(true);

                    // isjump starts true in Start and is cleared right after the push, so force is
                    // applied once.
                    rig.AddForce(Vector2.up * force);
                 
                    isjump = false;
                
            }
           
        }
        else
        {
                // The first physics step spent falling starts the one 3 s timer that sets
                // iscandown.
                if (rig.velocity.y < 0 && !iswaitswitch)
                {
                    iswaitswitch = true;
                    StartCoroutine(waitswitch());

                    
                }
               
        }
        }
    }
    IEnumerator waitswitch()
    {
        yield return new WaitForSeconds(3f);
        iscandown = true;
    }
    public void Checkisdown()
    {
        // Public; it acts only in the scene at build index 20, where clearing isdown stops Jump().
        if(SceneManager.GetActiveScene().buildIndex==20)
        {
            isdown = false;
        }

    }
    void ignorecube()
    {
        foreach (var item in g1)
        {
            // While this body rises, collisions with every g1 collider are ignored, so it passes
            // up through them; at zero or downward speed they collide again, so it can land on
            // them. Each item needs a Collider2D.
            if(rig.velocity.y>0)
            {
                Physics2D.IgnoreCollision(col, item.GetComponent<Collider2D>(), true);


            }
           else
            {
                Physics2D.IgnoreCollision(col, item.GetComponent<Collider2D>(), false);

            }

        }
    }
}
