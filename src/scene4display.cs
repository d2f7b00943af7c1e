/*
 * Shows the given canvas for 3 seconds the first time START.isblue is true; isdisplay is cleared
 * as soon as the coroutine starts, so it runs only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scene4display : MonoBehaviour
{
    public GameObject canvas;
    private bool isdisplay;
    void Start()
    {
        isdisplay = true;
    }

    // Update is called once per frame
    void Update()
    {   
        check();
       Debug.Log("iisss"+START.isconfirm);
    }
    void check(){
        if(START.isblue==true&&isdisplay){
            StartCoroutine(display());
        }
    }
    IEnumerator display(){
        isdisplay = false;
        canvas.SetActive(true);
        yield return new WaitForSeconds(3f);
        canvas.SetActive(false);
    }
}
