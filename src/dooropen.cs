/*
 * When an object tagged "player" enters, it disables a's switchscene and sets the door's "o"
 * animator bool.
 */
using UnityEngine;

public class dooropen : MonoBehaviour
{
    public GameObject door;
    public GameObject a;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player")
        { a.GetComponent<switchscene>().enabled = false;
            door.GetComponent<Animator>().SetBool("o", true); }
    }
}
