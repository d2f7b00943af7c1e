/*
 * Runs an intro sequence: 2.5 seconds after Awake, a text and an image fade out over about four
 * seconds. After that, the slide objects appear and the dialog objects switch on one by one, three
 * seconds apart. Awake schedules Begin, which only raises a flag. Update turns that flag into the
 * fade coroutine and watches alpha to start the dialog coroutine. PAUSESEMENU returns to the START
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Halloweenfadein : MonoBehaviour
{
    bool isbegin,isdisplay;
    float alpha;
    public Text txt;
    public Image ige;
    public GameObject[] dialog;
    public GameObject slideimage;
    public GameObject slidetest;
    private void Awake()
    {
        slideimage.SetActive(false);
        slidetest.SetActive(false);
        alpha = 1;
        Invoke("Begin",2.5f);
    }
    void Update()
    {
        // The flag is cleared as the fade starts, so only one fade coroutine runs.
        if (isbegin) {
           isbegin = false;
           StartCoroutine(fadein());
        }
        // Once alpha drops below zero the slide and the dialogs are shown, once.
        if (alpha < 0 && !isdisplay) {
            isdisplay = true;
            slideimage.SetActive(true);
            slidetest.SetActive(true);
            StartCoroutine(display());
        }
    }
    void Begin() {
        isbegin = true;
    }
    IEnumerator fadein() {
        while (alpha > 0) {
            // Alpha falls by a quarter per second of scaled time, so from 1 it passes zero after
            // about four seconds; Update waits for it to drop below zero.
            alpha -= Time.deltaTime / 4;
            txt.color = new Color(0.9f, 0.275f, 0.1f, alpha);
            ige.color = new Color(1f, 1f, 1f, alpha);
            yield return new WaitForSeconds(0);
        }
    }
    IEnumerator display() {
       for (int i = 0; i < dialog.Length; i++) {
         dialog[i].gameObject.SetActive(true);
         yield return new WaitForSeconds(3f);
       }
    }
    public void PAUSESEMENU()
    {
        CameraShake.isshakeCamera = false;
        SceneManager.LoadScene("START");
        Time.timeScale = 1;
    }
}
