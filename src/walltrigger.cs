/*
 * Sets static issmall true when a player-tagged collider enters this trigger, and false for any
 * other entering collider.
 */
using UnityEngine;

public class walltrigger : MonoBehaviour
{
    public static bool issmall = false;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag=="player")
        {
            issmall = true;
        }
        else
        {
            issmall = false;
        }
    }
}
