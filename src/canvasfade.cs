/*
 * Fades a full-screen black Image out when the scene starts, and on request fades it back in and
 * then loads the next scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class canvasfade : MonoBehaviour
{
    public Image black;
    public float alpha;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(fadein());
    }

    public void fadeout()
    {
        StartCoroutine(Fadeout());
    }

    IEnumerator fadein()
    {
        alpha = 1;
        while (alpha > 0)
        {
            // Alpha drops by the frame time on each step, so either fade takes about one second.
            alpha -= Time.deltaTime;
            black.color = new Color(0, 0, 0, alpha);
            yield return new WaitForSeconds(0);
        }
    }

    IEnumerator Fadeout()
    {
        alpha = 0;
        while (alpha < 1)
        {
            alpha += Time.deltaTime;
            black.color = new Color(0, 0, 0, alpha);
            yield return new WaitForSeconds(0);
        }
        // Clears checkenemy.isnone before loading the scene at the next build index.
        checkenemy.isnone = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
