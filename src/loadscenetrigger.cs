/*
 * Handles the player touching a door. If the door's Animator has open set, it saves through
 * gamemanager and runs wait; if o is set, wait runs only in the scene with build index 33. wait
 * freezes the player, plays its doorin trigger, sets the explisionforce counters to -1, and after
 * two seconds starts canvasfade's fadeout.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadscenetrigger : MonoBehaviour
{
    public GameObject Player;
    Animator ani;
    public AudioSource open;
    private void Start()
    {
        ani = GetComponent<Animator>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player" && ani.GetBool("open"))
        {
            Debug.Log("star"+START.iscold);
            gamemanager.save();

            StartCoroutine("wait");
        }
        if (collision.gameObject.tag == "player" && ani.GetBool("o"))
        {
            if (SceneManager.GetActiveScene().buildIndex == 33)
            {

                StartCoroutine("wait");

            }
        }
    }
    public void sing()
    {
        open.Play();
    }

    IEnumerator wait()
    {

        Player.GetComponent<Animator>().SetFloat("speed", 0);
        // Turning off the player component stops further input while the door sequence runs.
        Player.GetComponent<player>().enabled = false;
 
        yield return new WaitForSeconds(1);
        Player.GetComponent<Animator>().SetTrigger("doorin");
        // The -1 values reset every enemy counter. headattack's scene-7 branch, for example, stays
        // idle until cucumbersum reaches 1 again.
        explisionforce.whalesum = -1;
        explisionforce.capsum = -1;
        explisionforce.cucumbersum = -1;
        explisionforce.baldsum = -1;
        explisionforce.guysum = -1;
        START.isdestory = false;
        yield return new WaitForSeconds(1);


        FindObjectOfType<canvasfade>().fadeout();
        checkenemy.isnone = false;

    }


}
