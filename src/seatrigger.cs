/*
 * Sets explisionforce.sum to 2 whenever a player-tagged collider enters the trigger.
 */
using UnityEngine;

public class seatrigger : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "player")
        {
            explisionforce.sum = 2;

        }
    }
    
}
