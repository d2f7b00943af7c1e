/*
 * Fades the Text black in and out while keeping a fixed orange colour. Start fades alpha from 1 to
 * 0 over about 2 s, and the public fadeout() fades it from 0 to 1 and then sets checkenemy.isnone
 * to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fontfade : MonoBehaviour
{
    public Text black;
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

            // Alpha changes by deltaTime / 2 per frame, so a full fade takes about 2 s.
            alpha -= Time.deltaTime / 2;
            black.color = new Color(1f, 0.4f, 0f,alpha);
            // Waiting 0 seconds resumes on a later frame, so the loop steps once per frame.
            yield return new WaitForSeconds(0f);

        }
    }
    IEnumerator Fadeout()
    {
        alpha = 0f;
        while (alpha < 1)
        {

            alpha += Time.deltaTime / 2;
            black.color = new Color(1f, 0.4f, 0f, alpha);
            yield return new WaitForSeconds(0f);

        }
        checkenemy.isnone = false;
    }

}
