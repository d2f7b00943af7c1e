/*
 * When the player enters this trigger, it resets explisionforce.sum to 0 and opens the door. After
 * two one-second waits, covering the door and the player's doorin animation, it loads the scene
 * named private2 asynchronously and sets isload.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class loadscenetrigger2 : MonoBehaviour
{
    public GameObject player;
    Animator ani;
    public static bool isload = false;
    private void Start()
    {
        ani = GetComponent<Animator>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player")
        {
            explisionforce.sum = 0;
            StartCoroutine("wait");
        }
    }

    IEnumerator wait()
    {


        ani.SetBool("open", true);
        yield return new WaitForSeconds(1);
        player.GetComponent<Animator>().SetTrigger("doorin");


        yield return new WaitForSeconds(1);
        SceneManager.LoadSceneAsync("private2");

        // isload is set as soon as the load starts, not when it finishes.
        isload = true;


    }


}
