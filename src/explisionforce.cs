/*
 * Handles a bomb's explosion and keeps game-wide hit counters in public static fields. Each
 * physics step checks whether this bomb's fuse has ended, and if so Explosion() runs once. It
 * shakes the camera, plays the sound, finds the colliders on laymask within radius, pushes them
 * away from the centre of their bounding box and, by tag, sets dead or hit animations and bumps
 * counters. All bombs and scenes share the statics, and Start resets only some of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;


public class explisionforce : MonoBehaviour
{
    Collider2D[] coll;
    public LayerMask laymask;
  
    public float force;
    /// <summary>
    /// Counts player hits; reset to 0 in Start.
    /// </summary>
    public static int hurttime;
    /// <summary>
    /// Static, so a change affects every bomb.
    /// </summary>
    public static float radius = 2.5f;
    /// <summary>
    /// Counts player hits starting from -1: the first hit makes 0, the second 1.
    /// </summary>
    public static int sum = -1;
    /// <summary>
    /// S must be 1 for any hit to count.
    /// </summary>
    public static int S = 1;
    /// <summary>
    /// Enemy counters start at -1 and gain 2 per hit when START.isblue is true, 1 otherwise, with
    /// scene exceptions in Explosion(); baldsum goes -1 → 0 or -1 → 1 on its first hit.
    /// </summary>
    public static float cucumbersum = -1;
    public static float whalesum = -1;
    public static float guysum = -1;
    public static float baldsum = -1;
    public static float capsum = -1;
    /// <summary>
    /// cannon loses 25 per hit, so 100 reaches 0 after four; head loses 0.5, so 2 reaches 0 after
    /// four.
    /// </summary>
    public static float cannon = 100;
    public static float head = 2;
    public static float blue = -1;
    public static float star = -1;
    public static float yellow = -1;
    public static float capatin = 0;
    public static float pink = -1;
    Animator ani;
    private CameraShake controller;
   
    public AudioSource exp;
    
    public GameObject 补血;

    /// <summary>
    /// Each is set false by Explosion() when its matching target is hit.
    /// </summary>
    public static bool isblood=true, ispeopleblood = true, isblue = true, isstar = true,   isyellow = true, iscapatin = true,ispink=true;

    public static bool cum, cap, wha, guy, bal,can,bluehead;
    private void Start()
    {
        hurttime = 0;
        ispeopleblood = true;
        isblood = true;
        cum = true; cap = true; wha = true; guy = true; bal = true;
        isblue = true;bluehead = true;
        isstar = true;
        isyellow = true;
        ani = GetComponent<Animator>();
        controller = FindObjectOfType<CameraShake>();
        

    }
    private void FixedUpdate()
    {


        // Needs this bomb's own fuse ended ("borm" on its animator) and its own IsBorm, and clears
        // IsBorm, so each bomb explodes once, when its own fuse ends.
        if (ani.GetBool("borm")&&gameObject.GetComponent<bomb>().IsBorm)
        {
             Explosion();
                gameObject.GetComponent<bomb>().IsBorm = false;
            

        }
    }



    IEnumerator wait(GameObject g)
    {
        g.gameObject.GetComponent<Animator>().SetBool("dead", true);
        yield return new WaitForSeconds(2f);
        g.gameObject.GetComponent<Animator>().SetBool("dead", false);
    }
    public void Explosion()
    {
        
        
        CameraShake.isshakeCamera=true;
        exp.Play();
        // Looks around this bomb's position with the shared radius, filtered by laymask.
        coll = Physics2D.OverlapCircleAll(transform.position, radius, laymask);
        // With nothing in range the method ends here, after the shake and sound have started.
        if(coll.Length>0)
        {

        
        // Four passes find the bounding box of the hit positions, and center is its midpoint;
        // bodies at x 1 and 3 and y 0 and 2 give center (2, 1).
        float minposition_x = coll[0].transform.position.x;
        float maxposition_x = coll[0].transform.position.x;
        float minposition_y = coll[0].transform.position.y;
        float maxposition_y = coll[0].transform.position.y;
        Vector2 center;

        


            
        
        

        for (int i=0;i<coll.Length;i++)
        {
            if (coll[i].transform.position.x < minposition_x)
            { 
                minposition_x = coll[i].transform.position.x;

             }
            
        }
        for (int i = 0; i < coll.Length; i++)
        {
            if (coll[i].transform.position.x > maxposition_x)
            {

                maxposition_x = coll[i].transform.position.x;
               


            }

        }
        for (int i = 0; i < coll.Length; i++)
        {
            if (coll[i].transform.position.y < minposition_y)
            {
                 minposition_y = coll[i].transform.position.y;



            }

        }
        for (int i = 0; i < coll.Length; i++)
        {
            if (coll[i].transform.position.y > maxposition_y)
            {
              
               
                maxposition_y = coll[i].transform.position.y;


            }
            

        }
        center = new Vector2((maxposition_x + minposition_x) / 2, (maxposition_y + minposition_y) / 2);

        foreach (Collider2D col in coll)
        {
            if(col.gameObject.tag!="cannon")
            {
                // A body 1 unit from center with force 10 gets speed 9; past force the sign flips
                // and it is pulled toward center.
                float distance = Mathf.Abs(Vector2.Distance(col.transform.position, center));
                Vector2 direction = center - (Vector2)col.transform.position;
                Vector2 normal = direction.normalized;
                // Velocity is replaced, not added, and each collider needs a Rigidbody2D; a lone
                // collider sits at center, and a zero direction normalizes to zero, so it stops.
                col.GetComponent<Rigidbody2D>().velocity = -normal * (force - distance);
            }
            // A player hit counts only when S is 1, this bomb's borm is set and player.iswudi is
            // false.
            if(col.gameObject.tag=="player"&&S==1&&ani.GetBool("borm")&&player.iswudi==false)
                {
                   
                        hurttime++;
                    
                    ispeopleblood = false;
                    sum++;
                    
                    

         
                          col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    }
                
                if (col.gameObject.tag == "cucumber" && S == 1 && ani.GetBool("borm"))
                {
                    // START.isblue doubles the count per hit.
                    if (START.isblue)
                    {

                        cucumbersum += 2f;


                    }
                    else
                    {
                        cucumbersum++;

                    }
                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    cum = false;

                }
                if (col.gameObject.tag == "bald" && S == 1 && ani.GetBool("borm"))
                {
                    if (START.isblue)
                    {

                        baldsum += 2;


                    }
                    else
                    {
                        baldsum++;

                    }
                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    bal = false;

                }
                if (col.gameObject.tag == "guy" && S == 1 && ani.GetBool("borm"))
                {
                    // When player.isscene2 is 2, a guy hit counts 1 even if START.isblue is true.
                    if (player.isscene2==2)
                    {
                        guysum++;

                    }
                   else if (START.isblue)
                    {

                        guysum += 2;


                    }
                    else
                    {
                        guysum++;

                    }
                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    guy = false;

                }
                if (col.gameObject.tag == "capatin" && S == 1 && ani.GetBool("borm"))
                {
                    // When player.isscene1 is 1, a capatin hit counts 1 and also clears isblood.
                    if (player.isscene1==1)
                    {
                        capsum++;
                        isblood = false;
                    }
                   else if (START.isblue)
                    {

                        capsum += 2;


                    }
                    else
                    {
                        capsum++;

                    }
                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    cap = false;

                    

                }
                if (col.gameObject.tag == "whale" && S == 1 && ani.GetBool("borm"))
                {
                    
                    if (player.isscene2 == 2)
                    {
                        whalesum++;

                    }
                    else if (START.isblue)
                    {

                        whalesum += 2;


                    }
                    else
                    {
                        whalesum++;

                    }
                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    wha = false;

                }
                if (col.gameObject.tag == "cannon" && S == 1 && ani.GetBool("borm"))
                {

                    // cannon-tagged colliders skipped the push above and only lower the shared
                    // cannon value here.
                    cannon-=25f; can = false;
                }
                if (col.gameObject.tag == "head" && S == 1 && ani.GetBool("borm"))
                {

                    // Sets "hit" rather than "dead" on the struck object.
                    col.gameObject.GetComponent<Animator>().SetBool("hit", true);
                    head-=0.5f; bluehead = false;
                }
                if (col.gameObject.tag == "BLUE" && S == 1 && ani.GetBool("borm"))
                {

                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    blue++;isblue = false;
                }

                if (col.gameObject.tag == "STAR" && S == 1 && ani.GetBool("borm"))
                {

                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    star++;isstar = false;
                }

                if (col.gameObject.tag == "YELLOW" && S == 1 && ani.GetBool("borm"))
                {

                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    yellow++;isyellow = false;
                }
                if (col.gameObject.tag == "CAPATIN" && S == 1 && ani.GetBool("borm"))
                {

                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    capatin++;iscapatin = false;
                    
                }
                if (col.gameObject.tag == "pink" && S == 1 && ani.GetBool("borm"))
                {

                    col.gameObject.GetComponent<Animator>().SetBool("dead", true);
                    pink ++; ispink = false;
                
                }
                // Objects tagged 南瓜头 are destroyed and replaced by an instance of 补血 at the same
                // position.
                if (col.gameObject.tag == "南瓜头" && S == 1 && ani.GetBool("borm"))
                {


                    Instantiate(补血, col.gameObject.transform.position,Quaternion.identity );
                    Destroy(col.gameObject);

                }

               

            

        }
        }
    }
    public void Shake()
    {
        // Calls the CameraShake found in Start directly, instead of setting isshakeCamera as
        // Explosion() does.
        controller.shake();
        exp.Play();
    }


}
