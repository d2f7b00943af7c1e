/*
 * A pickup that, when the player touches it and explisionforce.sum is not -1, plays a sound,
 * lowers sum and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class addblood : MonoBehaviour
{
    public AudioSource trigger;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player" && explisionforce.sum!=-1) {
            trigger.Play();
            explisionforce.sum--;
            Destroy(gameObject);
        }
    }
}
