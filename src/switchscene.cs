/*
 * Runs a timed opening sequence through boolean flags that Update polls every frame. Captions
 * canvas, canvas1 and canvas2 show for four seconds each. The ship then sails to a, b's animator
 * opens, and A, B and C walk to b and fade. Once A arrives, canvas3 and canvas4 play, then D walks
 * over, the ship, D, snail, ancor and key fade out, and the camera switches to the player. A final
 * caption enables the controls, while canvas6 shows once whenever bombintosea.isappear becomes
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class switchscene : MonoBehaviour
{
    public GameObject canvas;
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject canvas3;
    public GameObject canvas4;
    public GameObject ship;
    public GameObject Player;
    public GameObject camera;
    public GameObject canvas5;
    public GameObject canvas6;
    public GameObject nodynamtic;
    /// <summary>
    /// isdisplay, isdisplay2, isdisplay4 and isdisplay6 are set before their coroutine's first
    /// wait, so the per-frame checks start each coroutine once; isdisplay1, isbegin, isreremove and
    /// isdisplay3 mark stages reached.
    /// </summary>
    private bool isdisplay;
    private bool isdisplay1;
    private bool isdisplay2;
    private bool isdisplay3;
    private bool isdisplay4;
    private bool iscontinue;
    private bool isbegin;
    private bool isreremove;
    private bool isdisplay6;
    public Transform a;
    public Transform b;
    public float speed;
    public float npcspeed;
    /// <summary>
    /// alpha is shared by A, B and C, and alpha1 by ship, D, snail, ancor and key, so each group
    /// fades together.
    /// </summary>
    public float alpha;
    public float alpha1;
    public GameObject A;
    public GameObject B;
    public GameObject C;
    public GameObject D;
    public GameObject snail;
    public GameObject ancor;
    public GameObject key;

    public GameObject joystick;
    public GameObject button;

    public GameObject effect;
    // Start is called before the first frame update
    void Start()
    {
        // Clears the static flag so a leftover true value does not make Display1 show canvas6 at
        // once.
        bombintosea.isappear = false;
        alpha = 1;
        alpha1 = 1;
        isbegin = false;
        iscontinue = true;
        isdisplay = false;
        isdisplay1 = false;
        isdisplay2 = false;
        isdisplay3 = false;
        isdisplay4 = false;
        isreremove = false;
        joystick.SetActive(false);
        button.SetActive(false);
        effect.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        move();
        remove();
        Display();
        Display1();
        if (!isdisplay)
        {
            StartCoroutine(delay());
        }
    }

    IEnumerator fadein(GameObject a)
    {
        // The color is written only here, at start, with the current shared alpha. The visible
        // fade comes from move starting a new copy every frame the character stays within range,
        // and every running copy keeps lowering the same alpha.
        a.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        while (alpha > 0f)
        {
            // At half of deltaTime per frame, one copy alone takes about two seconds to go from 1
            // to 0.
            alpha -= Time.deltaTime / 2;

            yield return new WaitForSeconds(0);
        }
    }

    IEnumerator fadein1(GameObject a)
    {
        a.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha1);
        while (alpha1 > 0f)
        {
            alpha1 -= Time.deltaTime / 2;

            yield return new WaitForSeconds(0);
        }
        // The loop ends with alpha1 at or below zero, however large the last step, so the object
        // is hidden.
        if(alpha1 <= 0f)
        {
            // Only this variant deactivates its object; fadein leaves A, B and C active.
            a.SetActive(false);
        }

    }
    IEnumerator delay()
    {
        isdisplay = true;
        canvas.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas.SetActive(false);
        canvas1.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas1.SetActive(false);
        canvas2.SetActive(true);
        yield return new WaitForSeconds(4);
        canvas2.SetActive(false);

     
        // Reached after twelve seconds of captions, which lets move start sailing the ship.
        isdisplay1 = true;
    }

    IEnumerator delay1()
    {
        isdisplay2 = true;
        canvas3.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas3.SetActive(false);
        canvas4.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas4.SetActive(false);
        isreremove = true;
    }

    IEnumerator delay2()
    {
        isdisplay4 = true;
        canvas5.SetActive(true);
        yield return new WaitForSeconds(4);
        canvas5.SetActive(false);
       // The joystick is shown unless isnodynamic is set and isdynamic is not; with neither flag
       // set, the else branch also picks the joystick.
       if(START.isdynamic)
        {
            joystick.SetActive(true);
        }
       else if(START.isnodynamic)
        {
            nodynamtic.SetActive(true);

        }
        else
        {
            joystick.SetActive(true);
        }
        button.SetActive(true);
    }

    IEnumerator delay3()
    {
        isdisplay6 = true;
        canvas6.SetActive(true);
        yield return new WaitForSeconds(4);
        canvas6.SetActive(false);
    }
    void move()
    {
        if (isdisplay1)
        {
           
            snail.gameObject.GetComponent<Animator>().SetBool("wind", true);
            effect.gameObject.SetActive(true);
            // Only x moves toward a; y is kept, and z becomes 0 because the two-argument Vector3
            // sets z to zero.
            ship.transform.position = Vector3.MoveTowards(ship.transform.position, new Vector3(a.position.x, ship.transform.position.y), speed*Time.deltaTime);

            // Distance is measured in full 3D, so a's y and z must also lie near the ship for this
            // branch to run.
            if (Vector3.Distance(ship.transform.position, a.position) < 0.5f)
            {
                snail.gameObject.GetComponent<Animator>().SetBool("wind", false);
                // isdisplay1 stays true, so zeroing speed is what keeps the ship still on later
                // frames.
                speed = 0;
                effect.SetActive(false);
                b.gameObject.GetComponent<Animator>().SetBool("open", true);
                // A, B and C walk at 3 units per second toward b's x at their own height and stop
                // within 1 unit; only A's arrival sets isbegin.
                if (Vector3.Distance(A.transform.position, b.position) < 1)
                {
                    A.gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                    isbegin = true;
                    StartCoroutine(fadein(A));
                }
                else
                {
                    A.transform.position = Vector3.MoveTowards(A.transform.position, new Vector3(b.position.x, A.transform.position.y), 3 * Time.deltaTime);
                    A.gameObject.GetComponent<Animator>().SetFloat("speed", 1);
                }

                if (Vector3.Distance(B.transform.position, b.position) < 1)
                {
                    B.gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                    StartCoroutine(fadein(B));
                }
                else
                {
                    B.transform.position = Vector3.MoveTowards(B.transform.position, new Vector3(b.position.x, B.transform.position.y), 3 * Time.deltaTime);
                    B.gameObject.GetComponent<Animator>().SetFloat("speed", 1);
                }

                if (Vector3.Distance(C.transform.position, b.position) < 1)
                {
                    C.gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                    StartCoroutine(fadein(C));
                }
                else
                {
                    C.transform.position = Vector3.MoveTowards(C.transform.position, new Vector3(b.position.x, C.transform.position.y), 3 * Time.deltaTime);
                    C.gameObject.GetComponent<Animator>().SetFloat("speed", 1);
                }
                if (isreremove)
                {
                    // Runs only after canvas3 and canvas4 have played.
                    if (Vector3.Distance(D.transform.position, b.position) < 1)
                    {
                        D.gameObject.GetComponent<Animator>().SetFloat("speed", 0);
                        StartCoroutine(fadein1(ship));
                        StartCoroutine(fadein1(D));
                        b.gameObject.GetComponent<Animator>().SetBool("open", false);

                        StartCoroutine(fadein1(snail));
                        StartCoroutine(fadein1(ancor));
                        StartCoroutine(fadein1(key));
                        camera.GetComponent<shipcamerafollow>().enabled = false;
                        camera.GetComponent<playercamerafollow>().enabled = true;
                        isdisplay3 = true;
                    }
                    else
                    {
                        D.transform.position = Vector3.MoveTowards(D.transform.position, new Vector3(b.position.x, D.transform.position.y), 3 * Time.deltaTime);
                        D.gameObject.GetComponent<Animator>().SetFloat("speed", 1);
                        D.gameObject.GetComponent<SpriteRenderer>().flipX = false;
                    }

                }
            }
        }
    }

    void remove()
    {
        if(isbegin)
        {
            // delay1 sets isdisplay2 immediately, so later frames with isbegin true do not restart
            // it.
            if(!isdisplay2)
            {
                StartCoroutine(delay1());
            }
        }
    }
    void Display()
    {
        if(isdisplay3)
        {
            if (!isdisplay4)
            {
                StartCoroutine(delay2());
            }

        }
    }

    void Display1()
    {
        if(bombintosea.isappear)
        {
            if(!isdisplay6)
            {
                StartCoroutine(delay3());
            }
        }
    }
}
