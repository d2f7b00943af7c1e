/*
 * Counts down from 20 seconds on txt while fading the black text in to opaque, then loads the next
 * scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class daojishi : MonoBehaviour
{
    public Text black;
    public float alpha;
    private float time = 20;
    public Text txt;
    private float seconds;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Fadeout());
    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;
        // Casting truncates, so a time of 12.7 shows as 12.
        seconds = (int)time % 60;
        if(time<0.01)
        { 
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        txt.text = "" + seconds;
    }
    IEnumerator Fadeout()
    {
        alpha = 0;
        while (alpha <1)
        {
            // Alpha rises by half the frame time each frame, so it reaches 1 after about 2
            // seconds.
            alpha += Time.deltaTime / 2;
            black.color = new Color(0.04f, 0.45f, 0.8f, alpha);
            yield return new WaitForSeconds(0);
        }
    }
}
