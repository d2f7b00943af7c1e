/*
 * While START.ispause is set, fades the black image's alpha from 0 to 1 over about 2 seconds, then
 * clears ispause.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class picturefadeout : MonoBehaviour
{
    public Image black;
    public float alpha;

    private void Update()
    {
        if (START.ispause)
        {
            StartCoroutine(Fadeout());
        }
    }


    IEnumerator Fadeout()
    {
        
        alpha = 0f;
        while (alpha < 1)
        {
            alpha += Time.deltaTime / 2f;
            black.color = new Color(1, 1, 1, alpha);
            yield return new WaitForSeconds(0f);
        }
        // Clearing the flag only after alpha reaches 1 ends the trigger in Update once the image
        // is fully opaque.
        START.ispause = false;

    }



}
