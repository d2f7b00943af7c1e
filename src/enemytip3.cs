/*
 * Shows pause, pausemenu and save in a timed order and then walks the player to end. displaydelay
 * fires 2 s after Awake, and canvasdisplay() starts delaydisplay, which shows pause, adds
 * pausemenu at 5 s and save at 7 s, and hides all three at 10 s. delay fires at 15 s and turns on
 * move(), which steps toward end's x every frame at speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemytip3 : MonoBehaviour
{
    bool isbegin,isdisplay;
    public GameObject player, pause, save,pausemenu;
    public Transform end;
    public float speed;
    void delay()
    {
        isbegin = true;

    }
    void displaydelay()
    {
        isdisplay = true;

    }
    private void Awake()
    {
        Invoke("delay", 15f);
        Invoke("displaydelay", 2f);
    }
    // Update is called once per frame
    void Update()
    {
        move();
        canvasdisplay();
    }
    void canvasdisplay()
    {
        if(isdisplay)
        {
            // delaydisplay clears isdisplay on its first step, so it is started once.
            StartCoroutine("delaydisplay");
        }

    }
    IEnumerator delaydisplay()
    {
        isdisplay = false;
        pause.SetActive(true);
        yield return new WaitForSeconds(5f);
        pausemenu.SetActive(true);
        yield return new WaitForSeconds(2f);
        save.SetActive(true);
        yield return new WaitForSeconds(3f);
        pausemenu.SetActive(false);
        pause.SetActive(false);
        save.SetActive(false);
    }
    void move()
    {
         if(isbegin)
        {
            player.gameObject.transform.position = Vector2.MoveTowards(player.transform.position, new Vector2(end.transform.position.x, player.gameObject.transform.position.y), speed * Time.deltaTime);
            player.gameObject.GetComponent<Animator>().SetBool("run", true);
            player.gameObject.GetComponent<Animator>().SetBool("idle", false);
            // Within 0.75 units of end's x the animator switches to idle and speed becomes 9,
            // while move() keeps stepping each frame.
            if (Vector2.Distance(player.transform.position, new Vector2(end.transform.position.x, player.gameObject.transform.position.y)) < 0.75f)
            {
                
                speed = 9;

                player.gameObject.GetComponent<Animator>().SetBool("run", false);
                player.gameObject.GetComponent<Animator>().SetBool("idle", true);

            }
      }
        
    }

}
