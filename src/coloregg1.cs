/*
 * Shows a dialog while a "player"-tagged object is inside the trigger: dialog in build index 7,
 * dialog1 in build index 9; leaving the trigger hides the same one, and other scenes do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class coloregg1 : MonoBehaviour
{
    public GameObject dialog;
    public GameObject dialog1;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag=="player" )
        {
            if(SceneManager.GetActiveScene().buildIndex==7)
            {     
                Debug.Log("2222");
                dialog.SetActive(true);
            }
        }
        // Separate check from the one above; only one of the two index tests can match in a scene.
        if(collision.gameObject.tag=="player" )
        {
            if(SceneManager.GetActiveScene().buildIndex==9)
            {       
                Debug.Log("2222");
                dialog1.SetActive(true);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject.tag=="player" )
        {
            if(SceneManager.GetActiveScene().buildIndex==7)
            {     
                Debug.Log("2222");
                dialog.SetActive(false);
            }
        }
        // Mirrors the enter handler, so each dialog is hidden by the exit matching its show.
        if(collision.gameObject.tag=="player" )
        {
            if(SceneManager.GetActiveScene().buildIndex==9)
            {       
                Debug.Log("2222");
                dialog1.SetActive(false);
            }
        }
    }
}
