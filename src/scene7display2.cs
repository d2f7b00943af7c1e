/*
 * Runs two caption sequences for a scene where neither START.isblue nor START.isstar is set. While
 * both are false, it shows canvas for 3.5 seconds and then leaves canvas1 up. When START.isnogoon
 * becomes true, it hides canvas1 and shows canvas2, then canvas3 with image, for 3.5 seconds each.
 * If either flag is true, check deactivates this GameObject. Start clears START.isnogoon, so the
 * second sequence waits for it to be set after this object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scene7display2 : MonoBehaviour
{
    public GameObject canvas;
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject canvas3;
    public GameObject image;
    private bool isdisplay;
    private bool isdisplay1;
    // Start is called before the first frame update
    void Start()
    {
        START.isnogoon = false;
        isdisplay1 = false;
        gameObject.SetActive(true);
        isdisplay = false;

    }

    // Update is called once per frame
    void Update()
    {
        check();
        if(START.isnogoon==true){
            canvas1.SetActive(false);
            if(isdisplay1==false){
                StartCoroutine(delay1());
            }
        }
    }
    void check(){
        if(START.isblue==false&&START.isstar==false){
          if(isdisplay==false){
                StartCoroutine(delay());
            }  
        }else{
            gameObject.SetActive(false);
            
        }
    }
    IEnumerator delay(){
        isdisplay = true;
        canvas.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas.SetActive(false);
        canvas1.SetActive(true);
    }
    IEnumerator delay1(){
        isdisplay1 = true;
        canvas2.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas2.SetActive(false);
        canvas3.SetActive(true);
        image.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas3.SetActive(false);
        image.SetActive(false);
    }
}
