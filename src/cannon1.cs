/*
 * Runs a player-operated cannon: a trigger zone around it shows prompts, flags in START open its
 * control UI and turn, zoom or fire it, and it fires bombs from one of two muzzle points while
 * counting down a shared ammunition total. Update polls the START flags every frame, consuming
 * most of them so each press acts once, then refreshes the ammo and hit-point labels. The static
 * fields account, isre, isbegin, isleft and isright are shared with other scripts, which set them
 * directly. When explisionforce.cannon is exactly 0 the cannon scatters five bombs once, fades out
 * and destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class cannon1 : MonoBehaviour
{
    public Transform left, right;
    /// <summary>
    /// Static, so every instance shares these and Awake does not reset them; isbegin keeps the
    /// first-approach prompt from showing again, and isre gates the later prompt and the hiding on
    /// exit.
    /// </summary>
    public static bool isnear, isleft, isright, isbegin, isre;
    public GameObject pointlight1, bomb, pointlight, reduce, reduce1;
    public GameObject canvas,canvas1,canvas2,leftbutton,rightbutton,attackbutton,warnning,camera,up,down,a,b,c,d;
    /// <summary>
    /// Shots left: Awake resets it to 20, instance lowers it by one per shot, and the label shows
    /// it out of 20.
    /// </summary>
    public static int account = 20;
    public float alpha = 1;
    /// <summary>
    /// Guards the one-time bomb scatter on death.
    /// </summary>
    private bool isdead = true;
    public GameObject player;
    public Text txt;
    public Text blood;
    private string input;
    /// <summary>
    /// Runs on each load, restoring the cannon value to 100 and the ammo to 20, and clears
    /// START.isup so Update does not expand the camera straight away.
    /// </summary>
    void Awake()
    {
        explisionforce.cannon = 100f;
        account = 20;
        GetComponent<cannon1>().enabled = true;
        START.isup = false;
    }
    void Start()
    {
            // Facing starts left, so instance fires from the left point until a right turn
            // arrives.
            isleft = true;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // First contact with the player shows reduce1; because isbegin stays set, this happens
        // once.
        if(collision.gameObject.tag == "player" && isbegin == false)
        {
            pointlight1.SetActive(true);
            reduce1.SetActive(true);
            isnear = true;
            isbegin = true;
        }
        // Once the controls have been opened (isre), each later entry shows reduce instead.
        if (collision.gameObject.tag == "player" && isre)
        {
            pointlight1.SetActive(true);
            reduce.SetActive(true);
            isnear = true;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving the zone hides the whole control UI, but only after isre has been set.
        if (collision.gameObject.tag == "player" && isre)
        {
            pointlight1.SetActive(false);
            reduce.SetActive(false);
            canvas.SetActive(false);
            canvas1.SetActive(false);
            canvas2.SetActive(false);
            leftbutton.SetActive(false);
            rightbutton.SetActive(false);
            txt.gameObject.SetActive(false);
            attackbutton.SetActive(false);
            up.gameObject.SetActive(false);
            down.SetActive(false);
            blood.gameObject.SetActive(false);
        }
    }
    void reduce1dis()
    {
        if (START.isok)
        {
            // START.isok is consumed here, swapping the first prompt for the regular one.
            START.isok = false;
            reduce1.SetActive(false);
            reduce.SetActive(true);
        }
    }
    void display()
    {
        if (START.istouse)
        {
            // START.istouse opens the controls. Setting isre makes the exit hiding and the
            // re-entry prompt take effect from now on.
            isre = true;
            START.istouse = false;
            pointlight1.SetActive(false);
            reduce.SetActive(false);
            canvas.SetActive(true);
            canvas1.SetActive(true);
            canvas2.SetActive(true);
            leftbutton.SetActive(true);
            rightbutton.SetActive(true);
            txt.gameObject.SetActive(true);
            attackbutton.SetActive(true);
            up.gameObject.SetActive(true);
            down.SetActive(true);
            blood.gameObject.SetActive(true);
        }
    }
    void Update()
    {
        checkzero();
        display();
        txtdisplay();
        blooddisplay();
        deadtodisappear();
        reduce1dis();
        Debug.Log("wall"+walltrigger.issmall.ToString());
        // isup and isdown are not cleared here; if both are set in one frame, isdown wins because
        // its SetBool runs second.
        if (START.isup)
        {
            camera.GetComponent<Animator>().SetBool("expand", true);
        }
        if (START.isdown)
        {
            camera.GetComponent<Animator>().SetBool("expand", false);
        }
        if (START.isleft)
        {
            // Turn flags are consumed. Left shows the sprite unflipped and right flips it, and
            // isleft or isright picks the muzzle that instance uses.
            Debug.Log("left");
            GetComponent<SpriteRenderer>().flipX = false;
            START.isleft = false;
            isleft = true;
            isright = false;
        }
        if (START.isright)
        {
            Debug.Log("right");
            GetComponent<SpriteRenderer>().flipX = true;
            START.isright = false;
            isright = true;
            isleft = false;
        }
        attack();
    }

    void txtdisplay()
    {
        if (account >= 0)
        {
            // For example, account 19 shows "19/20". A negative value leaves the last text in
            // place.
            txt.text = account + "/20";

        }
    }
    void blooddisplay()
    {
        if (explisionforce.cannon >= 0)
        {
            Debug.Log(explisionforce.cannon);
            // Shows the value out of 100, so 100 gives "100/100". A value below zero leaves the
            // label unchanged.
            blood.text = explisionforce.cannon + "/100";
      

        }
    }
    void deadtodisappear()
    {
        if (explisionforce.cannon == 0)
        {
            // Exact comparison, so this runs only while the value is exactly 0. The sprite takes
            // the current alpha, and once fadein has brought alpha under 0.01 the object is
            // destroyed.
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            if (alpha - 0 < 0.01f)
            {
                Destroy(gameObject);
            }
            StartCoroutine(fadein());



        }
        if (explisionforce.cannon == 0 && isdead == true)
        {
            // Clearing isdead makes the scatter happen once. The int Random.Range excludes its
            // upper bound, so each bomb lands at an x from -8 to 44 and a y from -5 to 0.
            isdead = false;
            int x1 = UnityEngine.Random.Range(-8, 45);
            int x2 = UnityEngine.Random.Range(-8, 45);
            int x3 = UnityEngine.Random.Range(-8, 45);
            int x4 = UnityEngine.Random.Range(-8, 45);
            int x5 = UnityEngine.Random.Range(-8, 45);
            int y1 = UnityEngine.Random.Range(-5, 1);
            int y2 = UnityEngine.Random.Range(-5, 1);
            int y3 = UnityEngine.Random.Range(-5, 1);
            int y4 = UnityEngine.Random.Range(-5, 1);
            int y5 = UnityEngine.Random.Range(-5, 1);
            Instantiate(bomb, new Vector3(x1, y1), Quaternion.identity);
            Instantiate(bomb, new Vector3(x2, y2), Quaternion.identity);
            Instantiate(bomb, new Vector3(x3, y3), Quaternion.identity);
            Instantiate(bomb, new Vector3(x4, y4), Quaternion.identity);
            Instantiate(bomb, new Vector3(x5, y5), Quaternion.identity);
        }
    }

    IEnumerator fadein()
    {
        while (alpha > 0)
        {
            // Each step removes half the frame time. For a single running loop, alpha goes from 1
            // to 0 in about two seconds.
            alpha -= Time.deltaTime / 2;

            yield return new WaitForSeconds(0);

        }
    }
    void checkzero()
    {
        // The warning is visible only when the ammo is exactly 0.
        if (account == 0)
        {
            warnning.SetActive(true);
        }
        else
        {
            warnning.SetActive(false);
        }
    }
    //飞镖炮眼晴张开
    void eyeexpand()
    {
        // Each call flips START.iseye, so consecutive calls alternate between expanding and
        // shrinking the camera.
        if (START.iseye == true)
        {
            camera.GetComponent<Animator>().SetBool("expand", true);
            START.iseye = false;
            
        }
        else
        {
            camera.GetComponent<Animator>().SetBool("expand", false);
            START.iseye = true;
        }
    }
    void attack()
    {
        if (START.iscanattack == true)
        {
            // The flag is consumed, so the animator's attack bool is true for one frame and reset
            // on the next.
            START.iscanattack = false;
            GetComponent<Animator>().SetBool("attack", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("attack", false);
        }
    }

    //攻击动画触发间接实例化
    public void instance()
    {
        // Facing left is checked first. With no ammo nothing spawns, so account does not drop
        // below 0 here. pointlight stays on until idle turns it off.
        if(isleft == true && account>0)
        {
            pointlight.SetActive(true);
            Instantiate(bomb, left.position, Quaternion.identity);
            account--;
        }
        else if(isright == true && account>0)
        {
            pointlight.SetActive(true);
            Instantiate(bomb, right.position, Quaternion.identity);
            account--;
        }
    }
        public void idle()
        {
            pointlight.SetActive(false);
        }
}
