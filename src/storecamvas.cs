/*
 * Shows one of three canvases, with the shared object g, for three seconds when START raises cw,
 * cw1 or cw2 while isbegin is set, then hides them and raises the matching istrigger flag for
 * other code to read.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class storecamvas : MonoBehaviour
{
    public GameObject canvas;
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject g;
    public static bool isbegin = false;
    public static bool isdisplay = false;
    public static bool istrigger=false;
    public static bool istrigger1 = false;
    public static bool istrigger2 = false;
    public static bool isclick;
    void Awake()
    {
        isclick = true;
    }

    void Update()
    {
        Debug.Log("cw2" + START.cw2);
        Debug.Log("iii" + isbegin);
        // Flags are checked in the order cw, cw1, cw2, so at most one coroutine starts per frame,
        // and isbegin must be set again elsewhere before the next display.
        if (START.cw && isbegin && isclick)
        {
            StartCoroutine(display());
        }
        else if(START.cw1 && isbegin) { StartCoroutine(display1()); }
        else if(START.cw2 && isbegin) 
        {
            Debug.Log("cw2");
            StartCoroutine(display2());
        }
        
    }
    IEnumerator display()
    {
        // This line runs inside the StartCoroutine call, so the next Update does not start a
        // second copy during the wait.
        isbegin = false;
        canvas.SetActive(true);
        g.SetActive(true);
        yield return new WaitForSeconds(3);
        canvas.SetActive(false);
        g.SetActive(false);
        istrigger = true;
        
    }
    IEnumerator display1()
    {
        isbegin = false;
        canvas1.SetActive(true);
        g.SetActive(true);
        yield return new WaitForSeconds(3);
        canvas1.SetActive(false);
        g.SetActive(false);
        istrigger1 = true;

    }
    IEnumerator display2()
    {
        isbegin = false;
        canvas2.SetActive(true);
        g.SetActive(true);
        yield return new WaitForSeconds(3);
        canvas2.SetActive(false);
        g.SetActive(false);
        istrigger2 = true;

    }
}
