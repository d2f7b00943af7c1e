/*
 * Stages a scripted companion that chases the object tagged "whale" once START.isblue is true, cur
 * has reached time and explisionforce.whalesum equals 2. When that holds, rescure fades the sprite
 * in, shows three caption canvases in turn, and then steers the companion toward the whale, while
 * FixedUpdate (gated by isbegin) handles hops onto platforms, drops through them and wall jumps
 * off "stair" colliders. Gravatity lets the companion pass up through "tile" platforms and land on
 * them on the way down. When the companion reaches the whale it attacks once, sets the whale's
 * "dead" animation and raises whalesum to 3. That leads to closing captions, after which control
 * passes back to cwmove and the player component and this component disables itself. While the
 * sequence runs, the player component is disabled on every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class scene3display : MonoBehaviour
{
    /// <summary>
    /// Seconds that cur must reach before the sequence can start; cur counts up from its inspector
    /// value every frame.
    /// </summary>
    public float time;
    public float cur;
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject canvas3;
    public GameObject canvas4;
    public GameObject canvas5;
    public GameObject Canvas;
    public float speed;
    public float force;
    private Animator ani;
    private Rigidbody2D rig;
    private Collider2D col;
    private SpriteRenderer sp;
    /// <summary>
    /// Starting opacity for the fade-in, raised toward 1 by fadein.
    /// </summary>
    public float alpha;
    /// <summary>
    /// Filled once in Start, so only "tile" objects that exist at that moment take part in
    /// pass-through.
    /// </summary>
    private GameObject[] platform;
    public GameObject light;
    /// <summary>
    /// Origin of the ground and proximity probes in jump, down and rescure.
    /// </summary>
    public Transform point;
    public bool iscanjump;
    /// <summary>
    /// isjump and isdown are cooldown gates that jumpdelay and downdelay clear and then restore;
    /// IsJump and IsDown are set to the same values.
    /// </summary>
    public bool isjump;
    public bool isdown;
    public bool isbegin;
    /// <summary>
    /// isdisplay and isdisplay1 are one-shot guards, so the caption coroutines start once even
    /// though their conditions are checked every frame.
    /// </summary>
    public bool isdisplay;
    /// <summary>
    /// Becomes true when the opening captions end; chasing, attacking and dropping all wait on it.
    /// </summary>
    public bool ismove;
    public bool isfinsih;
    public bool isdisplay1;
    /// <summary>
    /// Cleared by the first attack, so the attack and the whalesum increment happen only once.
    /// </summary>
    public bool isattack;
    public bool iscontinue;
    public bool IsDown;
    public bool IsJump;
    public bool isleft;
    public bool isright;
    /// <summary>
    /// layer is the ground mask for the 0.25-radius check in jump; layerMask is used for the
    /// 2-radius check in rescure that starts the run animation.
    /// </summary>
    public LayerMask layer;
    public LayerMask layerMask;
 
    void Start()
    {
       
        isleft = false;
        isright = false;
        IsDown = false;
        IsJump = false;
        platform = GameObject.FindGameObjectsWithTag("tile");
        iscontinue = true;
        isattack = true;
        isfinsih = false;
        isbegin = true;
        ismove = false;
        isdisplay = true;
        isdisplay1 = true;
        // The later assignment wins, so isbegin starts false and FixedUpdate does nothing until
        // rescure sets it.
        isbegin = false;
        isdown = true;
        isjump = true;
        rig = GetComponent<Rigidbody2D>();
        ani = GetComponent<Animator>();
        col = GetComponent<Collider2D>();
        sp = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {  
        // The trigger and movement run first, then the platform pass-through is set from the
        // current vertical velocity.
        rescure();
        Gravatity();
        // Falling faster than 0.1 doubles gravity from 4 to 8, so the companion comes down faster
        // than it rises.
        if (rig.velocity.y < -0.1){
            rig.gravityScale = 8;
        }else{
            rig.gravityScale = 4;
        }

    }
    void FixedUpdate(){
        if(isbegin){
            if(whale.IsStair==false){  
            jump();
            }
            // iscontinue is false for the 1 second of a wall jump, which pauses the wall checks
            // and animator updates in this block.
            if(iscontinue==true){
                ani.SetFloat("up",rig.velocity.y);
                ani.SetFloat("down",rig.velocity.y);
                checkwallleft();
                checkwallright();
            }
            if(ismove){
               down();
            }      
        }
    }
    void rescure(){
        // cur grows every frame whatever the other flags are, so once time seconds have passed,
        // the trigger fires on the first frame the other two conditions hold.
        cur+=Time.deltaTime;
        // These conditions are checked every frame and are not cleared, so everything in this
        // block keeps running each frame after it first fires.
        if(START.isblue==true&&cur>=time&&explisionforce.whalesum==2){
            isbegin = true;
            StartCoroutine(fadein());
            light.SetActive(true);
            GameObject rescure = GameObject.FindGameObjectWithTag("whale");
            if(isdisplay){
                StartCoroutine(move());
            }
            // The run animation starts only when the companion is near ground within 2 units, the
            // opening captions have finished and no drop or jump cooldown is active.
            if(Physics2D.OverlapCircle(point.transform.position,2f,layerMask)!=null&&ismove==true&&isdown&&isjump==true){
                ani.SetFloat("speed",1);
            }
            // The direction is latched only while the "run" state is playing; latching one side
            // clears the other, so passing the target turns the companion back.
            if(transform.position.x<rescure.transform.position.x&&ismove==true&&isdown==true){
                if(ani.GetCurrentAnimatorStateInfo(0).IsName("run")){
                     isleft=false;
                     isright=true;
                } 
            }
            if(transform.position.x>=rescure.transform.position.x&&ismove){
                     if(ani.GetCurrentAnimatorStateInfo(0).IsName("run")){
                        isright=false;
                        isleft=true;
                     }
            }
            // Translate is scaled by deltaTime, so speed is in units per second. A flipX of true
            // makes the sprite face right.
            if(isright){
                Debug.Log("isr");
                transform.Translate(Vector3.right*speed*Time.deltaTime);
                sp.flipX=true;   
            }
            if(isleft){
                Debug.Log("isr");
                transform.Translate(Vector3.left*speed*Time.deltaTime);
                
                sp.flipX=false;
            }
            // The attack window is 0.5 units vertically and 1.25 horizontally, with a vertical
            // speed inside ±0.1. For example, with the companion at (3,0) and the whale at
            // (4,0.2), dx is 1 and dy is 0.2, so the attack fires and whalesum goes from 2 to 3.
            if(Mathf.Abs((transform.position.y-rescure.transform.position.y))<0.5f&&(Mathf.Abs(transform.position.x-rescure.transform.position.x)<1.25f)&&isattack&&ismove&&rig.velocity.y>-0.1f&&rig.velocity.y<0.1f){
                isleft=false;
                isright=false;
                isattack=false;
                ani.SetBool("attack",true);
                explisionforce.whalesum++;
                // The bool was set just above, so this holds and the whale's animator receives
                // "dead".
                if(ani.GetBool("attack")){
                    rescure.gameObject.GetComponent<Animator>().SetBool("dead",true);
                  }
            }
            if(explisionforce.whalesum==3){
                isfinsih = true;
            }
            // isdisplay1 lets delay start once, and only after the attack has made whalesum 3.
            if(isfinsih&&ismove&&isdisplay1==true){
                StartCoroutine(delay());
            }
            // This runs every frame of the sequence, so the player component stays disabled until
            // delay disables this component and turns the player back on.
            GameObject player = GameObject.FindGameObjectWithTag("player");
            player.gameObject.GetComponent<Animator>().SetFloat("speed",0);
            player.GetComponent<player>().enabled = false;
        }
     }
    /// <summary>
    /// The closing captions last 3.5 + 3.5 + 4 = 11 seconds. After them, control moves to the
    /// player and cwmove, and disabling this component stops Update, so rescure no longer disables
    /// the player.
    /// </summary>
    IEnumerator delay(){
        isdisplay1 = false;
        canvas4.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas4.SetActive(false);
        canvas5.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas5.SetActive(false);
        Canvas.SetActive(true);
        yield return new WaitForSeconds(4f);
        Canvas.SetActive(false);
        ani.SetBool("attack",false);
        GameObject player = GameObject.FindGameObjectWithTag("player");
        player.GetComponent<player>().enabled = true;
        GetComponent<cwmove>().enabled = true;
        GetComponent<scene3display>().enabled=false;
        player.gameObject.GetComponent<Animator>().SetFloat("speed",1);
    }
    /// <summary>
    /// The opening captions last 3 × 3.5 = 10.5 seconds; only after them does ismove let the
    /// companion chase.
    /// </summary>
    IEnumerator move(){
        isdisplay=false;
        canvas1.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas1.SetActive(false);
        canvas2.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas2.SetActive(false);
        canvas3.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas3.SetActive(false);
        ismove=true;
    }
    /// <summary>
    /// Makes platforms one-way: while the companion rises, collisions with every tile are ignored
    /// so it passes up through them; at zero or downward speed they are restored so it lands on
    /// top.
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
    /// Hops up to a platform only when the whale is above it.
    /// </summary>
    void jump(){
        ani.SetFloat("up",rig.velocity.y);
        ani.SetFloat("down",rig.velocity.y);
        GameObject rescue = GameObject.FindGameObjectWithTag("whale");
        RaycastHit2D hit = Physics2D.Raycast(point.position,Vector2.up,4f,LayerMask.GetMask("UI"));
        // Every check must pass: grounded within 0.25 on layer, a 4-unit upward ray on "UI"
        // hitting a "tile", the whale more than 1 unit higher and at rest, the companion at rest,
        // and both cooldowns clear. For example, with the whale at y 5 and the companion at y 2,
        // the difference is 3, which is more than 1.
        if(Physics2D.OverlapCircle(point.transform.position,0.25f,layer)!=null&&isjump==true&&hit.collider!=null&&hit.collider.tag=="tile"&&(rescue.transform.position.y-transform.position.y>1)&&rescue.GetComponent<Rigidbody2D>().velocity.y>-0.1f&&rescue.GetComponent<Rigidbody2D>().velocity.y<0.1f&&isjump&&rig.velocity.y>-0.1f&&rig.velocity.y<0.1f&&isdown){
            rig.gravityScale = 4;
            StartCoroutine(jumpdelay());
        }else{
          if(rig.velocity.y <-0.1){
            rig.gravityScale = 8;
        }
        }
      }
    /// <summary>
    /// The mirror of jump: the companion drops through its platform when it stands on the "UI"
    /// layer more than 1 unit above a resting whale and both cooldowns are clear.
    /// </summary>
    void down(){
        ani.SetFloat("up",rig.velocity.y);
        ani.SetFloat("down",rig.velocity.y);
        GameObject rescue = GameObject.FindGameObjectWithTag("whale");
        if(Physics2D.OverlapCircle(point.transform.position,0.25f,LayerMask.GetMask("UI"))!=null&&(transform.position.y-rescue.transform.position.y>1&&rescue.GetComponent<Rigidbody2D>().velocity.y>-0.1f&&rescue.GetComponent<Rigidbody2D>().velocity.y<0.1f&&isdown&&isjump)){
            Debug.Log("down");
            StartCoroutine(downdelay());
        }else{
            return;
        }
    }
    /// <summary>
    /// The colour is written from alpha when the coroutine starts. WaitForSeconds(0) resumes on a
    /// later frame, so alpha rises by about 0.5 per second and goes from 0 past 1 in about 2
    /// seconds.
    /// </summary>
    IEnumerator fadein(){
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,alpha);
        while(alpha<1){
            Debug.Log(alpha);
            alpha+=Time.deltaTime/2f;
        yield return new WaitForSeconds(0f);
        }
        isbegin = true;
    }
    /// <summary>
    /// Jump cooldown of 1 second. Gravity is reset to 4 before the upward force so the hop starts
    /// at normal gravity.
    /// </summary>
    IEnumerator jumpdelay(){
        isjump = false;
        IsJump = false;
        rig.gravityScale = 4;
        rig.AddForce(Vector2.up*force);
        ani.SetFloat("up",rig.velocity.y);
        yield return new WaitForSeconds(1f);
        isjump=true;
        IsJump = true;
    }
    /// <summary>
    /// Turns the collider off for 0.075 seconds and pushes down with 250, so the companion falls
    /// through the platform it stands on before collisions return.
    /// </summary>
    IEnumerator downdelay(){
        isdown=false;
        IsDown = false;
        col.enabled = false;
        rig.AddForce(-Vector2.up*250);
        yield return new WaitForSeconds(0.075f);
        isdown = true;
        IsDown = true;
        col.enabled = true;
    }
    void checkwallleft(){
        GameObject whale = GameObject.FindGameObjectWithTag("whale");
        RaycastHit2D hit = Physics2D.Raycast(new Vector2((transform.position.x),transform.position.y),Vector2.left,2f,LayerMask.GetMask("stair"));
        // The wall jump fires only when the companion faces left, a "stair" collider lies within 2
        // units to the left, and a resting whale is more than 0.5 units higher. iscontinue is
        // cleared here so the check cannot repeat before the coroutine runs.
        if(whale!=null&&sp.flipX==false&&hit.collider!=null&&(whale.transform.position.y-transform.position.y>0.5f)&&whale.GetComponent<Rigidbody2D>().velocity.y>-0.1f&&whale.GetComponent<Rigidbody2D>().velocity.y<0.1f&&iscontinue){
            iscontinue = false;
            StartCoroutine(leftAngleJump());
        }
    }
    void checkwallright(){
        GameObject whale = GameObject.FindGameObjectWithTag("whale");
        // -Vector2.left points right, so this is the right-facing mirror of checkwallleft.
        RaycastHit2D hit = Physics2D.Raycast(new Vector2((transform.position.x),transform.position.y),-Vector2.left,2f,LayerMask.GetMask("stair"));
        if(sp.flipX&&hit.collider!=null&&(whale.transform.position.y-transform.position.y>0.5f)&&whale.GetComponent<Rigidbody2D>().velocity.y>-0.1f&&whale.GetComponent<Rigidbody2D>().velocity.y<0.1f&&iscontinue){
            iscontinue = false;
            StartCoroutine(rightAngleJump());
        }
    }
    /// <summary>
    /// Launches up and slightly left with (-50, 950) and pauses the wall checks for 1 second
    /// through iscontinue.
    /// </summary>
    IEnumerator leftAngleJump(){
        ani.SetFloat("speed",0);
        iscontinue=false;
        sp.flipX = false;
        ani.SetFloat("up",rig.velocity.y);
        rig.AddForce(new Vector2(-50,950));
        yield return new WaitForSeconds(1f);
        iscontinue=true;
    }
    IEnumerator rightAngleJump(){
        ani.SetFloat("speed",0);
        iscontinue=false;
        sp.flipX = true;
        ani.SetFloat("up",rig.velocity.y);
        rig.AddForce(new Vector2(50,950));
        yield return new WaitForSeconds(1f);
        iscontinue=true;
    }
}
