/*
 * Scripts a player sequence. Five seconds after Awake, putbomb() walks the player to put, where
 * waitput() stops it, spawns a bomb and then clears isleave. waitrelay() runs when the player's
 * animator shows dead, and 2 s later it revives the player, sets ismove and queues WuDi(), a 2.5 s
 * span with iswudi true and bar and image shown. With isleave false and ismove set, move() walks
 * the player to end, and playerdisappear() opens the door, hides the player and shows endcanvas.
 * checkdead() removes Enemy 2 s after explisionforce.baldsum reaches 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class enemytip2 : MonoBehaviour
{
    public GameObject Enemy, player;
    public GameObject image, bomb, bar,door,endcanvas;
    public Transform end, put, putend;
    public float speed, cur;
    public bool isput, isleave,isbegin,ismove;
    /// <summary>
    /// iswudi is read by checkplayerdead(); isinwudi carries the request from waitrelay() to
    /// checkwudi().
    /// </summary>
    public static bool iswudi,isinwudi;
    /// <summary>
    /// iswaitrelay keeps one waitrelay() pending at a time, and isdestory makes checkdead()
    /// schedule destory once.
    /// </summary>
    bool iswaitrelay,isdestory;
    // Start is called before the first frame update

    private void Awake()
    {
        Invoke("delay", 5f);
    }
    void Start()
    {
        endcanvas.SetActive(false);
        // Static fields keep their value across scene loads, so iswudi is cleared here for each
        // new scene.
        iswudi = false;
        cur = 4f;
        isput = true;
        isleave = true;
    }
    void checkplayerdead()
    {
        // A revive is queued only if the dead flag is set, no WuDi span is active,
        // explisionforce.sum is not 2 and no revive is already pending.
        if (player.GetComponent<Animator>().GetBool("dead") && !iswudi&&explisionforce.sum!=2&&!iswaitrelay)
        {
            iswaitrelay = true;
            StartCoroutine(waitrelay());

        }
        
        
    }
    void checkwudi()
    {
        // isinwudi is cleared as WuDi starts, so one WuDi runs per revive.
        if (isinwudi)
        {
            isinwudi = false;
            StartCoroutine(WuDi());
        
        }

    }
    IEnumerator WuDi()
    {
        image.SetActive(true);

        if (transform.eulerAngles == new Vector3(0, 0, 0))
        {
            bar.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);

        }
        else
        {
            bar.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        iswudi = true;
        bar.SetActive(true);
        // iswudi stays true for these 2.5 s, so checkplayerdead() queues no new revive meanwhile.
        yield return new WaitForSeconds(2.5f);
        bar.SetActive(false);
        image.SetActive(false);
        iswudi = false;
        isinwudi = false;

        
    }
    IEnumerator waitrelay()
    {
        yield return new WaitForSeconds(2f);
        iswaitrelay = false;
        // Clearing dead and setting ismove lets move() start the walk to end on the next Update,
        // if isleave is already false.
        player.GetComponent<Animator>().SetBool("dead", false);
        ismove = true;
        
        // iswudi is raised here already, so the frame before WuDi() starts cannot queue another
        // revive.
        iswudi = true;
        isinwudi = true;
    }
    void delay()
    {
        isbegin = true;

    }
    void checkdead()
    {
        if (explisionforce.baldsum == 0 && !isdestory)
        {
            // baldsum starts at -1, so one hit in a run where START.isblue is false brings it to 0
            // and schedules destory, once.
            isdestory = true;
            Invoke("destory", 2f);
        }

    }
    void destory()
    {
        Destroy(Enemy.gameObject);
        // Clearing isleave stops putbomb() and lets move() run once ismove is set.
        isleave = false;

    }
    

    // Update is called once per frame
    void Update()
    {
        checkplayerdead();
        
        checkwudi();
        checkdead();
        move();
        putbomb();


    }
    void check()
    {
        if (explisionforce.sum == 1)
        {
            SceneManager.LoadSceneAsync("START");
        }
    }
    void move()
    {
        if (ismove  && !isleave )
        {
            Debug.Log("arraive");
            player.GetComponent<SpriteRenderer>().flipX = false;
            speed = cur;
            // The step uses a fixed 4 units per second along x and keeps the player's y.
            player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(end.transform.position.x, player.gameObject.transform.position.y), 4f * Time.deltaTime);
            player.gameObject.GetComponent<Animator>().SetFloat("speed", 1f);
            player.gameObject.GetComponent<Animator>().SetBool("dead", false);
            if (Vector2.Distance(player.transform.position, end.transform.position) < 0.75f)
            {
                // playerdisappear() clears ismove before its first yield, so it starts once per
                // arrival.
                StartCoroutine(playerdisappear());
              
                
            }
           

        }
    }
    IEnumerator playerdisappear()
    {
        ismove = false;
        speed = 0;
        if (Enemy) Enemy.SetActive(false);
        player.gameObject.GetComponent<Animator>().SetTrigger("doorin");
        player.gameObject.GetComponent<Animator>().SetFloat("speed", 0f);
        door.GetComponent<Animator>().SetBool("open", true);
        yield return new WaitForSeconds(2f);
        // After 2 s of the door animation the player is hidden and the end canvas is shown.
        player.SetActive(false);
        endcanvas.SetActive(true);
        
    }
    void putbomb()
    {
        // isbegin comes from delay() 5 s after Awake, and isput and isleave start true in Start.
        if(isleave&&isput&&isbegin)
        {

        // Walks at speed, the inspector value until waitput() sets it to 0.
        player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(put.transform.position.x, player.gameObject.transform.position.y), speed*Time.deltaTime);
        player.gameObject.GetComponent<Animator>().SetFloat("speed", 1f);
   
                // Arrival starts waitput() each frame until its first step clears isput, which
                // happens at once unless the player is dead.
                if (Vector2.Distance(player.transform.position, put.transform.position) < 0.5f)
                {
                    StartCoroutine(waitput());
                    
             
                }
            
        }
    }
    void leave()
    {
        if(!isleave&&!ismove)
        {

       
            player.GetComponent<SpriteRenderer>().flipX = true;

                    speed = cur;
                    player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(putend.transform.position.x, player.gameObject.transform.position.y), speed * Time.deltaTime);
                player.gameObject.GetComponent<Animator>().SetFloat("speed", 1f);

                if (Vector2.Distance(player.transform.position, putend.transform.position) < 0.5f)
                    {
                speed = 0;
                player.gameObject.GetComponent<Animator>().SetFloat("speed", 0f);
                    
                }

        }
        
    }
    IEnumerator waitput()
    {
         // If the player is dead on arrival nothing changes, and putbomb() starts this again next
         // frame.
         if(!player.gameObject.GetComponent<Animator>().GetBool("dead"))
        {

       
        speed = 0;
        player.gameObject.GetComponent<Animator>().SetFloat("speed", 0f);
        isput = false;
        yield return new WaitForSeconds(0.25f);
        // The bomb spawns at the player's position 0.25 s after stopping; 1 s later clearing
        // isleave ends putbomb() and allows move().
        Instantiate(bomb, player.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(1f);
        isleave = false;

        }
    }
  

}
