/*
 * Once cur passes the time field and scene7display has set iscwtonew, each frame handles the tip
 * canvases. If either blood flag is false, canvas is shown once. It is hidden as soon as
 * START.isneed or START.isnoneed is set. Choosing need while explisionforce.isblood is true shows
 * canvas1 and canvas4 and records an attempt. Choosing noneed shows canvas2 once for 3.5 s. After
 * an attempt, when isblood turns false, the tips are hidden, iscwtonew is cleared and canvas3 is
 * shown once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class scene7tip : MonoBehaviour
{
    public GameObject canvas;
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject canvas3;
    public GameObject image;
    public GameObject image1;
    public GameObject image2;
    public GameObject canvas4;
    public GameObject book;
    private bool isdisplay;
    private bool isattempt;
    private bool isdisplay1;
    private bool isdisplay2;
    public float cur;
    public float time;

    private void Start()
    {
        // The need and noneed statics are reset in Start, so a choice from an earlier load doesn't
        // carry over.
        cur = 0;
        isdisplay2 = true;
        isdisplay1 = true;
        isattempt = false;
        isdisplay = true;
        START.isneed = false;
        START.isnoneed = false;
    }
    private void Update()
    {
        // cur is never reset, so it only delays the first pass. For example, with time = 5 nothing
        // runs for the first five seconds; after that, only iscwtonew gates the branch.
        cur += Time.deltaTime;
        if (cur >= time && scene7display.iscwtonew)
        {
            Debug.Log("sss" + explisionforce.isblood.ToString());
            checkplayer();
            needornoneed();
            needornoneedselect();
            if (isattempt && explisionforce.isblood == false && isdisplay1 == true)
            {
                canvas1.SetActive(false);
                canvas4.SetActive(false);
                // Clearing the shared static stops this branch on later frames. It also ends the
                // per-frame freeze in scene7display.CWmove.
                scene7display.iscwtonew = false;
                StartCoroutine(canvasdelay());
            }            
        }
    }
    IEnumerator canvasdelay()
    {
        // The guard is cleared at once, so the 3.5 s display starts only one time.
        isdisplay1 = false;
        canvas3.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas3.SetActive(false);
    }
    IEnumerator canvasdelay1()
    {
        isdisplay2 = false;
        canvas2.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        canvas2.SetActive(false);
    }
    void checkplayer()
    {
        // The canvas shows if either flag is false. The isdisplay guard keeps it from being
        // re-shown after needornoneed hides it.
        if (!explisionforce.ispeopleblood || !capatin.ispersonblood)
        {
            if (isdisplay == true)
            {
                isdisplay = false;              
                canvas.SetActive(true);
            }
        }
    }
    void needornoneedselect()
    {
        if (START.isneed == true && explisionforce.isblood == true)
        {
            // This runs every frame while isneed and isblood hold, so these canvases stay active
            // until the attempt branch in Update hides them.
            canvas1.SetActive(true);
            canvas4.SetActive(true);
            isattempt = true;
        }
        if (START.isnoneed == true && isdisplay2 == true)
        {            
            StartCoroutine(canvasdelay1());
        }
    }
    void needornoneed()
    {
        if (START.isneed == true || START.isnoneed == true)
        {
            canvas.SetActive(false);
        }
    }
    IEnumerator delay()
    {
        isdisplay = false;
        canvas.SetActive(true);
        yield return new WaitForSeconds(3);
    }
}
