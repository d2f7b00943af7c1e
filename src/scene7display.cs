/*
 * Plays two one-shot sequences of timed canvases, driven by static flags polled every frame in
 * Update. When cwmove.isscene7pick and START.isconfirm are both true, five canvases are shown in
 * turn, and the static iscwtonew is then set. From then on, CWmove freezes the object tagged
 * "blue" on each frame. Separately, when checkenemy.isnone and START.isblue hold, canvas5 and
 * canvas6 are shown in turn. Start resets the guards and the shared statics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class scene7display : MonoBehaviour
{
    private void Update()
    {
        Debug.Log("cw" + START.isconfirm.ToString() + cwmove.isscene7pick.ToString());
        display();
        CWmove();
        scene7allnone();
    }

    private bool isdisplay = true;
    void display()
    {
        if (cwmove.isscene7pick && isdisplay && START.isconfirm == true)
        {
            StartCoroutine(displaydelay());
        }
    }
    IEnumerator displaydelay()
    {
        // The guard is cleared before the first wait. Otherwise Update would start another copy of
        // this coroutine on each frame of the 14.5 s run (2.5 × 3 + 3 + 4).
        isdisplay = false;
        canvas.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        canvas.SetActive(false);
        canvas1.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        canvas1.SetActive(false);
        canvas2.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        canvas2.SetActive(false);
        canvas3.SetActive(true);
        yield return new WaitForSeconds(3f);
        canvas3.SetActive(false);
        canvas4.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas4.SetActive(false);
        // scene7tip reads this static and clears it later.
        iscwtonew = true;
    }

    public static bool iscwtonew;
    void CWmove()
    {
        // While the flag stays set, this runs every frame. It keeps cwmove disabled and the
        // animator's speed at 0.
        if (iscwtonew)
        {
            GameObject blue = GameObject.FindGameObjectWithTag("blue");
            blue.GetComponent<cwmove>().enabled = false;
            blue.GetComponent<Animator>().SetFloat("speed", 0);
        }
    }

    public GameObject canvas;
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject canvas3;
    public GameObject canvas4;
    public GameObject canvas5;
    public GameObject canvas6;
    private bool isdisplay1 = true;
    private void Start()
    {
        isdisplay = true;
        isdisplay1 = true;
        // Static fields keep their values across scene loads, so they are reset here.
        iscwtonew = false;
        cwmove.isscene7pick = false;
    }

    void scene7allnone()
    {
        if(checkenemy.isnone && isdisplay1 && START.isblue == true)
        {
            Debug.Log("nonononon");
            StartCoroutine(delay());
        }
    }
    IEnumerator delay()
    {
        // This flag is cleared first for the same reason as isdisplay, so the six-second sequence
        // starts once.
        isdisplay1 = false;
        canvas5.SetActive(true);
        yield return new WaitForSeconds(3);
        canvas5.SetActive(false);
        canvas6.SetActive(true);
        yield return new WaitForSeconds(3);
        canvas6.SetActive(false);         
    }
}
