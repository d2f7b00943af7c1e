/*
 * On "player" entry, sets csdoor.iscs, which a csdoor instance turns into a five-second canvas,
 * then loads scene7.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class coloregg4 : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag=="player")
        {
            csdoor.iscs=true;
            SceneManager.LoadScene("scene7");            
        }
    }
}
