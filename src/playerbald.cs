/*
 * Drives a networked 2D platformer character with Photon PUN: only the locally owned copy, or
 * every copy when not connected, reads input, walks, jumps, drops through platforms and places
 * bombs, while each copy shows its owner's nickname. Update handles walking, bomb placement, death
 * checks, platform collision toggles and invincibility, and FixedUpdate handles jump and drop
 * physics. Death is read from the Animator's "dead" bool: check() starts either a 2-second revive
 * followed by invincibility or a 2-second wait that freezes time, chosen by explisionforce.sum.
 * Cooldowns are coroutines that clear a flag and set it back after a delay. Other public methods
 * act on nearby "enemy" colliders, play sounds or spawn effects at checkpoint.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
public class playerbald : MonoBehaviourPun
{
    public Text playername;
    
    private FixedJoystick joy;
    private FixedJoystick joystick;
    public string movestring = "Horizontal";
    private SpriteRenderer sp;
    public Animator ani;
    /// <summary>
    /// Static fields here are shared by every instance of this class, so all player objects in the
    /// scene read and write the same movement and death flags. iswudi, the invincibility, is each
    /// copy's own, since every copy's Start clears it.
    /// </summary>
    public static bool isborn = true;
    private Collider2D col;
    private Rigidbody2D rig;
    /// <summary>
    /// Force added on one physics step for each jump; Down() pushes down with a quarter of it.
    /// </summary>
    [SerializeField] private float force;
    /// <summary>
    /// Feeds only the animator's speed value through curspeed, since move() translates with a fixed
    /// factor of 4; waitrelay and pause set it to 0, and waitrelay restores it from currentspeed.
    /// </summary>
    public float movespeed;
    public Transform checkpoint;
    public Transform left;
    public Transform right;
    public Transform leftarm;
    public Transform rightarm;
    /// <summary>
    /// Ground layers for Jump() and checkjump(); gslay is the layer that Down() will not drop
    /// through.
    /// </summary>
    public LayerMask layerMask;
    public LayerMask gslay;
    /// <summary>
    /// Radius of the ground circle in Jump() and of the enemy searches in pickbombtoarm() and
    /// throwball().
    /// </summary>
    public float radius;
    public float currentspeed;
    public float curspeed;
    public Transform leftbornpoint;
    public Transform rightbornpoint;
    public Transform bornpoint;
    public Transform leftpoint;
    public Transform rightpoint;
    public GameObject bomb;
    public GameObject runeffect;
    public GameObject jumpeffect;
    public GameObject falleffect;
    public Vector2 speed;
    public bool isclick;
    public bool islll;
    public static bool isshout = false;
    public static float throwforce = 6f;
    public GameObject[] gameobject1;
    public GameObject[] g1;
    public bool iswudi = false;
    public static bool isleft;
    public static bool isright; 
    public float maxforce;
    public float asd;
    /// <summary>
    /// Earliest Time.time at which born() may place the next bomb; attacktime is the gap added
    /// after each bomb.
    /// </summary>
    public float nextattack;
    public float attacktime;
    /// <summary>
    /// Seconds the collider stays off during a drop-through, see ignore().
    /// </summary>
    public float t;
    public GameObject bar;
    public GameObject cannon;
    public GameObject floatr;
    private CameraShake controller;
    /// <summary>
    /// Both static flags must be true for Update and FixedUpdate to run movement; check() clears
    /// iscanMove while dead and sets both again once alive.
    /// </summary>
    public static bool iscanmove;
    public static bool iscanMove;
    /// <summary>
    /// Static request flag: waitrelay sets it and checkwudi consumes it to start WuDi.
    /// </summary>
    public static bool isinwudi;
    // Set when a death starts its revive or its pause, so each starts once; cleared once "dead" ends.
    private bool isrelaying;
    private bool ispausing;
    public bool iscanjump;//是否能跳的开关
    public bool iscanattack;
    public bool iscandown;
    public bool iscanjumpdealy;
    public bool iscandowndelay;
    public AudioSource jump;
    public AudioSource walk;
    public AudioSource dead;
    public AudioSource attack;
    public AudioSource D;
    public static int isscene2;
    private int count = 1;
    public static int isscene3;
    public static int isscene4;
    public static int isscene5;
    public static int isscene6;
    public static int isscene1;
    public static int isscene7;

    public static int isscene8;
    public static int isscene9;
    public static int isscene10;
    private void Awake()
    {
       
       // The local copy reads PhotonNetwork.NickName directly; a remote copy reads the nickname of
       // its owner.
       if (photonView.IsMine) 
                playername.text = PhotonNetwork.NickName;
            else
                playername.text = photonView.Owner.NickName;

              
    }
    void Start()
    {
       iscandowndelay = true;
       iscanjumpdealy = true;
        iswudi = false;
        iscanmove = true;
        isborn = true;
        count = 1;
        col = GetComponent<Collider2D>();
        rig = GetComponent<Rigidbody2D>();
        sp = GetComponent<SpriteRenderer>();
        ani = GetComponent<Animator>();
        // Keeps this player's own bomb prefab from colliding with the player. A clone does not keep
        // this, so born() does the same for each bomb it places.
        Physics2D.IgnoreCollision(bomb.GetComponent<Collider2D>(), col,true);
        joy = FindObjectOfType<FixedJoystick>();
    }

    // Update is called once per frame
    void Update()
    {
     
// Remote copies skip all local logic; when PhotonNetwork is not connected the test lets every copy
// run it.
if (!photonView.IsMine && PhotonNetwork.IsConnected) {
            return;
        }



       
      
        // A dead or frozen player neither walks nor places bombs, while check() still runs so it
        // can restore the flags.
        if (iscanmove && iscanMove)
        {
          
      born();
        move();
        }
        check();

        // Platform collisions are decided again each frame from the current vertical velocity.
        ignorecube();
        ignorecube1();
        checkwudi();
        
    }
    void FixedUpdate()
    {

        if (!photonView.IsMine && PhotonNetwork.IsConnected) {
            return;
        }


        if (iscanmove && iscanMove) {
        Jump();
        Down();
        }
    }

   
    /// <summary>
    /// When vertical speed is within 0.1 of zero, turns off collisions with each gameobject1
    /// collider if no "UI" layer collider lies within 0.25 units below checkpoint and "idle" is
    /// set, and turns them back on otherwise; outside that speed band it changes nothing.
    /// </summary>
    private void Gravatity()
    {
        RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, -transform.up, 0.25f, LayerMask.GetMask("UI"));
      
        if (rig.velocity.y > -0.1f && rig.velocity.y < 0.1f)
        {
            if (hit.collider == null && ani.GetBool("idle"))
            {
                foreach(GameObject obj in gameobject1)
                {
                    Physics2D.IgnoreCollision(col,obj.GetComponent<Collider2D>(),true);
                }
                
            }
            else 
            {
                foreach (GameObject obj in gameobject1)
                {
                    Physics2D.IgnoreCollision(col, obj.GetComponent<Collider2D>(), false);
                }
            }
        }
    }
    /// <summary>
    /// Spawns the cannon prefab at rightpoint when the sprite is not flipped and at leftpoint when
    /// it is, and raises the static isshout; iscanattack is not cleared here.
    /// </summary>
    void cannonborn()
    {
        if (iscanattack&&sp.flipX==false)
        {
            Instantiate(cannon,rightpoint.position,Quaternion.identity);
            isshout = true;
        }
        if (iscanattack && sp.flipX == true)
        {
            Instantiate(cannon, leftpoint.position, Quaternion.identity);
            isshout = true;
        }
    }
    /// <summary>
    /// Only sets iscanjump to true, when up is held with layerMask ground within 0.2 units; Jump()
    /// is what clears it.
    /// </summary>
    public void checkjump()
    {
        float vertical = Input.GetAxis("Vertical");
        RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, -Vector2.up, 0.2f, layerMask);
        if (vertical > 0 && hit.collider != null)
        {
            iscanjump = true;
        }
    }
    public void checkattack()
    {
       
        if (!ani.GetBool("dead")) 
        {
            iscanattack = true;
        }
       
    }
    /// <summary>
    /// ignore() is what clears iscandown again.
    /// </summary>
    public void checkdown()
    {
        float vertical = Input.GetAxis("Vertical");
        RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, -Vector2.up, 0.2f, gslay);
        if (vertical < 0 && hit.collider == null && !ani.GetBool("dead"))
        {
            iscandown = true;
        }
    }
    /// <summary>
    /// Makes every "UI" layer collider within 100 units one-way: while rising the player passes
    /// through, and once vertical speed is zero or below they collide again so the player lands on
    /// top.
    /// </summary>
    void ignorecube1()
    {
        Collider2D[] hitcolliders = Physics2D.OverlapCircleAll(checkpoint.position, 100, LayerMask.GetMask("UI"));

        
        foreach (Collider2D collider2D in hitcolliders)
        {
            if (rig.velocity.y >0)
            {
                Physics2D.IgnoreCollision(col, collider2D, true);
            }
            else if (rig.velocity.y <= 0)
            {
                Physics2D.IgnoreCollision(col, collider2D, false);
            }
        }

    }
    /// <summary>
    /// Same rising and falling rule as ignorecube1, applied to the colliders of the g1 objects.
    /// </summary>
    void ignorecube()
    {
        foreach (GameObject obj in g1)
        {
            if (rig.velocity.y >0)
                Physics2D.IgnoreCollision(col, obj.GetComponent<Collider2D>(), true);
            else
                Physics2D.IgnoreCollision(col, obj.GetComponent<Collider2D>(), false);
        }
    }
    /// <summary>
    /// A drop is allowed only when no gslay collider lies within 0.2 units under checkpoint and
    /// vertical speed is within 0.1 of zero.
    /// </summary>
    private void Down()
    {
        float vertical = Input.GetAxis("Vertical");
        RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, -Vector2.up, 0.2f, gslay);
        if (hit.collider == null&&rig.velocity.y>=-0.1f&&rig.velocity.y<=0.1f)
        
        {
            if (vertical < -0.1 && iscandowndelay &&!ani.GetBool("dead"))
            {
                // Heavier gravity and a downward push, while ignore() switches the collider off
                // for t seconds so the player falls through what it stands on.
                rig.gravityScale = 8;
                rig.AddForce(-Vector2.up * force * 0.25f);
                StartCoroutine(ignore());
                if (rig.velocity.y < 0)
                {
                    ani.SetBool("jump", false);
                    ani.SetBool("fall", true);
                    gameObject.GetComponent<Rigidbody2D>().gravityScale = 8;
                }
                
                // switcj() keeps a held down input from starting another drop for 0.5 s.
                StartCoroutine(switcj());
            }
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// While the collider is off the player passes through every collider; iscandown is cleared
    /// both before and after the wait.
    /// </summary>
    IEnumerator ignore()
    {
        col.enabled = false;
        iscandown = false;
        yield return new WaitForSeconds(t);
        col.enabled = true;
        iscandown = false;

    }
    /// <summary>
    /// The step is h × 4 × deltaTime, e.g. h = 0.5 at 50 fps moves 0.5 × 4 × 0.02 = 0.04 units.
    /// Facing is set by x scale: 1 for leftward input, -1 otherwise, including h = 0.
    /// </summary>
    private void move()
    {
       
        float h = Input.GetAxis("Horizontal");
       curspeed = h * movespeed;
        ani.SetFloat("speed", Mathf.Abs(curspeed));
        
        if (h < 0)
        {
            transform.Translate(Vector3.right * h * 4* Time.deltaTime);
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.Translate(Vector3.right * h * 4 * Time.deltaTime);
            transform.localScale = new Vector3(-1, 1, 1);
        }
        
        

    }
    public void walkclip()
    {
        walk.Play();
    }
    public void jumpclip()
    {
        jump.Play();
    }
    public void deadclip()
    {
        dead.Play();
    }
    public void Dclip()
    {
        D.Play();
    }
    /// <summary>
    /// isclick follows the S key: set on press here, cleared on release in up() or one second later
    /// by waitdown().
    /// </summary>
    private void down()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            isclick= true;
        }
    }
    IEnumerator waitdown()
    {
        yield return new WaitForSeconds(1f);
        isclick = false;
    }
    /// <summary>
    /// Clears the static isborn for one second, then sets it again.
    /// </summary>
    IEnumerator bo()
    {
        isborn = false;
        yield return new WaitForSeconds(1f);
        isborn = true;
    }
    private void up()
    {
        if (Input.GetKeyUp(KeyCode.S))
        {
            isclick = false;
        }
    }
    /// <summary>
    /// Grounded means a layerMask collider overlaps the radius circle at checkpoint. On the ground
    /// gravity is 4 and the animator goes to idle; while falling in the air gravity becomes 8, so
    /// falls are faster than rises.
    /// </summary>
    public void Jump()
    {
        float vertical = Input.GetAxis("Vertical");
      
        // Both animator floats receive the same vertical velocity.
        ani.SetFloat("up",rig.velocity.y);
        ani.SetFloat("down",rig.velocity.y);
        if (Physics2D.OverlapCircle(checkpoint.position, radius,layerMask) !=null)
        {
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 4;
            ani.SetBool("fall", false);
            ani.SetBool("jump", false);
            ani.SetBool("idle", true);
        
            if (vertical > 0.1 && iscanjumpdealy&&!ani.GetBool("dead"))
            {
                jump.Play();
              
                // waitswitch() then blocks jumping for 1 s, since the ground circle can still
                // overlap on the next steps and the force would be added again.
                rig.AddForce(Vector2.up * force);
                ani.SetBool("jump", true);
                ani.SetBool("idle", false);
                iscanjump =false;
                
                StartCoroutine(waitswitch());
            }
        }


      else
        {
            if (rig.velocity.y < 0)
            {
                ani.SetBool("jump", false);
                ani.SetBool("fall", true);
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 8;
            }
        }
       
       
              
    }
    IEnumerator waitswitch()
    {
        
        iscanjumpdealy = false;
        yield return new WaitForSeconds(1f);
        iscanjumpdealy = true;
    }
    IEnumerator switcj()
    {

        iscandowndelay = false;
        yield return new WaitForSeconds(0.5f);
        iscandowndelay = true;
    }
    /// <summary>
    /// Disables g's player component for 2 s, then clears g's "dead" animator bool and enables the
    /// component again.
    /// </summary>
    IEnumerator wait(GameObject g)
    {
        g.gameObject.GetComponent<player>().enabled=false;
        yield return new WaitForSeconds(2f);
        g.gameObject.GetComponent<Animator>().SetBool("dead", false);
         g.gameObject.GetComponent<player>().enabled = true;
    }
    /// <summary>
    /// While "dead" is set and the player is not invincible, one 2-second coroutine starts:
    /// waitrelay when explisionforce.sum is not 2, pause when it is 2. isrelaying and ispausing
    /// stop either from starting again on later frames. While iswudi is set, "dead" still blocks
    /// movement but starts neither.
    /// </summary>
    void check()
    {
        if (ani.GetBool("dead")&&iswudi==false)
        {
            iscanMove = false;
            if (explisionforce.sum != 2 && !isrelaying)
            {
                isrelaying = true;
                StartCoroutine(waitrelay());
            }
            else if (explisionforce.sum == 2 && !ispausing) {
                ispausing = true;
                StartCoroutine(pause());
            }
            
        }
        
        if (ani.GetBool("dead"))
        { iscanMove = false; }
        // Once "dead" is cleared, movement returns and both start guards reset, so the next death
        // can start a coroutine again.
        if (!ani.GetBool("dead")) {
            iscanMove = true; 
            iscanmove = true;
            isrelaying = false;
            ispausing = false;
        }
       
      

    }
    /// <summary>
    /// After 2 s clears "dead", restores movespeed from currentspeed and turns on invincibility;
    /// the static isinwudi is how checkwudi learns to start WuDi.
    /// </summary>
    IEnumerator waitrelay()
    {
        iscanMove = false;
        movespeed = 0;
       
        yield return new WaitForSeconds(2f);
        ani.SetBool("dead", false);
        movespeed = currentspeed;
        iscanMove = true;
        iscanmove = true;
        iswudi = true;
        isinwudi = true;
        islll = true;
        
    }
    /// <summary>
    /// After 2 s clears "dead" and sets Time.timeScale to 0, which stops physics steps and scaled
    /// waits until it is set back; movespeed is left at 0.
    /// </summary>
    IEnumerator pause()
    {
        iscanMove = false;
        movespeed = 0;

        yield return new WaitForSeconds(2f);
        ani.SetBool("dead", false);
        Time.timeScale = 0f;
        iscanMove = true;
        iscanmove = true;
    }
    void checkwudi()
    {
        // WuDi starts once for each revive, which takes isinwudi back; it clears the flags after
        // 2.5 s.
        if (isinwudi) {
         
            isinwudi = false;
            StartCoroutine(WuDi());
         
        }
        
    }
    IEnumerator WuDi()
    {

        // Both branches give bar a zero world rotation, so it is shown unrotated whatever the
        // player's rotation.
        if (transform.eulerAngles == new Vector3(0,0,0))
        {
            bar.gameObject.transform.eulerAngles = new Vector3(0,0,0);
        }
        else
        {
            bar.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        bar.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        bar.SetActive(false);
        iswudi = false;
        isinwudi = false;
        islll= false;
        
    }
    /// <summary>
    /// A bomb request in buttonuse.iscanattack stays pending until the cooldown passes: with
    /// attacktime 1.5 and a bomb at Time.time 10, nextattack becomes 11.5, a press at 11 waits, and
    /// the bomb appears on the first frame after 11.5, which clears the request. Bombs spawn at
    /// left when the sprite is not flipped and at right when it is.
    /// </summary>
    void born()
    {
        // Keeps the "playerpick" bool from staying set once the animator is out of the state named
        // "playerpick".
        if(!ani.GetCurrentAnimatorStateInfo(0).IsName("playerpick"))
        {
            ani.SetBool("playerpick",false);
        }
        
        if (buttonuse.iscanattack&&sp.flipX==false&& !ani.GetBool("dead")) 
        {
            isleft = false;
            isright = false;
            iscanattack = false;
            if (Time.time > nextattack )
            {
              
                attack.Play();
                // Each new bomb ignores this player's collider, as Start did for the prefab.
                Physics2D.IgnoreCollision(Instantiate(bomb, left.position, Quaternion.identity).GetComponent<Collider2D>(), col, true);
                nextattack = Time.time + attacktime;
                buttonuse.iscanattack = false;
            }
        }
          
        if (buttonuse.iscanattack && sp.flipX == true && !ani.GetBool("dead"))
        {
            isleft=false;
            isright = false;
            iscanattack = false;
            
            if (Time.time > nextattack)
            {
                attack.Play();
                Physics2D.IgnoreCollision(Instantiate(bomb, right.position, Quaternion.identity).GetComponent<Collider2D>(), col, true);
                nextattack = Time.time + attacktime;
                buttonuse.iscanattack = false;
            }
        }
        

    }
    /// <summary>
    /// Launches each "enemy" collider within 0.5 units of checkpoint, retags it "o" and clears
    /// "playerpick". With no rotation, x scale 1 gives velocity (-10, 10) and -1 gives (10, 10):
    /// 45° upward toward the side move() last faced, at about 14.1 units per second.
    /// </summary>
    public void pick()
    {
        Collider2D[] hitcolliders = Physics2D.OverlapCircleAll(checkpoint.position, 0.5f, LayerMask.GetMask("enemy"));
        
        foreach (Collider2D c in hitcolliders)
        {
            if (transform.localScale.x > 0)
            {
                c.GetComponent<Rigidbody2D>().gravityScale = 1;
                c.GetComponent<Rigidbody2D>().velocity = new Vector2((-transform.right * 10 + transform.up * 10).x, (-transform.right * 10 + transform.up * 10).y);
                c.gameObject.tag = "o";
                ani.SetBool("playerpick", false);
            }
            if (transform.localScale.x < 0)
            { 
                c.GetComponent<Rigidbody2D>().gravityScale = 1;
            c.GetComponent<Rigidbody2D>().velocity = new Vector2((transform.right * 10 + transform.up * 10).x, (transform.right * 10 + transform.up * 10).y);
            c.gameObject.tag = "o";
            ani.SetBool("playerpick", false);
        }
        }
    }
    public void checkpick()
    {
        ani.SetBool("playerpick", false);
    }
   
    /// <summary>
    /// Holds each "enemy" collider within radius of the player at leftarm when flipped or rightarm
    /// otherwise, with gravity off. Inside the loop, col is the found collider and hides the field
    /// col.
    /// </summary>
    public void pickbombtoarm()
    {
        Collider2D[] hitcolliders = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        if (hitcolliders.Length != 0)
        {
            foreach (Collider2D col in hitcolliders)
            {

                if (sp.flipX==true)
                {
                    col.GetComponent<Collider2D>().enabled = true;
                    col.GetComponent<Rigidbody2D>().gravityScale = 0f;
                    col.gameObject.transform.position =leftarm.position;
                }
                if (sp.flipX == false)
                {
                    col.GetComponent<Collider2D>().enabled = true;
                    col.GetComponent<Rigidbody2D>().gravityScale = 0f;
                    col.gameObject.transform.position = rightarm.position;
                }
                
                
            }

        }

    }

    /// <summary>
    /// Same launch velocities as pick(), but searches radius around the transform and enables each
    /// collider; it leaves tags and the animator as they are.
    /// </summary>
    public void throwball()
    {
        Collider2D[] hitcolliders = Physics2D.OverlapCircleAll(transform.position, radius, LayerMask.GetMask("enemy"));
        if (hitcolliders.Length != 0)
        {
            foreach (Collider2D col in hitcolliders)
            {

                if (transform.localScale.x > 0)
                {
                    col.GetComponent<Collider2D>().enabled = true;
                    col.GetComponent<Rigidbody2D>().gravityScale = 1;
                    col.GetComponent<Rigidbody2D>().velocity = new Vector2((-transform.right * 10 + transform.up * 10).x, (-transform.right * 10 + transform.up * 10).y);

                }
                if (transform.localScale.x < 0)
                {
                    col.GetComponent<Collider2D>().enabled = true;
                    col.GetComponent<Rigidbody2D>().gravityScale = 1;
                    col.GetComponent<Rigidbody2D>().velocity = new Vector2((transform.right * 10 + transform.up * 10).x, (transform.right * 10 + transform.up * 10).y);
                }


            }

        }

    }
    /// <summary>
    /// Each effect method spawns its prefab at checkpoint with no rotation.
    /// </summary>
    public void runeff()
    {
        Instantiate(runeffect, checkpoint.position,Quaternion.identity);
    }
    public void jumpeff()
    {
        Instantiate(jumpeffect, checkpoint.position, Quaternion.identity);
    }
    public void falleff()
    {
        Instantiate(falleffect, checkpoint.position, Quaternion.identity);
    }
    /// <summary>
    /// Repeats the rule Start applies to the bomb prefab's collider.
    /// </summary>
    void ignorecollider()
    {
        Physics2D.IgnoreCollision(col, bomb.GetComponent<Collider2D>(), true);
    }
    /// <summary>
    /// Spawns falleffect at checkpoint one second after starting.
    /// </summary>
    IEnumerator wait()
    {

        yield return new WaitForSeconds(1f);
      
        Instantiate(falleffect, checkpoint.position, Quaternion.identity);
    }
}
