/*
 * Scripts a cutscene walk for the player object. leave() walks it toward putend until destory,
 * invoked 2 s after explisionforce.baldsum reaches 0 or more, removes Enemy and sets isleave.
 * Then, after the 5-second isbegin delay, putbomb walks it to put, where waitput spawns a bomb and
 * one second later clears isleave. That sends it back toward putend. While checkenemy.isnone holds
 * and isleave is set, move() walks it toward end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy : MonoBehaviour
{
    public GameObject Enemy;
    public GameObject player;
    public GameObject image;
    public GameObject bomb;
    public Transform end;
    public Transform put;
    public Transform putend;
    public float speed;
    public float cur;
    public bool isput;
    public bool isleave;
    public bool isbegin;
    public AudioSource putclip;
    private void Awake()
    {
        Invoke("delay", 5);
    }
    void Start()
    {
        // cur is the walking speed that move and leave copy into speed.
        cur = 4;
    }
    void delay()
    {
        isbegin = true;
    }
    void checkdead()
    {

        // The condition holds on every frame that baldsum is non-negative, so destory is scheduled
        // again each frame.
        if (explisionforce.baldsum >= 0)
        {
            Invoke("destory", 2);
        }
    }
    void destory()
    {
        Destroy(Enemy.gameObject);
        // Setting isleave stops leave() and enables both move() and putbomb().
        isleave = true;
    }
    // Update is called once per frame
    void Update()
    {
        checkdead();
        move();
        putbomb();
        leave();
    }
    void move()
    {
        if (checkenemy.isnone&&isleave)
        {
            if (Vector2.Distance(player.transform.position, end.transform.position) < 0.5f)
            {
                Debug.Log("stop");            
                speed = 0;
                player.gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                return;
            }
            player.GetComponent<SpriteRenderer>().flipX = false;
            speed = cur;
            player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(end.transform.position.x, player.gameObject.transform.position.y), speed * Time.deltaTime);
            player.gameObject.GetComponent<Animator>().SetFloat("speed", 1);
        }
        
    }
    void putbomb()
    {
        if(isleave&&isput&&isbegin)
        {
            player.GetComponent<SpriteRenderer>().flipX = false;
            // putbomb does not set speed; it walks at whatever value move or leave last left
            // there.
            player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(put.transform.position.x, player.gameObject.transform.position.y), speed * Time.deltaTime);
            player.gameObject.GetComponent<Animator>().SetFloat("speed", 1);
            if (Vector2.Distance(player.transform.position, put.transform.position) < 0.5f)
            {
                StartCoroutine(waitput());
            }
        }
    }
    void leave()
    {
        if(!isleave)
        {
            player.GetComponent<SpriteRenderer>().flipX = true;
            speed = cur;
            Debug.Log("lead");
            player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(putend.transform.position.x, player.gameObject.transform.position.y), speed * Time.deltaTime);
            player.gameObject.GetComponent<Animator>().SetFloat("speed", 1);
            if (Vector2.Distance(player.transform.position, putend.transform.position) < 0.5f)
            {             
                speed = 0;
                player.gameObject.GetComponent<Animator>().SetFloat("speed", 0);
            }
        }
    }
    IEnumerator waitput()
    {
        speed = 0;
        player.gameObject.GetComponent<Animator>().SetFloat("speed", 0);
        // isput is cleared before the wait so arrival starts only one waitput.
        isput = false;
        yield return new WaitForSeconds(0.25f);
        image.SetActive(true);
        putclip.Play();
        Instantiate(this.bomb, player.transform.position, Quaternion.identity);
       
        yield return new WaitForSeconds(1);
        // With isleave false, leave() walks the character back toward putend on the next frames.
        isleave = false;
    }
}
