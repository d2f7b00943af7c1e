/*
 * A cannon the player can fire. attack() arms it when START.isattack allows, and Update then
 * starts waitattack, which waits one second, plays the attack animation for one second and
 * disarms. attackbomb spawns a bomb at the right muzzle with IsShout set, which the new bomb reads
 * in its Start to push itself right. check shows the canvas while a player-layer collider is
 * within 0.5 units and otherwise hides it and swaps the buttons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class cannon : MonoBehaviour
{
    public float radius;
    public LayerMask laymask;
    private Collider2D col;
    private Animator ani;
    public Transform left;
    public Transform right;
    public GameObject bomb;
    public GameObject canvas;
    public GameObject button;public GameObject button1;
    public static  bool IsShout;
    public static bool isattack=false;
    public static bool ing;
   
    
    void Start()
    {
        ing=true;
        col=GetComponent<Collider2D>();
        ani=GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        check();
        // ing is cleared one second into waitattack and set again when the animation ends, so it
        // blocks new starts only while the animation plays.
        if(isattack&&ing)
        {
            confineattack();

        }
        
        
    }
    public void attack()
    {
       if(START.isattack)
       {
           isattack=true;


       }
    }
    private void confineattack(){
        StartCoroutine("waitattack");
    }

     IEnumerator waitattack(){

        yield return new WaitForSeconds(1f);
        ing=false;
        
        ani.SetBool("attack",true);
        yield return new WaitForSeconds(1f);
        ani.SetBool("attack",false);
            ing=true;
        IsShout=false;
        isattack=false;

    }
    /// <summary>
    /// IsShout stays true until waitattack finishes, so any bomb spawned meanwhile also gets the
    /// cannon push.
    /// </summary>
    public void attackbomb()
    {
        IsShout=true;
        Instantiate(bomb,right.position,Quaternion.identity);
    }
    void check()
    {
        // Only whether some player collider is in range matters; a null result means none is.
        Collider2D cols=Physics2D.OverlapCircle(this.transform.position,0.5f,LayerMask.GetMask("player"));
        if(cols!=null)
        {
            canvas.SetActive(true);
        }else{
            button.SetActive(false);
            button1.SetActive(true);
            canvas.SetActive(false);
        }

        
    }

}
