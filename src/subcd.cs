/*
 * When an object tagged "player" enters this trigger, plays the sound, sets player.movespeed to 8
 * and destroys itself.
 */
using UnityEngine;

public class subcd : MonoBehaviour
{

    public AudioSource trigger;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player")
        {
            trigger.Play();
            player.movespeed = 8.0f;
           
            Destroy(gameObject);
        }


    }


}
