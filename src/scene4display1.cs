/*
 * Scripts a companion run that starts once START.isstar and spike.isblood are both true. After an
 * intro caption it walks to waypoint a. From then on, arriving at resting checkpoints c, d, e or g
 * switches it onto legs toward b, e, f and h; each switch sets "attack", and the leg movers set
 * isjump so that jump hops it off the ground. Spike-tagged objects within 0.35 units are destroyed
 * as it passes. Reaching g also starts the closing captions, which re-enable cwmove and clear
 * spike.isblood. Reaching h clears all leg flags and disables this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scene4display1 : MonoBehaviour
{
    public GameObject canvas;
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject canvas3;
    public bool isdisplay;
    public bool isdisplay1;
    public bool isdisplay2;
    public bool isbegin;
    public bool isjump;
    public bool isreomve;
    public bool isremove1;
    public bool isremove2;
    public bool isremove3;
    public float speed;
    /// <summary>
    /// Each later leg restores speed from curspeed, because arriving at a target sets speed to 0.
    /// </summary>
    public float curspeed;
    public float force;
    private Rigidbody2D rig;
    private Collider2D col;
    private Animator ani;
    /// <summary>
    /// a, b, e, f and h are run targets, and only their x is used; c, d, e and g are checkpoints
    /// compared by full 2D distance.
    /// </summary>
    public Transform  a;
    public Transform b; 
    public Transform c;
    public Transform d;
    public Transform e;
    public Transform f;
    public Transform g;
    public Transform h;
    /// <summary>
    /// Origin of the 0.2-unit downward ground ray in jump.
    /// </summary>
    public Transform checkpoint;
    public LayerMask layer;
    private GameObject[] platform;
    // Start is called before the first frame update
    void Start()
    {
        platform = GameObject.FindGameObjectsWithTag("tile");
        ani = GetComponent<Animator>();
        rig = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        isdisplay = false;
        isdisplay1 = false;
        isdisplay2 = false;
        isreomve = false;
        isremove1 = false;
        isremove2 = false;
        isremove3 = false;
        isbegin = false;
    }
    // Update is called once per frame
   void Update()
    {   
        if(START.isstar==true&&spike.isblood==true){
            if(isdisplay==false){
                StartCoroutine(delay());
            }
            // isdisplay1 makes the closing captions start only once after the final leg begins.
            if(isremove3==true&&isdisplay1==false){
                StartCoroutine(delay1());
            }
            // The checkpoint checks run before the leg movers, so a leg switched on this frame
            // also moves this frame.
            checkpointposition();
            checkpointposition1();
            checkpointposition2();
            checkpointposition3();
            move();
            remove();
            remove1();
            remove2();
            remove3();
            oncheckaround();
            ani.SetFloat("up",rig.velocity.y);
            ani.SetFloat("down",rig.velocity.y);
            // Falling faster than 0.1 doubles gravity to 8; otherwise it stays at 4.
            if (rig.velocity.y < -0.1){
            rig.gravityScale = 8;
           }else{
            rig.gravityScale = 4;
            }
           Gravatity();
        }
    }
    /// <summary>
    /// Unlike Update, this runs without the start gate, but jump acts only while isjump is true.
    /// </summary>
    void FixedUpdate(){
        ani.SetFloat("up",rig.velocity.y);
        ani.SetFloat("down",rig.velocity.y);
        jump();
    }
    /// <summary>
    /// One-way platforms: tile collisions are ignored while rising and restored at zero or downward
    /// speed.
    /// </summary>
    void Gravatity(){
         foreach (GameObject obj in platform){
            if(rig.velocity.y>0){
                Physics2D.IgnoreCollision(col,obj.GetComponent<Collider2D>(),true);
            }else if(rig.velocity.y<=0){
                Physics2D.IgnoreCollision(col,obj.GetComponent<Collider2D>(),false);
            }
         }
    }
    /// <summary>
    /// The intro caption shows for 3.5 seconds, then isbegin lets move start the first leg.
    /// </summary>
    IEnumerator delay(){
        isdisplay = true;
        canvas.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas.SetActive(false);
        isbegin = true;
    }
    /// <summary>
    /// Three captions of 3.5 seconds each (10.5 seconds in total), then cwmove takes over and
    /// spike.isblood is cleared, which closes the Update gate.
    /// </summary>
    IEnumerator delay1(){
        isdisplay1 = true;
        canvas1.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas1.SetActive(false);
        canvas2.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas2.SetActive(false);
        canvas3.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas3.SetActive(false);
        GetComponent<cwmove>().enabled = true;
        spike.isblood = false;
    }
    /// <summary>
    /// The target keeps the current y, so the walk is horizontal, but arrival needs the full 2D
    /// distance to a to fall under 0.1. For example, from (0,0) toward a at (5,0.05) with speed 2,
    /// it arrives after about 2.5 seconds.
    /// </summary>
    void move(){
        if(isbegin){
            ani.SetBool("run",true);
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(a.position.x,transform.position.y,0),speed*Time.deltaTime);
            ani.SetFloat("speed",1);
            if(Vector2.Distance(transform.position,a.position)<0.1f){
                isjump = true;
                isbegin = false;
                // isbegin is cleared, so this first leg ends for good.
                speed = 0;
                ani.SetFloat("speed",0);
            }
        }
    }
    /// <summary>
    /// The leg to b has no end flag: at b it keeps restoring speed and setting isjump every frame
    /// until checkpoint d clears isreomve.
    /// </summary>
    void remove(){
        if(isreomve){
            speed = curspeed;
            ani.SetBool("run",true);
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(b.position.x,transform.position.y,0),speed*Time.deltaTime);
            ani.SetFloat("speed",1);
            if(Vector2.Distance(transform.position,b.position)<0.1f){
                isjump = true;
                speed = 0;
                ani.SetFloat("speed",0);
            }
        }
    }
    void remove1(){
         if(isremove1){
            speed = curspeed;
            ani.SetBool("run",true);
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(e.position.x,transform.position.y,0),speed*Time.deltaTime);
            ani.SetFloat("speed",1);
            // Arrival at e clears isjump, so no hop follows this leg; checkpointposition2 then
            // switches to the leg toward f.
            if(Vector2.Distance(transform.position,e.position)<0.1f){
                isjump = false;
                speed = 0;
                ani.SetFloat("speed",0);
            }
        }
    }
     void remove2(){
         if(isremove2){
            GetComponent<SpriteRenderer>().flipX = false;
            speed = curspeed;
            ani.SetBool("run",true);
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(f.position.x,transform.position.y,0),speed*Time.deltaTime);
            ani.SetFloat("speed",1);
            // The arrival tolerance here is 0.5 rather than 0.1.
            if(Vector2.Distance(transform.position,f.position)<0.5f){
                isjump = true;
                speed = 0;
                ani.SetFloat("speed",0);
            }
        }
    }
    void remove3(){
        if(isremove3){
            GetComponent<SpriteRenderer>().flipX = false;
            speed = curspeed;
            ani.SetBool("run",true);
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(h.position.x,transform.position.y,0),speed*Time.deltaTime);
            ani.SetFloat("speed",1);
            // isjump is cleared on every frame of the final leg, so no hop happens on the way to
            // h.
            isjump = false;
            if(Vector2.Distance(transform.position,h.position)<0.5f){
                isreomve=false;
                isremove1 = false;
                isremove2 = false;
                isremove3 = false;
                isjump = false;     
                speed = 0;
                ani.SetFloat("speed",0);
                ani.SetBool("attack",false);
                GetComponent<TrailRenderer>().enabled = false;
                // Disabling this component stops Update, which ends the waypoint logic.
                GetComponent<scene4display1>().enabled = false;
                
            }
        }
    }
    void jump(){
         RaycastHit2D hit = Physics2D.Raycast(checkpoint.transform.position,-Vector2.up,0.2f,layer);
         Debug.DrawRay(checkpoint.transform.position,hit.point,Color.blue);
        // Hops only while the ground ray hits layer, isjump is set and the vertical speed is
        // within ±1; isjump is cleared first so each hop needs a new request.
        if(hit.collider!=null&&isjump&&rig.velocity.y>-1&&rig.velocity.y<1){
                isjump = false;
                ani.SetBool("attack",false);
                rig.AddForce(Vector2.up*force);
        }
    }
    void checkpointposition(){
        // At rest near c, and before the leg toward f has begun, the companion starts the leg to
        // b.
        if(isremove2==false&&Vector2.Distance(transform.position,c.position)<0.5f&&rig.velocity.y>-0.1f&&rig.velocity.y<0.1f){
            isreomve = true;
            ani.SetBool("attack",true);
        }
    }
    void checkpointposition1(){
         // At rest near d, it switches from the b leg to the e leg.
         if(isremove2==false&&Vector2.Distance(transform.position,d.position)<0.5f&&rig.velocity.y>-0.1f&&rig.velocity.y<0.1f){
            isreomve = false;
            isremove1 = true;
            ani.SetBool("attack",true);
        }
    }
     void checkpointposition2(){
         // This has no isremove2 guard. It hides a to d and starts the leg toward f, and from then
         // on isremove2 stops the c and d checks.
         if(Vector2.Distance(transform.position,e.position)<0.5f&&rig.velocity.y>-0.1f&&rig.velocity.y<0.1f){
            a.gameObject.SetActive(false);
            b.gameObject.SetActive(false);
            c.gameObject.SetActive(false);
            d.gameObject.SetActive(false);
            isreomve = false;
            isremove1 = false;
            isremove2 = true;
            ani.SetBool("attack",true);
         }
     }
    void checkpointposition3(){
         // At rest near g, the companion starts the final leg to h, which also starts the closing
         // captions in Update.
         if(Vector2.Distance(transform.position,g.position)<0.5f&&rig.velocity.y>-0.1f&&rig.velocity.y<0.1f){
            isremove2 = false;
            isremove3 = true;
            ani.SetBool("attack",true);
         }
     }
    IEnumerator waitswitch(){
        yield return new WaitForSeconds(3f);
        isjump = false;
    }
    void oncheckaround(){
        // The overlap uses the "spike" layer, but an object is destroyed only if its tag is also
        // "spike".
        Collider2D isspike =  Physics2D.OverlapCircle(this.transform.position,0.35f,LayerMask.GetMask("spike"));
        if(isspike!=null){
            if(isspike.gameObject.tag == "spike"){
                Destroy(isspike.gameObject);
            }else{
                return;
            }
        }else{
            return;
        }  
    }
}
