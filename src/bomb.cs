/*
 * Drives one bomb. On spawn it turns the shared aim angle into a launch direction and applies any
 * throw or spit impulse that other scripts' static flags request. Each frame it counts down to its
 * explosion, probes the ground under a check point, and turns collisions with nearby UI-layer
 * colliders on or off. A cannon shot fires later from FixedUpdate, once the cannon trigger is set
 * and the bomb is still tagged "on". Many fields are static, so every bomb shares the fuse length,
 * the explosion flags and the ground results, and whichever bomb updates last leaves its values in
 * them.
 */
using UnityEngine;
using Photon.Pun;

public class bomb :  MonoBehaviour
{
    /// <summary>
    /// Fuse length in seconds, shared by every bomb; bombanimation compares each bomb's own t
    /// against it.
    /// </summary>
    public  static float time=5.75f;
    public  static float cur=0f;
    private Animator ani;
    private Collider2D col;
    public  Vector2 pickdir;
    public  Vector2 throwdir;
    private Rigidbody2D rig;
    public static float itemradius;
    public float t;
    public float bombt;
    public static  bool isboom=true;
    public static  int isbomb=1;
    public GameObject bald;
    public Transform checkpoint;
    public float radius;
    public float groundradius;
    public float smallradius;
    public float Force;
    public LayerMask groundlayerMask;
    public LayerMask extralaymask;
    public static bool isnear;
    /// <summary>
    /// The static flag reports that some bomb has gone off, while IsBorm marks this one; neither is
    /// reset here.
    /// </summary>
    public static bool isborm = false;
    public bool IsBorm = false;
    public static bool isfly;
    public float gapTime;// 间隔时间
    public bool IsDisplay = true;//是否显示
    private float temp;
    private float dTime;

    public float border;
    private void Start()
    {
        // For angles above 45 the x part is fixed at 1 and y is tan(angle); otherwise y is fixed
        // at 1 and x is cot(angle). For example, 60 degrees gives (1, 1.73) and 30 degrees gives
        // (1.73, 1). At 0 and 90, where that part has no finite value, the shot goes flat (1, 0)
        // or straight up (0, 1).
        if(inputsite.angle>45)//如果与X轴正方向角度大于45时
        {
                border = Mathf.Tan(inputsite.angle * Mathf.Deg2Rad);
                shootdirection = inputsite.angle != 90 ? new Vector2(1, border) : Vector2.up;
            
        }
        else{
                border = 1 / Mathf.Tan(inputsite.angle * Mathf.Deg2Rad);
                shootdirection = inputsite.angle != 0 ? new Vector2(border, 1) : Vector2.right;

        }
        col=GetComponent<Collider2D>();
        ani=GetComponent<Animator>();
        rig=GetComponent<Rigidbody2D>();
        //遥感控制方向
        MoveSpeed = Quaternion.Euler(new Vector3(0, 0, -inputsite.angle)) * Vector3.right * 10;
        currentAngle = Vector3.zero;
        // A sideways throw adds throwforce to both axes, so the bomb leaves at 45 degrees; with
        // the reset value 6 that is (6, 6), or (-6, 6) to the left. The force goes back to 6
        // afterwards so the next charge starts from it.
        if(xuli.isright)
        {
            rig.velocity+=new Vector2(xuli.throwforce,xuli.throwforce);
            xuli.throwforce=6;//初始化

        }
        if(xuli.isleft)
        {
            rig.velocity+=new Vector2(-xuli.throwforce,xuli.throwforce);
            xuli.throwforce=6;//初始化


        }
        // These launch checks read static flags that every bomb shares, so any bomb spawned while
        // a flag is set gets that impulse too. The whale's flag is taken back by the bomb it spat.
        if(cannon.IsShout)//如果炮在射炮弹
        {
            rig.AddForce(new Vector2(1 * Force,0), ForceMode2D.Impulse);
        }
        if(whale.isoutbom&&whale.sp.flipX)//如果boss扔炸弹
        {
            rig.AddForce(new Vector2(1,1) * 10, ForceMode2D.Impulse);

        }
        if(whale.isoutbom&&whale.sp.flipX==false)//如果boss扔炸弹
        {
            rig.AddForce(new Vector2(-1 , 1) * 10, ForceMode2D.Impulse); 
        }
        whale.isoutbom=false;
        
    }

    /// <summary>
    /// Retagging the bomb to "o" and clearing START.cannonisattack before the impulse keep the shot
    /// to one per bomb and one per trigger. The left branch negates the horizontal power to shoot
    /// toward negative x. For example, a 60 degree aim (1, 1.73) with powers 5 and 4 gives (-5,
    /// 6.9) left or (5, 6.9) right.
    /// </summary>
    void FixedUpdate()//在FixedUpdate()中处理有关物理的内容
    {
        Debug.Log("h+v "+hinput.horizontalpower+verticalinput.verticalpower);
        if(cannon1.isnear&&START.cannonisattack&&this.gameObject.tag=="on"&&cannon1.isleft)//触发炮按钮
        {
            Debug.Log("hhhhhh "+hinput.horizontalpower*10);
            this.gameObject.tag="o";
            rig.AddForce(new Vector2(shootdirection.x * -hinput.horizontalpower,shootdirection.y*verticalinput.verticalpower), ForceMode2D.Impulse);
            Debug.Log("isleft"+shootdirection);
            START.cannonisattack=false;

        }
        if(cannon1.isnear&&START.cannonisattack&&this.gameObject.tag=="on"&&cannon1.isright)//触发炮按钮
        {
            this.gameObject.tag="o";
            rig.AddForce(new Vector2(shootdirection.x * hinput.horizontalpower,shootdirection.y*verticalinput.verticalpower), ForceMode2D.Impulse);
            Debug.Log("isright"+shootdirection);
            START.cannonisattack=false;

        }
    }
    private Vector3 GritySpeed = Vector3.zero;
    private  Vector3 currentAngle;
    private  Vector3 MoveSpeed;
    /// <summary>
    /// Set once in Start from inputsite.angle and reused for every later cannon shot.
    /// </summary>
    private Vector2 shootdirection;
    /// <summary>
    /// Order per frame: surface tags, then the fuse, then the downward ray that also re-enables the
    /// collider, then the UI collision toggle.
    /// </summary>
    void Update()
    {
        CheckGround();
        bombanimation();                                                                                
       panduan();
       
        ignorecollider();    
    }
    private  void flash()
    {
        if (gameObject.GetComponent<Animator>().GetBool("off"))
         {
            temp += Time.deltaTime;//获取完成时间
            if (temp <= gapTime)
            {
                if (IsDisplay)
                {
                    Debug.Log("white");
                    gameObject.SetActive(false);
                    IsDisplay = false;
                }
                else if (IsDisplay == false)
                {
                    Debug.Log("black");
                    gameObject.SetActive(true);
                    IsDisplay = true;

                }
            }
		Debug.Log("cion");
         }
    }
    /// <summary>
    /// Counts this bomb's own time. When it reaches the shared fuse, it sets the animator's "borm"
    /// flag and both explosion flags and restarts t at zero, so with the default 5.75 this repeats
    /// every 5.75 s while the object lives.
    /// </summary>
    void bombanimation()
    {
        t+=Time.deltaTime;
        
        if(t>=time)
        {
            ani.SetBool("borm",true);

            t=0;

                 isborm=true;
                 IsBorm=true;

        }
        
    }

    /// <summary>
    /// While the bomb rises faster than 0.1 units per second, collisions with UI-layer colliders
    /// inside radius are turned off so it passes up through them. Otherwise they are turned back
    /// on, so it lands on them when falling. Only colliders inside the circle this frame are
    /// changed.
    /// </summary>
    void ignorecollider()
    {
        Collider2D[] cols= Physics2D.OverlapCircleAll(this.transform.position,radius,LayerMask.GetMask("UI"));
        if(rig.velocity.y>0.1f)
        {
            foreach(Collider2D cc in cols)
        {
            Physics2D.IgnoreCollision(col,cc,true);
        }
        }
        else
        {
            foreach(Collider2D cc in cols)
        {
            Physics2D.IgnoreCollision(col,cc,false);
        }

        }
    }
    /// <summary>
    /// Casts along the check point's own down direction for groundradius; a hit re-enables the
    /// bomb's collider and sets the shared isground.
    /// </summary>
    private void panduan()
    {
        RaycastHit2D hit=Physics2D.Raycast(checkpoint.position,-checkpoint.up,groundradius,groundlayerMask);
        if(hit.collider!=null)
        {
            Debug.DrawLine(checkpoint.position,hit.point,Color.red);
            col.enabled=true;
            isground=true;

        }else{
            isground=false;
        }
    }
    public  static bool isground;
    public  static bool isstair;
     public   static  bool isrun;
     /// <summary>
     /// A fixed 0.25-unit ray straight down sorts the surface by tag: "stair" or "clound" sets
     /// isstair, "run" or "tile" sets isrun, and no hit clears both.
     /// </summary>
     void CheckGround()
    {
        RaycastHit2D hit=Physics2D.Raycast(checkpoint.position,Vector2.down,0.25f,groundlayerMask);
        Debug.DrawLine(checkpoint.position,hit.point,Color.red);
        if(hit.collider!=null)
        {

            if(hit.collider.gameObject.tag=="stair"||hit.collider.gameObject.tag=="clound")
            {
                isstair=true;
            }else
            {
                isstair=false;
            }
            if(hit.collider.gameObject.tag=="run"||hit.collider.gameObject.tag=="tile")
            {
                isrun=true;
            }else{
                isrun=false;
            }

        }else{
            isrun=false;
            isstair=false;
            
            
        }

    }
    
}
