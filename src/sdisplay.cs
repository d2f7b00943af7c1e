/*
 * On the first frame, disables the player script and plays a timed sequence that shows canvas
 * through canvas12 one at a time, four seconds each except two for the last. After the sixth
 * canvas, Update fades in sprite a and text b; while canvas11 shows, it starts fading c and holds
 * the door's open flag true each frame. Afterwards the door is closed and the player script
 * re-enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class sdisplay : MonoBehaviour
{
    public GameObject canvas;
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject canvas3;
    public GameObject canvas4;
    public GameObject canvas5;
    public GameObject canvas6;
    public GameObject canvas7;
    public GameObject canvas8;
    public GameObject canvas9;
    public GameObject canvas10;
    public GameObject canvas11;
    public GameObject canvas12;
    /// <summary>
    /// Set by delay before its first yield, so display starts delay only once.
    /// </summary>
    private bool isdisplay;
    private bool isfadeout;
    private bool isleave;
    public GameObject a;
    public GameObject c;
    public GameObject door;
    public GameObject player;
    public Text b;
    /// <summary>
    /// alpha and alpha1 rise from 0 for a and b; alpha2 falls from 1 for c.
    /// </summary>
    private float alpha;
    private float alpha1;
    private float alpha2;
    void Start()
    {
        player.GetComponent<player>().enabled = false;
        isfadeout = false;
        alpha = 0;
        alpha1 = 0;
        alpha2=1;
        isdisplay = false;
        isleave = false;
    }
  
    /// <summary>
    /// Each frame advances the shared alpha and sets the colour from it.
    /// </summary>
    private IEnumerator fadeout(GameObject a)
    {
        while (alpha < 1)
        {
            // Half of deltaTime per frame takes about two seconds from 0 to 1; at 60 fps each step
            // adds about 0.0083.
            alpha += Time.deltaTime / 2.0f;
            a.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
            // Waiting zero seconds still resumes on a later frame, so one step per frame.
            yield return new WaitForSeconds(0.0f);
        }
    }
    private IEnumerator fadeout1(Text a)
    {
        while (alpha1 < 1)
        {
            alpha1 += Time.deltaTime / 2.0f;
            a.color = new Color(0.84f, 0.4f, 0.03f, alpha1);
            yield return new WaitForSeconds(0.0f);
        }
    }
    private IEnumerator fadein(GameObject a)
    {
        // The colour is applied once here; the loop below only lowers alpha2.
        a.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha2);
        while (alpha2 > 0)
        {
            alpha2 -= Time.deltaTime / 2.0f;
            yield return new WaitForSeconds(0.0f);
        }
    }
    /// <summary>
    /// Total run: eleven canvases at 4 s reach 44 s, canvas11 adds 4 and canvas12 2, ending at 50
    /// s; the fades begin at 24 s.
    /// </summary>
    private IEnumerator delay()
    {
        isdisplay = true;
        canvas.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas.SetActive(false);
        canvas1.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas1.SetActive(false);
        canvas2.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas2.SetActive(false);
        canvas3.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas3.SetActive(false);
        canvas4.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas4.SetActive(false);
        canvas5.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        // Update starts the two fade coroutines once and clears the flag.
        isfadeout = true;
        canvas5.SetActive(false);
        canvas6.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas6.SetActive(false);
        canvas7.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas7.SetActive(false);
        canvas8.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas8.SetActive(false);
        canvas9.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas9.SetActive(false);
        canvas10.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        canvas10.SetActive(false);
        isleave = true;
        canvas11.SetActive(true);
        yield return new WaitForSeconds(4.0f);
        isleave = false;
        canvas11.SetActive(false);
        // Runs after isleave is cleared, so Update no longer sets open back to true.
        door.gameObject.GetComponent<Animator>().SetBool("open",false);
        canvas12.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        canvas12.SetActive(false);
        player.GetComponent<player>().enabled = true;
    }
    private void Update()
    {
        display();
        if (isfadeout)
        {
            isfadeout = false;
            StartCoroutine(fadeout(a.gameObject));
            StartCoroutine(fadeout1(b));
        }
        // Every frame while isleave holds, another fadein starts on c and open is set again.
        if (isleave)
        {
            StartCoroutine(fadein(c.gameObject));
            door.gameObject.GetComponent<Animator>().SetBool("open", true);
        }
    }
    void display()
    {
        if (!isdisplay)
        {
            StartCoroutine(delay());
        }
    }
}
