/*
 * Runs a scripted cutscene that Update drives through flags and two coroutines. At first the
 * monsters a, b and c walk toward the x of markers A, B and C, while delay shows the first three
 * subtitle canvases for 4 seconds each. At 8 seconds delay sets isremove, and move then turns the
 * monsters toward the door, where each one stops and fades. When b reaches the door, remove starts
 * delay1, which times music, door, camera and boss animations against the remaining canvases and
 * finally enables the joy or nodynamtic control object according to the START flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class win : MonoBehaviour
{
    //播放一句话结束之后销毁自身，然后播放下一句话，最后播放一段之后切换场景
    public GameObject canvas;
    /// <summary>
    /// The canvases are subtitle panels that the coroutines switch on and off one after another, so
    /// that one panel shows at a time.
    /// </summary>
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
    public GameObject canvas13;

    /// <summary>
    /// isdisplay and isdisplay1 are set at the start of delay and delay1, so Update starts each
    /// coroutine only once.
    /// </summary>
    public bool isdisplay;
    /// <summary>
    /// isremove switches Update's walk toward A/B/C off and move's walk toward the door on.
    /// </summary>
    public bool isremove;
    /// <summary>
    /// isbecomeblack is set only when b reaches the door, and it is what makes remove start delay1.
    /// </summary>
    public bool isbecomeblack;
    public bool isdisplay1;
    public bool isappear;
    public static bool isclose;//控制boss延迟出来

    public GameObject a;//怪兽1 跑出来就暗下去
    public GameObject b;//小怪兽2 跑出来就暗下去并发特效 bgm切换为进攻bgm
    public GameObject c;//小怪兽3 跑出来就暗下去
    public GameObject d;//boss 小怪兽2进来之后再出现，并触发一系统剧情

    public GameObject e;

   
    public GameObject Player;
    
    public GameObject joy;//可走动的id
    public GameObject nodynamtic;//不可走动的id

    public Transform A;
    public Transform B;
    public Transform C;
    public Transform door;
    public Transform camera;
    


    /// <summary>
    /// alpha is one value shared by the fades of a, b and c, so all three fade together. alpha1
    /// drives e's fade-in and alpha2 drives fadeout1.
    /// </summary>
    public float alpha ;//透明状态（1不透明，0透明）
    public float alpha1;
    public float alpha2;
   
    public AudioSource open;
    public AudioSource bgm1;
    public AudioSource bgm2;
    public AudioSource bgm3;

    void Start()
    {
       isclose = false;
        isappear = false;

        // The boss camera follow stays off until delay1 turns it on.
        camera.GetComponent<bosscamerafollow>().enabled = false;
        
        alpha = 1;
        alpha2= 1;
        alpha1 = 0;
        isbecomeblack = false;
        isremove = false;
        isdisplay = false;
        isdisplay1 = false;
        
    }


    //渐变
    //人物到门口后渐变消失
    IEnumerator fadein(GameObject a)
    {
        // The colour is written once per call from the current alpha, so the sprite keeps changing
        // only because move starts fadein again on each frame that the monster is near the door.
        a.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        while (alpha > 0)
        {
            // At 60 fps deltaTime is about 0.0167, so alpha drops by about 0.0083 per frame and
            // reaches 0 from 1 in about 2 seconds.
            alpha -= Time.deltaTime / 2;
            // A zero wait resumes the coroutine on a later frame, so the loop runs about once per
            // frame.
            yield return new WaitForSeconds(0f);
        }
    }

    IEnumerator fadeout1(GameObject a)
    {
        a.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha2);
        while (alpha2 > 0)
        {
            alpha2 -= Time.deltaTime / 2;
            yield return new WaitForSeconds(0f);
        }
    }

    IEnumerator fadeout(GameObject a)
    {
        while (alpha1 < 1)
        {
            // Unlike fadein, this writes the colour on every step, so e goes from transparent to
            // opaque in about 2 seconds.
            alpha1 += Time.deltaTime / 2;
            a.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha1);
            yield return new WaitForSeconds(0f);
        }
        if(alpha1>=1)
        {
            // Update already cleared isappear when it started this fade; it stays clear.
            isappear = false;
        }
        
    }

    //移动方法

    void Update()
    {
        // isappear starts one fadeout coroutine on e and is cleared at once.
        if(isappear)
        {
            isappear = false;
            StartCoroutine(fadeout(e));
        }

        move();
        remove();





        // delay sets isdisplay before its first yield, so this check fails on every later frame.
        if (!isdisplay)
        {
            StartCoroutine(delay());
        }
        

        if (isremove == false)
        {
            // Only x is aimed at, since each monster keeps its own y, at 3 units per second.
            a.transform.position = Vector3.MoveTowards(a.transform.position, new Vector2(A.position.x, a.transform.position.y), 3f * Time.deltaTime);
            b.transform.position = Vector3.MoveTowards(b.transform.position, new Vector2(B.position.x, b.transform.position.y), 3f * Time.deltaTime);
            c.transform.position = Vector3.MoveTowards(c.transform.position, new Vector2(C.position.x, c.transform.position.y), 3f * Time.deltaTime);
            // Speed is set to 1 every frame and then overwritten with 0 below once the monster is
            // within 0.5 of its marker, so the Animator sees the last value.
            a.GetComponent<Animator>().SetFloat("speed", 1);
            b.GetComponent<Animator>().SetFloat("speed", 1);
            c.GetComponent<Animator>().SetFloat("speed", 1);

            if (Vector2.Distance(a.transform.position, A.position) < 0.5f)
            {
                a.GetComponent<Animator>().SetFloat("speed", 0);
            }


            if (Vector2.Distance(b.transform.position, B.position) < 0.5f)
            {
                b.GetComponent<Animator>().SetFloat("speed", 0);

            }

            if (Vector2.Distance(c.transform.position, C.position) < 0.5f)
            {
                c.GetComponent<Animator>().SetFloat("speed", 0);



            }
        }

    }

   //怪兽出动

    IEnumerator delay()
    {
        isdisplay = true;
        canvas.SetActive(true);
        // canvas is shown for 4 seconds, then canvas1 for 4 seconds, so isremove turns on 8
        // seconds after the scene starts.
        yield return new WaitForSeconds(4f);
        canvas.SetActive(false);
        canvas1.SetActive(true);
        yield return new WaitForSeconds(4f);

        canvas1.SetActive(false);
        isremove = true;
        canvas2.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas2.SetActive(false);


       
    }

    //小怪兽走
    void move()
    {
       
        if (isremove)
        {
            // flipX turns all three sprites around before they walk back toward the door.
            a.gameObject.GetComponent<SpriteRenderer>().flipX = true;
            b.gameObject.GetComponent<SpriteRenderer>().flipX = true;
            c.gameObject.GetComponent<SpriteRenderer>().flipX = true;
            a.transform.position = Vector3.MoveTowards(a.transform.position, new Vector2(door.position.x, a.transform.position.y), 3f * Time.deltaTime);
            b.transform.position = Vector3.MoveTowards(b.transform.position, new Vector2(door.position.x, b.transform.position.y), 3f * Time.deltaTime);
            c.transform.position = Vector3.MoveTowards(c.transform.position, new Vector2(door.position.x, c.transform.position.y), 3f * Time.deltaTime);
            a.GetComponent<Animator>().SetFloat("speed", 1);
            b.GetComponent<Animator>().SetFloat("speed", 1);
            c.GetComponent<Animator>().SetFloat("speed", 1);
            // The check runs on every frame while the monster is within 1 unit, so the door is
            // told to open and a new fadein starts on each such frame.
            if (Vector2.Distance(a.transform.position, door.position) < 1f)
            {

                door.GetComponent<Animator>().SetBool("open", true);
                a.GetComponent<Animator>().SetFloat("speed", 0);
                StartCoroutine(fadein(a));
            }

            if (Vector2.Distance(b.transform.position, door.position) < 1f)
            {
                door.GetComponent<Animator>().SetBool("open", true);
                b.GetComponent<Animator>().SetFloat("speed", 0);

                StartCoroutine(fadein(b));
                // Only b's arrival sets isbecomeblack, so the story goes on whether or not a and c
                // have reached the door.
                isbecomeblack = true;
                isremove = true;
            }

            if (Vector2.Distance(c.transform.position, door.position) < 1f)
            {
                door.GetComponent<Animator>().SetBool("open", true);
                c.GetComponent<Animator>().SetFloat("speed", 0);
                StartCoroutine(fadein(c));

            }
        }



    }

    //怪兽退场
    void remove()
    {
        if(isbecomeblack)
        {
            // isdisplay1 keeps remove from starting delay1 a second time.
            if(!isdisplay1)
            StartCoroutine(delay1());
        }
       
    }
    //execute scene
    IEnumerator delay1()
    {
        isdisplay1 = true;
        yield return new WaitForSeconds(1f);
        canvas3.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas3.SetActive(false);
        // isclose is static, so other scripts can read it once this point is reached.
        isclose = true;
        bgm1.Play();
        bgm3.Play();
        door.GetComponent<Animator>().SetBool("open", false);
        yield return new WaitForSeconds(1f);
        // The flash bool stays on for the 4 seconds that canvas4 is shown, then it is reset.
        d.gameObject.GetComponent<Animator>().SetBool("flash", true);
        canvas4.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas4.SetActive(false);
        d.gameObject.GetComponent<Animator>().SetBool("flash", false);
        yield return new WaitForSeconds(1f);
        bgm1.Stop();
        bgm2.Play();
        camera.GetComponent<Animator>().SetBool("small", true);
        camera.GetComponent<bosscamerafollow>().enabled = true;
        
        // The next Update sees isappear, clears it and starts fadeout on e.
        isappear = true;

        canvas5.SetActive(true);
        yield return new WaitForSeconds(3f);
        canvas5.SetActive(false);
        // The follow script is off for 1 second and then back on, while the small camera animation
        // is reset.
        camera.GetComponent<bosscamerafollow>().enabled = false;
        yield return new WaitForSeconds(1f);
        camera.GetComponent<bosscamerafollow>().enabled = true;
        camera.GetComponent<Animator>().SetBool("small", false);
        // The static bounds are set to the same point, (2, -3), for both max and min.
        bosscamerafollow._max.x = 2f;
        bosscamerafollow._max.y = -3f;
        bosscamerafollow._min.x = 2f;
        bosscamerafollow._min.y = -3f;

        yield return new WaitForSeconds(1f);


        //把boss变亮
       
        d.gameObject.GetComponent<Animator>().SetBool("BRIGHT", true);
        // canvas11 and then canvas6 to canvas10 each show for 4 seconds, 24 seconds in all.
        canvas11.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas11.SetActive(false);
        //boss开始对话
        canvas6.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas6.SetActive(false);
        canvas7.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas7.SetActive(false);
        canvas8.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas8.SetActive(false);
        canvas9.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas9.SetActive(false);
        canvas10.SetActive(true);
        yield return new WaitForSeconds(4f);
        canvas10.SetActive(false);

       
       
        door.gameObject.GetComponent<Animator>().SetBool("o", true);
        yield return new WaitForSeconds(1f);
        bgm2.Stop();
        // e is switched off after bgm2 stops, which hides what fadeout had made visible.
        e.SetActive(false);
        canvas12.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        canvas12.SetActive(false);
        yield return new WaitForSeconds(1f);
        canvas13.SetActive(true);
        
       
        // The START flags choose which control object to turn on. joy is the default when neither
        // flag is set, so exactly one of the two objects is switched on here.
        if (START.isdynamic)
        {
            joy.SetActive(true);
        }
        else if(START.isnodynamic)
        {
            nodynamtic.SetActive(true);
        }
        else
        {
            joy.SetActive(true);
        }

       



    }
}
