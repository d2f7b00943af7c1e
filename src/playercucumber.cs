/*
 * Drives one networked 2D player: walking, jumping, dropping through floors, attack requests and
 * death handling. Update and FixedUpdate act only for the client that owns the object, or when
 * Photon is not connected. Movement and jumping run only while both static movement flags are
 * true. check() runs every frame and reads the animator's "dead" flag. It starts either a 2 s
 * revive, which then leads to the WuDi timer through isinwudi, or a 2 s pause that freezes time
 * when explisionforce.sum is 2. Platform collisions are switched on and off each frame from the
 * vertical velocity.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class playercucumber : MonoBehaviourPun
{
    public Text playername;
    FixedJoystick joy;
	 FixedJoystick joystick;
	 SpriteRenderer sp;
	 public Animator ani;
	 Collider2D col;
	 Rigidbody2D rig;
	/// <summary>
	/// Upward impulse for a jump; a drop pushes down with a quarter of it.
	/// </summary>
	[SerializeField]	private float force;
	 public float movespeed;
	 public Transform checkpoint;
	 public Transform left;
	 public Transform right;

	 public  LayerMask layerMask;
	 public LayerMask gslay;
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
	public string movestring = "Horizontal";


	 public Vector2 speed;
	 public bool isclick;
	 public bool islll;
	 public static bool isshout;
	 int count = 1;

	 public GameObject[] gameobject1;
	 public GameObject[] g1;

     public static bool isleft;
	 public static bool isright;
	 public static bool isborn = true;
	 public float maxforce;
	 public float asd;
	 public static float throwforce = 6f;

	 public float nextattack;
	 public float attacktime;
	 public bool iswudi = false;
	  public float t;
	  public GameObject bar;
	  public GameObject cannon;
	  public GameObject floatr;
	 CameraShake controller;
	 /// <summary>
	 /// Both this flag and iscanMove must be true for movement, attack requests and jumping; being
	 /// static, one value is shared by every instance of the class.
	 /// </summary>
	 public static bool iscanmove;
     public static bool iscanMove;
 	 public static bool isinwudi;
	 // Set when a death starts its revive or its pause, so each starts once; cleared once "dead" ends.
	 bool isrelaying;
	 bool ispausing;
	 public bool iscanjump;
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
    public static int isscene3;
    public static int isscene4;
    public static int isscene5;
    public static int isscene6;
    public static int isscene1;
    public static int isscene7;
    public static int isscene8;
    public static int isscene9;
    public static int isscene10;
    /// <summary>
    /// The owning client labels the player with its own nickname, and every other client uses the
    /// owner's nickname.
    /// </summary>
    private void Awake() {
        if(photonView.IsMine){
            playername.text = PhotonNetwork.NickName;
        }else{
            playername.text = photonView.Owner.NickName;
        }
    }
    /// <summary>
    /// Static fields keep their values across scene loads, so the movement and born flags are set
    /// back here; the player also never collides with the bomb object.
    /// </summary>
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
		 Physics2D.IgnoreCollision(bomb.GetComponent<Collider2D>(),col,true);
		 joy= FindObjectOfType<FixedJoystick>();
	 }

    // Update is called once per frame
    void Update(){

        // A remote player's copy returns at once, so only its owner moves it; offline, every copy
        // runs locally.
        if (!photonView.IsMine && PhotonNetwork.IsConnected){
            return;}else{
                
      
        if (iscanmove == true && iscanMove == true)
        {

            Debug.Log("update connect is on");
		 born();
		
		move();


		}
        
		// These run even while movement is blocked, so death handling and the platform collision
		// toggles keep working.
		check();
		ignorecube();
		ignorecube1();
		checkwudi();

        }



    }
    void FixedUpdate()
    {
        
		if(!photonView.IsMine && PhotonNetwork.IsConnected){
            return;}else{
                    if (iscanmove == true && iscanMove == true)
        {		
            
            Debug.Log("connect is on");
		Jump();

		  Down();
	
		}

            }







    }
	
	/// <summary>
	/// When vertical speed is within ±0.1, no UI-layer collider lies within 0.25 below and the
	/// animator is idle, collisions with every gameobject1 collider are ignored; otherwise they are
	/// restored.
	/// </summary>
	void Gravatity()
	{
		RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, -transform.up, 0.25f, LayerMask.GetMask("UI"));
		if (rig.velocity.y <0.1f && rig.velocity.y >-0.1f)
		{
			if (hit.collider == null && ani.GetBool("idle") == true)
			{
				foreach (var io in gameobject1)
				{
					Physics2D.IgnoreCollision(col, io.GetComponent<Collider2D>(), true);
				}
				return;
			}
			else
			{
				foreach (var io in gameobject1)
				{
					Physics2D.IgnoreCollision(col, io.GetComponent<Collider2D>(), false);
				}
			}
		}

	}

	
	/// <summary>
	/// Only one branch can run per call, because the spawn point is chosen from sp.flipX.
	/// </summary>
	void cannonborn(){
		if(iscanattack && sp.flipX == false ){
		    Instantiate(cannon,rightpoint.position,Quaternion.identity);
			isshout = true;
		}
		if(iscanattack && sp.flipX == true ){
		    Instantiate(cannon,leftpoint.position,Quaternion.identity);
			isshout = true;
		}
	}

	public void checkjump(){
		RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, -Vector2.up, 0.2f, layerMask);
		if(hit.collider != null && iscanjumpdealy){
			iscanjump = true;
		}
	}
	public void checkattack(){
		if(!ani.GetBool("dead")){
			iscanattack = true;
		}
	}
	public void checkdown(){
		RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, -Vector2.up, 0.2f, gslay);
		if(hit.collider == null && iscandowndelay && !ani.GetBool("dead")){
			iscandown = true;
		}
	}
	

	/// <summary>
	/// Every UI-layer collider within 100 units is passable while rising and solid when falling or
	/// at rest: vy = 3 ignores them, vy = -1 or 0 collides.
	/// </summary>
	void ignorecube1(){
		Collider2D[] hitcolliders = Physics2D.OverlapCircleAll(checkpoint.position,100,LayerMask.GetMask("UI"));
		foreach (var io in hitcolliders)
		{
			if(rig.velocity.y >0){
				Physics2D.IgnoreCollision(col,io,true);
			}else if(rig.velocity.y <=0){
				Physics2D.IgnoreCollision(col,io,false);
			}
			
		}
	}

	void ignorecube(){
		foreach (var io in g1)
		{
			if(rig.velocity.y > 0){
				Physics2D.IgnoreCollision(col,io.GetComponent<Collider2D>(),true);
			}else{
				Physics2D.IgnoreCollision(col,io.GetComponent<Collider2D>(),false);
			}
		}
	}

	/// <summary>
	/// A drop needs no gslay collider within 0.2 below and a vertical speed within ±0.1. It sets
	/// gravity to 8 and pushes down with force × 0.25 (force 400 gives 100). The collider is
	/// switched off for t seconds, and another drop is blocked for 0.5 s.
	/// </summary>
	void Down(){
	 float move = Input.GetAxis("Vertical");
	
	 RaycastHit2D hit = Physics2D.Raycast(checkpoint.position, -Vector2.up, 0.2f, gslay);
		if(hit.collider == null && rig.velocity.y >=-0.1f&& rig.velocity.y <=0.1f){
			if(iscandown&& iscandowndelay && !ani.GetBool("dead"))
			{
			Debug.Log("down");
			rig.gravityScale = 8;
				rig.AddForce(-Vector2.up * force*0.25f);
                StartCoroutine(ignore()); 
				if(rig.velocity.y < 0)
				{
					ani.SetBool("jump",false);
					ani.SetBool("fall",true);
					gameObject.GetComponent<Rigidbody2D>().gravityScale = 8;
				}
                StartCoroutine(switcj());
			}
			
		}else{
			return;
		}

		}
	
	/// <summary>
	/// With the collider off the player falls through whatever is below. iscandown is cleared, so
	/// checkdown must run again before the next drop.
	/// </summary>
	IEnumerator ignore(){
        Debug.Log(1);
        col.enabled = false;
		iscandown = false;
        
		yield return new WaitForSeconds(t);
        Debug.Log(2);
        col.enabled = true;
        iscandown = false;

	}
	
	//左右移动
	void move(){
	 // The axis lies in [-1, 1] and the step is axis × 4 × deltaTime, so movespeed affects only
	 // curspeed: -0.5 over 0.02 s moves -0.04 units. Zero input faces right.
	 float move = Input.GetAxis("Horizontal");
	 curspeed = move * movespeed;    
	ani.SetFloat("speed",Mathf.Abs(move));   
	if(move <0){
	 transform.Translate(Vector3.right * move* 4  * Time.deltaTime);
	 // Facing flips through localScale, which pick() also reads for the kick direction.
	 transform.localScale = new Vector3(-1,1,1);
	}else{
	 transform.Translate(Vector3.right * move* 4  * Time.deltaTime);
	 transform.localScale = new Vector3(1,1,1);
	}
	}
	public void walkclip(){
		walk.Play();
	}
	public void jumpclip(){
		jump.Play();
	}
	public void deadclip(){
		dead.Play();
	}
	public void Dclip(){
		D.Play();
	}
	/// <summary>
	/// The S key sets isclick when pressed, and up() clears it when released.
	/// </summary>
	void down(){
     
		if(Input.GetKeyDown(KeyCode.S))
		{
		    
		isclick = true;
		}
	}
	IEnumerator waitdown(){
		yield return new WaitForSeconds(1f);
		isclick = false;
	}
	IEnumerator bo(){
		isborn = false;
		yield return new WaitForSeconds(1f);
		isborn = true;
	}
	void up(){
		if(Input.GetKeyUp(KeyCode.S))
		{
		isclick = false;
		}
	}
	
    /// <summary>
    /// On ground, meaning a layerMask collider overlaps the radius circle at checkpoint, gravity is
    /// set to 4 and the animator goes to idle. A pending iscanjump is then used up by one jump, and
    /// waitswitch blocks the next jump for 1 s. In the air and falling, gravity is set to 8 and the
    /// animator switches to fall.
    /// </summary>
    public void Jump()
    {
		 float up = Input.GetAxis("Vertical");
		ani.SetFloat("up",rig.velocity.y);
		ani.SetFloat("down",rig.velocity.y);
		
        if (Physics2D.OverlapCircle(checkpoint.position, radius, layerMask) != null)
        {
			gameObject.GetComponent<Rigidbody2D>().gravityScale = 4;
			ani.SetBool("fall",false);
			ani.SetBool("jump",false);
			ani.SetBool("idle",true);
            if (iscanjump == true && iscanjumpdealy == true && !ani.GetBool("dead"))
            {				
				jump.Play();
                rig.AddForce(Vector2.up * force);
				ani.SetBool("jump",true);
				ani.SetBool("idle",false);
				iscanjump = false;
                StartCoroutine(waitswitch());
			}
        }
        else
			if (rig.velocity.y <0)
			{
				ani.SetBool("jump",false);
				ani.SetBool("fall",true);
				gameObject.GetComponent<Rigidbody2D>().gravityScale = 8;
			}
        
    }

    IEnumerator waitswitch(){
        
		iscanjumpdealy = false;
        yield return new WaitForSeconds(1);
        iscanjumpdealy = true;

            
	}



		IEnumerator switcj(){
		iscandowndelay = false;
        yield return new WaitForSeconds(0.5f);
        iscandowndelay = true;
            
	}
	/// <summary>
	/// The given object's player component is turned off for 2 s, then its "dead" flag is cleared
	/// and the component comes back on.
	/// </summary>
	IEnumerator wait(GameObject g)
	{
		g.gameObject.GetComponent<player>().enabled = false;	
		yield return new WaitForSeconds(2);
		g.gameObject.GetComponent<Animator>().SetBool("dead",false);
		g.gameObject.GetComponent<player>().enabled = true;
	}
	void check(){
		// This runs every frame while dead; the revive or the pause starts once, and its flag is
		// cleared once the 2 s timer clears "dead".
		if(ani.GetBool("dead") && !iswudi){
			iscanMove = false;
			// A sum of exactly 2 chooses the pause instead of the revive.
			if(explisionforce.sum != 2 && !isrelaying)
			{
			  isrelaying = true;
			  StartCoroutine(waitrelay());
			}else if(explisionforce.sum == 2 && !ispausing){
              ispausing = true;
              StartCoroutine(pause());
			}
		}if(ani.GetBool("dead") ){
			iscanMove = false;
		}





		if(!ani.GetBool("dead")){
			iscanMove = true;
			iscanmove = true;			
			isrelaying = false;
			ispausing = false;
		}}

	/// <summary>
	/// Movement is held for 2 s with movespeed at 0, then restored from currentspeed. isinwudi is
	/// set so that checkwudi starts WuDi on the next frame.
	/// </summary>
	IEnumerator waitrelay(){
		iscanMove = false;
		movespeed = 0;
		yield return new WaitForSeconds(2f);
		ani.SetBool("dead",false);
		movespeed = currentspeed;
		iscanMove = true;
		iscanmove = true;
		iswudi = true;
		isinwudi = true;		
		islll = true;
	}
	/// <summary>
	/// After 2 s, "dead" is cleared and Time.timeScale becomes 0, freezing physics and timed
	/// coroutines until something sets it back, as restartbutton does.
	/// </summary>
	IEnumerator pause(){
		iscanMove = false;
		movespeed = 0;
		yield return new WaitForSeconds(2f);
		ani.SetBool("dead",false);
		Time.timeScale = 0f;
		iscanMove = true;
		iscanmove = true;
	}

	void checkwudi(){
		if(isinwudi == true){
			// This starts WuDi once for each revive, taking isinwudi back. It ends the
			// invulnerability, and the bar shows for about 2.5 s.
			isinwudi = false;
			StartCoroutine(WuDi());		}}

	IEnumerator WuDi(){
		// Both branches set the bar's rotation to zero.
		if(transform.eulerAngles == new Vector3(0,0,0)){
			bar.gameObject.transform.eulerAngles = new Vector3(0,0,0);}else{
			bar.gameObject.transform.eulerAngles = new Vector3(0,0,0);}
		bar.SetActive(true);
		yield return new WaitForSeconds(2.5f);		
		bar.SetActive(false);
		iswudi = false;
		isinwudi = false;	
		islll = false;
	}
		/// <summary>
		/// A request in the static buttonuse.iscanattack is used up only when Time.time has passed
		/// nextattack; until then it stays set and is retried each frame.
		/// </summary>
		void born(){
		if(ani.GetCurrentAnimatorStateInfo(0).IsName("playerpick") == false){
			ani.SetBool("playerpick",false);
		}
		if(buttonuse.iscanattack == true && sp.flipX == false && !ani.GetBool("dead"))
		{	
             isleft = false;
			isright = false;
			iscanattack=false;
			if(Time.time > nextattack){
			attack.Play();
			ani.SetBool("playerpick",true);
		    buttonuse.iscanattack = false;
			}
		}
		if(buttonuse.iscanattack == true && sp.flipX == true && !ani.GetBool("dead"))
		{	
			isleft = false;
			isright = false;
			iscanattack=false;
		    if(Time.time > nextattack){
			attack.Play();
			ani.SetBool("playerpick",true);
		    buttonuse.iscanattack = false;
			}
		}
	}
	/// <summary>
	/// Each enemy-layer collider within 0.5 of checkpoint gets gravity 1, a tag of "o" and a
	/// velocity of 10 sideways plus 10 up. The side follows the sign of localScale.x, so facing
	/// left gives (-10, 10) when unrotated.
	/// </summary>
	public void pick()
	{
		Collider2D[] hitcolliders = Physics2D.OverlapCircleAll(checkpoint.position, 0.5f,LayerMask.GetMask("enemy"));
		foreach (var io in hitcolliders)
		{
			if(transform.localScale.x < 0)
			{
			io.GetComponent<Rigidbody2D>().gravityScale = 1f;
			io.GetComponent<Rigidbody2D>().velocity = -transform.right * 10 + transform.up * 10;
			io.gameObject.tag = "o"; 
			ani.SetBool("playerpick",false);
			}
			if(transform.localScale.x > 0){
			io.GetComponent<Rigidbody2D>().gravityScale = 1f;
			io.GetComponent<Rigidbody2D>().velocity = transform.right * 10 + transform.up * 10;
			io.gameObject.tag = "o";
			ani.SetBool("playerpick",false);
			}
			
		}
	}
		/// <summary>
		/// Each enemy within radius whose animator "off" is false and whose tag isn't "off" is
		/// switched off. Its bomb, bombdestroy and explisionforce components are disabled, and the
		/// "off" tag keeps it from being handled again.
		/// </summary>
		public void pickbomb()
	{
		Collider2D[] hitcolliders = Physics2D.OverlapCircleAll(transform.position, radius,LayerMask.GetMask("enemy"));
		foreach (var io in hitcolliders)
		{
			if(io.GetComponent<Animator>().GetBool("off") == false && io.gameObject.tag != "off")
			{ 
			io.GetComponent<Animator>().SetBool("off",true);
			io.GetComponent<Animator>().SetBool("borm",false);
			if(io.GetComponent<Animator>().GetBool("off") == true)
			{
			io.GetComponent<bombdestroy>().enabled = false;
			io.GetComponent<bomb>().enabled = false;
			io.GetComponent<explisionforce>().enabled = false;
			io.gameObject.GetComponent<bomb>().IsBorm = false;
			io.gameObject.tag = "off";
			ani.SetBool("playerpick",false);
			}			
			}
		}
	}
	/// <summary>
	/// Destroys every enemy-layer object within radius of the player.
	/// </summary>
	public void destroybomb(){
		Collider2D[] hitcolliders = Physics2D.OverlapCircleAll(transform.position, radius,LayerMask.GetMask("enemy"));
		if(hitcolliders.Length !=0){foreach (var io in hitcolliders)
		{
			Destroy(io.gameObject);
		}}
	}
	
	public void runeff(){
		Instantiate(runeffect,checkpoint.position,Quaternion.identity);
	}
	public void jumpeff(){
		Instantiate(jumpeffect,checkpoint.position,Quaternion.identity);
	}
	public void falleff(){
		Instantiate(falleffect,checkpoint.position,Quaternion.identity);
	}
	void ignorecollider(){
		Physics2D.IgnoreCollision(col,bomb.GetComponent<Collider2D>(),true);
	}
	IEnumerator wait(){
		yield return new WaitForSeconds(1f);
		Instantiate(falleffect,checkpoint.position,Quaternion.identity);
	}
}
