/*
 * Hides enemy objects by tag while START.isdestory is set, choosing the tags from the active
 * scene's name on every frame. Each scene name maps to a fixed set of tags, from a single tag in
 * scene2 to all five in scene6 and borm; scenes not named here are left untouched.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gua : MonoBehaviour
{
    /// <summary>
    /// Runs every frame while the component is enabled, so an object that becomes active again
    /// while the flag is still true is hidden on the next frame.
    /// </summary>
    void Update()
    {

        // FindGameObjectWithTag returns null once no active object has the tag, as on the frames
        // after the scene's enemies were hidden, so a missing one is skipped.
        if (START.isdestory)
        {
            if (SceneManager.GetActiveScene().name == "scene1")
            {
                // FindGameObjectWithTag returns one object per call, so when several objects share
                // a tag, only one is hidden per frame. Hidden objects are no longer found, so the
                // rest follow on later frames; three bald objects take three frames.
                GameObject.FindGameObjectWithTag("bald")?.SetActive(false);
                GameObject.FindGameObjectWithTag("capatin")?.SetActive(false);
            }
        }

        if (START.isdestory)
        {
            if (SceneManager.GetActiveScene().name == "scene2")
            {
                GameObject.FindGameObjectWithTag("cucumber")?.SetActive(false);
            }
        }

        if (START.isdestory)
        {
            if (SceneManager.GetActiveScene().name == "scene3")
            {
                GameObject.FindGameObjectWithTag("whale")?.SetActive(false);
            }
        }
        if (START.isdestory)
        {
            if (SceneManager.GetActiveScene().name == "scene4")
            {
                GameObject.FindGameObjectWithTag("guy")?.SetActive(false);
            }
        }
        if (START.isdestory)
        {
            if (SceneManager.GetActiveScene().name == "scene5")
            {
                GameObject.FindGameObjectWithTag("bald")?.SetActive(false);
                GameObject.FindGameObjectWithTag("cucumber")?.SetActive(false);
            }
        }
        if (START.isdestory)
        {
            if (SceneManager.GetActiveScene().name == "scene6")
            {

                GameObject.FindGameObjectWithTag("bald")?.SetActive(false);
                GameObject.FindGameObjectWithTag("capatin")?.SetActive(false);
                GameObject.FindGameObjectWithTag("cucumber")?.SetActive(false);
                GameObject.FindGameObjectWithTag("guy")?.SetActive(false);
                GameObject.FindGameObjectWithTag("whale")?.SetActive(false);
            }
        }
        if (START.isdestory)
        {
            if (SceneManager.GetActiveScene().name == "scene7")
            {
                GameObject.FindGameObjectWithTag("capatin")?.SetActive(false);
            }
        }
        if (START.isdestory)
        {
            if (SceneManager.GetActiveScene().name == "scene8")
            {
                GameObject.FindGameObjectWithTag("capatin")?.SetActive(false);
                GameObject.FindGameObjectWithTag("cucumber")?.SetActive(false);
                GameObject.FindGameObjectWithTag("guy")?.SetActive(false);
            }
        }
        if (START.isdestory)
        {
            if (SceneManager.GetActiveScene().name == "scene9")
            {
                GameObject.FindGameObjectWithTag("cucumber")?.SetActive(false);
                GameObject.FindGameObjectWithTag("guy")?.SetActive(false);
                GameObject.FindGameObjectWithTag("whale")?.SetActive(false);
            }
        }
        if (START.isdestory)
        {
            // borm is matched by scene name like the others and hides the same five tags as
            // scene6.
            if (SceneManager.GetActiveScene().name == "borm")
            {
                GameObject.FindGameObjectWithTag("bald")?.SetActive(false);
                GameObject.FindGameObjectWithTag("capatin")?.SetActive(false);
                GameObject.FindGameObjectWithTag("cucumber")?.SetActive(false);
                GameObject.FindGameObjectWithTag("guy")?.SetActive(false);
                GameObject.FindGameObjectWithTag("whale")?.SetActive(false);
            }
        }

    }
}
