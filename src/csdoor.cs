/*
 * Each frame, a set iscs flag starts display, which shows canvas for five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csdoor : MonoBehaviour
{
    public GameObject canvas;
    public static bool iscs;
    void Update()
    {
        if(iscs)
        {
            StartCoroutine(display());
        }
        
    }
    IEnumerator display()
    {
        // Cleared first so Update does not start another coroutine on the next frame.
        iscs=false;
        canvas.SetActive(true);
        yield return new WaitForSeconds(5);
        canvas.SetActive(false);
    }
    
}
